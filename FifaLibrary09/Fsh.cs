using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace FifaLibrary09
{
    // An FSH image file: the "SHPI" container the game keeps its textures, logos and photos in.
    // Layout: "SHPI", file length, entry count, directory id; then one (name, offset) pair per
    // entry; each entry starts with a 16-byte header (record code in the low byte and the length
    // of the entry's block in the high three bytes, width, height, centre and position words)
    // followed by its pixels. Record 0x7D (32-bit BGRA) and 0x7F (24-bit BGR) are read; 0x7D is
    // written. Only the first entry is used.
    public class Fsh
    {
        #region Fields
        private const int c_Argb8888 = 0x7D;
        private const int c_Rgb888 = 0x7F;
        private Bitmap m_Bitmap;
        #endregion

        #region Constructors
        public Fsh(Bitmap bitmap)
        {
            m_Bitmap = bitmap;
        }

        public Fsh(string fileName)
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
                Write(new BinaryWriter(stream));
            }
        }

        private void Read(BinaryReader r)
        {
            if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "SHPI")
            {
                throw new InvalidDataException("Not an FSH file");
            }
            r.ReadInt32();
            int count = r.ReadInt32();
            r.ReadBytes(4);
            if (count < 1)
            {
                throw new InvalidDataException("FSH file without images");
            }
            // The first directory entry: 4-character name, then the entry's offset.
            r.ReadBytes(4);
            r.BaseStream.Position = r.ReadInt32();

            int code = r.ReadInt32() & 0xFF;
            int width = r.ReadInt16();
            int height = r.ReadInt16();
            r.ReadBytes(8);
            byte[] argb = new byte[width * height * 4];
            if (code == c_Argb8888)
            {
                // Stored as B, G, R, A: the byte order of a 32bpp ARGB bitmap in memory.
                r.Read(argb, 0, argb.Length);
            }
            else if (code == c_Rgb888)
            {
                byte[] rgb = r.ReadBytes(width * height * 3);
                for (int i = 0; i < width * height; i++)
                {
                    Array.Copy(rgb, i * 3, argb, i * 4, 3);
                    argb[i * 4 + 3] = 255;
                }
            }
            // Other (compressed or palette) records are left as a transparent picture of the
            // entry's size.
            m_Bitmap = FshUtil.FromArgbBytes(argb, width, height);
        }

        private void Write(BinaryWriter w)
        {
            byte[] argb = FshUtil.ToArgbBytes(m_Bitmap);
            // Header 16 bytes, one directory entry 8 bytes, entry header 16 bytes.
            const int dataOffset = 24;
            int entryLength = 16 + argb.Length;
            w.Write(Encoding.ASCII.GetBytes("SHPI"));
            w.Write(dataOffset + entryLength);
            w.Write(1);
            w.Write(Encoding.ASCII.GetBytes("G354"));
            w.Write(Encoding.ASCII.GetBytes("0000"));
            w.Write(dataOffset);
            // No attachment follows, so the block length in the high three bytes is 0.
            w.Write(c_Argb8888);
            w.Write((short)m_Bitmap.Width);
            w.Write((short)m_Bitmap.Height);
            w.Write(new byte[8]);
            w.Write(argb);
            w.Flush();
        }
        #endregion
    }
}
