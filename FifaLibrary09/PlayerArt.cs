using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace FifaLibrary09
{
    // The player's art: photo, face and hair textures, head model. His own files win; else the
    // textures and portrait are drawn from his appearance codes. Textures are cached until a
    // Clean method drops them.
    public partial class Player
    {
        #region Fields
        private const int c_PhotoSize = 128;
        private const int c_TextureSize = 64;
        private const int c_EyesSize = 16;
        private const string c_GenericHeadModel = "head_generic.x";

        // True when the player has a photo file of his own (set by GetPhoto and SetPhoto).
        public bool m_HasSpecificPhoto;
        private Bitmap m_FaceTexture;
        private Bitmap m_HairColorTexture;
        private Bitmap m_HairAlfaTexture;
        private Bitmap m_EyesTexture;
        // The id the cached textures belong to: a new id (id change, clone) drops them.
        private int m_TexturesId;
        #endregion

        #region Photo
        public string GetPhotoBaseFileName()
        {
            return "photo_" + Id.ToString();
        }

        public Bitmap GetPhoto()
        {
            string path = FifaEnvironment.GuiPath(GetPhotoBaseFileName());
            m_HasSpecificPhoto = File.Exists(path);
            return m_HasSpecificPhoto ? new Fsh(path).Bitmap : DrawPortrait();
        }

        public bool SetPhoto(Fsh fsh)
        {
            m_HasSpecificPhoto = FifaUtil.WriteArt(FifaEnvironment.GuiPath(GetPhotoBaseFileName()), fsh.Save);
            return m_HasSpecificPhoto;
        }

        public bool SetPhoto(Bitmap bitmap)
        {
            return SetPhoto(new Fsh(bitmap));
        }
        #endregion

        #region Face texture
        public string FaceTextureFileName()
        {
            return "face_" + Id.ToString() + ".fsh";
        }

        public Bitmap GetFaceTexture()
        {
            return GetTexture(ref m_FaceTexture, FaceTextureFileName(), DrawFaceTexture);
        }

        public bool SetFaceTexture(Fsh fsh)
        {
            CleanFaceTexture();
            return FifaUtil.WriteArt(FifaEnvironment.ZdataPath(FaceTextureFileName()), fsh.Save);
        }

        public bool SetFaceTexture(Bitmap bitmap)
        {
            return SetFaceTexture(new Fsh(bitmap));
        }

        public bool DeleteFaceTexture()
        {
            CleanFaceTexture();
            return FifaUtil.DeleteFile(FifaEnvironment.ZdataPath(FaceTextureFileName()));
        }

        public void CleanFaceTexture()
        {
            m_FaceTexture = null;
        }
        #endregion

        #region Hair and eyes textures
        public string HairColorTextureFileName()
        {
            return "haircolor_" + Id.ToString() + ".tga";
        }

        public string HairAlfaTextureFileName()
        {
            return "hairalfa_" + Id.ToString() + ".tga";
        }

        public Bitmap GetHairColorTexture()
        {
            return GetTexture(ref m_HairColorTexture, HairColorTextureFileName(), DrawHairColorTexture);
        }

        public Bitmap GetHairAlfaTexture()
        {
            return GetTexture(ref m_HairAlfaTexture, HairAlfaTextureFileName(), DrawHairAlfaTexture);
        }

        public bool SetHairColorTexture(Tga tga)
        {
            CleanHairTexture();
            return FifaUtil.WriteArt(FifaEnvironment.ZdataPath(HairColorTextureFileName()), tga.Save);
        }

        public bool SetHairAlfaTexture(Tga tga)
        {
            CleanHairTexture();
            return FifaUtil.WriteArt(FifaEnvironment.ZdataPath(HairAlfaTextureFileName()), tga.Save);
        }

        public bool DeleteHairColorTexture()
        {
            CleanHairTexture();
            return FifaUtil.DeleteFile(FifaEnvironment.ZdataPath(HairColorTextureFileName()));
        }

        public bool DeleteHairAlfaTexture()
        {
            CleanHairTexture();
            return FifaUtil.DeleteFile(FifaEnvironment.ZdataPath(HairAlfaTextureFileName()));
        }

        public void CleanHairTexture()
        {
            m_HairColorTexture = null;
            m_HairAlfaTexture = null;
        }

        public void CleanEyesTexture()
        {
            m_EyesTexture = null;
        }

        private void CheckTexturesId()
        {
            if (m_TexturesId != Id)
            {
                CleanFaceTexture();
                CleanHairTexture();
                CleanEyesTexture();
                m_TexturesId = Id;
            }
        }

        // The cached texture, else the player's own file (FSH or TGA), else the drawn one. Eyes
        // have no file of their own.
        private Bitmap GetTexture(ref Bitmap texture, string fileName, Func<Bitmap> draw)
        {
            CheckTexturesId();
            if (texture == null)
            {
                string path = FifaEnvironment.ZdataPath(fileName);
                texture = !File.Exists(path) ? draw() : fileName.EndsWith(".tga") ? new Tga(path).Bitmap : new Fsh(path).Bitmap;
            }
            return texture;
        }

        // The hair colour texture with the alfa texture as its alpha channel.
        private Bitmap GetHairTexture()
        {
            Bitmap color = GetHairColorTexture();
            Bitmap alfa = new Bitmap(GetHairAlfaTexture(), color.Size);
            byte[] argb = FshUtil.ToArgbBytes(color);
            byte[] alpha = FshUtil.ToArgbBytes(alfa);
            for (int i = 3; i < argb.Length; i += 4)
            {
                argb[i] = alpha[i - 1];
            }
            alfa.Dispose();
            return FshUtil.FromArgbBytes(argb, color.Width, color.Height);
        }
        #endregion

        #region Head model
        public bool HasSpecificHeadModel
        {
            get { return File.Exists(FifaEnvironment.ZdataPath(HeadModelFileName())); }
        }

        // The file name of the player's own head model, null when he has none.
        public string SpecificHeadModelFileName()
        {
            return HasSpecificHeadModel ? HeadModelFileName() : null;
        }

        // The path of the model the head is built on: the player's own, else the generic one;
        // null when the game has neither.
        public string GetHeadModel()
        {
            string path = FifaEnvironment.ZdataPath(HasSpecificHeadModel ? HeadModelFileName() : c_GenericHeadModel);
            return File.Exists(path) ? path : null;
        }

        public bool SetHeadModel(string fileName)
        {
            return FifaUtil.WriteArt(FifaEnvironment.ZdataPath(HeadModelFileName()), path => File.Copy(fileName, path, true));
        }

        // Removes the player's own head model and its textures: the generic head is used again.
        public bool DeleteHeadModel()
        {
            DeleteFaceTexture();
            DeleteHairColorTexture();
            DeleteHairAlfaTexture();
            return FifaUtil.DeleteFile(FifaEnvironment.ZdataPath(HeadModelFileName()));
        }

        // Writes the head as a .x file with the textures face.png, hair.png and eyes.png (the
        // names the models use) beside it; false when there is no model.
        public bool CreateHead3D(string xFileName)
        {
            string model = GetHeadModel();
            if (model == null)
            {
                return false;
            }
            string folder = Path.GetDirectoryName(xFileName);
            FifaUtil.SavePng(GetFaceTexture(), Path.Combine(folder, "face.png"));
            Bitmap hair = GetHairTexture();
            FifaUtil.SavePng(hair, Path.Combine(folder, "hair.png"));
            hair.Dispose();
            FifaUtil.SavePng(GetTexture(ref m_EyesTexture, "eyes", DrawEyesTexture), Path.Combine(folder, "eyes.png"));
            string[] lines = File.ReadAllLines(model);
            // The generic model is shaped by the head type code, noted after the header line.
            if (!HasSpecificHeadModel)
            {
                lines[0] += Environment.NewLine + "// head type " + m_headtypecode.ToString();
            }
            File.WriteAllLines(xFileName, lines);
            return true;
        }

        private string HeadModelFileName()
        {
            return "head_" + Id.ToString() + ".x";
        }
        #endregion

        #region Generic art
        private static Color Pick(Color[] palette, int code)
        {
            return palette[Math.Abs(code) % palette.Length];
        }

        private static Color Shade(Color color, int delta)
        {
            Func<int, int> shade = c => Math.Max(0, Math.Min(255, c + delta));
            return Color.FromArgb(shade(color.R), shade(color.G), shade(color.B));
        }

        // The face tone gives the skin colour, the skin type a lighter or darker shade of it.
        private Color SkinColor()
        {
            return Shade(Pick(GenericHead.c_SkinTonePalette, m_facetonecode), 8 - 6 * m_skintypecode);
        }

        private Bitmap DrawFaceTexture()
        {
            Bitmap bitmap = FifaUtil.Blank(c_TextureSize, c_TextureSize);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Brush beard = new SolidBrush(Pick(GenericHead.c_FacialHairColorPalette, m_facialhaircolorcode)))
            {
                g.Clear(SkinColor());
                // Sideburns run down both sides in the facial hair colour, longer with a higher code.
                g.FillRectangle(beard, 0, 8, 6, 8 * m_sideburnscode);
                g.FillRectangle(beard, c_TextureSize - 6, 8, 6, 8 * m_sideburnscode);
                // Any facial hair has a moustache; higher codes add a growing beard.
                if (m_facialhairtypecode > 0)
                {
                    g.FillRectangle(beard, 20, 40, 24, 4);
                    g.FillRectangle(beard, 14, 48, 36, 2 * (m_facialhairtypecode - 1));
                }
            }
            return bitmap;
        }

        private Bitmap DrawHairColorTexture()
        {
            Color color = Pick(GenericHead.c_HairColorPalette, m_haircolorcode);
            Bitmap bitmap = FifaUtil.Blank(c_TextureSize, c_TextureSize);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Pen strand = new Pen(Shade(color, -30)))
            {
                g.Clear(color);
                // The strands' spacing follows the hair type.
                int step = 2 + m_hairtypecode % 7;
                for (int y = 0; y < c_TextureSize; y += step)
                {
                    g.DrawLine(strand, 0, y, c_TextureSize, y + step);
                }
            }
            return bitmap;
        }

        private Bitmap DrawHairAlfaTexture()
        {
            // White where there is hair: longer styles cover more of the texture.
            int set = (int)GenericHead.GetHairModelSet(m_hairtypecode);
            int cover = set == 0 ? 4 : 8 + 7 * set;
            int step = 2 + m_hairtypecode % 5;
            Bitmap bitmap = FifaUtil.Blank(c_TextureSize, c_TextureSize);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Black);
                g.FillRectangle(Brushes.White, 0, 0, c_TextureSize, cover);
                for (int x = 0; x < c_TextureSize; x += step)
                {
                    g.DrawLine(Pens.Gray, x, cover, x, cover + step);
                }
            }
            return bitmap;
        }

        private Bitmap DrawEyesTexture()
        {
            Bitmap bitmap = FifaUtil.Blank(c_EyesSize, c_EyesSize);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Brush iris = new SolidBrush(Pick(GenericHead.c_EyeColorPalette, m_eyecolorid - 1)))
            {
                g.Clear(Color.White);
                g.FillEllipse(iris, 3, 3, 10, 10);
                g.FillEllipse(Brushes.Black, 6, 6, 4, 4);
            }
            return bitmap;
        }

        // The generic portrait: head, hair and facial hair in the hair colour. The form rebuilds
        // it only when the facial hair or the hair colour changes, so it follows those alone.
        private Bitmap DrawPortrait()
        {
            Bitmap bitmap = FifaUtil.Blank(c_PhotoSize, c_PhotoSize);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Brush skin = new SolidBrush(GenericHead.c_SkinTonePalette[0]))
            using (Brush hair = new SolidBrush(Pick(GenericHead.c_HairColorPalette, m_haircolorcode)))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillRectangle(skin, 52, 100, 24, 28);
                g.FillEllipse(skin, 34, 20, 60, 80);
                g.FillPie(hair, 32, 14, 64, 40, 180, 180);
                g.FillEllipse(Brushes.Black, 48, 52, 8, 6);
                g.FillEllipse(Brushes.Black, 72, 52, 8, 6);
                if (m_facialhairtypecode > 0)
                {
                    g.FillRectangle(hair, 52, 78, 24, 4);
                    g.FillPie(hair, 38, 40 + 2 * (m_facialhairtypecode - 1), 52, 58, 0, 180);
                }
            }
            return bitmap;
        }
        #endregion
    }
}
