using System.Drawing;

namespace FifaLibrary09
{
    // The shoes pictures: one per shoe type, and for the generic type 0 one per colour.
    public partial class Shoes
    {
        #region Methods
        public static string ShoesFileName(int type, int colour)
        {
            return type == 0 ? "shoes_0_" + colour.ToString() + ".fsh" : "shoes_" + type.ToString() + ".fsh";
        }

        public static Bitmap GetShoes(int type, int colour)
        {
            return FifaUtil.ReadFsh(FifaEnvironment.ZdataPath(ShoesFileName(type, colour)), 64, 32);
        }
        #endregion
    }
}
