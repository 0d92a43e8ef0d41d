using System;
using System.Drawing;
using System.IO;

namespace FifaLibrary09
{
    // A TGA image file, the format of the hair textures. Uncompressed true-colour images (type 2)
    // of 24 or 32 bits are read, in either row order; 32-bit top-down images are written.
    public class Tga
    {
        #region Fields
        private Bitmap m_Bitmap;
        #endregion

        #region Constructors
        public Tga(Bitmap bitmap)
        {
            m_Bitmap = bitmap;
        }

        public Tga(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                Read(new BinaryReader(stream));
            }
        }
        #endregion

        #region Properties
        public Bitmap Bitmap
        {
            get { return m_Bitmap; }
        }
        #endregion

        #region Methods
        public void Save(string fileName)
        {
            using (FileStream stream = File.Create(fileName))
            {
                BinaryWriter w = new BinaryWriter(stream);
                // No id, no colour map, type 2; origin 0,0; 32 bits; descriptor: 8 alpha bits,
                // rows from the top.
                w.Write(new byte[] { 0, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
                w.Write((short)m_Bitmap.Width);
                w.Write((short)m_Bitmap.Height);
                w.Write((byte)32);
                w.Write((byte)0x28);
                w.Write(FshUtil.ToArgbBytes(m_Bitmap));
                w.Flush();
            }
        }

        private void Read(BinaryReader r)
        {
            byte[] header = r.ReadBytes(18);
            int type = header[2];
            int width = BitConverter.ToInt16(header, 12);
            int height = BitConverter.ToInt16(header, 14);
            int bytesPerPixel = header[16] / 8;
            if (header[1] != 0 || type != 2 || (bytesPerPixel != 3 && bytesPerPixel != 4))
            {
                throw new InvalidDataException("Only uncompressed 24 or 32 bit TGA images are read");
            }
            // Skip the image id.
            r.ReadBytes(header[0]);
            // Bit 5 of the descriptor set means the first row is the top one.
            bool topDown = (header[17] & 0x20) != 0;
            byte[] data = r.ReadBytes(width * height * bytesPerPixel);
            byte[] argb = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
            {
                int row = topDown ? y : height - 1 - y;
                for (int x = 0; x < width; x++)
                {
                    int s = (y * width + x) * bytesPerPixel;
                    int d = (row * width + x) * 4;
                    Array.Copy(data, s, argb, d, 3);
                    argb[d + 3] = bytesPerPixel == 4 ? data[s + 3] : (byte)255;
                }
            }
            m_Bitmap = FshUtil.FromArgbBytes(argb, width, height);
        }
        #endregion
    }
}
