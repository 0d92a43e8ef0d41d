namespace CreationMaster09
{
    // The ids of the messages in CMS\Messages.txt that the forms show by name.
    public class MessageIds
    {
        public const int IdNotUnique = 1015;
        public const int FreeIdNotFound = 5050;
        public const int ChangeOveralls = 20;
    }
}
