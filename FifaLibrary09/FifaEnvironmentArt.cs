using System.IO;
using System.Windows.Forms;

namespace FifaLibrary09
{
    // Where the art lies, and the export and model import commands. In-game art (textures, game
    // logos, fonts, balls, adboards, flags, head models) lies in art/zdata by file name, GUI art
    // (photos, GUI logos, banners, mini kits) in art/gui as <base name>.fsh.
    public static partial class FifaEnvironment
    {
        #region Folders
        public static string ZdataFolder
        {
            get { return Path.Combine(GameDir, "art", "zdata"); }
        }

        public static string GuiFolder
        {
            get { return Path.Combine(GameDir, "art", "gui"); }
        }

        internal static string ZdataPath(string fileName)
        {
            return Path.Combine(ZdataFolder, fileName);
        }

        internal static string GuiPath(string baseFileName)
        {
            return Path.Combine(GuiFolder, baseFileName + ".fsh");
        }
        #endregion

        #region Export and import
        // Asks where to save the in-game art file, starting in folder (which keeps the chosen
        // folder for the next export), and copies it there.
        public static bool AskAndExportFromZdata(string fileName, ref string folder)
        {
            string target = AskFile(new SaveFileDialog(), ref folder, fileName, "All files (*.*)|*.*");
            return target != null && ExportFromZdata(fileName, target);
        }

        // Asks where to save the GUI picture, starting in the export folder, and copies it there.
        public static bool AskAndExportFromGui(string baseFileName)
        {
            string folder = ExportFolder;
            string target = AskFile(new SaveFileDialog(), ref folder, baseFileName + ".fsh", "FSH files (*.fsh)|*.fsh");
            return target != null && ExportFromGui(baseFileName, target);
        }

        // Asks for a head model file, starting in folder: its path when it is a usable model, else null.
        public static string BrowseAndCheckModel(ref string folder)
        {
            string fileName = AskFile(new OpenFileDialog(), ref folder, "", "Head models (*.x)|*.x");
            return fileName != null && CheckModel(fileName) ? fileName : null;
        }

        // Shows the dialog starting in folder: the chosen file, whose folder goes into folder, or null.
        private static string AskFile(FileDialog dialog, ref string folder, string fileName, string filter)
        {
            using (dialog)
            {
                dialog.InitialDirectory = folder;
                dialog.FileName = fileName;
                dialog.Filter = filter;
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                folder = Path.GetDirectoryName(dialog.FileName);
                return dialog.FileName;
            }
        }

        // Copies an in-game art file to target; false when the game has no such file.
        public static bool ExportFromZdata(string fileName, string target)
        {
            return CopyArt(ZdataPath(fileName), target);
        }

        public static bool ExportFromGui(string baseFileName, string target)
        {
            return CopyArt(GuiPath(baseFileName), target);
        }

        // A head model is a text DirectX file ("xof " header) holding a mesh.
        public static bool CheckModel(string fileName)
        {
            string text = File.ReadAllText(fileName);
            return text.StartsWith("xof ") && text.Contains("Mesh");
        }

        private static bool CopyArt(string source, string target)
        {
            if (!File.Exists(source))
            {
                return false;
            }
            File.Copy(source, target, true);
            return true;
        }
        #endregion
    }
}
