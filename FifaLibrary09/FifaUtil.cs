using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace FifaLibrary09
{
    // Picture helpers: the snapshot-to-photo steps and reading, writing and removing the art files
    // (through streams, never Image.FromFile or Save(path)).
    public static class FifaUtil
    {
        #region Picture editing
        // A 32-bit copy of the bitmap with the colour of the top-left pixel (the background) transparent.
        public static Bitmap MakeAutoTransparent(Bitmap bitmap)
        {
            byte[] argb = FshUtil.ToArgbBytes(bitmap);
            for (int i = 0; i < argb.Length; i += 4)
            {
                if (argb[i] == argb[0] && argb[i + 1] == argb[1] && argb[i + 2] == argb[2])
                {
                    argb[i + 3] = 0;
                }
            }
            return FshUtil.FromArgbBytes(argb, bitmap.Width, bitmap.Height);
        }

        // Copies the rectangle sr of src, scaled, over the rectangle dr of dst, replacing its pixels.
        public static void RemapRectangle(Bitmap src, Rectangle sr, Bitmap dst, Rectangle dr)
        {
            using (Graphics g = Graphics.FromImage(dst))
            {
                g.CompositingMode = CompositingMode.SourceCopy;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(src, dr, sr, GraphicsUnit.Pixel);
            }
        }
        #endregion

        #region Art files
        // The placeholder of missing art: a transparent picture.
        internal static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height, PixelFormat.Format32bppArgb);
        }

        // The picture of an FSH file, or a placeholder of the given size when there is none.
        internal static Bitmap ReadFsh(string path, int width, int height)
        {
            return File.Exists(path) ? new Fsh(path).Bitmap : Blank(width, height);
        }

        // Writes an art file through save, making its folder first.
        internal static bool WriteArt(string path, Action<string> save)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            save(path);
            return true;
        }

        // Removes an art file; false when there was none.
        internal static bool DeleteFile(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            File.Delete(path);
            return true;
        }

        internal static void SavePng(Bitmap bitmap, string path)
        {
            using (FileStream stream = File.Create(path))
            {
                bitmap.Save(stream, ImageFormat.Png);
            }
        }
        #endregion
    }
}
