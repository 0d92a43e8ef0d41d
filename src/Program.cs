using System;
using System.Windows.Forms;
using FifaLibrary09;

namespace CreationMaster09
{
    static class Program
    {
        // Starts the editor on the game folder given as the first argument.
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            MainForm mainForm = new MainForm(args.Length > 0 ? args[0] : null);
            // No folder chosen or not a game folder: nothing to edit.
            if (FifaEnvironment.GameDir == null)
            {
                return;
            }
            Application.Run(mainForm);
        }
    }
}
