namespace FifaLibrary09
{
    // A shoe brand/type: one per shoe type code of the players table (0 is the generic coloured
    // shoe). Its name comes from the language table.
    public partial class Shoes : IdObject
    {
        public Shoes(int id) : base(id)
        {
        }

        public override string ToString()
        {
            return FifaEnvironment.Language.GetShoesString(Id);
        }
    }

    public class ShoesList : IdArrayList
    {
    }
}
