/*
 * Tests for the Teams page of the main window: each fact picks a team through the page's Pick
 * control, sets or clicks named controls read with F<T>, and then checks the Team and Kit objects
 * in FifaEnvironment, files on disk and the message ids in Messages.Shown. Each constructor run
 * puts the page on screen, SelectTeam loads a team, and ShowTab opens the sub-page whose controls
 * a test reads, in that order. Queued Messages.Answers and AnswerNewId supply the replies to
 * dialogs before the button that opens them is clicked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FifaControls09;
using FifaLibrary09;
using Xunit;
using static CreationMaster09.Tests.TestGame;

namespace CreationMaster09.Tests
{
    // The Teams page as the main window shows it (jobs T1..T15).
    public class TeamFormTests : PageTests<TeamForm>
    {
        #region Helpers
        /// <summary>
        /// Fill colour for the generated PNG and FSH images; AssertColor looks for it in what the
        /// game objects return, and T12 checks that the stored adboard does not already have it at
        /// pixel (2,2) before saving.
        /// </summary>
        private static readonly Color c_Red = Color.FromArgb(255, 200, 0, 0);

        /// <summary>
        /// xUnit makes a new instance for every fact, so each test starts by selecting the Teams
        /// tab and pumping the message loop, letting the tab-change handlers load the page before
        /// any control is read.
        /// </summary>
        public TeamFormTests()
        {
            m_Main.tabControl.SelectedTab = m_Main.pageTeams;
            Application.DoEvents();
        }

        /// <summary>
        /// The page is the main window's own teamForm, not a fresh one, so the tests see it as the
        /// main window set it up.
        /// </summary>
        protected override TeamForm Page
        {
            get { return m_Main.teamForm; }
        }

        /// <summary>
        /// The team the page is showing now; after Create or Clone this is the new team, not the
        /// one passed to SelectTeam.
        /// </summary>
        private Team Current
        {
            get { return F<Team>("m_CurrentTeam"); }
        }

        /// <summary>
        /// Finds the team by id and switches the picker to it, which loads it into the page; the
        /// Team is returned so asserts can compare against it.
        /// </summary>
        private Team SelectTeam(int id)
        {
            Team team = (Team)FifaEnvironment.Teams.SearchId(id);
            Pick.SwitchObject(team);
            return team;
        }
        #endregion

        [Fact]
        public void T1_SelectingAndFilteringFillsTheShownTab()
        {
            // Setting the index alone is enough: the picker's change handling fills the short name
            // box.
            Pick.combo.SelectedIndex = 1;
            Assert.Equal(((Team)Pick.combo.Items[1]).m_ShortName, F<TextBox>("textShortTeamName").Text);

            // Filter type 1 narrows the list to the league picked in comboFilterValue and type 2
            // to the country, as the Assert.Same checks on each listed team show.
            Pick.comboFilterType.SelectedIndex = 1;
            League league = (League)Pick.comboFilterValue.SelectedItem;
            Assert.NotEmpty(Pick.combo.Items);
            Assert.All(Pick.combo.Items.Cast<Team>(), t => Assert.Same(league, t.m_League));
            Pick.comboFilterType.SelectedIndex = 2;
            Country country = (Country)Pick.comboFilterValue.SelectedItem;
            Assert.All(Pick.combo.Items.Cast<Team>(), t => Assert.Same(country, t.m_Country));

            // The kit fields are checked only after the kits tab is shown.
            ShowTab("pageTeamKits");
            Assert.Equal(F<Kit>("m_CurrentKit").m_collargeometry, (int)F<NumericUpDown>("numericCollar").Value);
        }

        [Fact]
        public void T2_NewTeamGetsNameFormationSettingsLogoAndGeneratedPlayersAndATakenIdShowsMessage5060AndNoMeansNoPlayers()
        {
            Team shown = SelectTeam(120010);
            // The new-id dialog offers three entries in comboCms.
            Assert.Equal(3, Field<ComboBox>(F<NewIdCreator>("m_NewIdCreator"), "comboCms").Items.Count);
            int count = FifaEnvironment.Teams.Count;
            // 120011 is already taken, so Create shows message 5060 and adds no team.
            AnswerNewId(120011);
            Pick.buttonCreate.PerformClick();
            Assert.Equal(new[] { 5060 }, Messages.Shown);
            Assert.Equal(count, FifaEnvironment.Teams.Count);

            // With a free id the new team gets the typed name, formation 801, the shown team's
            // country, a game logo file, and 25 generated players, the first with id 200110, of
            // whom c_BenchSize are substitutes, plus a captain.
            AnswerNewId(120014, "Easton");
            Pick.buttonCreate.PerformClick();
            Team team = Current;
            Assert.Equal("Easton", team.m_Name);
            Assert.Equal(801, team.m_formationid);
            Assert.Same(shown.m_Country, team.m_Country);
            Assert.True(File.Exists(Path.Combine(FifaEnvironment.ZdataFolder, team.GameLogoFileName())));
            Assert.Equal(25, team.m_Roster.Count);
            Assert.Equal(200110, ((TeamPlayer)team.m_Roster[0]).m_Player.Id);
            Assert.Equal(Team.c_BenchSize, team.m_Roster.Cast<TeamPlayer>().Count(p => p.m_position == Role.Substitute));
            Assert.NotEqual(0, team.m_captainid);

            // The queued No answers a question asked during Create; the team is still made with id
            // 120015, the message 15 is shown twice, and the roster stays empty.
            Messages.Answers.Enqueue(DialogResult.No);
            AnswerNewId(120015);
            Pick.buttonCreate.PerformClick();
            Assert.Equal(new[] { 5060, 15, 15 }, Messages.Shown);
            Assert.Equal(120015, Current.Id);
            Assert.Empty(Current.m_Roster);

            // Without a formation in 801..899 the players are generated all the same.
            FifaEnvironment.Formations.Clear();
            AnswerNewId(120016);
            Pick.buttonCreate.PerformClick();
            Assert.Equal(25, Current.m_Roster.Count);
        }

        [Fact]
        public void T3_DeleteTakesTheTeamItsKitsLeaguePlaceAndNames()
        {
            // Deleting must remove the team from its league's list, every kit whose m_teamtechid
            // is its id, and its name string.
            Team team = SelectTeam(120011);
            League league = team.m_League;
            Pick.buttonDelete.PerformClick();

            Assert.DoesNotContain(team, league.m_TeamList.Cast<Team>());
            Assert.DoesNotContain(FifaEnvironment.Kits.Cast<Kit>(), k => k.m_teamtechid == 120011);
            Assert.Null(FifaEnvironment.Language.GetString(Language.TeamNameId(120011)));
        }

        [Fact]
        public void T4_CloneMakesAndShowsACopyWithItsKits()
        {
            // Clone makes a new Team object, shows it, and gives it as many kits as the source.
            Team team = SelectTeam(120010);
            Pick.buttonClone.PerformClick();

            Assert.NotSame(team, Current);
            Assert.Equal(team.m_KitList.Count, Current.m_KitList.Count);
        }

        [Fact]
        public void T5_RefreshReloadsTheShownTeam()
        {
            // The model is changed behind the page, so the control can only show 1950 if Refresh
            // rereads the Team.
            Team team = SelectTeam(120012);
            team.m_foundationyear = 1950;
            Pick.buttonRefresh.PerformClick();

            Assert.Equal(1950, (int)F<NumericUpDown>("numericFoundationYear").Value);
        }

        [Fact]
        public void T6_AvailablePlayersFollowTheFilterAndTheYoungButton()
        {
            ShowTab("pageTeamRoster");
            PickUpControl pick = F<PickUpControl>("pickUpAvailablePlayers");
            // Kept as a delegate so every call rereads the list after a filter change.
            Func<Player[]> shown = () => F<ListView>("listViewPlayersAvailable").Items.Cast<ListViewItem>().Select(i => (Player)i.Tag).ToArray();

            // Filter type 3 filters by role, matched against m_preferredposition1; type 0 with the
            // young button checked shows only players born in 1988 or later.
            pick.comboFilterType.SelectedIndex = 3;
            Role role = (Role)pick.comboFilterValue.SelectedItem;
            Assert.NotEmpty(shown());
            Assert.All(shown(), p => Assert.Equal(role.Id, p.m_preferredposition1));

            pick.comboFilterType.SelectedIndex = 0;
            pick.buttonYoungPlayer.Checked = true;
            Assert.NotEmpty(shown());
            Assert.All(shown(), p => Assert.True(p.m_birthdate.Year >= 1988));
        }

        [Fact]
        public void T7_GenericTabShowsTheTeamAndStoresTheRatingsAndTheId()
        {
            Team team = SelectTeam(120012);
            Assert.Equal(team.m_teamespntag, F<TextBox>("textEspnName").Text);
            // Team colour indexes are one-based, so colour 1 is palette entry 0.
            Assert.Equal(F<Color[]>("c_TeamColorPalette")[team.m_teamprimarycolor - 1], F<PictureBox>("pictureTeamPrimColor").BackColor);
            // The tracks write straight into the team: prestige, overall rating and chemistry.
            F<LabeledTrack>("numericStarsDomesticPrestige").Value = 4;
            F<LabeledTrack>("labeledTrackOverall").Value = 88;
            F<LabeledTrack>("labeledTrackChemistry").Value = 42;
            Assert.Equal(new[] { 4, 88, 42 }, new[] { team.m_domesticprestige, team.m_overallrating, team.m_teamchemistry });

            NumericUpDown id = F<NumericUpDown>("numericTeamId");
            // A taken id is refused with IdNotUnique, and both the team and the control keep
            // 120012.
            id.Value = 120011;
            Assert.Equal(new[] { MessageIds.IdNotUnique }, Messages.Shown);
            Assert.Equal(120012, team.Id);
            Assert.Equal(120012, (int)id.Value);
            // A free id moves the team to the new key in FifaEnvironment.Teams and also sets
            // m_assetid.
            id.Value = 120030;
            Assert.Same(team, FifaEnvironment.Teams.SearchId(120030));
            Assert.Equal(120030, team.m_assetid);
            // The free id is read before the click, because once the button assigns it, it is no
            // longer free.
            int free = FifaEnvironment.Teams.GetNewId();
            // Calling OnClick raises Click directly, without the visible and enabled checks that
            // PerformClick makes.
            Raise(F<Button>("buttonGetId"), "OnClick");
            Assert.Equal(free, team.Id);
        }

        [Fact]
        public void T8_GuiBannerAndLogoImportPreviewAndDelete()
        {
            Team team = SelectTeam(120010);
            ShowTab("pageTeamGui");
            // Importing a banner changes the team's banner and also the league banner preview.
            Assert.True(F<Viewer2D>("viewer2DGuiBanner").ImportImageFile(PngFile(256, 64, c_Red)));
            AssertColor(c_Red, team.GetGuiBanner());
            AssertColor(c_Red, F<Previewer>("previewerLeagueBanner").BackgroundImage);

            Viewer2D logo = F<Viewer2D>("viewer2DGuiLogo");
            Assert.True(logo.ImportFshFile(FshFile(32, 32, c_Red)));
            AssertColor(c_Red, team.GetGuiLogo());
            // Removing the GUI logo deletes its .fsh file from GuiFolder.
            Assert.True(logo.Remove());
            Assert.False(File.Exists(Path.Combine(FifaEnvironment.GuiFolder, team.GuiLogoBaseFileName() + ".fsh")));
        }

        [Fact]
        public void T9_GameLogoImportAndDelete()
        {
            Team team = SelectTeam(120011);
            Viewer2D logo = F<Viewer2D>("viewer2DGameLogo");
            Assert.True(logo.ImportImageFile(PngFile(32, 32, c_Red)));
            AssertColor(c_Red, team.GetGameLogo());
            // Removing the game logo deletes the file in ZdataFolder that Create wrote for new
            // teams.
            Assert.True(logo.Remove());
            Assert.False(File.Exists(Path.Combine(FifaEnvironment.ZdataFolder, team.GameLogoFileName())));
        }

        [Fact]
        public void T10_KitsTabSwitchesKitsAndShowsTexturesFontsAnd3DAndATeamWithoutKitsGetsAHomeKit()
        {
            Team team = SelectTeam(120010);
            ShowTab("pageTeamKits");
            // The away radio selects the kit with index 1 from the team's kit list.
            F<RadioButton>("radioAwayKit").Checked = true;
            Kit kit = F<Kit>("m_CurrentKit");
            Assert.Same(team.m_KitList.GetKit(120010, 1), kit);
            // Kit colour indexes into FifaEnvironment.Colors are one-based as well.
            Assert.Equal(((IdColor)FifaEnvironment.Colors[kit.m_jerseycolor1 - 1]).Color, F<PictureBox>("pictureJerseyColor1").BackColor);

            Assert.True(F<Viewer2D>("viewer2DKitTexture").ImportImageFile(PngFile(64, 64, c_Red)));
            AssertColor(c_Red, kit.GetKitTexture());
            Assert.True(F<Viewer2D>("viewer2DJerseyNumbers").ImportFshFile(FshFile(64, 32, c_Red)));
            // The jersey number image is stored as the font for the kit's number colour id, not on
            // the kit.
            AssertColor(c_Red, JerseyFont.GetJerseyFont(kit.m_jerseynumbercolorid));

            F<CheckBox>("checkLongSleeve").Checked = true;
            // Long sleeves switch the 3D model to a description that starts with "kit_", the
            // collar geometry and "L.x".
            Assert.StartsWith("kit_" + kit.m_collargeometry + "L.x", Field<string>(F<Viewer3D>("viewer3D"), "m_Description"));

            // A team without kits gets and shows a home kit.
            team = SelectTeam(Team.c_FreeAgentsId);
            Assert.Same(F<Kit>("m_CurrentKit"), team.m_KitList.GetKit(team.Id, 0));
            Assert.False(F<RadioButton>("radioAwayKit").Enabled);
        }

        [Fact]
        public void T11_BallTabShowsTheTeamBall()
        {
            Team team = SelectTeam(120010);
            ShowTab("pageTeamBall");
            // The ball number comes from m_balltype, and a picture must be loaded for it.
            Assert.Equal(team.m_balltype, (int)F<NumericUpDown>("numericBall").Value);
            Assert.NotNull(F<Viewer2D>("viewer2DBall").Picture);
        }

        [Fact]
        public void T12_AnImportedAdboardIsStoredBySave()
        {
            Team team = SelectTeam(120010);
            ShowTab("pageTeamAdboard");
            Assert.True(F<Viewer2D>("viewer2DAdboard").ImportImageFile(PngFile(128, 32, c_Red)));
            // Importing alone leaves the stored adboard unchanged; only the save button writes it.
            Assert.NotEqual(c_Red.ToArgb(), Team.GetAdboard(team.m_adboardid).GetPixel(2, 2).ToArgb());

            Raise(F<Button>("buttonSaveAdboards"), "OnClick");
            AssertColor(c_Red, Team.GetAdboard(team.m_adboardid));
        }

        [Fact]
        public void T13_AnImportedFlagIsStoredBySave()
        {
            Team team = SelectTeam(120011);
            ShowTab("pageTeamFlags");
            // Flag viewer 1 maps to the team's flag 1, which also changes only after saving.
            Assert.True(F<Viewer2D[]>("m_FlagViewers")[1].ImportImageFile(PngFile(64, 32, c_Red)));
            Raise(F<Button>("buttonSaveFlags"), "OnClick");
            AssertColor(c_Red, team.GetFlag(1));
        }

        [Fact]
        public void T14_FormationTabListsTheRoles()
        {
            Team team = SelectTeam(120011);
            ShowTab("pageTeamFormation");
            ListView list = F<ListView>("listViewFormationRoles");
            // The formation list has one row per role, 11 in all, with the role's text in the
            // second column.
            Assert.Equal(11, list.Items.Count);
            Assert.Equal(team.m_Formation.PlayingRoles[10].ToString(), list.Items[10].SubItems[1].Text);
        }

        [Fact]
        public void T15_RosterTabListsTheTeamPlayers()
        {
            Team team = SelectTeam(120012);
            ShowTab("pageTeamRoster");
            ListView list = F<ListView>("listViewTeamPlayers");
            // Rows follow roster order and carry the Player in Tag; the first column is the jersey
            // number.
            Assert.Equal(team.m_Roster.Cast<TeamPlayer>().Select(p => p.m_Player), list.Items.Cast<ListViewItem>().Select(i => (Player)i.Tag));
            Assert.Equal(((TeamPlayer)team.m_Roster[0]).m_jerseynumber.ToString(), list.Items[0].Text);
        }
    }
}
