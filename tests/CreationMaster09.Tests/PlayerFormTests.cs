/*
 * Drives the Players page inside the main window through its controls and checks the Player
 * fields, pictures and message ids that result. The helpers used here (m_Main, Pick, F, ShowTab,
 * AnswerDialog, AnswerNewId, Messages, Raise, Call) reach the main form, the pick-up control,
 * controls by field name, tab switching, queued dialog and message answers, and the record of
 * shown messages. Page tells the shared page tests which form to use. Each test works on the
 * player the form currently shows, unless SelectPlayer switches to one matching a condition.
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
    // The Players page as the main window shows it (jobs P1..P19, and the Players side of M3).
    public class PlayerFormTests : PageTests<PlayerForm>
    {
        #region Helpers
        /// <summary>
        /// The player form owned by the main window is the page every shared helper works on.
        /// </summary>
        protected override PlayerForm Page
        {
            get { return m_Main.playerForm; }
        }

        /// <summary>
        /// Always the player the form shows, so it changes after create, clone or SelectPlayer.
        /// </summary>
        private Player Current
        {
            get { return Page.m_CurrentPlayer; }
        }

        // Selects the first player of whom the condition holds.
        private Player SelectPlayer(Func<Player, bool> condition)
        {
            // First throws if no player matches; SwitchObject then makes the form show the chosen
            // player.
            Player player = FifaEnvironment.Players.Cast<Player>().First(condition);
            Pick.SwitchObject(player);
            return player;
        }
        #endregion

        [Fact]
        public void P1_SelectingAndFilteringFillsTheShownTab()
        {
            // Choosing item 1 must fill the surname box from that player.
            Pick.combo.SelectedIndex = 1;
            Assert.Equal(((Player)Pick.combo.Items[1]).m_surname, F<TextBox>("textSurname").Text);

            // Filter type 2 narrows the list to players of the chosen country; type 3 narrows it
            // to players on the first free-agent team.
            Pick.comboFilterType.SelectedIndex = 2;
            int country = ((Country)Pick.comboFilterValue.SelectedItem).Id;
            Assert.All(Pick.combo.Items.Cast<Player>(), p => Assert.Equal(country, p.m_nationality));
            Pick.comboFilterType.SelectedIndex = 3;
            Assert.NotEmpty(Pick.combo.Items);
            Assert.All(Pick.combo.Items.Cast<Player>(), p => Assert.Contains(FifaEnvironment.FreeAgents[0], p.m_PlayingForTeams.Cast<object>()));

            // Controls on a tab are checked only after ShowTab makes that tab the shown one.
            ShowTab("pageSkills");
            Assert.Equal(Current.m_stamina, F<TrackBar>("trackStamina").Value);
        }

        [Fact]
        public void P2_NewPlayerTakesAFreeIdAndATakenIdShowsMessage5060AndCancelCreatesNothing()
        {
            int count = FifaEnvironment.Players.Count;
            // The first attempt answers the id dialog with the current, taken id, which yields
            // message 5060; the second attempt cancels the dialog. Neither adds a player.
            AnswerNewId(Current.Id);
            Pick.buttonCreate.PerformClick();
            AnswerDialog<NewIdCreator>(d => d.DialogResult = DialogResult.Cancel);
            Pick.buttonCreate.PerformClick();
            Assert.Equal(new[] { 5060 }, Messages.Shown);
            Assert.Equal(count, FifaEnvironment.Players.Count);

            // With a free id the new player is created and becomes the current one.
            int id = FifaEnvironment.Players.GetNewId();
            AnswerNewId(id);
            Pick.buttonCreate.PerformClick();
            Assert.Same(Current, FifaEnvironment.Players.SearchId(id));
        }

        [Fact]
        public void P3_DeleteTakesThePlayerOffHisTeamsAndTheList()
        {
            // The team list is copied before deletion, because deleting a player empties his
            // m_PlayingForTeams.
            Player player = SelectPlayer(p => p.m_PlayingForTeams.Count > 0);
            Team[] teams = player.m_PlayingForTeams.Cast<Team>().ToArray();
            Pick.buttonDelete.PerformClick();

            Assert.DoesNotContain(player, Pick.combo.Items.Cast<Player>());
            Assert.All(teams, t => Assert.Null(t.m_Roster.SearchPlayer(player)));
        }

        [Fact]
        public void P4_CloneSelectsACopyWithANewId()
        {
            Player player = Current;
            Pick.buttonClone.PerformClick();

            // The copy gets its own id but keeps the surname.
            Assert.NotEqual(player.Id, Current.Id);
            Assert.Equal(player.m_surname, Current.m_surname);
        }

        [Fact]
        public void P5_RefreshReloadsTheListsAndThePlayer()
        {
            // The model changes without the form knowing; only the refresh click makes the
            // sign-for list and the jersey name box show it. The sign-for list holds one entry
            // more than there are teams: index 0, which P11 uses for no preference.
            FifaEnvironment.Teams.CreateNewId();
            Current.m_jerseyname = "Changed";
            Pick.buttonRefresh.PerformClick();

            Assert.Equal(FifaEnvironment.Teams.Count + 1, F<ComboBox>("comboSignFor").Items.Count);
            Assert.Equal("Changed", F<TextBox>("textJerseyName").Text);
        }

        [Fact]
        public void P6_IdentityEditsAreStored()
        {
            F<TextBox>("textFirstName").Text = "Ann";
            F<TextBox>("textSurname").Text = "Other";
            // The pick-up combo text follows as first name, a space, then surname.
            Assert.Equal("Ann Other", Pick.combo.Text);

            F<ComboBox>("comboCountry").SelectedIndex = 1;
            Assert.Equal(((Country)FifaEnvironment.Countries[1]).Id, Current.m_nationality);
            // With no country chosen the player falls back to the first country of the list.
            F<ComboBox>("comboCountry").SelectedIndex = -1;
            Assert.Same(FifaEnvironment.Countries[0], Current.m_Country);

            F<DateTimePicker>("dateBirthDate").Value = new DateTime(1980, 5, 6);
            F<NumericUpDown>("numericHeight").Value = 201;
            F<DomainUpDown>("domainBody").SelectedIndex = 2;
            F<ComboBox>("comboPreferredPosition").SelectedIndex = 7;
            // For body type and preferred position the selected index is stored as the code
            // itself.
            Assert.Equal(new object[] { "Ann", new DateTime(1980, 5, 6), 201, 2, 7 }, new object[] { Current.m_firstname,
                Current.m_birthdate.Date, Current.m_height, Current.m_bodytypecode, Current.m_preferredposition1 });
        }

        [Fact]
        public void P7_PlayerIdChangesOnlyToAFreeId()
        {
            NumericUpDown numericId = F<NumericUpDown>("numericPlayerId");
            int old = Current.Id;
            // Another player's id is refused, so both the player and the box keep the old id.
            numericId.Value = ((Player)FifaEnvironment.Players[1]).Id;
            Assert.Equal(old, Current.Id);
            Assert.Equal(old, numericId.Value);

            int free = FifaEnvironment.Players.GetNewId();
            // buttonGetId takes the id GetNewId would give and also writes it to m_assetid.
            F<Button>("buttonGetId").PerformClick();
            Assert.Equal(free, Current.Id);
            Assert.Equal(free, Current.m_assetid);

            // Every id of the range taken: none is free.
            FifaEnvironment.Players.MinId = FifaEnvironment.Players.MaxId = free;
            // The range now holds only the current player's own id, so no free id is found. The
            // shown ids are the earlier refusal and then this failure, in that order.
            F<Button>("buttonGetId").PerformClick();
            Assert.Equal(new[] { MessageIds.IdNotUnique, MessageIds.FreeIdNotFound }, Messages.Shown);
        }

        [Fact]
        public void P8_RandomizeIdentityShowsTheNewValues()
        {
            // A birth date that no randomized identity takes.
            Current.m_birthdate = new DateTime(1950, 1, 1);
            // The click writes new values into the player, and the date and height boxes must show
            // them at once.
            F<Button>("buttonRandomizeIdentity").PerformClick();

            Assert.NotEqual(1950, Current.m_birthdate.Year);
            Assert.Equal(Current.m_birthdate, F<DateTimePicker>("dateBirthDate").Value);
            Assert.Equal(Current.m_height, F<NumericUpDown>("numericHeight").Value);
        }

        [Fact]
        public void P9_AccessoryAndItsColour()
        {
            ComboBox accessory = F<ComboBox>("domainAccessory3");
            PictureBox colour = F<PictureBox>("pictureColorAcc3");
            // Accessory 0 hides its colour picture; choosing 2 stores 2 as the accessory id.
            accessory.SelectedIndex = 0;
            Assert.False(colour.Visible);
            accessory.SelectedIndex = 2;
            Assert.Equal(2, Current.m_accessoryid3);

            Color chosen = Color.Empty;
            AnswerDialog<ColorSelector>(d =>
            {
                // The colour of index 7 is kept before confirming, so the picture can be compared
                // with it.
                d.SelectedIndex = 7;
                chosen = d.SelectedColor;
                d.DialogResult = DialogResult.OK;
            });
            Raise(colour, "OnClick");
            // The stored colour code is one above the selector index, so 7 becomes 8, while the
            // picture shows the selected colour itself.
            Assert.Equal(8, Current.m_accessorycolor3);
            Assert.Equal(chosen, colour.BackColor);
        }

        [Fact]
        public void P10_ShoesColourOnlyForBrandZero()
        {
            // Any brand other than 0 disables the colour box; with brand 0 it is enabled, the type
            // and colour codes reach the player, and the shoes viewer has a picture.
            Page.numericShoesBrand.Value = 3;
            Assert.False(Page.numericShoesColor.Enabled);
            Page.numericShoesBrand.Value = 0;
            Page.numericShoesColor.Value = 9;

            Assert.True(Page.numericShoesColor.Enabled);
            Assert.Equal(0, Current.m_shoetypecode);
            Assert.Equal(9, Current.m_shoecolorcode1);
            Assert.NotNull(F<Viewer2D>("viewer2DShoes").Picture);
        }

        [Fact]
        public void P11_WouldSignForATeamOrDoNotCare()
        {
            Team team = (Team)FifaEnvironment.Teams[1];
            ComboBox sign = F<ComboBox>("comboSignFor");
            // The sign-for list stores the team id, while the not-sign-for list stores the Team
            // object.
            sign.SelectedItem = team;
            F<ComboBox>("comboNotSignFor").SelectedItem = team;
            Assert.Equal(team.Id, Current.m_wouldsignfor);
            Assert.Same(team, Current.m_WouldNotSignTeam);
            // Index 0 means no preference and stores 0.
            sign.SelectedIndex = 0;
            Assert.Equal(0, Current.m_wouldsignfor);
        }

        [Fact]
        public void P12_PlayingForTeamsWithLogos()
        {
            Player player = SelectPlayer(p => p.m_PlayingForTeams.Count > 0);
            ListView list = F<ListView>("listViewPlayingTeams");

            // The items follow the player's team order, each tagged with its Team and showing a
            // logo whose key is in the small image list.
            Assert.Equal(player.m_PlayingForTeams.Cast<Team>(), list.Items.Cast<ListViewItem>().Select(i => (Team)i.Tag));
            Assert.All(list.Items.Cast<ListViewItem>(), i => Assert.True(list.SmallImageList.Images.ContainsKey(i.ImageKey)));
        }

        [Fact]
        public void P13_RatingsGroupsAndOverallMoveTogetherAndRandomizeOnlyAfterConfirming()
        {
            ShowTab("pageSkills");
            string[] groups = { "numericGoalkeeperSkills", "numericDefensiveSkills", "numericMidfielderSkills", "numericAttackingSkills", "numericPhysicalSkills" };
            decimal[] before = groups.Select(g => F<NumericUpDown>(g).Value).ToArray();
            NumericUpDown overall = F<NumericUpDown>("numericRandomize");
            // Raising the overall 3 above the role average moves every group box by 3, capped at
            // 99.
            overall.Value = Current.GetAverageRoleAttribute() + 3;
            Assert.Equal(before.Select(v => Math.Min(99, v + 3)), groups.Select(g => F<NumericUpDown>(g).Value));
            // Lowered, each group stops at 1.
            before = groups.Select(g => F<NumericUpDown>(g).Value).ToArray();
            // With an average of 60 and a group at 45, dif is -59, so that group drops to max(1,
            // -14) = 1.
            int dif = 1 - Current.GetAverageRoleAttribute();
            overall.Value = 1;
            Assert.Equal(before.Select(v => Math.Max(1, v + dif)), groups.Select(g => F<NumericUpDown>(g).Value));

            // A single rating change recomputes its group box from ComputeMeanAttributes.
            F<TrackBar>("trackStamina").Value = 90;
            Assert.Equal(Current.ComputeMeanAttributes(PlayerFunctions.Physical), F<NumericUpDown>("numericPhysicalSkills").Value);

            // A group step shifts each of its ratings: heading 97 + 4 is capped at 99, and
            // tackling rises by 4 up to the same cap.
            F<TrackBar>("trackHeading").Value = 97;
            int tackling = Current.m_tackling;
            F<NumericUpDown>("numericDefensiveSkills").Value += 4;
            Assert.Equal(99, Current.m_heading);
            Assert.Equal(Math.Min(99, tackling + 4), Current.m_tackling);

            // Randomize only after the confirm message.
            Messages.Answers.Enqueue(DialogResult.No);
            // Answered No, the poor randomize changes nothing, so heading stays at 99.
            F<Button>("buttonRandomPoor").PerformClick();
            Assert.Equal(99, Current.m_heading);

            // The superstar click goes through and lifts the physical mean to at least 81.
            F<Button>("buttonRandomSuperstar").PerformClick();
            Assert.True(Current.ComputeMeanAttributes(PlayerFunctions.Physical) >= 81);
        }

        [Fact]
        public void P14_TraitsAndCareer()
        {
            ShowTab("pageSkills");
            CheckBox diver = F<CheckBox>("checkDiver");
            // Flipping the box either way must be copied into m_diver.
            diver.Checked = !diver.Checked;
            F<NumericUpDown>("numericRetirementAge").Value = 41;
            F<DomainUpDown>("domainInternationalReputation").SelectedIndex = 3;
            F<ComboBox>("domainPlayingStyle").SelectedIndex = 12;

            Assert.Equal(diver.Checked, Current.m_diver);
            // International reputation is stored one above its index, so 3 becomes 4; playing
            // style is stored as the index itself.
            Assert.Equal(new[] { 41, 4, 12 }, new[] { Current.m_retirementage, Current.m_internationalreputation, Current.m_playingstyle });
        }

        [Fact]
        public void P15_PhotoImportAndSnapshot()
        {
            // A 128x128 FSH and then a PNG each replace the photo, and the photo is checked
            // against the imported colour.
            Assert.True(F<Viewer2D>("viewer2DPhoto").ImportFshFile(FshFile(128, 128, Color.Red)));
            AssertColor(Color.Red, Current.GetPhoto());
            Assert.True(F<Viewer2D>("viewer2DPhoto").ImportImageFile(PngFile(128, 128, Color.Blue)));
            AssertColor(Color.Blue, Current.GetPhoto());

            ShowTab("pageFace");
            F<ToolStripButton>("toolPhoto").PerformClick();
            // A snapshot from the face tab gives a photo whose bottom-right pixel is transparent.
            Assert.Equal(0, Current.GetPhoto().GetPixel(127, 127).A);
        }

        [Fact]
        public void P16_FaceTextureImportExportAndDelete()
        {
            ShowTab("pageFace");
            Viewer2D face = F<Viewer2D>("viewer2DFaceTexture");
            // A PNG becomes the face texture; after Remove, ExportFromZdata finds no face texture
            // file to export.
            Assert.True(face.ImportImageFile(PngFile(64, 64, Color.Green)));
            AssertColor(Color.Green, Current.GetFaceTexture());
            Assert.True(face.Remove());
            Assert.False(FifaEnvironment.ExportFromZdata(Current.FaceTextureFileName(), TempFile(".fsh")));
        }

        [Fact]
        public void P17_HairTexturesImportTgaAndDelete()
        {
            ShowTab("pageFace");
            string tga = TempFile(".tga");
            // The TGA is half transparent, with alpha 128 on every pixel.
            new Tga(Picture(64, 64, Color.FromArgb(128, 200, 100, 50))).Save(tga);
            Viewer2D colour = F<Viewer2D>("viewer2DHairColorTexture");
            Assert.True(colour.ImportTgaFile(tga));
            // The colour texture comes out opaque at alpha 255, while the alfa texture keeps 128.
            Assert.Equal(255, Current.GetHairColorTexture().GetPixel(1, 1).A);
            Assert.True(F<Viewer2D>("viewer2DHairAlfaTexture").ImportTgaFile(tga));
            Assert.Equal(128, Current.GetHairAlfaTexture().GetPixel(1, 1).A);
            Assert.True(colour.Remove());
            // Once the colour texture is removed, no file is left in zdata to export.
            Assert.False(FifaEnvironment.ExportFromZdata(Current.HairColorTextureFileName(), TempFile(".tga")));
        }

        [Fact]
        public void P18_GenericAppearanceFollowsTheCodes()
        {
            // A generic head and a drawn portrait.
            Player player = SelectPlayer(p => !p.HasSpecificHeadModel && p.GetPhoto() != null && !p.m_HasSpecificPhoto);
            ShowTab("pageFace");
            // The Latin radio and its model list set m_headtypecode from
            // GenericHead.c_LatinModels, here entry 2.
            F<RadioButton>("radioButtonLatin").Checked = true;
            F<ComboBox>("comboLatinModels").SelectedIndex = 2;
            Assert.Equal(GenericHead.c_LatinModels[2], player.m_headtypecode);

            // The hair type box maps through GenericHead.c_LowHair, so 60 gives c_LowHair[60];
            // far-hair radio 2 then sets m_lowmedhairtypeid to 2 directly.
            Page.numericHairType.Value = 60;
            Assert.Equal(GenericHead.c_LowHair[60], player.m_lowmedhairtypeid);
            F<RadioButton>("radioFarHair_2").Checked = true;
            Assert.Equal(2, player.m_lowmedhairtypeid);

            Image portrait = F<Viewer2D>("viewer2DPlayerGui").Picture;
            Image texture = F<Viewer2D>("viewer2DFaceTexture").Picture;
            int tone = (player.m_facetonecode + 1) % 8;
            // The modulo keeps the tone within 0..7 and different from the old one. A single
            // choice sets both face and skin tone and replaces the face texture picture.
            F<ComboBox>("comboSkinColor").SelectedIndex = tone;
            Assert.Equal(new[] { tone, tone }, new[] { player.m_facetonecode, player.m_skintonecode });
            Assert.NotSame(texture, F<Viewer2D>("viewer2DFaceTexture").Picture);
            // A different facial hair code, kept within 0..5, gives the portrait viewer a new
            // image.
            F<ComboBox>("domainFacialHair").SelectedIndex = (player.m_facialhairtypecode + 1) % 6;
            Assert.NotSame(portrait, F<Viewer2D>("viewer2DPlayerGui").Picture);

            // The facial hair colour picker keeps the 0-based code it opens on.
            int colour = player.m_facialhaircolorcode;
            // The picker is confirmed without a new choice, and its click handler is called by
            // name; the code must stay as it was.
            AnswerDialog<ColorSelector>(d => d.DialogResult = DialogResult.OK);
            Call(Page, "pictureFacialHairColor_Click", null, EventArgs.Empty);
            Assert.Equal(colour, player.m_facialhaircolorcode);
        }

        [Fact]
        public void P19_HeadModelShownExportedAndRemovedAfterConfirming()
        {
            Player player = SelectPlayer(p => !p.HasSpecificHeadModel);
            ShowTab("pageFace");
            // Unchecking Show 3D disables the 3D toolbar; it is checked again before the model is
            // set.
            F<CheckBox>("checkShow3D").Checked = false;
            Assert.False(F<ToolStrip>("tool3D").Enabled);
            F<CheckBox>("checkShow3D").Checked = true;

            // What the import button does after its file dialog.
            string model = TempFile(".x");
            // A file holding only the text .x header is enough for SetHeadModel; LoadPlayerFace,
            // called by name, then disables the generic face group and enables export.
            File.WriteAllText(model, "xof 0303txt 0032\n");
            player.SetHeadModel(model);
            Call(Page, "LoadPlayerFace");
            Assert.False(F<GroupBox>("groupGenericFace").Enabled);
            Assert.True(F<ToolStripButton>("buttonExport3DModel").Enabled);

            // The remove button asks for confirmation each time, showing message 10 twice.
            // Answered No, the model stays; the second click removes it and re-enables the generic
            // face group.
            Messages.Answers.Enqueue(DialogResult.No);
            F<ToolStripButton>("buttonRemove3DModel").PerformClick();
            Assert.True(player.HasSpecificHeadModel);
            F<ToolStripButton>("buttonRemove3DModel").PerformClick();
            Assert.Equal(new[] { 10, 10 }, Messages.Shown);
            Assert.True(F<GroupBox>("groupGenericFace").Enabled);
        }

        [Fact]
        public void M3_DoubleClicksJumpToTheTeamCountryAndShoes()
        {
            Player player = SelectPlayer(p => p.m_PlayingForTeams.Count > 0 && p.m_Country != null);
            TabControl tabs = m_Main.tabControl;
            // Each double-click switches the main tab and selects the related object in that
            // page's combo: the player's first team, his country, then his shoes.
            Raise(F<ListView>("listViewPlayingTeams"), "OnDoubleClick");
            Assert.Same(m_Main.pageTeams, tabs.SelectedTab);
            Assert.Same(player.m_PlayingForTeams[0], m_Main.teamForm.pickUpControl.combo.SelectedItem);

            Raise(F<Label>("labelCountry"), "OnDoubleClick");
            Assert.Same(m_Main.pageCountries, tabs.SelectedTab);
            Assert.Same(player.m_Country, m_Main.pickUpCountries.combo.SelectedItem);

            Raise(F<Label>("labelShoes"), "OnDoubleClick");
            Assert.Same(m_Main.pageShoes, tabs.SelectedTab);
            Assert.Same(player.m_Shoes, m_Main.pickUpShoes.combo.SelectedItem);
        }
    }
}
