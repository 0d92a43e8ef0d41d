/* ----------------------------------------------------- * 
 * Namespace: CreationMaster09
 * Class: TeamForm
 * 
 * This class is used to create/edit the teams.
/* ----------------------------------------------------- */

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using FifaLibrary09;
using FifaControls09;

namespace CreationMaster09
{
    public partial class TeamForm : Form
    {
        #region Team form initialization
        /// <summary>
        /// Wires the pick-up lists, the picture viewers and the labeled tracks to this form's
        /// handlers. The handlers read m_CurrentTeam and m_CurrentKit, so they are meaningful only
        /// after LoadTeam has set a team.
        /// </summary>
        public TeamForm()
        {
            InitializeComponent();

            // The pick-up list callbacks.
            pickUpControl.SelectObject = new PickUpControl.PickUpCallback(SelectTeam);
            pickUpControl.CreateObject = new PickUpControl.PickUpCallback(CreateTeam);
            pickUpControl.DeleteObject = new PickUpControl.PickUpCallback(DeleteTeam);
            pickUpControl.CloneObject = new PickUpControl.PickUpCallback(CloneTeam);
            pickUpControl.RefreshObject = new PickUpControl.PickUpCallback(RefreshTeam);
            pickUpAvailablePlayers.FilterChanged = new PickUpControl.PickUpCallback(AvailablePlayersFilterChanged);

            // The jersey and shorts number viewers get no delete handler, so SetViewer hides their
            // remove button.
            SetViewer(viewer2DGuiLogo, ImportFshGuiLogo, ImportImageGuiLogo, ExportFshGuiLogo, DeleteGuiLogo);
            SetViewer(viewer2DGuiBanner, ImportFshGuiBanner, ImportImageGuiBanner, ExportFshGuiBanner, DeleteGuiBanner);
            SetViewer(viewer2DGameLogo, ImportFshGameLogo, ImportImageGameLogo, ExportFshGameLogo, DeleteGameLogo);
            SetViewer(viewer2DJerseyNumbers, ImportFshJerseyNumbers, ImportImageJerseyNumbers, ExportFshJerseyNumbers, null);
            SetViewer(viewer2DShortsNumbers, ImportFshShortsNumbers, ImportImageShortsNumbers, ExportFshShortsNumbers, null);
            SetViewer(viewer2DKitTexture, ImportFshKitTexture, ImportImageKitTexture, ExportFshKitTexture, DeleteKitTexture);
            SetViewer(viewer2DMiniKit, ImportFshMiniKit, ImportImageMiniKit, ExportFshMiniKit, DeleteMiniKit);
            // Flags and adboards take images only, stored by their save buttons.
            foreach (Viewer2D viewer in m_FlagViewers)
            {
                // Each flag viewer gets only an image import handler. ImportImageFlag just enables
                // the save button, and buttonSaveFlags_Click later writes every flag viewer by its
                // index.
                SetViewer(viewer, null, ImportImageFlag, null, null);
            }
            SetViewer(viewer2DAdboard, null, ImportImageAdboard, null, null);

            // These callbacks copy each control's new value straight into the current team. Each
            // one does nothing while no team is loaded.
            numericStarsDomesticPrestige.ValueChanged = new LabeledTrack.ValueChangedCallback(DomesticPrestigeChanged);
            numericStarsInternationalPrestige.ValueChanged = new LabeledTrack.ValueChangedCallback(InternationalPrestigeChanged);
            labeledTrackOverall.ValueChanged = new LabeledTrack.ValueChangedCallback(OverallChanged);
            labeledTrackChemistry.ValueChanged = new LabeledTrack.ValueChangedCallback(ChemistryChanged);
        }

        // Hands the handlers to the viewer and shows its buttons; the buttons of a missing
        // handler are hidden.
        private static void SetViewer(Viewer2D viewer, Viewer2D.FshImportHandler fshImport, Viewer2D.ImageImportHandler imageImport,
            Viewer2D.FshExportHandler fshExport, Viewer2D.ImageDeleteHandler delete)
        {
            viewer.FshImport = fshImport;
            viewer.ImageImport = imageImport;
            viewer.FshExport = fshExport;
            viewer.ImageDelete = delete;
            viewer.ButtonStripVisible = true;
            viewer.buttonImportFsh.Visible = fshImport != null;
            viewer.buttonExportFsh.Visible = fshExport != null;
            viewer.buttonRemove.Visible = delete != null;
        }

        private void TeamForm_Load(object sender, EventArgs e)
        {
            // LoadTeam returns at once until this flag is set, so no team is shown before the form
            // has loaded.
            m_IsLoaded = true;
            Preset();
        }

