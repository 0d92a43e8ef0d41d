/*
 * Reads, writes and deletes a team's pictures, each an Fsh file named from the team id, or from a
 * ball type or adboard id, under the path ZdataPath or GuiPath builds. Every Get passes the
 * picture's width and height to FifaUtil.ReadFsh. Every Set wraps a Bitmap in an Fsh and hands its
 * Save to FifaUtil.WriteArt, and every Delete goes through FifaUtil.DeleteFile; both return
 * FifaUtil's bool. The ball and adboard methods are static because they depend only on their id,
 * not on a team.
 */
using System.Drawing;

namespace FifaLibrary09
{
    // The team's art: game logo (in-game), GUI logo and banner, flags; and the ball and adboard
    // pictures the Ball and Adboard tabs show by code. Missing art is a blank placeholder.
    public partial class Team
    {
        #region Fields
        private const int c_LogoSize = 32;
        // How many flags a team has (GetFlag/SetFlag index 0 .. c_FlagCount - 1).
        public const int c_FlagCount = 2;
        #endregion

        #region Game logo
        public string GameLogoFileName()
        {
            // Example: team 5 gives "t122__5.fsh".
            return "t122__" + Id.ToString() + ".fsh";
        }

        public Bitmap GetGameLogo()
        {
            return FifaUtil.ReadFsh(FifaEnvironment.ZdataPath(GameLogoFileName()), c_LogoSize, c_LogoSize);
        }

        public bool SetGameLogo(Fsh fsh)
        {
            return FifaUtil.WriteArt(FifaEnvironment.ZdataPath(GameLogoFileName()), fsh.Save);
        }

        public bool SetGameLogo(Bitmap bitmap)
        {
            return SetGameLogo(new Fsh(bitmap));
        }

        public bool DeleteGameLogo()
        {
            return FifaUtil.DeleteFile(FifaEnvironment.ZdataPath(GameLogoFileName()));
        }
        #endregion

        #region Gui logo and banner
        public string GuiLogoBaseFileName()
        {
            // Bare names without an extension, as GuiPath receives elsewhere.
            return "logo_" + Id.ToString();
        }

        public Bitmap GetGuiLogo()
        {
            return FifaUtil.ReadFsh(FifaEnvironment.GuiPath(GuiLogoBaseFileName()), c_LogoSize, c_LogoSize);
        }

        public bool SetGuiLogo(Fsh fsh)
        {
            return FifaUtil.WriteArt(FifaEnvironment.GuiPath(GuiLogoBaseFileName()), fsh.Save);
        }

        public bool SetGuiLogo(Bitmap bitmap)
        {
            return SetGuiLogo(new Fsh(bitmap));
        }

        public bool DeleteGuiLogo()
        {
            return FifaUtil.DeleteFile(FifaEnvironment.GuiPath(GuiLogoBaseFileName()));
        }

        public string GuiBannerBaseFileName()
        {
            return "banner_" + Id.ToString();
        }

        public Bitmap GetGuiBanner()
        {
            // Banners are read at 256 by 64.
            return FifaUtil.ReadFsh(FifaEnvironment.GuiPath(GuiBannerBaseFileName()), 256, 64);
        }

        public bool SetGuiBanner(Fsh fsh)
        {
            return FifaUtil.WriteArt(FifaEnvironment.GuiPath(GuiBannerBaseFileName()), fsh.Save);
        }

        public bool SetGuiBanner(Bitmap bitmap)
        {
            return SetGuiBanner(new Fsh(bitmap));
        }

        public bool DeleteGuiBanner()
        {
            return FifaUtil.DeleteFile(FifaEnvironment.GuiPath(GuiBannerBaseFileName()));
        }
        #endregion

        #region Flags, ball and adboards
        public string FlagFileName(int index)
        {
            // Example: team 5, flag 1 gives "flag_5_1.fsh"; any index produces a name.
            return "flag_" + Id.ToString() + "_" + index.ToString() + ".fsh";
        }

        public Bitmap GetFlag(int index)
        {
            // Flags are read at 64 by 32.
            return FifaUtil.ReadFsh(FifaEnvironment.ZdataPath(FlagFileName(index)), 64, 32);
        }

        public bool SetFlag(int index, Bitmap bitmap)
        {
            return FifaUtil.WriteArt(FifaEnvironment.ZdataPath(FlagFileName(index)), new Fsh(bitmap).Save);
        }

        public static string BallFileName(int balltype)
        {
            return "ball_" + balltype.ToString() + ".fsh";
        }

        public static Bitmap GetBallPicture(int balltype)
        {
            // Ball pictures use the 32 by 32 logo size.
            return FifaUtil.ReadFsh(FifaEnvironment.ZdataPath(BallFileName(balltype)), c_LogoSize, c_LogoSize);
        }

        public static string AdboardFileName(int adboardid)
        {
            return "adboard_" + adboardid.ToString() + ".fsh";
        }

        public static Bitmap GetAdboard(int adboardid)
        {
            // Adboards are read at 128 by 32.
            return FifaUtil.ReadFsh(FifaEnvironment.ZdataPath(AdboardFileName(adboardid)), 128, 32);
        }

        public static bool SetAdboard(int adboardid, Bitmap bitmap)
        {
            return FifaUtil.WriteArt(FifaEnvironment.ZdataPath(AdboardFileName(adboardid)), new Fsh(bitmap).Save);
        }
        #endregion
    }
}
