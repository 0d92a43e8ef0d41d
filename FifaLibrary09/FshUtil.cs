using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace FifaLibrary09
{
    // Pixel helpers shared by the image formats.
    public static class FshUtil
    {
        #region Methods
        // Makes every pixel of the bitmap opaque, in place.
        public static void RemoveAlfaChannel(Bitmap bitmap)
        {
            byte[] argb = ToArgbBytes(bitmap);
            for (int i = 3; i < argb.Length; i += 4)
            {
                argb[i] = 255;
            }
            Copy(bitmap, argb, true);
        }

        // The pixels as B, G, R, A bytes, rows from the top, without padding.
        internal static byte[] ToArgbBytes(Bitmap bitmap)
        {
            byte[] argb = new byte[bitmap.Width * bitmap.Height * 4];
            Copy(bitmap, argb, false);
            return argb;
        }

        internal static Bitmap FromArgbBytes(byte[] argb, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            Copy(bitmap, argb, true);
            return bitmap;
        }

        // Copies the rows of argb into the bitmap, or those of the bitmap into argb.
        private static void Copy(Bitmap bitmap, byte[] argb, bool intoBitmap)
        {
            int row = bitmap.Width * 4;
            BitmapData data = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), intoBitmap ? ImageLockMode.WriteOnly : ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < bitmap.Height; y++)
            {
                if (intoBitmap)
                {
                    Marshal.Copy(argb, y * row, data.Scan0 + y * data.Stride, row);
                }
                else
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, argb, y * row, row);
                }
            }
            bitmap.UnlockBits(data);
        }
        #endregion
    }
}
