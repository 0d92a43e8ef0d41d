/*
 * Wires up and fills the player editor form. The constructor binds the pick-up control's select,
 * create, delete, clone and refresh callbacks, and the image viewers' import, export and delete
 * handlers, to methods that act on m_CurrentPlayer. Preset gives the new-id creator and the
 * pick-up control their lists, sets numeric limits and fills the combo boxes; RefreshPlayer runs
 * it again before reloading. Selecting a player goes through SelectPlayer into LoadPlayer, which
 * stores it as m_CurrentPlayer and fills only the visible tab. Changing tabs reloads, so each page
 * is filled when it is shown, and the face page also builds textures and a 3D head.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using FifaLibrary09;
using FifaControls09;

namespace CreationMaster09 {
    public partial class PlayerForm : Form {

        /// <summary>
        /// Folder passed by ref to the Zdata exports, so the folder one export ends in is where the
        /// next one starts.
        /// </summary>
        string m_PlayerCurrentFolder = FifaEnvironment.ExportFolder;
        /// <summary>
        /// One dialog instance reused by CreatePlayer; Preset gives it its id list and CMS file
        /// name.
        /// </summary>
        NewIdCreator m_NewIdCreator = new NewIdCreator();
        /// <summary>
        /// Maps each value of the player's m_lowmedhairtypeid to its radio button, so the valid
        /// range is 0 to 17.
        /// </summary>
        RadioButton[] m_FarHairButtons = new RadioButton[18];
        bool m_AttributesSema = true;
        bool m_OverallSema = true;
        /// <summary>
        /// Held false while LoadPlayerFace writes the generic appearance controls, and true the
        /// rest of the time.
        /// </summary>
        bool m_GenericAppearanceSema = true;

        /// <summary>
        /// The same string object goes in as the first entry of both sign-for combos and is
        /// selected when a player has no such team.
        /// </summary>
        string m_DontCare = "Don't care";
        
        /// <summary>
        /// Hides the form before building its controls, then fills the far-hair button table and
        /// wires every callback used by the rest of the form.
        /// </summary>
        public PlayerForm() {

            Visible = false;
            InitializeComponent();

            // Index n holds radioFarHair_n, so LoadPlayerFace can check a button straight from the
            // player's code.
            m_FarHairButtons[0] = radioFarHair_0;
            m_FarHairButtons[1] = radioFarHair_1;
            m_FarHairButtons[2] = radioFarHair_2;
            m_FarHairButtons[3] = radioFarHair_3;
            m_FarHairButtons[4] = radioFarHair_4;
            m_FarHairButtons[5] = radioFarHair_5;
            m_FarHairButtons[6] = radioFarHair_6;
            m_FarHairButtons[7] = radioFarHair_7;
            m_FarHairButtons[8] = radioFarHair_8;
            m_FarHairButtons[9] = radioFarHair_9;
            m_FarHairButtons[10] = radioFarHair_10;
            m_FarHairButtons[11] = radioFarHair_11;
            m_FarHairButtons[12] = radioFarHair_12;
            m_FarHairButtons[13] = radioFarHair_13;
            m_FarHairButtons[14] = radioFarHair_14;
            m_FarHairButtons[15] = radioFarHair_15;
            m_FarHairButtons[16] = radioFarHair_16;
            m_FarHairButtons[17] = radioFarHair_17;

            // The ListControl callbacks.
            pickUpControl.SelectObject = new PickUpControl.PickUpCallback(SelectPlayer);
            // Each pick-up action is routed to the matching method below; each receives the chosen
            // object and returns a Player or null.
            pickUpControl.CreateObject = new PickUpControl.PickUpCallback(CreatePlayer);
            pickUpControl.DeleteObject = new PickUpControl.PickUpCallback(DeletePlayer);
            pickUpControl.CloneObject = new PickUpControl.PickUpCallback(ClonePlayer);
            pickUpControl.RefreshObject = new PickUpControl.PickUpCallback(RefreshPlayer);

            // The Id sorted mode is currently not kept first time a team is selected, therefore Sorted=false is set.
            pickUpControl.combo.Sorted = false;

            // The photo and the GUI image viewers share the same three photo handlers, so
            // importing in either one changes the same player photo.
            viewer2DPhoto.FshImport = new Viewer2D.FshImportHandler(ImportFshPhoto);
            viewer2DPhoto.FshExport = new Viewer2D.FshExportHandler(ExportFshPhoto);
            viewer2DPhoto.ImageImport = new Viewer2D.ImageImportHandler(ImportImagePhoto);
            viewer2DPhoto.ButtonStripVisible = true;
            viewer2DPhoto.buttonRemove.Visible = false;
            viewer2DPlayerGui.FshImport = new Viewer2D.FshImportHandler(ImportFshPhoto);
            viewer2DPlayerGui.FshExport = new Viewer2D.FshExportHandler(ExportFshPhoto);
            viewer2DPlayerGui.ImageImport = new Viewer2D.ImageImportHandler(ImportImagePhoto);
            viewer2DPlayerGui.ButtonStripVisible = true;
            viewer2DPlayerGui.buttonRemove.Visible = false;
            // Face texture viewer: FSH and image import, FSH export, delete, plus a full-size
            // button.
            viewer2DFaceTexture.FshImport = new Viewer2D.FshImportHandler(ImportFshFaceTexture);
            viewer2DFaceTexture.FshExport = new Viewer2D.FshExportHandler(ExportFshFaceTexture);
            viewer2DFaceTexture.ImageImport = new Viewer2D.ImageImportHandler(ImportImageFaceTexture);
            viewer2DFaceTexture.ImageDelete = new Viewer2D.ImageDeleteHandler(DeleteFaceTexture);
            viewer2DFaceTexture.ButtonStripVisible = true;
            viewer2DFaceTexture.buttonFullSize.Visible = true;
            // Both hair texture viewers show only their Tga import and export buttons; the image
            // and FSH buttons are hidden.
            viewer2DHairColorTexture.TgaImport = new Viewer2D.TgaImportHandler(ImportTgaHairColorTexture);
            viewer2DHairColorTexture.TgaExport = new Viewer2D.TgaExportHandler(ExportTgaHairColorTexture);
            viewer2DHairColorTexture.ImageDelete = new Viewer2D.ImageDeleteHandler(DeleteHairColorTexture);
            viewer2DHairColorTexture.ButtonStripVisible = true;
            viewer2DHairColorTexture.buttonImportImage.Visible = false;
            viewer2DHairColorTexture.buttonExportImage.Visible = false;
            viewer2DHairColorTexture.buttonExportFsh.Visible = false;
            viewer2DHairColorTexture.buttonImportFsh.Visible = false;
            viewer2DHairColorTexture.buttonExportTga.Visible = true;
            viewer2DHairColorTexture.buttonImportTga.Visible = true;
            viewer2DHairColorTexture.buttonFullSize.Visible = true;
            viewer2DHairAlfaTexture.TgaImport = new Viewer2D.TgaImportHandler(ImportTgaHairAlfaTexture);
            viewer2DHairAlfaTexture.TgaExport = new Viewer2D.TgaExportHandler(ExportTgaHairAlfaTexture);
            viewer2DHairAlfaTexture.ImageDelete = new Viewer2D.ImageDeleteHandler(DeleteHairAlfaTexture);
            viewer2DHairAlfaTexture.ButtonStripVisible = true;
            viewer2DHairAlfaTexture.buttonImportImage.Visible = false;
            viewer2DHairAlfaTexture.buttonExportImage.Visible = false;
            viewer2DHairAlfaTexture.buttonExportFsh.Visible = false;
            viewer2DHairAlfaTexture.buttonImportFsh.Visible = false;
            viewer2DHairAlfaTexture.buttonExportTga.Visible = true;
            viewer2DHairAlfaTexture.buttonImportTga.Visible = true;
            viewer2DHairAlfaTexture.buttonFullSize.Visible = true;
            // The real picture viewer gets no handlers here, only its button layout: FSH and image
            // export hidden, remove shown.
            viewer2DRealPicture.ButtonStripVisible = true;
            viewer2DRealPicture.buttonExportFsh.Visible = false;
            viewer2DRealPicture.buttonImportFsh.Visible = false;
            viewer2DRealPicture.buttonExportImage.Visible = false;
            viewer2DRealPicture.buttonRemove.Visible = true;

       }
        // Hides the form.
        public void Clean() {
            // Only hides the form; m_CurrentPlayer and the loaded controls stay as they are.
            Visible = false;
            return;
        }

        // This is the select player callback.
        Player SelectPlayer(object sender, object obj) {
            // Cast to a Player object.
            Player player = (Player)obj;
            // Repaints before loading, then LoadPlayer fills the controls of the current tab for
            // the chosen player.
            Refresh();
            LoadPlayer(player);
            // Returns the same object it was given.
            return player;
        }

        // Invokes the New ID creator.
        Player CreatePlayer(object sender, object obj) {
            // The dialog result and NewObject are checked separately, because an OK can still
            // leave no new object.
            DialogResult dialogResult = m_NewIdCreator.ShowDialog();
            // With no new object, an OK answer shows user message 5060 with the requested id, a
            // cancel shows nothing, and both return null.
            if (m_NewIdCreator.NewObject == null) {
                if (dialogResult == DialogResult.OK) {
                    FifaEnvironment.UserMessages.ShowMessage(5060, m_NewIdCreator.NewId);
                }
                return null;
            }
            // Otherwise the dialog's new object is returned as a Player.
            return (Player)m_NewIdCreator.NewObject;
        }

        // This is the delete player callback.
        Player DeletePlayer(object sender, object obj) {
            // Cast to a Player object.
            Player player = (Player)obj;

            // First delete player from his teams.
            while (player.m_PlayingForTeams.Count > 0) {
                // Always takes entry 0: the loop ends only when RemoveTeamPlayer takes that team
                // out of the player's m_PlayingForTeams list, so each pass must shrink it.
                Team team = (Team)player.m_PlayingForTeams[0];
                team.RemoveTeamPlayer(player);
            }

            // Delete the player.
            FifaEnvironment.Players.DeletePlayer(player);
            // Returns null once the player has been removed from every team and from
            // FifaEnvironment.Players.
            return null;
        }

        // This is the clone player callback.
        Player ClonePlayer(object sender, object obj) {
            // Cast to a Player object.
            Player player = (Player)obj;

            // Clone the player.
            return (Player)FifaEnvironment.Players.CloneId(player);
        }

        // This is the refresh player callback.
        public Player RefreshPlayer(object sender, object obj) {
            // (Re)load the country list.
            Preset();
            // Load the player controls.
            LoadPlayer(m_CurrentPlayer);

            // Preset runs before LoadPlayer so the combos hold the current country and team lists
            // when the player's values are selected in them.
            return m_CurrentPlayer;
        }

        // Called when importing a Fsh image file.
        bool ImportFshPhoto(object sender, Fsh fsh) {
            // Photo imports (FSH or bitmap) are stored on the current player; the bool result goes
            // back to the viewer.
            return m_CurrentPlayer.SetPhoto(fsh);
        }
        // Called when importing a bitmap (any image file).
        bool ImportImagePhoto(object sender, Bitmap bitmap) {
            return m_CurrentPlayer.SetPhoto(bitmap);
        }
        // Called when exporting a Fsh image file.
        bool ExportFshPhoto(object sender) {
            string initialName = m_CurrentPlayer.GetPhotoBaseFileName();
            // Exports the photo through the GUI export, starting from the player's photo base file
            // name.
            return FifaEnvironment.AskAndExportFromGui(initialName);
        }

        // Called when importing a Fsh image file.
        bool ImportFshFaceTexture(object sender, Fsh fsh) {
            // Face texture FSH and bitmap imports both go to SetFaceTexture on the current player.
            return m_CurrentPlayer.SetFaceTexture(fsh);
        }
        // Called when importing a bitmap (any image file).
        bool ImportImageFaceTexture(object sender, Bitmap bitmap) {
            return m_CurrentPlayer.SetFaceTexture(bitmap);
        }
        // Called when exporting a Fsh image file.
        bool ExportFshFaceTexture(object sender) {
            string fileName = m_CurrentPlayer.FaceTextureFileName();
            // Face texture is exported from Zdata, and m_PlayerCurrentFolder may be updated by the
            // call.
            return FifaEnvironment.AskAndExportFromZdata(fileName, ref m_PlayerCurrentFolder);
        }

        // Called when the user wants to delete the Face texture.
        bool DeleteFaceTexture(object sender) {
            // The bool result is returned to the viewer that asked for the delete.
            return m_CurrentPlayer.DeleteFaceTexture();
        }

        // Called when importing a Tga image file.
        bool ImportTgaHairColorTexture(object sender, Tga tga) {
            // Strips the alpha channel from the imported bitmap before storing it as the hair
            // color texture; the alfa texture has its own viewer and import.
            FshUtil.RemoveAlfaChannel(tga.Bitmap);
            return m_CurrentPlayer.SetHairColorTexture(tga);
        }
        // Called when importing a Tga image file.
        bool ImportTgaHairAlfaTexture(object sender, Tga tga) {
            // Alfa texture is stored as imported, channel included.
            return m_CurrentPlayer.SetHairAlfaTexture(tga);
        }

        // Called when exporting a Tga image file.
        bool ExportTgaHairColorTexture(object sender) {
            string fileName = m_CurrentPlayer.HairColorTextureFileName();
            // Both hair texture exports share m_PlayerCurrentFolder with the face texture export.
            return FifaEnvironment.AskAndExportFromZdata(fileName, ref m_PlayerCurrentFolder);
        }
        // Called when exporting a Tga image file.
        bool ExportTgaHairAlfaTexture(object sender) {
            string fileName = m_CurrentPlayer.HairAlfaTextureFileName();
            return FifaEnvironment.AskAndExportFromZdata(fileName, ref m_PlayerCurrentFolder);
        }

        // Called when the user wants to delete the hair color texture.
        bool DeleteHairColorTexture(object sender) {
            // Delete callbacks pass the player's result back to the viewer.
            return m_CurrentPlayer.DeleteHairColorTexture();
        }

        // Called when the user wants to delete the hair alfa texture.
        bool DeleteHairAlfaTexture(object sender) {
            return m_CurrentPlayer.DeleteHairAlfaTexture();
        }

        /// <summary>
        /// Points the id creator and the pick-up control at the global lists and fills the combos;
        /// RefreshPlayer calls it again, so each step must be safe to repeat.
        /// </summary>
        public void Preset() {

            // Init the combo with the info from CMS files.
            m_NewIdCreator.IdList = FifaEnvironment.Players;
            // The CMS player file is looked up in a CMS folder under the launch directory.
            m_NewIdCreator.CmsFileName = FifaEnvironment.LaunchDir + "\\CMS\\Cms_Players.xml";

            // Init the other combo lists. 
            // Note: the Id list must be set first, before the SelectObject is called.
            IdArrayList[] filterValues = new IdArrayList[4];
            // Slot 0 is left null and slots 1 to 3 get the team, country and free agent lists, set
            // before ObjectList below.
            filterValues[0] = null; // No Players list should be set.
            filterValues[1] = FifaEnvironment.Teams;
            filterValues[2] = FifaEnvironment.Countries;
            filterValues[3] = FifaEnvironment.FreeAgents;
            pickUpControl.FilterValues = filterValues;

            // Set the combo max values.
            numericShoesBrand.Maximum = FifaEnvironment.FifaDb.Table[TI.players].TableDescriptor.MaxValues[34];
            // Fixed limit of 97 for the hair type field; the shoe brand and player id limits come
            // from table descriptors of the database.
            numericHairType.Maximum = 97;
            numericPlayerId.Maximum = FifaEnvironment.FifaDb.Table[TI.teamwrite].TableDescriptor.MaxValues[9];

            // Filled only while empty, so calling Preset again keeps 32 role names and does not
            // add them twice.
            if (comboPreferredPosition.Items.Count == 0) {
                comboPreferredPosition.Items.Clear();
                for (int n = 0; n < 32; n++) {
                    comboPreferredPosition.Items.Add(FifaEnvironment.Language.GetRoleLongString(n));
                }
            }
            if (domainPlayingStyle.Items.Count == 0) {
                domainPlayingStyle.Items.Clear();
                // Same fill-once rule for the 13 playing style names.
                for (int n = 0; n < 13; n++) {
                    domainPlayingStyle.Items.Add(FifaEnvironment.Language.GetPlayingStyleString(n));
                }
            }
            
            RefreshComboBoxes();

            // The player list is handed over last, after the filter values and combos are ready.
            pickUpControl.ObjectList = FifaEnvironment.Players;

        }

         /// <summary>
         /// Rebuilds a combo only when its item count differs from the current list size.
         /// </summary>
         public void RefreshComboBoxes() {

             if (comboCountry.Items.Count != FifaEnvironment.Countries.Count) {
                 comboCountry.Items.Clear();
                 comboCountry.Items.AddRange(FifaEnvironment.Countries.ToArray());
             }
             // The sign-for combos hold "Don't care" plus every team, so with 20 teams the
             // expected count is 21 and no rebuild happens.
             if (comboSignFor.Items.Count != FifaEnvironment.Teams.Count + 1) {
                 comboSignFor.Items.Clear();
                 comboSignFor.Items.Add(m_DontCare);
                 comboSignFor.Items.AddRange(FifaEnvironment.Teams.ToArray());
             }
             if (comboNotSignFor.Items.Count != FifaEnvironment.Teams.Count + 1) {
                 comboNotSignFor.Items.Clear();
                 comboNotSignFor.Items.Add(m_DontCare);
                 comboNotSignFor.Items.AddRange(FifaEnvironment.Teams.ToArray());
             }
         }

        /// <summary>
        /// Does nothing until m_IsLoaded is set; otherwise stores the player and fills only the
        /// page that is selected.
        /// </summary>
        public void LoadPlayer(Player player) {
            if (!m_IsLoaded) {
                return;
            }
            m_CurrentPlayer = player;
            Refresh();
            // Pages other than info, skills and face are not filled here.
            TabPage selected = tabEditPlayer.SelectedTab;
            if (selected == pageInfo) {
                LoadPlayerInfo();
            } else if (selected == pageSkills) {
                LoadPlayerSkills();
            } else if (selected == pageFace) {
                LoadPlayerFace();
            }

        }
        /// <summary>
        /// Copies the current player's info fields into the controls of the info page.
        /// </summary>
        void LoadPlayerInfo() {
            comboCountry.SelectedItem = m_CurrentPlayer.m_Country;
            // A zero code or a missing team object both show "Don't care" instead of a team.
            if (m_CurrentPlayer.m_wouldsignfor == 0 || m_CurrentPlayer.m_WouldSignTeam == null) {
                comboSignFor.SelectedItem = m_DontCare;
            } else {
                comboSignFor.SelectedItem = m_CurrentPlayer.m_WouldSignTeam;
            }
            if (m_CurrentPlayer.m_wouldnotsignfor == 0 || m_CurrentPlayer.m_WouldNotSignTeam == null) {
                comboNotSignFor.SelectedItem = m_DontCare;
            } else {
                comboNotSignFor.SelectedItem = m_CurrentPlayer.m_WouldNotSignTeam;
            }
            // Rebuilds the list of teams the player plays for, with their logos.
            InitListViewPlayingTeams(m_CurrentPlayer.m_PlayingForTeams);

            // Player picture.
            viewer2DPhoto.Picture = m_CurrentPlayer.GetPhoto();

            // Id.
            numericPlayerId.Value = m_CurrentPlayer.Id;

            // Names.
            textFirstName.Text = m_CurrentPlayer.m_firstname;
            textSurname.Text = m_CurrentPlayer.m_surname;
            textJerseyName.Text = m_CurrentPlayer.m_jerseyname;

            // Birth date.
            dateBirthDate.Value = m_CurrentPlayer.m_birthdate;

            // Height and Weight.
            numericHeight.Value = m_CurrentPlayer.m_height;
            numericWeight.Value = m_CurrentPlayer.m_weight;

            // Type of legs / body / sleeves / socks.
            domainLegs.SelectedIndex = m_CurrentPlayer.m_legs;
            // Index-based controls take the stored code directly as the selected index, so each
            // code must lie inside its control's item range.
            domainBody.SelectedIndex = m_CurrentPlayer.m_bodytypecode;
            domainSleeves.SelectedIndex = m_CurrentPlayer.m_jerseysleevelengthcode;
            domainSocks.SelectedIndex = m_CurrentPlayer.m_socks;

            // Foots.
            domainPreferredFoot.SelectedIndex = m_CurrentPlayer.m_preferredfoot;
            domainWeakFootAbility.SelectedIndex = m_CurrentPlayer.m_weakfootability;

            // Preferred position.
            comboPreferredPosition.SelectedIndex = m_CurrentPlayer.m_preferredposition1;

            // Accessories.
            domainAccessory1.SelectedIndex = m_CurrentPlayer.m_accessoryid1;
            // Accessory color codes are 1-based: code 1 selects c_AccPalette[0], code 3 selects
            // c_AccPalette[2].
            pictureColorAcc1.BackColor = c_AccPalette[m_CurrentPlayer.m_accessorycolor1 - 1];
            // The color swatch is hidden when the accessory id is 0.
            pictureColorAcc1.Visible = m_CurrentPlayer.m_accessoryid1 != 0;
            domainAccessory2.SelectedIndex = m_CurrentPlayer.m_accessoryid2;
            pictureColorAcc2.BackColor = c_AccPalette[m_CurrentPlayer.m_accessorycolor2 - 1];
            pictureColorAcc2.Visible = m_CurrentPlayer.m_accessoryid2 != 0;
            domainAccessory3.SelectedIndex = m_CurrentPlayer.m_accessoryid3;
            pictureColorAcc3.BackColor = c_AccPalette[m_CurrentPlayer.m_accessorycolor3 - 1];
            pictureColorAcc3.Visible = m_CurrentPlayer.m_accessoryid3 != 0;
            domainAccessory4.SelectedIndex = m_CurrentPlayer.m_accessoryid4;
            pictureColorAcc4.BackColor = c_AccPalette[m_CurrentPlayer.m_accessorycolor4 - 1];
            pictureColorAcc4.Visible = m_CurrentPlayer.m_accessoryid4 != 0;
            domainAccessory5.SelectedIndex = m_CurrentPlayer.m_accessoryid5;
            pictureColorAcc5.BackColor = c_AccPalette[m_CurrentPlayer.m_accessorycolor5 - 1];
            pictureColorAcc5.Visible = m_CurrentPlayer.m_accessoryid5 != 0;

            // Shoes.
            numericShoesBrand.Value = m_CurrentPlayer.m_shoetypecode;
            numericShoesColor.Value = m_CurrentPlayer.m_shoecolorcode1;
            // The shoe preview is built from the same type and color codes just shown in the
            // numeric fields.
            viewer2DShoes.Picture = Shoes.GetShoes(m_CurrentPlayer.m_shoetypecode, m_CurrentPlayer.m_shoecolorcode1);

        }
        /// <summary>
        /// Fills the face page, setting the generic face controls only for players without their
        /// own head model.
        /// </summary>
        void LoadPlayerFace() {

            // Cleared before any appearance control is written and set again at the end.
            m_GenericAppearanceSema = false;
            // If there is no specific head model.
            if (!m_CurrentPlayer.HasSpecificHeadModel) {

                groupGenericFace.Enabled = true;

                // Head appearance.
                numericHairType.Value = m_CurrentPlayer.m_hairtypecode;
                GenericHead.EHeadModelSet modelSet = GenericHead.GetModelSet(m_CurrentPlayer.m_headtypecode);
                // An undefined head type is replaced by model 0 of the Caucasic set, and the new
                // code is written back into the player, so showing the page can change the
                // player's data.
                if (modelSet == GenericHead.EHeadModelSet.Undefined) {
                    modelSet = GenericHead.EHeadModelSet.Caucasic;
                    m_CurrentPlayer.m_headtypecode = GenericHead.GetModelId(modelSet, 0);
                }
                // Finds the head's position inside its set; the matching set combo gets that index
                // and its radio button is checked.
                int modelIndex = GenericHead.GetModelSetIndex(modelSet, m_CurrentPlayer.m_headtypecode);
                switch (modelSet) {
                    case GenericHead.EHeadModelSet.Caucasic:
                        comboCaucasicModels.SelectedIndex = modelIndex;
                        radioButtonCaucasic.Checked = true;
                        break;
                    case GenericHead.EHeadModelSet.Latin:
                        comboLatinModels.SelectedIndex = modelIndex;
                        radioButtonLatin.Checked = true;
                        break;
                    case GenericHead.EHeadModelSet.African:
                        comboAfricanModels.SelectedIndex = modelIndex;
                        radioButtonAfrican.Checked = true;
                        break;
                    case GenericHead.EHeadModelSet.Asiatic:
                        comboAsiaticModels.SelectedIndex = modelIndex;
                        radioButtonAsiatic.Checked = true;
                        break;
                }

                // Hair appearance.
                GenericHead.EHairModelSet modelHairSet = GenericHead.GetHairModelSet(m_CurrentPlayer.m_hairtypecode);
                // Hair is handled the same way: a set from the hair type code, then an index
                // within that set that selects in that set's combo.
                int modelHairTypeIndex = GenericHead.GetHairModelSetIndex(modelHairSet, m_CurrentPlayer.m_hairtypecode);
                switch (modelHairSet) {
                    case GenericHead.EHairModelSet.Shaven:
                        comboShaven.SelectedIndex = modelHairTypeIndex;
                        radioShaven.Checked = true;
                        break;
                    case GenericHead.EHairModelSet.VeryShort:
                        comboVeryShort.SelectedIndex = modelHairTypeIndex;
                        radioVeryShort.Checked = true;
                        break;
                    case GenericHead.EHairModelSet.Short:
                        comboShort.SelectedIndex = modelHairTypeIndex;
                        radioShort.Checked = true;
                        break;
                    case GenericHead.EHairModelSet.Modern:
                        comboModern.SelectedIndex = modelHairTypeIndex;
                        radioModern.Checked = true;
                        break;
                    case GenericHead.EHairModelSet.Medium:
                        comboMedium.SelectedIndex = modelHairTypeIndex;
                        radioMedium.Checked = true;
                        break;
                    case GenericHead.EHairModelSet.Long:
                        comboLong.SelectedIndex = modelHairTypeIndex;
                        radioLong.Checked = true;
                        break;
                    case GenericHead.EHairModelSet.Afro:
                        comboAfro.SelectedIndex = modelHairTypeIndex;
                        radioAfro.Checked = true;
                        break;
                    case GenericHead.EHairModelSet.Headband:
                        comboHeadband.SelectedIndex = modelHairTypeIndex;
                        radioHeadband.Checked = true;
                        break;

                }
            
            } else {
                // With a specific head model the generic face group is disabled, and its controls
                // keep whatever they held before.
                groupGenericFace.Enabled = false;
            }

            // Common.
            domainFacialHair.SelectedIndex = m_CurrentPlayer.m_facialhairtypecode;
            domainHairColor.SelectedIndex = m_CurrentPlayer.m_haircolorcode;
            comboSideburns.SelectedIndex = m_CurrentPlayer.m_sideburnscode;
            comboSkintype.SelectedIndex = m_CurrentPlayer.m_skintypecode;
            comboSkinColor.SelectedIndex = m_CurrentPlayer.m_facetonecode;

            // Eye color ids are 1-based, so id 1 selects item 0 in both eye color combos.
            comboEyescolor.SelectedIndex = m_CurrentPlayer.m_eyecolorid - 1;
            comboEyesColorSpecific.SelectedIndex = m_CurrentPlayer.m_eyecolorid - 1;

            comboFacialHairColor.SelectedIndex = m_CurrentPlayer.m_facialhaircolorcode;
            // Checks the far-hair radio button whose index equals the player's code.
            m_FarHairButtons[m_CurrentPlayer.m_lowmedhairtypeid].Checked = true;

            // Reset before the textures and 3D head are shown.
            m_GenericAppearanceSema = true;

            // Show the textures.
            GetAndShowTextures();

            // Show the 3D head model.
            ShowHead3D();

            // Show the Gui image.
            viewer2DPlayerGui.Picture = m_CurrentPlayer.GetPhoto();
        }
        /// <summary>
        /// Rebuilds the playing-teams list and its logo image list from scratch.
        /// </summary>
        void InitListViewPlayingTeams(TeamList playingTeams) {

            listViewPlayingTeams.BeginUpdate();

            // First empty the list.
            listViewPlayingTeams.Items.Clear();
            // Logos are cleared along with the items so the image list only holds logos of the
            // teams now listed.
            imageListTeamLogos.Images.Clear();

            for (int i = 0; i < playingTeams.Count; i++) {
                Team team = (Team)playingTeams[i];
                Bitmap bitmap = team.GetGameLogo();
                if (bitmap != null) {
                    // Logos are keyed by the team's display text; a team without a logo still gets
                    // an item, with a key that matches no image.
                    imageListTeamLogos.Images.Add(team.ToString(), bitmap);
                }

                ListViewItem item = new ListViewItem(team.ToString());
                item.Tag = team;
                listViewPlayingTeams.Items.Add(item);
                // The list was cleared first, so Items[i] is the item just added for team i.
                listViewPlayingTeams.Items[i].ImageKey = team.ToString();
            }
            if (listViewPlayingTeams.Items.Count > 0) {
                // The first team is selected when there is at least one.
                listViewPlayingTeams.Items[0].Selected = true;
            }

            listViewPlayingTeams.EndUpdate();
        }

        /// <summary>
        /// Shows the three textures only when the show-textures box is checked; otherwise clears
        /// and disables the viewers.
        /// </summary>
        void GetAndShowTextures() {

            if (checkShowTextures.Checked) {

                // Show the Face texture.
                viewer2DFaceTexture.Picture = m_CurrentPlayer.GetFaceTexture();
                viewer2DFaceTexture.Enabled = true;
                // Import and remove buttons are enabled only for players with a specific head
                // model; generic heads can be viewed but not changed.
                viewer2DFaceTexture.buttonImportFsh.Enabled = m_CurrentPlayer.HasSpecificHeadModel;
                viewer2DFaceTexture.buttonImportImage.Enabled = m_CurrentPlayer.HasSpecificHeadModel;
                viewer2DFaceTexture.buttonRemove.Enabled = m_CurrentPlayer.HasSpecificHeadModel;

                // Show the Hair color texture.
                viewer2DHairColorTexture.Picture = m_CurrentPlayer.GetHairColorTexture();
                viewer2DHairColorTexture.Enabled = true;
                viewer2DHairColorTexture.buttonImportTga.Enabled = m_CurrentPlayer.HasSpecificHeadModel;
                viewer2DHairColorTexture.buttonImportImage.Enabled = m_CurrentPlayer.HasSpecificHeadModel;
                viewer2DHairColorTexture.buttonRemove.Enabled = m_CurrentPlayer.HasSpecificHeadModel;

                // Show the Hair alfa texture.
                viewer2DHairAlfaTexture.Picture = m_CurrentPlayer.GetHairAlfaTexture();
                viewer2DHairAlfaTexture.Enabled = true;
                viewer2DHairAlfaTexture.buttonImportTga.Enabled = m_CurrentPlayer.HasSpecificHeadModel;
                viewer2DHairAlfaTexture.buttonImportImage.Enabled = m_CurrentPlayer.HasSpecificHeadModel;
                viewer2DHairAlfaTexture.buttonRemove.Enabled = m_CurrentPlayer.HasSpecificHeadModel;

            } else {

                viewer2DFaceTexture.Picture = null;
                viewer2DHairColorTexture.Picture = null;
                viewer2DHairAlfaTexture.Picture = null;
                viewer2DFaceTexture.Enabled = false;
                viewer2DHairColorTexture.Enabled = false;
                viewer2DHairAlfaTexture.Enabled = false;
            }
        }

        /// <summary>
        /// Writes the player's head to Player.x in the temp folder and shows it, or shows an empty
        /// view when the 3D box is off or nothing was written.
        /// </summary>
        void ShowHead3D() {

            // If not checked, don't show it.
            if (!checkShow3D.Checked) {
                viewer3D.ShowEmpty();
                tool3D.Enabled = false;
                return;
            }

            // The same file name is used on every call, so each player's head replaces the
            // previous file.
            string fileName = FifaEnvironment.TempFolder + "\\Player.x";
            bool done = m_CurrentPlayer.CreateHead3D(fileName);
            if (done) {
                viewer3D.Show3D(fileName);
                buttonRemove3DModel.Enabled = true;
                buttonExport3DModel.Enabled = true;
            } else {
                viewer3D.ShowEmpty();
                buttonRemove3DModel.Enabled = false;
                buttonExport3DModel.Enabled = false;
            }
            tool3D.Enabled = true;

            // These two lines set the final state of the export and remove buttons, which follow
            // HasSpecificHeadModel whatever CreateHead3D returned.
            buttonExport3DModel.Enabled = m_CurrentPlayer.HasSpecificHeadModel;
            buttonRemove3DModel.Enabled = m_CurrentPlayer.HasSpecificHeadModel;
        }
        /// <summary>
        /// Shows a bitmap on the part given by partIndex in the 3D viewer, without writing the head
        /// file again.
        /// </summary>
        void ShowHead3D(Bitmap bitmap, int partIndex) {

            // If not checked, don't show it.
            if (!checkShow3D.Checked) {
                viewer3D.ShowEmpty();
                tool3D.Enabled = false;
                return;
            }

            viewer3D.Show3D(bitmap, partIndex);
        }

        private void tabEditPlayer_SelectedIndexChanged(object sender, EventArgs e) {
            // Reloads the current player so the newly selected page is filled, since LoadPlayer
            // only fills the visible one.
            LoadPlayer(m_CurrentPlayer);
        }
    }
}
