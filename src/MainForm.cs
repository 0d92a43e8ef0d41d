using System;
using System.Windows.Forms;
using FifaLibrary09;
using FifaControls09;

namespace CreationMaster09
{
    /// <summary>
    /// The main window: one page for each list of the game database that the forms jump to.
    /// </summary>
    public class MainForm : Form
    {
        public static MainForm CM08;

        public TabControl tabControl;
        public TabPage pagePlayers;
        public TabPage pageTeams;
        public TabPage pageCountries;
        public TabPage pageShoes;
        public PlayerForm playerForm;
        public TeamForm teamForm;
        public PickUpControl pickUpCountries;
        public PickUpControl pickUpShoes;
        private ToolStrip toolMain;
        private ToolStripButton buttonSave;

        public MainForm(string gameFolder)
        {
            // Without a folder on the command line the user picks the game folder.
            if (gameFolder == null)
            {
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    gameFolder = dialog.SelectedPath;
                }
                dialog.Dispose();
            }
            if (gameFolder == null || !FifaEnvironment.Open(gameFolder))
            {
                return;
            }
            CM08 = this;
            InitializeComponent();
        }

        #region Initialization

        private void InitializeComponent()
        {
            Text = "Creation Master 09 - " + FifaEnvironment.GameDir;
            Width = 1200;
            Height = 860;

            buttonSave = new ToolStripButton("Save");
            buttonSave.Click += new EventHandler(buttonSave_Click);
            toolMain = new ToolStrip();
            toolMain.Items.Add(buttonSave);

            playerForm = new PlayerForm();
            teamForm = new TeamForm();
            pickUpCountries = new PickUpControl();
            pickUpShoes = new PickUpControl();
            pagePlayers = AddPage("Players", playerForm);
            pageTeams = AddPage("Teams", teamForm);
            pageCountries = AddPage("Countries", pickUpCountries);
            pageShoes = AddPage("Shoes", pickUpShoes);

            tabControl = new TabControl();
            tabControl.Dock = DockStyle.Fill;
            tabControl.TabPages.AddRange(new TabPage[] { pagePlayers, pageTeams, pageCountries, pageShoes });
            Controls.Add(tabControl);
            Controls.Add(toolMain);

            pickUpCountries.ObjectList = FifaEnvironment.Countries;
            pickUpShoes.ObjectList = FifaEnvironment.ShoesList;
            // Countries and shoes are only listed here for JumpTo: nothing edits those lists.
            foreach (PickUpControl pickUp in new PickUpControl[] { pickUpCountries, pickUpShoes })
            {
                pickUp.buttonCreate.Visible = pickUp.buttonDelete.Visible = pickUp.buttonClone.Visible = pickUp.buttonRefresh.Visible = false;
            }
            // The embedded forms are shown so that their Load runs and fills their lists.
            playerForm.Show();
            teamForm.Show();
        }

        private TabPage AddPage(string title, Control content)
        {
            TabPage page = new TabPage(title);
            Form form = content as Form;
            if (form != null)
            {
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
            }
            content.Dock = DockStyle.Fill;
            page.Controls.Add(content);
            return page;
        }

        #endregion

        #region Commands

        // Shows the page that lists the object and selects the object there.
        public void JumpTo(IdObject obj)
        {
            if (obj is Player)
            {
                tabControl.SelectedTab = pagePlayers;
                playerForm.pickUpControl.SwitchObject(obj);
            }
            else if (obj is Team)
            {
                tabControl.SelectedTab = pageTeams;
                teamForm.pickUpControl.SwitchObject(obj);
            }
            else if (obj is Country)
            {
                tabControl.SelectedTab = pageCountries;
                pickUpCountries.SwitchObject(obj);
            }
            else if (obj is Shoes)
            {
                tabControl.SelectedTab = pageShoes;
                pickUpShoes.SwitchObject(obj);
            }
        }

        // Writes the edited database back to the game folder.
        public void SaveDatabase()
        {
            FifaEnvironment.Save();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            SaveDatabase();
        }

        #endregion
    }
}
