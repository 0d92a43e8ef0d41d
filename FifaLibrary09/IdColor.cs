using System.Drawing;

namespace FifaLibrary09
{
    // A kit colour (colors table); kits refer to it by id, from 1.
    public class IdColor : IdObject
    {
        public string m_colorname = "";
        public int m_red;
        public int m_green;
        public int m_blue;

        public Color Color
        {
            get { return Color.FromArgb(m_red, m_green, m_blue); }
        }

        public override string ToString()
        {
            return m_colorname;
        }
    }

    public class ColorList : IdArrayList
    {
    }
}