        /// <summary>
        /// Points the id dialog at the team collection, fills the filter lists, caps the numeric
        /// controls and fills the combo boxes. RefreshTeam calls it again so that the lists pick up
        /// changes made elsewhere.
        /// </summary>
        public void Preset()
        {
            m_NewIdCreator.IdList = FifaEnvironment.Teams;
            m_NewIdCreator.CmsFileName = FifaEnvironment.LaunchDir + "\\CMS\\Cms_Teams.xml";

            // The filter entries are null, the leagues and the countries.
            pickUpControl.FilterValues = new IdArrayList[] 
	        {
                null,
		        FifaEnvironment.Leagues,
                FifaEnvironment.Countries
	        };

            // Each numeric control's Maximum is taken from the largest value the matching database
            // field allows, so the control cannot hold a value outside that field's range.
            numericBall.Maximum = FifaEnvironment.FifaDb.Table[TI.teams].TableDescriptor.MaxValues[Team.teballtypefield];
            numericAdboards.Maximum = FifaEnvironment.FifaDb.Table[TI.teams].TableDescriptor.MaxValues[Team.teadboardidfield];
            numericShortsNumberColorId.Maximum = FifaEnvironment.FifaDb.Table[TI.teamkits].TableDescriptor.MaxValues[Kit.txsnccnfield];
            numericJerseyNumberColorId.Maximum = FifaEnvironment.FifaDb.Table[TI.teamkits].TableDescriptor.MaxValues[Kit.txsncpcnfield];
            numericCollar.Maximum = FifaEnvironment.FifaDb.Table[TI.teamkits].TableDescriptor.MaxValues[Kit.txcolgeometryfield];
            numericTeamId.Maximum = FifaEnvironment.FifaDb.Table[TI.teams].TableDescriptor.MaxValues[Team.teteamidfield];
            RefreshComboBoxes();

            // The available-players list is cleared here and is only filled again when its filter
            // changes.
            pickUpAvailablePlayers.ObjectList = null;
            pickUpAvailablePlayers.FilterValues = new IdArrayList[]
            {
                null,
                FifaEnvironment.Teams,
                FifaEnvironment.Countries,
                FifaEnvironment.Roles,
                FifaEnvironment.FreeAgents,
            };
            pickUpAvailablePlayers.comboFilterValue.Width = 300;

            // The team list is assigned last, after the filters, maxima and combo lists are in
            // place.
            pickUpControl.ObjectList = FifaEnvironment.Teams;
        }
        #endregion

        #region Roster management routines
        /// <summary>
        /// Called when a team is picked in the list. It repaints the form, then loads the team, and
        /// returns the same team.
        /// </summary>
        Team SelectTeam(object sender, object obj)
        {
            Team team = (Team)obj;
            Refresh();
            LoadTeam(team);
            
            return team;
        }

        /// <summary>
        /// Asks for a new id and builds a team for it. It returns null when the dialog yields no
        /// object. Otherwise the team gets a default formation, settings copied from the team now
        /// shown, a template game logo and, if the user agrees, up to 25 generated players.
        /// </summary>
        Team CreateTeam(object sender, object obj)
        {
            DialogResult result = m_NewIdCreator.ShowDialog();
            
            // With no object, message 5060 is shown only if the dialog was closed with OK, and it
            // is given the rejected NewId.
            if (m_NewIdCreator.NewObject == null)
            {
                if (result == DialogResult.OK)
                    FifaEnvironment.UserMessages.ShowMessage(5060, m_NewIdCreator.NewId);

                return null;
            }

            Team team = (Team)m_NewIdCreator.NewObject;
            // A name given in the dialog becomes the team's short, full and standard name all at
            // once.
            if (m_NewIdCreator.NewName != null && team != null)
            {
                team.m_ShortName = m_NewIdCreator.NewName;
                team.m_FullName = team.m_ShortName;
                team.m_Name = team.m_ShortName;
            }

            Formation formation = null;
            // Takes the lowest formation id from 801 to 899 that exists. If none exists, formation
            // stays null and the team keeps whatever formation it was created with.
            for (int f = 801; f < 900; f++)
            {
                formation = (Formation)FifaEnvironment.Formations.SearchId(f);
                if (formation != null) break;
            }

            if (formation != null)
            {
                team.m_Formation = formation;

                team.m_defaultformationid = formation.Id;
                team.m_formationid = formation.Id;
            }

            // The team shown when the new team is created acts as the template for country, youth,
            // primary and secondary countries, adboard, ball and speech settings.
            if (m_CurrentTeam != null) 
            {
                team.m_Country = m_CurrentTeam.m_Country;
                team.m_YouthCountry = m_CurrentTeam.m_YouthCountry;
                team.m_PrimaryCountry = m_CurrentTeam.m_PrimaryCountry;
                team.m_SecondaryCountry = m_CurrentTeam.m_SecondaryCountry;
                team.m_adboardid = m_CurrentTeam.m_adboardid;
                team.m_balltype = m_CurrentTeam.m_balltype;
                team.m_speechcountryid = m_CurrentTeam.m_speechcountryid;
            }

            // The game logo is always set from this template file, whatever the current team's
            // logo is.
            Fsh fsh = new Fsh(FifaEnvironment.LaunchDir + "\\Templates\\t122__null.fsh");
            team.SetGameLogo(fsh);

            DialogResult gen_result = FifaEnvironment.UserMessages.ShowMessage(15);

            // Any answer other than No or Cancel, including OK or Yes, generates the players.
            if (gen_result != DialogResult.No && gen_result != DialogResult.Cancel)
            {
                TeamPlayer[] teamPlayers = new TeamPlayer[25];

                // Add generic characters
                int firstpersonid = -1;
                // Player ids are derived from the team id in blocks of 25. For example, team
                // 120011 gives 1 * 25 + 200010 = 200035, so ids 200035 to 200059. Below 120000 the
                // block comes from the country whose national team id matches. A country with id 5
                // gives 60125 to 60149. With no matching country, firstpersonid stays -1 and free
                // ids are used instead.
                if (team.Id < 120000)
                {
                    // National team
                    Country country = FifaEnvironment.Countries.SearchNationalTeamId(team.Id);
                    if (country != null)
                        firstpersonid = country.Id * 25 + 60000;
                }
                else
                {
                    // Club team
                    firstpersonid = (team.Id - 120010) * 25 + 200010;
                }

                for (int p = 0; p < 25; p++)
                {
                    Player player = null;
                    if (firstpersonid < 0)
                    {
                        // asking for a free Id
                        player = (Player)FifaEnvironment.Players.CreateNewId();
                    }
                    else
                    {
                        // Requested Id
                        // Will check if already taken
                        // and if outside Id range
                        player = (Player)FifaEnvironment.Players.CreateNewId(firstpersonid + p);
                    }

                    // The first id that cannot be created ends the loop. The team then gets fewer
                    // than 25 players, and the later slots of teamPlayers stay null.
                    if (player == null) break;

                    // Generated players take the nationality of the team that was shown when
                    // creation began, not that of the new team.
                    if (m_CurrentTeam != null && m_CurrentTeam.m_Country != null)
                    {
                        player.m_Country = m_CurrentTeam.m_Country;
                        player.m_nationality = m_CurrentTeam.m_Country.Id;
                    }

                    teamPlayers[p] = new TeamPlayer(player);
                    if (team.m_Formation == null)
                    {
                        // team.m_Formation is only set above when an id from 801 to 899 exists;
                        // without one the players keep the position they were created with.
                    }
                    else if (p < 11)
                    {
                        player.m_preferredposition1 = team.m_Formation.PlayingRoles[p].Id;
                    }
                    else
                    {
                        player.m_preferredposition1 = team.m_Formation.PlayingRoles[(p * 3) % 11].Id;
                    }
                    
                    team.AddTeamPlayer(teamPlayers[p]);
                }

                // Roles are assigned first, then bench, captain and set-piece takers, all from the
                // players actually added.
                team.AssignRoles();

                team.AssignBench();
                team.AssignCaptain();
                team.AssignFreeKick();
                team.AssignPenalty();
                team.AssignLeftCorner();
                team.AssignRightCorner();
            }

            return team;
        }

