/*
 * Drives MainForm through TestGame.OpenMain. It checks that start-up fills the players, countries
 * and shoes pages, and the teams page once selected. It also checks that the save button writes an
 * edit that a fresh FifaEnvironment.Open reads back.
 */
using System.Windows.Forms;
using FifaControls09;
using FifaLibrary09;
using Xunit;

namespace CreationMaster09.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartOpensTheFourPagesFilled()
        {
            using (MainForm main = TestGame.OpenMain())
            {
                // MainForm.CM08 holds the running main form, the same instance OpenMain returned.
                Assert.Same(main, MainForm.CM08);
                Assert.Equal(new[] { "Players", "Teams", "Countries", "Shoes" },
                    new[] { main.pagePlayers.Text, main.pageTeams.Text, main.pageCountries.Text, main.pageShoes.Text });
                Assert.Equal(FifaEnvironment.Players.Count, main.playerForm.pickUpControl.combo.Items.Count);
                Assert.NotNull(main.playerForm.m_CurrentPlayer);
                Assert.Equal(FifaEnvironment.Countries.Count, main.pickUpCountries.combo.Items.Count);
                Assert.Equal(FifaEnvironment.ShoesList.Count, main.pickUpShoes.combo.Items.Count);
                // The team list is checked only after its tab is selected and DoEvents has run the
                // queued handlers.
                main.tabControl.SelectedTab = main.pageTeams;
                Application.DoEvents();
                Assert.Equal(FifaEnvironment.Teams.Count, main.teamForm.pickUpControl.combo.Items.Count);
            }
        }

        [Fact]
        public void SaveKeepsAnEditAfterReopening()
        {
            using (MainForm main = TestGame.OpenMain())
            {
                Player player = main.playerForm.m_CurrentPlayer;
                TestGame.Field<TextBox>(main.playerForm, "textSurname").Text = "Saved";
                // Typing in the surname box stores the name in the player, and the save click
                // writes it; reopening then finds it by id.
                TestGame.Field<ToolStripButton>(main, "buttonSave").PerformClick();

                Assert.True(FifaEnvironment.Open(FifaEnvironment.GameDir));
                Assert.Equal("Saved", ((Player)FifaEnvironment.Players.SearchId(player.Id)).m_surname);
            }
        }
    }
}
