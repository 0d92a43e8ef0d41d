/*
 * A stadium record whose m_ fields match stadiums columns, shown by its name.
 */
namespace FifaLibrary09
{
    // A stadium (stadiums table).
    public class Stadium : IdObject
    {
        public string m_stadiumname = "";
        public int m_capacity;

        public override string ToString()
        {
            return m_stadiumname;
        }
    }

    public class StadiumList : IdArrayList
    {
    }
}