        /// <summary>
        /// Removes the team's kits from the global kit collection, then the team itself, its league
        /// membership and its language strings. It clears m_CurrentTeam and returns null, so no
        /// team is selected afterwards.
        /// </summary>
        Team DeleteTeam(object sender, object obj)
        {
            Team team = (Team)obj;
            foreach (Kit kit in team.m_KitList)
            {
                FifaEnvironment.Kits.RemoveId(kit);
            }

            FifaEnvironment.Teams.DeleteTeam(team);

            if (team.m_League != null)
            {
                team.m_League.RemoveTeam(team);
            }

            FifaEnvironment.Language.RemoveTeamStrings(team.Id);
            
            m_CurrentTeam = null;
            return null;
        }
        
        /// <summary>
        /// Returns whatever CloneId yields for the team.
        /// </summary>
        Team CloneTeam(object sender, object obj)
        {
            Team team = (Team)obj;
            return (Team)FifaEnvironment.Teams.CloneId(team);
        }

        /// <summary>
        /// Preset rebuilds the lists first. ReloadTeam then forces the kit selection to run again
        /// for the team already shown.
        /// </summary>
        public Team RefreshTeam(object sender, object obj)
        {
            Preset(); // Refresh the combo lists

            ReloadTeam(m_CurrentTeam);

            return m_CurrentTeam;
        }

        #endregion

        #region Available players routines

        Team AvailablePlayersFilterChanged(object sender, object obj)
        {
            // While m_ChangeAvailablePlayerFlag is false, filter changes are ignored.
            if (m_ChangeAvailablePlayerFlag == false) return null;

            m_CurrentAvailableTeam = null;

            // The runtime type name is compared exactly, so only an object whose class is named
            // Team is remembered as the current available team. Any other filter object is still
            // passed on as the list filter.
            if (obj != null && obj.GetType().Name == "Team")
            {
                m_CurrentAvailableTeam = (Team)obj;
            }
            bool young = pickUpAvailablePlayers.buttonYoungPlayer.Checked;
            InitListViewPlayersAvailable((IdObject)obj, young);

            return null;
        }

        public void InitListViewTeamPlayers(Roster roster)
        {
            // BeginUpdate and EndUpdate stop the list from repainting as each row is added.
            listViewTeamPlayers.BeginUpdate();
            listViewTeamPlayers.Items.Clear();
            foreach (TeamPlayer teamPlayer in roster)
            {
                // The position is a role id, or the substitute or reserve role.
                ListViewItem item = new ListViewItem(teamPlayer.m_jerseynumber.ToString());
                item.SubItems.Add(teamPlayer.ToString());
                // Convert.ToString of a null lookup gives an empty string, so a position id with
                // no role shows as an empty cell.
                item.SubItems.Add(Convert.ToString(FifaEnvironment.Roles.SearchId(teamPlayer.m_position)));
                item.SubItems.Add(teamPlayer.m_Player.m_overallrating.ToString());
                // Tag keeps the Player, not the TeamPlayer, for each row.
                item.Tag = teamPlayer.m_Player;
                listViewTeamPlayers.Items.Add(item);
            }
            listViewTeamPlayers.EndUpdate();
        }

        public void InitListViewPlayersAvailable(IdObject filter, bool young)
        {
            // Young players are those 21 or younger in the year of the game's season.
            const int c_SeasonYear = 2009;
            const int c_YoungAge = 21;

            listViewPlayersAvailable.BeginUpdate();
            listViewPlayersAvailable.Items.Clear();
            // Filter receives the selected filter object, which can be null, a team, a country, a
            // role or the free-agent list.
            foreach (Player player in FifaEnvironment.Players.Filter(filter))
            {
                // Age is counted by year only, with birthdays ignored. Born 1988 gives 2009 - 1988
                // = 21 and the player is kept. Born 1987 gives 22 and the player is skipped.
                if (young && c_SeasonYear - player.m_birthdate.Year > c_YoungAge) continue;

                ListViewItem item = new ListViewItem(player.ToString());
                item.SubItems.Add(player.Id.ToString());
                item.SubItems.Add(Convert.ToString(FifaEnvironment.Roles.SearchId(player.m_preferredposition1)));
                item.SubItems.Add(player.m_overallrating.ToString());
                item.Tag = player;
                listViewPlayersAvailable.Items.Add(item);
            }
            listViewPlayersAvailable.EndUpdate();
        }

