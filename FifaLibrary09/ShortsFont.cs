using System.Drawing;

namespace FifaLibrary09
{
    // The shorts number fonts: one in-game picture per number colour id, shared by every kit
    // that uses that colour id.
    public static class ShortsFont
    {
        #region Methods
        public static string ShortsFontFileName(int colorId)
        {
            return "shortsfont_" + colorId.ToString() + ".fsh";
        }

        public static Bitmap GetShortsFont(int colorId)
        {
            return FifaUtil.ReadFsh(FifaEnvironment.ZdataPath(ShortsFontFileName(colorId)), 64, 32);
        }

        public static bool SetShortsFont(int colorId, Fsh fsh)
        {
            return FifaUtil.WriteArt(FifaEnvironment.ZdataPath(ShortsFontFileName(colorId)), fsh.Save);
        }

        public static bool SetShortsFont(int colorId, Bitmap bitmap)
        {
            return SetShortsFont(colorId, new Fsh(bitmap));
        }
        #endregion
    }
}
