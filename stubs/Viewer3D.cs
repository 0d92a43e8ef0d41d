/* ----------------------------------------------------- *
 * Namespace: FifaControls09
 * Class: Viewer3D
 *
 * STAND-IN for the 3D renderer control, which is not rebuilt
 * here. It renders nothing in 3D: it shows the name of the .x
 * model it is given and what it counted in it (vertices, faces,
 * textures), plus the part textures it was handed, and Photo()
 * returns a bitmap of that as drawn.
/* ----------------------------------------------------- */

using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FifaControls09
{
    public class Viewer3D : UserControl
    {
        #region Fields
        const int c_Thumb = 64;

        string m_Description = "";
        // The texture kept for each part of the model, by part index.
        SortedDictionary<int, Bitmap> m_Textures = new SortedDictionary<int, Bitmap>();
        #endregion

        #region Initialization
        public Viewer3D()
        {
            BackColor = Color.White;
            DoubleBuffered = true;
            Size = new Size(256, 256);
        }
        #endregion

        #region Show
        // Counts the mesh vertices and faces and the texture references of the .x text file.
        public void Show3D(string xFileName)
        {
            string text = File.ReadAllText(xFileName);
            int vertices = 0;
            int faces = 0;
            // A mesh starts with its vertex count; the face count follows the ";;" ending the vertices.
            foreach (Match m in Regex.Matches(text, @"\bMesh\b\s*[^{\s]*\s*\{\s*(\d+);[^}]*?;;\s*(\d+);"))
            {
                vertices += int.Parse(m.Groups[1].Value);
                faces += int.Parse(m.Groups[2].Value);
            }
            int textures = Regex.Matches(text, @"\bTextureFilename\b", RegexOptions.IgnoreCase).Count;
            string name = xFileName.Substring(xFileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            m_Description = name + "\n" + vertices + " vertices\n" + faces + " faces\n" + textures + " textures";
            m_Textures.Clear();
            Invalidate();
        }

        // Keeps a copy of the texture of one part of the shown model.
        public void Show3D(Bitmap bitmap, int partIndex)
        {
            m_Textures[partIndex] = new Bitmap(bitmap);
            Invalidate();
        }

        public void ShowEmpty()
        {
            m_Description = "";
            m_Textures.Clear();
            Invalidate();
        }

        // A bitmap of the control as drawn.
        public Bitmap Photo()
        {
            Bitmap bitmap = new Bitmap(ClientSize.Width, ClientSize.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                Draw(g);
            }
            return bitmap;
        }
        #endregion

        #region Drawing
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics);
        }

        // The description at the top, the part textures as thumbnails in a row at the bottom.
        private void Draw(Graphics g)
        {
            g.Clear(BackColor);
            using (Brush brush = new SolidBrush(ForeColor))
            {
                g.DrawString(m_Description, Font, brush, 4, 4);
                int x = 4;
                int y = ClientSize.Height - c_Thumb - 4;
                foreach (KeyValuePair<int, Bitmap> part in m_Textures)
                {
                    g.DrawImage(part.Value, x, y, c_Thumb, c_Thumb);
                    g.DrawString(part.Key.ToString(), Font, brush, x, y - Font.Height);
                    x += c_Thumb + 4;
                }
            }
        }
        #endregion
    }
}