        #endregion

        #region Picture routines

        // Gui Logo


        bool ImportFshGuiLogo(object sender, Fsh fsh)
        { 
            return m_CurrentTeam.SetGuiLogo(fsh);
        }

        bool ImportImageGuiLogo(object sender, Bitmap bitmap)
        {
            return m_CurrentTeam.SetGuiLogo(bitmap);
        }

        /// <summary>
        /// GUI pictures are exported by base file name. The game-logo and kit exports below go
        /// through AskAndExportFromZdata with the folder instead.
        /// </summary>
        bool ExportFshGuiLogo(object sender)
        { 
            string basefilename = m_CurrentTeam.GuiLogoBaseFileName();

            return FifaEnvironment.AskAndExportFromGui(basefilename);
        }

        bool DeleteGuiLogo(object sender)
        {        
            return m_CurrentTeam.DeleteGuiLogo();
        }

        // Gui banner

        bool ImportFshGuiBanner(object sender, Fsh fsh)
        {
            // viewer2DGuiBanner takes the new picture only after this returns, so the preview is
            // made from the imported banner itself, once it is stored.
            if (!m_CurrentTeam.SetGuiBanner(fsh)) return false;
            previewerLeagueBanner.Show(fsh.Bitmap, 0, 20, 257, 34);
            return true;
        }

        bool ImportImageGuiBanner(object sender, Bitmap bitmap)
        {
            if (!m_CurrentTeam.SetGuiBanner(bitmap)) return false;
            // The banner preview uses the same source rectangle as LoadGuiPage.
            previewerLeagueBanner.Show(bitmap, 0, 20, 257, 34);
            return true;
        }

        bool ExportFshGuiBanner(object sender)
        {
            string basefilename = m_CurrentTeam.GuiBannerBaseFileName();

            return FifaEnvironment.AskAndExportFromGui(basefilename);
        }

        bool DeleteGuiBanner(object sender)
        {
            if (!m_CurrentTeam.DeleteGuiBanner()) return false;
            // After a delete, the preview is handed null to show that no banner is left.
            previewerLeagueBanner.Show(null, 0, 20, 257, 34);
            return true;
        }

        // Game Logo

        bool ImportFshGameLogo(object sender, Fsh fsh)
        {
            return m_CurrentTeam.SetGameLogo(fsh);
        }

        bool ImportImageGameLogo(object sender, Bitmap bitmap)
        {
            return m_CurrentTeam.SetGameLogo(bitmap);
        }

        bool ExportFshGameLogo(object sender)
        {
            string basefilename = m_CurrentTeam.GameLogoFileName();

            // m_CurrentTeamFolder is passed by ref, so the call can change it, and the next export
            // of any picture starts from the changed value.
            return FifaEnvironment.AskAndExportFromZdata(basefilename, ref m_CurrentTeamFolder);
        }

        bool DeleteGameLogo(object sender)
        {
            return m_CurrentTeam.DeleteGameLogo();
        }

        // Jersey numbers

        bool ImportFshJerseyNumbers(object sender, Fsh fsh)
        {
            // Jersey fonts are stored under the kit's jersey number colour id, not under the team.
            // LoadKitPage reads them back by the same id, so every kit with that id shows what is
            // imported here.
            return JerseyFont.SetJerseyFont(m_CurrentKit.m_jerseynumbercolorid, fsh);
        }

        bool ImportImageJerseyNumbers(object sender, Bitmap bitmap)
        {
            return JerseyFont.SetJerseyFont(m_CurrentKit.m_jerseynumbercolorid, bitmap);
        }

        bool ExportFshJerseyNumbers(object sender)
        {
            string basefilename = JerseyFont.JerseyFontFileName(m_CurrentKit.m_jerseynumbercolorid);

            return FifaEnvironment.AskAndExportFromZdata(basefilename, ref m_CurrentTeamFolder);
        }


        // Shorts numbers

        bool ImportFshShortsNumbers(object sender, Fsh fsh)
        {
            // Shorts fonts are keyed by the kit's shorts number colour id, in the same way as the
            // jersey fonts.
            return ShortsFont.SetShortsFont(m_CurrentKit.m_shortsnumbercolorid, fsh); 
        }

        bool ImportImageShortsNumbers(object sender, Bitmap bitmap)
        {
            return ShortsFont.SetShortsFont(m_CurrentKit.m_shortsnumbercolorid, bitmap);
        }

        bool ExportFshShortsNumbers(object sender)
        {
            string basefilename = ShortsFont.ShortsFontFileName(m_CurrentKit.m_shortsnumbercolorid);

            return FifaEnvironment.AskAndExportFromZdata(basefilename, ref m_CurrentTeamFolder);
        }


        // events


        void DomesticPrestigeChanged(object sender, int value)
        {
            if (m_CurrentTeam != null)
            {
                m_CurrentTeam.m_domesticprestige = value;
            }
        }

        void InternationalPrestigeChanged(object sender, int value)
        {
            if (m_CurrentTeam != null)
            {
                m_CurrentTeam.m_internationalprestige = value;
            }
        }

        void OverallChanged(object sender, int value)
        {
            if (m_CurrentTeam != null)
            {
                m_CurrentTeam.m_overallrating = value;
            }
        }

        void ChemistryChanged(object sender, int value)
        {
            if (m_CurrentTeam != null)
            {
                m_CurrentTeam.m_teamchemistry = value;
            }
        }


        /// <summary>
        /// Returning true lets the viewer keep the imported picture. Nothing is stored until the
        /// save button is clicked.
        /// </summary>
        bool ImportImageFlag(object sender, Bitmap bitmap)
        {
            buttonSaveFlags.Enabled = true;
            return true; // continue
        }

