/* ----------------------------------------------------- *
 * Namespace: FifaControls09
 * Class: Previewer
 *
 * Shows a part of an image scaled into the control.
/* ----------------------------------------------------- */

using System.Drawing;
using System.Windows.Forms;

namespace FifaControls09
{
    public class Previewer : UserControl
    {
        #region Initialization
        public Previewer()
        {
            BackgroundImageLayout = ImageLayout.Stretch;
        }
        #endregion

        #region Preview
        // Shows a copy of the rectangle of the image stretched over the control; null clears it.
        public void Show(Image image, int x, int y, int width, int height)
        {
            Bitmap part = null;
            if (image != null)
            {
                part = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(part))
                {
                    g.DrawImage(image, new Rectangle(0, 0, width, height), new Rectangle(x, y, width, height), GraphicsUnit.Pixel);
                }
            }
            Image old = BackgroundImage;
            BackgroundImage = part;
            if (old != null) old.Dispose();
        }
        #endregion
    }
}
