namespace FifaLibrary09
{
    // A match ball, known by its ball type code (Team.m_balltype).
    public class Ball : IdObject
    {
        public Ball(int id) : base(id)
        {
        }

        public override string ToString()
        {
            return "Ball " + Id.ToString();
        }
    }
}
