using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CreationMaster09;
using FifaControls09;
using FifaLibrary09;
using Xunit;

namespace CreationMaster09.Tests
{
    // The Teams page as the main window shows it (jobs T1..T15).
    public class TeamFormTests : IDisposable
    {
        #region Helpers
        private readonly MainForm m_Main;
        private static readonly Color c_Red = Color.FromArgb(255, 200, 0, 0);

        public TeamFormTests()
        {
            m_Main = TestGame.OpenMain();
            m_Main.tabControl.SelectedTab = m_Main.pageTeams;
            Application.DoEvents();
        }

        public void Dispose()
        {
            m_Main.Dispose();
        }

        private TeamForm Page
        {
            get { return m_Main.teamForm; }
        }

        private Team Current
        {
            get { return F<Team>("m_CurrentTeam"); }
        }

        private T F<T>(string name)
        {
            return TestGame.Field<T>(Page, name);
        }

        private Team SelectTeam(int id)
        {
            Team team = (Team)FifaEnvironment.Teams.SearchId(id);
            Page.pickUpControl.SwitchObject(team);
            Assert.Same(team, Current);
            return team;
        }

        private void ShowTab(string page)
        {
            F<TabControl>("tabEditTeam").SelectedTab = F<TabPage>(page);
        }

        private static void Click(Control control)
        {
            TestGame.Call(control, "OnClick", EventArgs.Empty);
        }

        // The New ID dialog takes the id and the name and is confirmed from the idle loop once it
        // shows (Shown is raised only the first time, and the dialog is shown again).
        private void AnswerNewId(int id, string name)
        {
            NewIdCreator dialog = F<NewIdCreator>("m_NewIdCreator");
            EventHandler idle = null;
            idle = (s, e) =>
            {
                if (!dialog.Visible) return;
                Application.Idle -= idle;
                TestGame.Field<NumericUpDown>(dialog, "numericId").Value = id;
                TestGame.Field<TextBox>(dialog, "textName").Text = name;
                TestGame.Call(dialog, "buttonOK_Click", null, EventArgs.Empty);
            };
            Application.Idle += idle;
        }

        private static string PngFile(Color color, int width, int height)
        {
            string file = Path.Combine(Path.GetTempPath(), "cm09-" + Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            using (FileStream stream = new FileStream(file, FileMode.Create))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(color);
                }
                bitmap.Save(stream, ImageFormat.Png);
            }
            return file;
        }

