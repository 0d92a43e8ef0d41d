using System.Drawing;

namespace FifaLibrary09
{
    // The jersey number fonts: one in-game picture per number colour id, shared by every kit
    // that uses that colour id.
    public static class JerseyFont
    {
        #region Methods
        public static string JerseyFontFileName(int colorId)
        {
            return "jerseyfont_" + colorId.ToString() + ".fsh";
        }

        public static Bitmap GetJerseyFont(int colorId)
        {
            return FifaUtil.ReadFsh(FifaEnvironment.ZdataPath(JerseyFontFileName(colorId)), 64, 32);
        }

        public static bool SetJerseyFont(int colorId, Fsh fsh)
        {
            return FifaUtil.WriteArt(FifaEnvironment.ZdataPath(JerseyFontFileName(colorId)), fsh.Save);
        }

        public static bool SetJerseyFont(int colorId, Bitmap bitmap)
        {
            return SetJerseyFont(colorId, new Fsh(bitmap));
        }
        #endregion
    }
}