        bool ImportImageAdboard(object sender, Bitmap bitmap)
        {
            buttonSaveAdboards.Enabled = true;
            return true;
        }

        public void RefreshBall(Ball ball)
        {
            // The ball picture is looked up by the ball's id, so ball must not be null.
            viewer2DBall.Picture = Team.GetBallPicture(ball.Id);
        }

        // Shows the stored pictures, so there is nothing to save until an import.
        public void GetAndShowAdboards()
        {
            // The adboard picture is fetched by the team's adboard id, not by the team.
            viewer2DAdboard.Picture = Team.GetAdboard(m_CurrentTeam.m_adboardid);
            buttonSaveAdboards.Enabled = false;
        }

        public void GetAndShowFlags()
        {
            for (int i = 0; i < m_FlagViewers.Length; i++)
            {
                // Viewer i shows flag i of the current team. m_FlagViewers fixes how many flags
                // are read.
                m_FlagViewers[i].Picture = m_CurrentTeam.GetFlag(i);
            }
            buttonSaveFlags.Enabled = false;
        }

        // The adboard picture belongs to the adboard id, which other teams may share.
        private void buttonSaveAdboards_Click(object sender, EventArgs e)
        {
            // The picture is saved under the adboard id, so the save affects every team with that
            // id.
            Team.SetAdboard(m_CurrentTeam.m_adboardid, (Bitmap)viewer2DAdboard.Picture);
            buttonSaveAdboards.Enabled = false;
        }

