using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CreationMaster09;
using FifaControls09;
using FifaLibrary09;
using Xunit;

namespace CreationMaster09.Tests
{
    // The Players page as the main window shows it (jobs P1..P19, and the Players side of M3).
    public class PlayerFormTests : IDisposable
    {
        #region Helpers
        private MainForm main = TestGame.OpenMain();

        private PlayerForm Page
        {
            get { return main.playerForm; }
        }

        private Player Current
        {
            get { return main.playerForm.m_CurrentPlayer; }
        }

        public void Dispose()
        {
            main.Dispose();
        }

        private T F<T>(string name)
        {
            return TestGame.Field<T>(Page, name);
        }

        // Selects the first player of whom the condition holds.
        private Player SelectPlayer(Func<Player, bool> condition)
        {
            Player player = FifaEnvironment.Players.Cast<Player>().First(condition);
            Page.pickUpControl.SwitchObject(player);
            Assert.Same(player, Current);
            return player;
        }

        private void ShowTab(string page)
        {
            F<TabControl>("tabEditPlayer").SelectedTab = F<TabPage>(page);
        }

        private static void Raise(Control control, string onEvent)
        {
            TestGame.Call(control, onEvent, EventArgs.Empty);
        }

        // Answers the next modal dialog of type T from the idle loop, so that no test waits on it.
        private static void AnswerDialog<T>(Action<T> answer) where T : Form
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    Application.Idle -= idle;
                    answer(dialog);
                }
            };
            Application.Idle += idle;
        }

        private static Bitmap Picture(int width, int height, Color color)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(color);
            }
            return bitmap;
        }

        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), "cm09-" + Guid.NewGuid().ToString("N") + extension);
        }

        private static string PngFile(Bitmap bitmap)
        {
            string file = TempFile(".png");
            using (FileStream stream = new FileStream(file, FileMode.Create))
            {
                bitmap.Save(stream, ImageFormat.Png);
            }
            return file;
        }
        #endregion

        [Fact]
        public void P1_SelectingAndFilteringFillsTheShownTab()
        {
            PickUpControl pick = Page.pickUpControl;
            pick.combo.SelectedIndex = 1;
            Player player = (Player)pick.combo.Items[1];
            Assert.Same(player, Current);
            Assert.Equal(player.m_surname, F<TextBox>("textSurname").Text);

            pick.comboFilterType.SelectedIndex = 1;
            Team team = (Team)pick.comboFilterValue.SelectedItem;
            Assert.All(pick.combo.Items.Cast<Player>(), p => Assert.Contains(team, p.m_PlayingForTeams.Cast<Team>()));
            pick.comboFilterType.SelectedIndex = 2;
            Country country = (Country)pick.comboFilterValue.SelectedItem;
            Assert.All(pick.combo.Items.Cast<Player>(), p => Assert.Equal(country.Id, p.m_nationality));
            pick.comboFilterType.SelectedIndex = 3;
            Team free = (Team)FifaEnvironment.FreeAgents[0];
            Assert.NotEmpty(pick.combo.Items);
            Assert.All(pick.combo.Items.Cast<Player>(), p => Assert.Contains(free, p.m_PlayingForTeams.Cast<Team>()));

            player = Current;
            int stamina = player.m_stamina;
            ShowTab("pageSkills");
            Assert.Equal(stamina, F<TrackBar>("trackStamina").Value);
            ShowTab("pageFace");
            Assert.Equal(player.m_haircolorcode, F<ComboBox>("domainHairColor").SelectedIndex);
        }

        [Fact]
        public void P2_NewPlayerTakesAFreeIdFromTheDialog()
        {
            int id = FifaEnvironment.Players.GetNewId();
            AnswerDialog<NewIdCreator>(d =>
            {
                TestGame.Field<NumericUpDown>(d, "numericId").Value = id;
                TestGame.Call(d, "buttonOK_Click", null, EventArgs.Empty);
            });
            Page.pickUpControl.buttonCreate.PerformClick();

            Assert.Equal(id, Current.Id);
            Assert.Same(Current, FifaEnvironment.Players.SearchId(id));
        }

        [Fact]
        public void P2_NewPlayerWithATakenIdShowsMessage5060AndCancelCreatesNothing()
        {
            int count = FifaEnvironment.Players.Count;
            int taken = Current.Id;
            AnswerDialog<NewIdCreator>(d =>
            {
                TestGame.Field<NumericUpDown>(d, "numericId").Value = taken;
                TestGame.Call(d, "buttonOK_Click", null, EventArgs.Empty);
            });
            Page.pickUpControl.buttonCreate.PerformClick();
            AnswerDialog<NewIdCreator>(d => d.DialogResult = DialogResult.Cancel);
            Page.pickUpControl.buttonCreate.PerformClick();

            Assert.Equal(new[] { 5060 }, TestGame.Messages.Shown);
            Assert.Equal(count, FifaEnvironment.Players.Count);
            Assert.Equal(taken, Current.Id);
        }

        [Fact]
        public void P3_DeleteTakesThePlayerOffHisTeamsAndTheList()
        {
            Player player = SelectPlayer(p => p.m_PlayingForTeams.Count > 0);
            Team[] teams = player.m_PlayingForTeams.Cast<Team>().ToArray();
            Page.pickUpControl.buttonDelete.PerformClick();

            Assert.DoesNotContain(player, FifaEnvironment.Players.Cast<Player>());
            Assert.DoesNotContain(player, Page.pickUpControl.combo.Items.Cast<Player>());
            Assert.All(teams, t => Assert.Null(t.m_Roster.SearchPlayer(player)));
            Assert.NotSame(player, Current);
        }

        [Fact]
        public void P4_CloneSelectsACopyWithANewId()
        {
            Player player = Current;
            Page.pickUpControl.buttonClone.PerformClick();

            Assert.NotSame(player, Current);
            Assert.NotEqual(player.Id, Current.Id);
            Assert.Equal(player.m_surname, Current.m_surname);
        }

        [Fact]
        public void P5_RefreshReloadsTheListsAndThePlayer()
        {
            FifaEnvironment.Teams.CreateNewId();
            Current.m_jerseyname = "Changed";
            Page.pickUpControl.buttonRefresh.PerformClick();

            Assert.Equal(FifaEnvironment.Teams.Count + 1, F<ComboBox>("comboSignFor").Items.Count);
            Assert.Equal("Changed", F<TextBox>("textJerseyName").Text);
        }

        [Fact]
        public void P6_IdentityEditsAreStored()
        {
            Player player = Current;
            F<TextBox>("textFirstName").Text = "Ann";
            F<TextBox>("textSurname").Text = "Other";
            Assert.Equal("Ann Other", Page.pickUpControl.combo.Text);

            F<ComboBox>("comboCountry").SelectedIndex = 1;
            Assert.Equal(((Country)FifaEnvironment.Countries[1]).Id, player.m_nationality);
            F<ComboBox>("comboCountry").SelectedIndex = -1;
            Assert.Same(FifaEnvironment.Countries[0], player.m_Country);

            F<DateTimePicker>("dateBirthDate").Value = new DateTime(1980, 5, 6);
            F<NumericUpDown>("numericHeight").Value = 201;
            F<NumericUpDown>("numericWeight").Value = 99;
            F<DomainUpDown>("domainBody").SelectedIndex = 2;
            F<DomainUpDown>("domainLegs").SelectedIndex = 2;
            F<DomainUpDown>("domainSleeves").SelectedIndex = 2;
            F<DomainUpDown>("domainSocks").SelectedIndex = 2;
            F<DomainUpDown>("domainPreferredFoot").SelectedIndex = 1;
            F<DomainUpDown>("domainWeakFootAbility").SelectedIndex = 4;
            F<ComboBox>("comboPreferredPosition").SelectedIndex = 7;
            F<TextBox>("textJerseyName").Text = "ANN";

            Assert.Equal(new object[] { "Ann", "Other", new DateTime(1980, 5, 6), 201, 99, 2, 2, 2, 2, 2, 2, 1, 4, 7, "ANN" },
                new object[] { player.m_firstname, player.m_surname, player.m_birthdate.Date, player.m_height, player.m_weight,
                    player.m_bodytypecode, player.m_bodysizecode_unused, player.m_legs, player.m_jerseysleevelengthcode,
                    player.m_sleevelength_unused, player.m_socks, player.m_preferredfoot, player.m_weakfootability,
                    player.m_preferredposition1, player.m_jerseyname });
        }

        [Fact]
        public void P7_PlayerIdChangesOnlyToAFreeId()
        {
            Player player = Current;
            Player other = (Player)FifaEnvironment.Players[1];
            NumericUpDown numericId = F<NumericUpDown>("numericPlayerId");
            int old = player.Id;

            numericId.Value = other.Id;
            Assert.Equal(new[] { MessageIds.IdNotUnique }, TestGame.Messages.Shown);
            Assert.Equal(old, player.Id);
            Assert.Equal(old, numericId.Value);

            int free = FifaEnvironment.Players.GetNewId();
            F<Button>("buttonGetId").PerformClick();
            Assert.Equal(free, player.Id);
            Assert.Equal(free, player.m_assetid);
            Assert.Same(player, FifaEnvironment.Players.SearchId(free));
            Assert.Equal("face_" + free + ".fsh", player.FaceTextureFileName());

            // Every id of the range taken: none is free.
            FifaEnvironment.Players.MinId = FifaEnvironment.Players.MaxId = free;
            F<Button>("buttonGetId").PerformClick();
            Assert.Equal(new[] { MessageIds.IdNotUnique, MessageIds.FreeIdNotFound }, TestGame.Messages.Shown);
            Assert.Equal(free, player.Id);
        }

        [Fact]
        public void P8_RandomizeIdentityShowsTheNewValues()
        {
            Player player = Current;
            F<Button>("buttonRandomizeIdentity").PerformClick();

            Assert.Equal(player.m_height, F<NumericUpDown>("numericHeight").Value);
            Assert.Equal(player.m_bodytypecode, F<DomainUpDown>("domainBody").SelectedIndex);
            Assert.Equal(player.m_birthdate, F<DateTimePicker>("dateBirthDate").Value);
            Assert.Equal(player.m_accessoryid1, F<ComboBox>("domainAccessory1").SelectedIndex);
        }

        [Fact]
        public void P9_AccessoryAndItsColour()
        {
            Player player = Current;
            ComboBox accessory = F<ComboBox>("domainAccessory3");
            PictureBox colour = F<PictureBox>("pictureColorAcc3");
            accessory.SelectedIndex = 0;
            Assert.False(colour.Visible);
            accessory.SelectedIndex = 2;
            Assert.Equal(2, player.m_accessoryid3);
            Assert.True(colour.Visible);

            Color chosen = Color.Empty;
            AnswerDialog<ColorSelector>(d =>
            {
                d.SelectedIndex = 7;
                chosen = d.SelectedColor;
                d.DialogResult = DialogResult.OK;
            });
            Raise(colour, "OnClick");
            Assert.Equal(8, player.m_accessorycolor3);
            Assert.Equal(chosen, colour.BackColor);
        }

        [Fact]
        public void P10_ShoesColourOnlyForBrandZero()
        {
            Player player = Current;
            Page.numericShoesBrand.Value = 3;
            Assert.False(Page.numericShoesColor.Enabled);
            Page.numericShoesBrand.Value = 0;
            Page.numericShoesColor.Value = 9;

            Assert.True(Page.numericShoesColor.Enabled);
            Assert.Equal(0, player.m_shoetypecode);
            Assert.Equal(9, player.m_shoecolorcode1);
            Assert.NotNull(F<Viewer2D>("viewer2DShoes").Picture);
        }

        [Fact]
        public void P11_WouldSignForATeamOrDoNotCare()
        {
            Player player = Current;
            Team team = (Team)FifaEnvironment.Teams[1];
            ComboBox sign = F<ComboBox>("comboSignFor");
            ComboBox notSign = F<ComboBox>("comboNotSignFor");
            sign.SelectedItem = team;
            notSign.SelectedItem = team;
            Assert.Equal(team.Id, player.m_wouldsignfor);
            Assert.Same(team, player.m_WouldNotSignTeam);
            sign.SelectedIndex = 0;
            Assert.Equal(0, player.m_wouldsignfor);
            Assert.Null(player.m_WouldSignTeam);
        }

        [Fact]
        public void P12_PlayingForTeamsWithLogos()
        {
            Player player = SelectPlayer(p => p.m_PlayingForTeams.Count > 0);
            ListView list = F<ListView>("listViewPlayingTeams");

            Assert.Equal(player.m_PlayingForTeams.Cast<Team>(), list.Items.Cast<ListViewItem>().Select(i => (Team)i.Tag));
            Assert.Same(F<ImageList>("imageListTeamLogos"), list.SmallImageList);
            Assert.All(list.Items.Cast<ListViewItem>(), i => Assert.True(list.SmallImageList.Images.ContainsKey(i.ImageKey)));
        }

        [Fact]
        public void P13_RatingsGroupsAndOverallMoveTogether()
        {
            Player player = Current;
            ShowTab("pageSkills");
            string[] groups = { "numericGoalkeeperSkills", "numericDefensiveSkills", "numericMidfielderSkills", "numericAttackingSkills", "numericPhysicalSkills" };
            decimal[] before = groups.Select(g => F<NumericUpDown>(g).Value).ToArray();
            NumericUpDown overall = F<NumericUpDown>("numericRandomize");
            overall.Value = player.GetAverageRoleAttribute() + 3;
            Assert.Equal(before.Select(v => Math.Min(99, v + 3)), groups.Select(g => F<NumericUpDown>(g).Value));
            Assert.Equal((int)overall.Value, player.m_overallrating);

            F<TrackBar>("trackStamina").Value = 90;
            Assert.Equal("Stamina 90", F<Label>("labelStamina").Text);
            Assert.Equal(player.ComputeMeanAttributes(PlayerFunctions.Physical), F<NumericUpDown>("numericPhysicalSkills").Value);

            F<TrackBar>("trackHeading").Value = 97;
            int tackling = player.m_tackling;
            NumericUpDown defender = F<NumericUpDown>("numericDefensiveSkills");
            defender.Value += 4;
            Assert.Equal(99, player.m_heading);
            Assert.Equal(Math.Min(99, tackling + 4), player.m_tackling);
        }

        [Fact]
        public void P13_RandomizeRatingsOnlyAfterConfirming()
        {
            Player player = Current;
            ShowTab("pageSkills");
            int stamina = player.m_stamina;
            TestGame.Messages.Answers.Enqueue(DialogResult.No);
            F<Button>("buttonRandomPoor").PerformClick();
            Assert.Equal(stamina, player.m_stamina);

            F<Button>("buttonRandomSuperstar").PerformClick();
            Assert.Equal(new[] { MessageIds.ChangeOveralls, MessageIds.ChangeOveralls }, TestGame.Messages.Shown);
            Assert.True(player.ComputeMeanAttributes(PlayerFunctions.Physical) >= 81);
            Assert.Equal(player.m_stamina, F<TrackBar>("trackStamina").Value);
        }

        [Fact]
        public void P14_TraitsAndCareer()
        {
            Player player = Current;
            ShowTab("pageSkills");
            CheckBox ambition = F<CheckBox>("checkAmbition");
            ambition.Checked = !ambition.Checked;
            F<CheckBox>("checkDiver").Checked = !player.m_diver;
            F<NumericUpDown>("numericRetirementAge").Value = 41;
            F<NumericUpDown>("numericLearningSpeed").Value = 77;
            F<DomainUpDown>("domainInternationalReputation").SelectedIndex = 3;
            F<DomainUpDown>("domainDevelopmentType").SelectedIndex = 2;
            F<DomainUpDown>("domainDevelopmentStyle").SelectedIndex = 1;
            F<ComboBox>("domainPlayingStyle").SelectedIndex = 12;
            F<NumericUpDown>("numericCelebration").Value = 15;

            Assert.Equal(ambition.Checked, player.m_ambition);
            Assert.Equal(F<CheckBox>("checkDiver").Checked, player.m_diver);
            Assert.Equal(new[] { 41, 77, 4, 3, 2, 12, 15 }, new[] { player.m_retirementage, player.m_learningspeed,
                player.m_internationalreputation, player.m_developmenttypecode, player.m_developmentstylecode,
                player.m_playingstyle, player.m_celebration });
        }

        [Fact]
        public void P15_PhotoImportAndSnapshot()
        {
            Player player = Current;
            string fsh = TempFile(".fsh");
            new Fsh(Picture(128, 128, Color.Red)).Save(fsh);
            Assert.True(F<Viewer2D>("viewer2DPhoto").ImportFshFile(fsh));
            Assert.Equal(Color.Red.ToArgb(), player.GetPhoto().GetPixel(5, 5).ToArgb());
            Assert.True(F<Viewer2D>("viewer2DPhoto").ImportImageFile(PngFile(Picture(128, 128, Color.Blue))));
            Assert.Equal(Color.Blue.ToArgb(), player.GetPhoto().GetPixel(5, 5).ToArgb());
            string exported = TempFile(".fsh");
            Assert.True(FifaEnvironment.ExportFromGui(player.GetPhotoBaseFileName(), exported));
            Assert.Equal(Color.Blue.ToArgb(), new Fsh(exported).Bitmap.GetPixel(5, 5).ToArgb());

            ShowTab("pageFace");
            F<ToolStripButton>("toolPhoto").PerformClick();
            Assert.Equal(new Size(128, 128), F<Viewer2D>("viewer2DPlayerGui").Picture.Size);
            Assert.Equal(0, player.GetPhoto().GetPixel(127, 127).A);
        }

        [Fact]
        public void P16_FaceTextureImportExportAndDelete()
        {
            Player player = Current;
            ShowTab("pageFace");
            Viewer2D face = F<Viewer2D>("viewer2DFaceTexture");
            Assert.True(face.ImportImageFile(PngFile(Picture(64, 64, Color.Green))));
            Assert.Equal(Color.Green.ToArgb(), player.GetFaceTexture().GetPixel(1, 1).ToArgb());
            Assert.True(FifaEnvironment.ExportFromZdata(player.FaceTextureFileName(), TempFile(".fsh")));
            Assert.True(face.Remove());
            Assert.False(FifaEnvironment.ExportFromZdata(player.FaceTextureFileName(), TempFile(".fsh")));
        }

        [Fact]
        public void P17_HairTexturesImportTgaAndDelete()
        {
            Player player = Current;
            ShowTab("pageFace");
            string tga = TempFile(".tga");
            new Tga(Picture(64, 64, Color.FromArgb(128, 200, 100, 50))).Save(tga);
            Assert.True(F<Viewer2D>("viewer2DHairColorTexture").ImportTgaFile(tga));
            Assert.Equal(255, player.GetHairColorTexture().GetPixel(1, 1).A);
            Assert.True(F<Viewer2D>("viewer2DHairAlfaTexture").ImportTgaFile(tga));
            Assert.Equal(128, player.GetHairAlfaTexture().GetPixel(1, 1).A);
            Assert.True(F<Viewer2D>("viewer2DHairColorTexture").Remove());
            Assert.False(FifaEnvironment.ExportFromZdata(player.HairColorTextureFileName(), TempFile(".tga")));
        }

        [Fact]
        public void P18_GenericAppearanceFollowsTheCodes()
        {
            // A generic head and a drawn portrait (GetPhoto tells whether he has a photo file).
            Player player = SelectPlayer(p => !p.HasSpecificHeadModel && p.GetPhoto() != null && !p.m_HasSpecificPhoto);
            ShowTab("pageFace");
            F<RadioButton>("radioButtonLatin").Checked = true;
            F<ComboBox>("comboLatinModels").SelectedIndex = 2;
            F<ComboBox>("comboCaucasicModels").SelectedIndex = 3;
            Assert.Equal(GenericHead.c_LatinModels[2], player.m_headtypecode);
            F<RadioButton>("radioButtonAfrican").Checked = true;
            Assert.Equal(GenericHead.c_AfricanModels[0], player.m_headtypecode);

            Page.numericHairType.Value = 60;
            Assert.Equal(GenericHead.c_LowHair[60], player.m_lowmedhairtypeid);
            F<RadioButton>("radioFarHair_2").Checked = true;
            Assert.Equal(2, player.m_lowmedhairtypeid);

            Image portrait = F<Viewer2D>("viewer2DPlayerGui").Picture;
            Image texture = F<Viewer2D>("viewer2DFaceTexture").Picture;
            int facialHair = (player.m_facialhairtypecode + 1) % 6, tone = (player.m_facetonecode + 1) % 8, eyes = player.m_eyecolorid % 5 + 1;
            F<ComboBox>("domainFacialHair").SelectedIndex = facialHair;
            F<ComboBox>("comboSkinColor").SelectedIndex = tone;
            F<ComboBox>("comboEyesColorSpecific").SelectedIndex = eyes - 1;
            Assert.Equal(new[] { facialHair, tone, tone, eyes, eyes }, new[] { player.m_facialhairtypecode, player.m_facetonecode,
                player.m_skintonecode, player.m_eyecolorid, F<ComboBox>("comboEyescolor").SelectedIndex + 1 });
            Assert.NotSame(portrait, F<Viewer2D>("viewer2DPlayerGui").Picture);
            Assert.NotSame(texture, F<Viewer2D>("viewer2DFaceTexture").Picture);
        }

        [Fact]
        public void P19_HeadModelShownExportedAndRemovedAfterConfirming()
        {
            Player player = SelectPlayer(p => !p.HasSpecificHeadModel);
            ShowTab("pageFace");
            F<CheckBox>("checkShow3D").Checked = false;
            Assert.False(F<ToolStrip>("tool3D").Enabled);
            F<CheckBox>("checkShow3D").Checked = true;
            Assert.True(F<ToolStrip>("tool3D").Enabled);

            // What the import button does after its file dialog.
            string model = TempFile(".x");
            File.WriteAllText(model, "xof 0303txt 0032\nMesh head {\n 3;\n 0;0;0;, 1;0;0;, 0;1;0;;\n 1;\n 3;0,1,2;;\n}\n");
            player.SetHeadModel(model);
            TestGame.Call(Page, "LoadPlayerFace");
            Assert.False(F<GroupBox>("groupGenericFace").Enabled);
            Assert.True(F<ToolStripButton>("buttonExport3DModel").Enabled);
            Assert.True(FifaEnvironment.ExportFromZdata(player.SpecificHeadModelFileName(), TempFile(".x")));

            TestGame.Messages.Answers.Enqueue(DialogResult.No);
            F<ToolStripButton>("buttonRemove3DModel").PerformClick();
            Assert.True(player.HasSpecificHeadModel);
            F<ToolStripButton>("buttonRemove3DModel").PerformClick();
            Assert.Equal(new[] { 10, 10 }, TestGame.Messages.Shown);
            Assert.False(player.HasSpecificHeadModel);
            Assert.True(F<GroupBox>("groupGenericFace").Enabled);
        }

        [Fact]
        public void M3_DoubleClicksJumpToTheTeamCountryAndShoes()
        {
            Player player = SelectPlayer(p => p.m_PlayingForTeams.Count > 0 && p.m_Country != null);
            Raise(F<ListView>("listViewPlayingTeams"), "OnDoubleClick");
            Assert.Same(main.pageTeams, main.tabControl.SelectedTab);
            Assert.Same(player.m_PlayingForTeams[0], main.teamForm.pickUpControl.combo.SelectedItem);

            Raise(F<Label>("labelCountry"), "OnDoubleClick");
            Assert.Same(main.pageCountries, main.tabControl.SelectedTab);
            Assert.Same(player.m_Country, main.pickUpCountries.combo.SelectedItem);

            Raise(F<Label>("labelShoes"), "OnDoubleClick");
            Assert.Same(main.pageShoes, main.tabControl.SelectedTab);
            Assert.Same(player.m_Shoes, main.pickUpShoes.combo.SelectedItem);
        }
    }
}