        private static string FshFile(Color color, int width, int height)
        {
            string file = Path.Combine(Path.GetTempPath(), "cm09-" + Guid.NewGuid().ToString("N") + ".fsh");
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(color);
                }
                new Fsh(bitmap).Save(file);
            }
            return file;
        }

        private static void AssertColor(Color color, Image image)
        {
            Assert.Equal(color.ToArgb(), ((Bitmap)image).GetPixel(2, 2).ToArgb());
        }
        #endregion

        [Fact]
        public void T1_SelectingAndFilteringFillsTheShownTab()
        {
            PickUpControl pick = Page.pickUpControl;
            pick.combo.SelectedIndex = 1;
            Team team = (Team)pick.combo.Items[1];
            Assert.Same(team, Current);
            Assert.Equal(team.m_ShortName, F<TextBox>("textShortTeamName").Text);

            pick.comboFilterType.SelectedIndex = 1;
            League league = (League)pick.comboFilterValue.SelectedItem;
            Assert.NotEmpty(pick.combo.Items);
            Assert.All(pick.combo.Items.Cast<Team>(), t => Assert.Same(league, t.m_League));
            pick.comboFilterType.SelectedIndex = 2;
            Country country = (Country)pick.comboFilterValue.SelectedItem;
            Assert.All(pick.combo.Items.Cast<Team>(), t => Assert.Same(country, t.m_Country));

            ShowTab("pageTeamKits");
            Assert.Equal(F<Kit>("m_CurrentKit").m_collargeometry, (int)F<NumericUpDown>("numericCollar").Value);
        }

        [Fact]
        public void T2_NewTeamGetsNameFormationSettingsLogoAndGeneratedPlayers()
        {
            Team shown = SelectTeam(120010);
            AnswerNewId(120014, "Easton Athletic");
            Page.pickUpControl.buttonCreate.PerformClick();

            Team team = Current;
            Assert.Equal(120014, team.Id);
            Assert.Same(team, FifaEnvironment.Teams.SearchId(120014));
            Assert.Equal("Easton Athletic", team.m_ShortName);
            Assert.Equal("Easton Athletic", team.m_Name);
            Assert.Equal(801, team.m_formationid);
            Assert.Same(shown.m_Country, team.m_Country);
            Assert.Equal(shown.m_balltype, team.m_balltype);
            Assert.True(File.Exists(Path.Combine(FifaEnvironment.ZdataFolder, team.GameLogoFileName())));
            Assert.Equal(new[] { 15 }, TestGame.Messages.Shown);

            Assert.Equal(25, team.m_Roster.Count);
            TeamPlayer first = (TeamPlayer)team.m_Roster[0];
            Assert.Equal(200110, first.m_Player.Id);
            Assert.Equal(11, team.m_Roster.Cast<TeamPlayer>().Count(p => p.m_position < Role.Substitute));
            Assert.Equal(Team.c_BenchSize, team.m_Roster.Cast<TeamPlayer>().Count(p => p.m_position == Role.Substitute));
            Assert.NotEqual(0, team.m_captainid);
            Assert.NotEqual(0, team.m_penaltytakerid);
        }

        [Fact]
        public void T2_NewTeamWithATakenIdShowsMessage5060AndNoMeansNoPlayers()
        {
            int count = FifaEnvironment.Teams.Count;
            AnswerNewId(120011, "");
            Page.pickUpControl.buttonCreate.PerformClick();
            Assert.Equal(new[] { 5060 }, TestGame.Messages.Shown);
            Assert.Equal(count, FifaEnvironment.Teams.Count);

            TestGame.Messages.Answers.Enqueue(DialogResult.No);
            AnswerNewId(120015, "");
            Page.pickUpControl.buttonCreate.PerformClick();
            Assert.Equal(120015, Current.Id);
            Assert.Empty(Current.m_Roster);
        }

        [Fact]
        public void T3_DeleteTakesTheTeamItsKitsLeaguePlaceAndNames()
        {
            Team team = SelectTeam(120011);
            League league = team.m_League;
            Page.pickUpControl.buttonDelete.PerformClick();

            Assert.Null(FifaEnvironment.Teams.SearchId(120011));
            Assert.DoesNotContain(team, league.m_TeamList.Cast<Team>());
            Assert.DoesNotContain(FifaEnvironment.Kits.Cast<Kit>(), k => k.m_teamtechid == 120011);
            Assert.Null(FifaEnvironment.Language.GetString(Language.TeamNameId(120011)));
            Assert.NotNull(Current);
            Assert.NotSame(team, Current);
        }

        [Fact]
        public void T4_CloneMakesAndShowsACopyWithItsKits()
        {
            Team team = SelectTeam(120010);
            Page.pickUpControl.buttonClone.PerformClick();

            Team copy = Current;
            Assert.NotSame(team, copy);
            Assert.Same(copy, FifaEnvironment.Teams.SearchId(copy.Id));
            Assert.Equal(team.m_KitList.Count, copy.m_KitList.Count);
            Assert.Equal(copy.Id, (int)F<NumericUpDown>("numericTeamId").Value);
        }

        [Fact]
        public void T5_RefreshReloadsTheShownTeam()
        {
            Team team = SelectTeam(120012);
            team.m_foundationyear = 1950;
            Page.pickUpControl.buttonRefresh.PerformClick();

            Assert.Same(team, Current);
            Assert.Equal(1950, (int)F<NumericUpDown>("numericFoundationYear").Value);
        }

        [Fact]
        public void T6_AvailablePlayersFollowTheFilterAndTheYoungButton()
        {
            ShowTab("pageTeamRoster");
            PickUpControl pick = F<PickUpControl>("pickUpAvailablePlayers");
            ListView list = F<ListView>("listViewPlayersAvailable");
            Func<Player[]> shown = () => list.Items.Cast<ListViewItem>().Select(i => (Player)i.Tag).ToArray();

            pick.comboFilterType.SelectedIndex = 1;
            Team team = (Team)pick.comboFilterValue.SelectedItem;
            Assert.Same(team, F<Team>("m_CurrentAvailableTeam"));
            Assert.Equal(team.m_Roster.Count, list.Items.Count);
            Assert.All(shown(), p => Assert.Contains(team, p.m_PlayingForTeams.Cast<Team>()));
            pick.comboFilterType.SelectedIndex = 3;
            Role role = (Role)pick.comboFilterValue.SelectedItem;
            Assert.Null(F<Team>("m_CurrentAvailableTeam"));
            Assert.All(shown(), p => Assert.Equal(role.Id, p.m_preferredposition1));
            pick.comboFilterType.SelectedIndex = 4;
            Assert.NotEmpty(shown());
            Assert.All(shown(), p => Assert.Contains(FifaEnvironment.FreeAgents[0], p.m_PlayingForTeams.Cast<object>()));

            pick.comboFilterType.SelectedIndex = 0;
            Assert.Equal(FifaEnvironment.Players.Count, list.Items.Count);
            pick.buttonYoungPlayer.Checked = true;
            Assert.NotEmpty(shown());
            Assert.All(shown(), p => Assert.True(p.m_birthdate.Year >= 1988));
        }

        [Fact]
        public void T7_GenericTabShowsTheTeamAndStoresTheRatingsAndTheId()
        {
            Team team = SelectTeam(120012);
            Assert.Equal(team.m_teamespntag, F<TextBox>("textEspnName").Text);
            Assert.Same(team.m_Stadium, F<ComboBox>("comboStadiums").SelectedItem);
            Assert.Equal(team.m_homecrowdsize, F<DomainUpDown>("domainHomeCrowd").SelectedIndex);
            Assert.Equal(team.m_speechcountryid, F<ComboBox>("comboSpeechLanguage").SelectedIndex);
            Color[] palette = (Color[])typeof(TeamForm).GetField("c_TeamColorPalette", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Assert.Equal(palette[team.m_teamprimarycolor - 1], F<PictureBox>("pictureTeamPrimColor").BackColor);
            Assert.Equal(team.m_Roster.EstimateOverall().ToString(), F<TextBox>("textCalculatedOverall").Text);

            F<LabeledTrack>("numericStarsDomesticPrestige").Value = 4;
            F<LabeledTrack>("numericStarsInternationalPrestige").Value = 5;
            F<LabeledTrack>("labeledTrackOverall").Value = 88;
            F<LabeledTrack>("labeledTrackChemistry").Value = 42;
            Assert.Equal(new[] { 4, 5, 88, 42 }, new[] { team.m_domesticprestige, team.m_internationalprestige, team.m_overallrating, team.m_teamchemistry });

            NumericUpDown id = F<NumericUpDown>("numericTeamId");
            id.Value = 120011;
            Assert.Equal(new[] { MessageIds.IdNotUnique }, TestGame.Messages.Shown);
            Assert.Equal(120012, team.Id);
            Assert.Equal(120012, (int)id.Value);
            id.Value = 120030;
            Assert.Same(team, FifaEnvironment.Teams.SearchId(120030));
            Assert.Equal(120030, team.m_assetid);
            int free = FifaEnvironment.Teams.GetNewId();
            Click(F<Button>("buttonGetId"));
            Assert.Equal(free, team.Id);
        }

        [Fact]
        public void T8_GuiBannerAndLogoImportPreviewAndDelete()
        {
            Team team = SelectTeam(120010);
            ShowTab("pageTeamGui");
            Viewer2D banner = F<Viewer2D>("viewer2DGuiBanner");
            Assert.True(banner.ImportImageFile(PngFile(c_Red, 256, 64)));
            AssertColor(c_Red, team.GetGuiBanner());
            // The preview shows the imported banner, not the one shown before.
            AssertColor(c_Red, F<Previewer>("previewerLeagueBanner").BackgroundImage);

            Viewer2D logo = F<Viewer2D>("viewer2DGuiLogo");
            Assert.True(logo.ImportFshFile(FshFile(c_Red, 32, 32)));
            AssertColor(c_Red, team.GetGuiLogo());
            Assert.True(logo.Remove());
            Assert.False(File.Exists(Path.Combine(FifaEnvironment.GuiFolder, team.GuiLogoBaseFileName() + ".fsh")));
        }

        [Fact]
        public void T9_GameLogoImportAndDelete()
        {
            Team team = SelectTeam(120011);
            Viewer2D logo = F<Viewer2D>("viewer2DGameLogo");
            Assert.True(logo.ImportImageFile(PngFile(c_Red, 32, 32)));
            AssertColor(c_Red, team.GetGameLogo());
            Assert.True(logo.Remove());
            Assert.False(File.Exists(Path.Combine(FifaEnvironment.ZdataFolder, team.GameLogoFileName())));
        }

        [Fact]
        public void T10_KitsTabSwitchesKitsAndShowsTexturesFontsAnd3D()
        {
            Team team = SelectTeam(120010);
            ShowTab("pageTeamKits");
            F<RadioButton>("radioAwayKit").Checked = true;
            Kit kit = F<Kit>("m_CurrentKit");
            Assert.Same(team.m_KitList.GetKit(120010, 1), kit);
            Assert.Equal(((IdColor)FifaEnvironment.Colors[kit.m_jerseycolor1 - 1]).Color, F<PictureBox>("pictureJerseyColor1").BackColor);
            Assert.Equal(kit.m_nameplacement, F<DomainUpDown>("domainNamePlacement").SelectedIndex);

            Assert.True(F<Viewer2D>("viewer2DKitTexture").ImportImageFile(PngFile(c_Red, 64, 64)));
            AssertColor(c_Red, kit.GetKitTexture());
            Assert.True(F<Viewer2D>("viewer2DMiniKit").Remove());
            Assert.True(F<Viewer2D>("viewer2DJerseyNumbers").ImportFshFile(FshFile(c_Red, 64, 32)));
            AssertColor(c_Red, JerseyFont.GetJerseyFont(kit.m_jerseynumbercolorid));
            Assert.True(F<Viewer2D>("viewer2DShortsNumbers").ImportFshFile(FshFile(c_Red, 64, 32)));

            F<CheckBox>("checkWrinkles").Checked = true;
            F<CheckBox>("checkLongSleeve").Checked = true;
            string shown = TestGame.Field<string>(F<Viewer3D>("viewer3D"), "m_Description");
            Assert.StartsWith("kit_" + kit.m_collargeometry + "L.x", shown);
            F<CheckBox>("checkShow3D").Checked = false;
            Assert.Equal("", TestGame.Field<string>(F<Viewer3D>("viewer3D"), "m_Description"));
        }

        [Fact]
        public void T10_ATeamWithoutKitsGetsAndShowsAHomeKit()
        {
            Team team = SelectTeam(Team.c_FreeAgentsId);
            ShowTab("pageTeamKits");
            Kit kit = F<Kit>("m_CurrentKit");
            Assert.Same(kit, team.m_KitList.GetKit(team.Id, 0));
            Assert.True(F<CheckBox>("checkHomeKit").Checked);
            Assert.False(F<RadioButton>("radioAwayKit").Enabled);
        }

        [Fact]
        public void T11_BallTabShowsTheTeamBall()
        {
            Team team = SelectTeam(120010);
            ShowTab("pageTeamBall");
            Assert.Equal(team.m_balltype, (int)F<NumericUpDown>("numericBall").Value);
            Bitmap expected = Team.GetBallPicture(team.m_balltype);
            Assert.Equal(expected.GetPixel(16, 16), ((Bitmap)F<Viewer2D>("viewer2DBall").Picture).GetPixel(16, 16));
        }

        [Fact]
        public void T12_AnImportedAdboardIsStoredBySave()
        {
            Team team = SelectTeam(120010);
            ShowTab("pageTeamAdboard");
            Button save = F<Button>("buttonSaveAdboards");
            Assert.False(save.Enabled);
            Assert.True(F<Viewer2D>("viewer2DAdboard").ImportImageFile(PngFile(c_Red, 128, 32)));
            Assert.True(save.Enabled);
            Assert.NotEqual(c_Red.ToArgb(), Team.GetAdboard(team.m_adboardid).GetPixel(2, 2).ToArgb());

            Click(save);
            AssertColor(c_Red, Team.GetAdboard(team.m_adboardid));
            Assert.False(save.Enabled);
        }

        [Fact]
        public void T13_AnImportedFlagIsStoredBySave()
        {
            Team team = SelectTeam(120011);
            ShowTab("pageTeamFlags");
            Assert.Equal(team.m_genericbanner, F<CheckBox>("checkGenericBanner").Checked);
            Button save = F<Button>("buttonSaveFlags");
            Assert.True(F<Viewer2D[]>("m_FlagViewers")[1].ImportImageFile(PngFile(c_Red, 64, 32)));
            Assert.True(save.Enabled);

            Click(save);
            AssertColor(c_Red, team.GetFlag(1));
            Assert.False(save.Enabled);
        }

        [Fact]
        public void T14_FormationTabListsTheRoles()
        {
            Team team = SelectTeam(120011);
            ShowTab("pageTeamFormation");
            Assert.Equal(team.m_Formation.ToString(), F<TextBox>("textFormationName").Text);
            ListView list = F<ListView>("listViewFormationRoles");
            Assert.Equal(11, list.Items.Count);
            Assert.Equal(team.m_Formation.PlayingRoles[10].ToString(), list.Items[10].SubItems[1].Text);
        }

        [Fact]
        public void T15_RosterTabListsTheTeamPlayers()
        {
            Team team = SelectTeam(120012);
            ShowTab("pageTeamRoster");
            ListView list = F<ListView>("listViewTeamPlayers");
            Assert.Equal(team.m_Roster.Cast<TeamPlayer>().Select(p => p.m_Player), list.Items.Cast<ListViewItem>().Select(i => (Player)i.Tag));
            TeamPlayer first = (TeamPlayer)team.m_Roster[0];
            Assert.Equal(first.m_jerseynumber.ToString(), list.Items[0].Text);
        }
    }
}