        private void buttonSaveFlags_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < m_FlagViewers.Length; i++)
            {
                // Every flag viewer is written back, including those that were not changed.
                m_CurrentTeam.SetFlag(i, (Bitmap)m_FlagViewers[i].Picture);
            }
            buttonSaveFlags.Enabled = false;
        }

        // Kit
        bool ImportFshKitTexture(object sender, Fsh fsh)
        {
            return m_CurrentKit.SetKitTexture(fsh);
        }

        bool ImportImageKitTexture(object sender, Bitmap bitmap)
        {
            // The wait cursor is reset on both the success and the failure path.
            Cursor.Current = Cursors.WaitCursor;
            bool result = m_CurrentKit.SetKitTexture(bitmap);
            if (result)
            {
                // The viewer takes the imported picture only after this returns, so the 3D
                // texture is made from the imported picture itself.
                viewer2DKitTexture.Picture = bitmap;
                ShowKit3D();
            }
            Cursor.Current = Cursors.Default;
            return result;
        }

        bool ExportFshKitTexture(object sender)
        {
            string basefilename = m_CurrentKit.KitTextureFileName();

            return FifaEnvironment.AskAndExportFromZdata(basefilename, ref m_CurrentTeamFolder);
        }

        bool DeleteKitTexture(object sender)
        {
            return m_CurrentKit.DeleteKitTexture();
        }

        bool ImportFshMiniKit(object sender, Fsh fsh)
        {
            return m_CurrentKit.SetMiniKit(fsh);
        }

        bool ImportImageMiniKit(object sender, Bitmap bitmap)
        {
            return m_CurrentKit.SetMiniKit(bitmap);
        }

        bool ExportFshMiniKit(object sender)
        {
            string basefilename = m_CurrentKit.MiniKitBaseFileName();

            return FifaEnvironment.AskAndExportFromGui(basefilename);
        }

        bool DeleteMiniKit(object sender)
        {
            return m_CurrentKit.DeleteMiniKit();
        }


        #endregion

        #region Current team management

        /// <summary>
        /// Clearing m_CurrentTeam makes LoadTeam see a different team, so the kit selection runs
        /// again even when the same team is passed.
        /// </summary>
        public void ReloadTeam(Team team)
        {
            // force reload
            m_CurrentTeam = null;
            LoadTeam(team);
        }

        /// <summary>
        /// The kit and radio selection is redone only when the team changes. m_CurrentTeam is
        /// assigned after it, and UpdateCurrentPage then fills only the visible tab.
        /// </summary>
        public void LoadTeam(Team team)
        {
            if (!m_IsLoaded) return;

            if (m_CurrentTeam != team)
            {
                // With the flag off, radioKit_CheckedChanged ignores the radio changes below.
                // Without it, the handler would look up a kit while m_CurrentTeam still points to
                // the previous team.
                m_ChangeKitFlag = false;

                // The kit type is read from the radio that is currently checked, so switching
                // teams tries to keep the same kind of kit.
                int kittype = 0;
                if (radioHomeKit.Checked) kittype = 0;
                else if (radioAwayKit.Checked) kittype = 1;
                else if (radioGoalkeeperKit.Checked) kittype = 2;
                else if (radioThirdKit.Checked) kittype = 3;

                if (team.m_KitList.Count > 0)
                {
                    m_CurrentKitList = team.m_KitList;

                    // If the new team has no kit of that type, its first kit is used. The radio is
                    // then set to match that kit. For example, with Away checked and a team that
                    // has only a home kit, the home kit is chosen and Home becomes checked.
                    if (m_CurrentKitList.IsKitUsed(team.Id, kittype))
                    {
                        m_CurrentKit = m_CurrentKitList.GetKit(team.Id, kittype);
                    }
                    else
                    {
                        m_CurrentKit = (Kit)m_CurrentKitList[0];
                    }

                    switch (m_CurrentKit.m_kittype)
                    {
                        case 0:
                            radioHomeKit.Checked = true;
                            break;
                        case 1:
                            radioAwayKit.Checked = true;
                            break;
                        case 2:
                            radioGoalkeeperKit.Checked = true;
                            break;
                        case 3:
                            radioThirdKit.Checked = true;
                            break;
                        // A kit type outside 0 to 3 leaves the radios as they are.
                        default:
                            break;
                    }
                }
                else
                {
                    // Team with no kit, at least create the home kit
                    m_CurrentKit = new Kit(team.Id,0);
                    // The new home kit is added both to the team's list and to the global kit
                    // collection.
                    team.m_KitList.InsertId(m_CurrentKit);
                    FifaEnvironment.Kits.InsertId(m_CurrentKit);
                    // The kit page reads the kits from this list, so it must be the team's.
                    m_CurrentKitList = team.m_KitList;
                    radioHomeKit.Checked = true;
                }

                m_ChangeKitFlag = true;
            }

            m_CurrentTeam = team;

            UpdateCurrentPage();
        }

        /// <summary>
        /// Only the selected tab is filled. Other tabs are filled when they are selected, through
        /// tabEditTeam_SelectedIndexChanged.
        /// </summary>
        public void UpdateCurrentPage()
        {
            TabPage page = tabEditTeam.SelectedTab;

            if (page == pageTeamBall)
            {
                LoadBallPage();
            }
            else if (page == pageTeamAdboard)
            {
                LoadAdboardPage();
            }
            else if (page == pageTeamFlags)
            {
                LoadFlagsPage();
            }
            else if (page == pageTeamGui)
            {
                LoadGuiPage();
            }
            else if (page == pageTeamKits)
            {
                LoadKitPage();
            }
            else if (page == pageTeamGeneric)
            {
                LoadGenericPage();
            }
            else if (page == pageTeamFormation)
            {
                LoadFormationPage();
            }
            else if (page == pageTeamRoster)
            {
                LoadRosterPage();
            }
        }

        public void RefreshComboBoxes()
        {
            // Each list is rebuilt only when its item count differs from its source collection, so
            // a collection of the same size keeps the items already loaded.
            if (comboStadiums.Items.Count != FifaEnvironment.Stadiums.Count)
            {
                comboStadiums.Items.Clear();
                comboStadiums.Items.AddRange(FifaEnvironment.Stadiums.ToArray());
            }

            // The training list is filled once, while empty, with stadiums 38 and 39. Each one is
            // added only if it exists.
            if (comboTrainingStadium.Items.Count == 0)
            {
                // Only 2 training stadiums
                comboTrainingStadium.Items.Clear();

                Stadium stadium = (Stadium)FifaEnvironment.Stadiums.SearchId(38);
                if (stadium != null) comboTrainingStadium.Items.Add(stadium);

                stadium = (Stadium)FifaEnvironment.Stadiums.SearchId(39);
                if (stadium != null) comboTrainingStadium.Items.Add(stadium);
            }

            if (comboOpponent.Items.Count != FifaEnvironment.Teams.Count)
            {
                comboOpponent.Items.Clear();
                comboOpponent.Items.AddRange(FifaEnvironment.Teams.ToArray());
            }

            if (comboYouthPlayers.Items.Count != FifaEnvironment.Countries.Count)
            {
                comboYouthPlayers.Items.Clear();
                comboYouthPlayers.Items.AddRange(FifaEnvironment.Countries.ToArray());
            }

            if (comboPrimaryPlayers.Items.Count != FifaEnvironment.Countries.Count)
            {
                comboPrimaryPlayers.Items.Clear();
                comboPrimaryPlayers.Items.AddRange(FifaEnvironment.Countries.ToArray());
            }

            if (comboSecondaryPlayers.Items.Count != FifaEnvironment.Countries.Count)
            {
                comboSecondaryPlayers.Items.Clear();
                comboSecondaryPlayers.Items.AddRange(FifaEnvironment.Countries.ToArray());
            }

            if (comboTeamCountry.Items.Count != FifaEnvironment.Countries.Count)
            {
                comboTeamCountry.Items.Clear();
                comboTeamCountry.Items.AddRange(FifaEnvironment.Countries.ToArray());
            }

            
        }

        public void LoadGenericPage()
        {
            // Setting this value raises numericTeamId_ValueChanged, which returns early because
            // the value equals the current team's id.
            numericTeamId.Value = m_CurrentTeam.Id;
            
            viewer2DGameLogo.Picture = m_CurrentTeam.GetGameLogo();

            numericFoundationYear.Value = m_CurrentTeam.m_foundationyear;

            numericEspnId.Value = m_CurrentTeam.m_teamespnid;
            textEspnName.Text = m_CurrentTeam.m_teamespntag;


            // The combo lists are refreshed before items are selected, so the team's stadiums,
            // opponent and countries are present to select.
            RefreshComboBoxes();

            // Update team pointers
            comboStadiums.SelectedItem = m_CurrentTeam.m_Stadium;
            comboTrainingStadium.SelectedItem = m_CurrentTeam.m_TrainingStadium;
            comboOpponent.SelectedItem = m_CurrentTeam.m_OpponentTeam;

            // The crowd size and the speech country id are used directly as list indexes.
            domainHomeCrowd.SelectedIndex = m_CurrentTeam.m_homecrowdsize;
            
            comboSpeechLanguage.SelectedIndex = m_CurrentTeam.m_speechcountryid;
            comboYouthPlayers.SelectedItem = m_CurrentTeam.m_YouthCountry;
            comboPrimaryPlayers.SelectedItem = m_CurrentTeam.m_PrimaryCountry;
            comboSecondaryPlayers.SelectedItem = m_CurrentTeam.m_SecondaryCountry;

            comboTeamCountry.SelectedItem = m_CurrentTeam.m_Country;
            // The country can be edited only when m_nationalityid is 0.
            comboTeamCountry.Enabled = m_CurrentTeam.m_nationalityid == 0;

            // Team name
            textDatabaseTeamName.Text = m_CurrentTeam.m_teamname;

            // Team full name
            checkSaveFullName.Checked = m_CurrentTeam.m_SaveFullName;
            labelFullTeamName.Visible = m_CurrentTeam.m_SaveFullName;
            textFullTeamName.Visible = m_CurrentTeam.m_SaveFullName;
            textFullTeamName.Text = m_CurrentTeam.m_FullName;

            textStandardTeamName.Text = m_CurrentTeam.m_Name;
            textShortTeamName.Text = m_CurrentTeam.m_ShortName;

            numericInitialBudget.Value = m_CurrentTeam.m_initialtransferbudget;
            numericStarsDomesticPrestige.Value = m_CurrentTeam.m_domesticprestige;
            numericStarsInternationalPrestige.Value = m_CurrentTeam.m_internationalprestige;

            // Team colour numbers start at 1, so colour 1 maps to palette entry 0.
            pictureTeamPrimColor.BackColor = c_TeamColorPalette[m_CurrentTeam.m_teamprimarycolor - 1];
            pictureTeamSecColor.BackColor = c_TeamColorPalette[m_CurrentTeam.m_teamsecondarycolor - 1];

            labeledTrackChemistry.Value = m_CurrentTeam.m_teamchemistry;

            labeledTrackOverall.Value = m_CurrentTeam.m_overallrating;
            // The rating estimated from the roster is shown beside the stored overall rating and
            // is not written to the team.
            int overall = m_CurrentTeam.m_Roster.EstimateOverall();
            textCalculatedOverall.Text = overall.ToString();
        }

        public void LoadGuiPage()
        {
            Refresh();

            viewer2DGuiBanner.Picture = m_CurrentTeam.GetGuiBanner();
            // The preview is taken from the picture the viewer now holds.
            previewerLeagueBanner.Show(viewer2DGuiBanner.Picture, 0, 20, 257, 34);

            viewer2DGuiLogo.Picture = m_CurrentTeam.GetGuiLogo();
        }

        public void LoadBallPage()
        {
            Refresh();

            numericBall.Value = m_CurrentTeam.m_balltype;
            RefreshBall(m_CurrentTeam.m_Ball);
        }

        public void LoadAdboardPage()
        {
            Refresh();

            numericAdboards.Value = m_CurrentTeam.m_adboardid;

            GetAndShowAdboards();
        }

        public void LoadFlagsPage()
        {
            Refresh();

            checkGenericBanner.Checked = m_CurrentTeam.m_genericbanner;

            GetAndShowFlags();
        }

        public void LoadRosterPage()
        {
            m_ChangeAvailablePlayerFlag = false;
            m_ChangeAvailablePlayerFlag = true;

            InitListViewTeamPlayers(m_CurrentTeam.m_Roster);
        }

        /// <summary>
        /// Convert.ToString gives an empty name for a null formation. The role list is cleared
        /// before the null check, so no roles from a previous team remain.
        /// </summary>
        public void LoadFormationPage()
        {
            Formation formation = m_CurrentTeam.m_Formation;
            textFormationName.Text = Convert.ToString(formation);
            listViewFormationRoles.Items.Clear();
            if (formation == null) return;

            for (int i = 0; i < formation.PlayingRoles.Length; i++)
            {
                // Roles are numbered from 1 in the list, in formation order.
                ListViewItem item = new ListViewItem((i + 1).ToString());
                item.SubItems.Add(Convert.ToString(formation.PlayingRoles[i]));
                listViewFormationRoles.Items.Add(item);
            }
        }

        /// <summary>
        /// Switching tabs fills the newly selected page, but only once a team is loaded.
        /// </summary>
        private void tabEditTeam_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_CurrentTeam != null) UpdateCurrentPage();
        }

        // The checked button's Tag is its kit type. LoadTeam sets the buttons with the flag off.
        private void radioKit_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = (RadioButton)sender;
            // Both the radio being unchecked and the one being checked raise this event, so only
            // the checked one is handled.
            if (!m_ChangeKitFlag || !radio.Checked) return;

            m_CurrentKit = m_CurrentKitList.GetKit(m_CurrentTeam.Id, (int)radio.Tag);
            LoadKitPage();
        }

        private void check3D_CheckedChanged(object sender, EventArgs e)
        {
            ShowKit3D();
        }

        public void LoadKitPage()
        {
            Refresh();

            Kit kit = m_CurrentKit;
            // With no current kit, all kit viewers and the 3D view are cleared, and the controls
            // keep their previous values.
            if (m_CurrentKit == null)
            {
            	viewer2DKitTexture.Picture = null;
                viewer2DMiniKit.Picture = null;
                viewer2DJerseyNumbers.Picture = viewer2DShortsNumbers.Picture = null;
                viewer3D.ShowEmpty();
                return;
            }

            // The check boxes show which of the four kit types the team has, and only those types
            // can be picked with the radios.
            checkHomeKit.Checked = m_CurrentKitList.IsKitUsed(m_CurrentTeam.Id, 0);
            checkAwayKit.Checked = m_CurrentKitList.IsKitUsed(m_CurrentTeam.Id, 1);
            checkGkKit.Checked = m_CurrentKitList.IsKitUsed(m_CurrentTeam.Id, 2);
            checkThirdKit.Checked = m_CurrentKitList.IsKitUsed(m_CurrentTeam.Id, 3);

            radioHomeKit.Enabled = checkHomeKit.Checked;
            radioAwayKit.Enabled = checkAwayKit.Checked;
            radioGoalkeeperKit.Enabled = checkGkKit.Checked;
            radioThirdKit.Enabled = checkThirdKit.Checked;

            numericCollar.Value = kit.m_collargeometry;

            numericJerseyNumberColorId.Value = kit.m_jerseynumbercolorid;
            numericShortsNumberColorId.Value = kit.m_shortsnumbercolorid;
            numericShortsNumberHotSpotId.Value = kit.m_shortsnumberhotspotid;

            checkNumberBack.Checked = kit.m_numberplacementback;
            checkNumberFront.Checked = kit.m_numberplacementfront;
            domainNamePlacement.SelectedIndex = kit.m_nameplacement;
            domainShortNumberPlacement.SelectedIndex = kit.m_shortnumberplacement;

            // Kit colour numbers start at 1 and index the global colour list at number minus 1.
            pictureJerseyColor1.BackColor = ((IdColor)FifaEnvironment.Colors[kit.m_jerseycolor1 - 1]).Color;
            pictureJerseyColor2.BackColor = ((IdColor)FifaEnvironment.Colors[kit.m_jerseycolor2 - 1]).Color;
            pictureJerseyColor3.BackColor = ((IdColor)FifaEnvironment.Colors[kit.m_jerseycolor3 - 1]).Color;
            pictureShortNumberColor.BackColor = ((IdColor)FifaEnvironment.Colors[kit.m_shortnumbercolor - 1]).Color;
            pictureNameColor.BackColor = ((IdColor)FifaEnvironment.Colors[kit.m_namecolor - 1]).Color;

            Cursor.Current = Cursors.WaitCursor;
            viewer2DKitTexture.Picture = m_CurrentKit.GetKitTexture();
            viewer2DMiniKit.Picture = m_CurrentKit.GetMiniKit();
            viewer2DJerseyNumbers.Picture = JerseyFont.GetJerseyFont(kit.m_jerseynumbercolorid);
            viewer2DShortsNumbers.Picture = ShortsFont.GetShortsFont(kit.m_shortsnumbercolorid);

            ShowKit3D();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Draws the current kit texture on the 3D model. Nothing is drawn when 3D is off or there
        /// is no texture.
        /// </summary>
        public void ShowKit3D()
        {
            if (checkShow3D.Checked == false)
            {
                viewer3D.ShowEmpty();                
                return;
            }

            if (viewer2DKitTexture.Picture == null)
            {
                viewer3D.ShowEmpty();                
                return;
            }

            // With wrinkles on, a shadowed copy is saved and then disposed. Otherwise the viewer's
            // picture is saved as it is. In both cases texture.png in the temp folder is
            // overwritten on every call.
            if (checkWrinkles.Checked)
            {
                Bitmap shadow = Kit.GetShadowedTexture((Bitmap)viewer2DKitTexture.Picture);
                shadow.Save(Path.Combine(FifaEnvironment.TempFolder, "texture.png"), ImageFormat.Png);
                shadow.Dispose();
            }
            else
            {
                viewer2DKitTexture.Picture.Save(Path.Combine(FifaEnvironment.TempFolder, "texture.png"),ImageFormat.Png);
            }

            // The model file depends on the collar geometry and the sleeve choice. Collar 2 with
            // long sleeves gives kit_2L.x.
            string xfilename = "kit_" + m_CurrentKit.m_collargeometry.ToString();
            if (checkLongSleeve.Checked) xfilename += "L";
            xfilename += ".x";
            string templatexfilename = FifaEnvironment.LaunchDir + "\\Templates\\" + xfilename;

            string tempxfilename = FifaEnvironment.TempFolder + "\\" + xfilename;
            // Templates are copied to the temp folder only when they are not there yet, so later
            // calls reuse the copies.
            if (!File.Exists(tempxfilename))
                File.Copy(templatexfilename, tempxfilename, true);

            string templateshoesfilename = FifaEnvironment.TempFolder + "\\shoes.png";
            if (!File.Exists(templateshoesfilename))
                File.Copy(FifaEnvironment.LaunchDir + "\\Templates\\shoes.png", FifaEnvironment.TempFolder + @"\shoes.png", true);

            viewer3D.Show3D(tempxfilename);
        }


        private void numericTeamId_ValueChanged(object sender, EventArgs e)
        {
            // This handler also fires when code sets the value. Those calls leave the value equal
            // to the current id and return at the next check.
            int newteamid = (int)numericTeamId.Value;

            // Do not change the Id if it is the same value
            // as the Id of the current team
            if (newteamid == m_CurrentTeam.Id) return;

            // The id is changed only if no other team uses it. Otherwise a message is shown and
            // the control goes back to the current id.
            if (FifaEnvironment.Teams.SearchId(newteamid) == null)
            {
                // Change the Id for the current team
                FifaEnvironment.Teams.ChangeId(m_CurrentTeam, newteamid);

                // The asset and generic kit ids follow the new team id. The team gets a new empty
                // kit list and no current kit, so the kit page shows empty viewers.
                m_CurrentTeam.m_assetid = newteamid;

                m_CurrentTeam.m_generickitid = newteamid;
                m_CurrentTeam.m_KitList = new KitList();
                m_CurrentKitList = m_CurrentTeam.m_KitList;
                m_CurrentKit = null;
                LoadGenericPage();
                LoadKitPage();
                LoadFlagsPage();

            }
            else
            {
                FifaEnvironment.UserMessages.ShowMessage(MessageIds.IdNotUnique);
                numericTeamId.Value = m_CurrentTeam.Id;
            }
        }

        private void buttonGetId_Click(object sender, EventArgs e)
        {
            // A result of -1 means no free id was found. Any other id is put in the control, whose
            // ValueChanged handler then moves the team to it.
            int newid = FifaEnvironment.Teams.GetNewId();
            if (newid == -1)
            {
                FifaEnvironment.UserMessages.ShowMessage(MessageIds.FreeIdNotFound);
                return;
            }
            numericTeamId.Value = newid;
        }
        #endregion
    }
}
