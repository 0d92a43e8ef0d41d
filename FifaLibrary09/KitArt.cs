/*
 * Reads, writes and deletes a kit's two pictures: the texture under ZdataPath and the mini kit
 * under GuiPath, both named from m_teamtechid and m_kittype. Every Bitmap overload wraps the image
 * in an Fsh and hands that Fsh's Save to FifaUtil.WriteArt. GetShadowedTexture stands apart: it
 * darkens a copy of any texture it is given.
 */
using System;
using System.Drawing;

namespace FifaLibrary09
{
    // The kit's art: the in-game kit texture and the GUI mini kit, named by team and kit type.
    public partial class Kit
    {
        #region Kit texture and mini kit
        public string KitTextureFileName()
        {
            // Example: teamtechid 1 and kittype 0 give "kit_1_0.fsh".
            return "kit_" + m_teamtechid.ToString() + "_" + m_kittype.ToString() + ".fsh";
        }

        public Bitmap GetKitTexture()
        {
            return FifaUtil.ReadFsh(FifaEnvironment.ZdataPath(KitTextureFileName()), 64, 64);
        }

        public bool SetKitTexture(Fsh fsh)
        {
            return FifaUtil.WriteArt(FifaEnvironment.ZdataPath(KitTextureFileName()), fsh.Save);
        }

        public bool SetKitTexture(Bitmap bitmap)
        {
            return SetKitTexture(new Fsh(bitmap));
        }

        public bool DeleteKitTexture()
        {
            return FifaUtil.DeleteFile(FifaEnvironment.ZdataPath(KitTextureFileName()));
        }

        public string MiniKitBaseFileName()
        {
            // No extension here, unlike the texture name; GuiPath receives the bare name.
            return "minikit_" + m_teamtechid.ToString() + "_" + m_kittype.ToString();
        }

        public Bitmap GetMiniKit()
        {
            // Read at 32 by 32, against 64 by 64 for the texture.
            return FifaUtil.ReadFsh(FifaEnvironment.GuiPath(MiniKitBaseFileName()), 32, 32);
        }

        public bool SetMiniKit(Fsh fsh)
        {
            return FifaUtil.WriteArt(FifaEnvironment.GuiPath(MiniKitBaseFileName()), fsh.Save);
        }

        public bool SetMiniKit(Bitmap bitmap)
        {
            return SetMiniKit(new Fsh(bitmap));
        }

        public bool DeleteMiniKit()
        {
            return FifaUtil.DeleteFile(FifaEnvironment.GuiPath(MiniKitBaseFileName()));
        }

        // A new copy of the texture with cloth wrinkles: the colours darkened along diagonal
        // waves, up to a fifth.
        public static Bitmap GetShadowedTexture(Bitmap texture)
        {
            int width = texture.Width;
            byte[] argb = FshUtil.ToArgbBytes(texture);
            for (int i = 0; i < argb.Length; i += 4)
            {
                // Byte i belongs to pixel i / 4, counted row by row.
                int x = (i / 4) % width;
                int y = (i / 4) / width;
                // The factor stays between 0.8 and 1.0. The phase grows by 12/width per pixel
                // across and half that per row down, so the waves slant; on a 64-wide texture one
                // period spans about 33 pixels across.
                double factor = 0.9 + 0.1 * Math.Sin((x + y * 0.5) * 12.0 / width);
                // The fourth byte of each pixel is left unchanged.
                for (int c = 0; c < 3; c++)
                {
                    // The factor is at most 1, so the product fits a byte; the cast truncates.
                    argb[i + c] = (byte)(argb[i + c] * factor);
                }
            }
            return FshUtil.FromArgbBytes(argb, width, texture.Height);
        }
        #endregion
    }
}
