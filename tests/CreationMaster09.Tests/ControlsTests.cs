/*
 * Exercises four behaviours of the shared editing controls, three of them against a fresh copy of
 * the game opened into FifaEnvironment's static state. The pick-up control is driven through its
 * callbacks and filter combos, and its create and delete buttons are pressed by invoking the
 * private click handlers through TestGame.Call. The New ID dialog is fed a CMS entry whose id is
 * still free, then shown again. Viewer2D's import and remove calls are checked against what their
 * handlers answer, using temporary PNG and TGA files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FifaControls09;
using FifaLibrary09;
using Xunit;

namespace CreationMaster09.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void PickUpFiltersAndSelectsWhatTheCallbacksReturnOrTheNeighbourOfTheDeleted()
        {
            // Each test opens its own copy, so the ids created and removed here change only that
            // copy.
            FifaEnvironment.Open(TestGame.CopyGame());
            PickUpControl pickUp = new PickUpControl();
            object selected = null;
            object created = null;
            List<object> filters = new List<object>();
            pickUp.SelectObject = (s, o) => selected = o;
            pickUp.FilterChanged = (s, o) => { filters.Add(o); return null; };
            pickUp.CreateObject = (s, o) => created = FifaEnvironment.Players.CreateNewId();
            pickUp.DeleteObject = (s, o) => { FifaEnvironment.Players.RemoveId((IdObject)o); return null; };
            // Filter values line up with filter types by index: index 0 has no value list, and
            // choosing it below shows every player and reports a null filter, while index 1 lists
            // teams.
            pickUp.FilterValues = new IdArrayList[] { null, FifaEnvironment.Teams, FifaEnvironment.Countries };
            pickUp.ObjectList = FifaEnvironment.Players;
            // The callbacks are set before the list so that the first item, selected when the list
            // is given, reaches SelectObject.
            Assert.Same(FifaEnvironment.Players[0], selected);

            pickUp.comboFilterType.SelectedIndex = 1;
            // The last team with at least one player keeps the filtered list non-empty, so
            // expected[0] exists.
            Team team = FifaEnvironment.Teams.Cast<Team>().Last(t => FifaEnvironment.Players.Filter(t).Count > 0);
            pickUp.comboFilterValue.SelectedItem = team;
            object[] expected = FifaEnvironment.Players.Filter(team).ToArray();
            Assert.Equal(expected, pickUp.combo.Items.Cast<object>());
            Assert.Same(expected[0], selected);
            // The young players button asks for the list filtered by the same value again.
            pickUp.buttonYoungPlayer.Checked = true;
            // The last two filter notifications both carry the team, one from choosing it and one
            // from the young players toggle.
            Assert.Equal(new object[] { team, team }, filters.Skip(filters.Count - 2));
            pickUp.comboFilterType.SelectedIndex = 0;
            Assert.Equal(FifaEnvironment.Players.Count, pickUp.combo.Items.Count);
            Assert.Null(filters.Last());

            TestGame.Call(pickUp, "buttonCreate_Click", null, EventArgs.Empty);
            Assert.Same(created, selected);
            Assert.Same(created, pickUp.combo.SelectedItem);
            // With item 1 selected and item 2 remembered, deleting item 1 shifts item 2 down to
            // index 1, where it also becomes the selection.
            pickUp.combo.SelectedIndex = 1;
            object next = pickUp.combo.Items[2];
            TestGame.Call(pickUp, "buttonDelete_Click", null, EventArgs.Empty);
            Assert.Same(next, selected);
            Assert.Same(next, pickUp.combo.Items[1]);
        }

        [Fact]
        public void SwitchObjectOnTheSelectedObjectDoesNotSelectAgain()
        {
            FifaEnvironment.Open(TestGame.CopyGame());
            PickUpControl pickUp = new PickUpControl();
            int calls = 0;
            // Shown in a window, so that the combo has its handle as in the forms.
            using (Form form = new Form())
            {
                form.Controls.Add(pickUp);
                form.Show();
                pickUp.ObjectList = FifaEnvironment.Players;
                // A select callback that refreshes the name, as the forms' name edits do.
                pickUp.SelectObject = (s, o) => { calls++; pickUp.SwitchObject(o); return o; };
                // Switching to the item already selected raises no SelectObject call.
                pickUp.SwitchObject(pickUp.combo.SelectedItem);
                pickUp.SwitchObject(FifaEnvironment.Players[2]);
                Assert.Same(FifaEnvironment.Players[2], pickUp.combo.SelectedItem);
            }
            // One call in all: the first switch raises none, the switch to Players[2] raises one,
            // and the callback's nested switch to that same object raises no further one.
            Assert.Equal(1, calls);
        }
        [Fact]
        public void NewIdCreatorTakesACmsEntryAndForgetsItsObjectWhenShownAgain()
        {
            FifaEnvironment.Open(TestGame.CopyGame());
            using (NewIdCreator creator = new NewIdCreator())
            {
                creator.IdList = FifaEnvironment.Players;
                creator.CmsFileName = Path.Combine(FifaEnvironment.LaunchDir, "CMS", "Cms_Players.xml");
                ComboBox cms = TestGame.Field<ComboBox>(creator, "comboCms");
                NumericUpDown id = TestGame.Field<NumericUpDown>(creator, "numericId");
                // The first CMS entry with a free id fills the id and the name.
                cms.SelectedIndex = 0;
                while (FifaEnvironment.Players.SearchId((int)id.Value) != null) cms.SelectedIndex++;
                // The loop has stopped at the first entry whose id SearchId does not find, so
                // confirming creates a player with that id.
                TestGame.Call(creator, "buttonOK_Click", null, EventArgs.Empty);
                Assert.NotNull(creator.NewObject);
                Assert.Same(creator.NewObject, FifaEnvironment.Players.SearchId(creator.NewId));
                // A CMS combo entry reads as the id and the name joined by one space.
                Assert.Equal(cms.SelectedItem.ToString(), creator.NewId + " " + creator.NewName);

                // Showing the dialog again clears the object it created before.
                creator.Show();
                Assert.Null(creator.NewObject);
            }
        }

        [Fact]
        public void Viewer2DShowsAnImportOrRemovesOnlyWhenTheHandlerTakesIt()
        {
            string png = Path.GetTempFileName();
            string tga = Path.GetTempFileName();
            using (FileStream stream = new FileStream(png, FileMode.Create))
            {
                new Bitmap(12, 7).Save(stream, ImageFormat.Png);
            }
            new Tga(new Bitmap(8, 4)).Save(tga);
            Viewer2D viewer = new Viewer2D();
            Bitmap given = null;
            // The image handler refuses, so the viewer keeps no picture although the handler still
            // saw the 12 by 7 bitmap.
            viewer.ImageImport = (s, b) => { given = b; return false; };
            // Only a TGA exactly 8 pixels wide is accepted.
            viewer.TgaImport = (s, t) => t.Bitmap.Width == 8;
            Assert.False(viewer.ImportImageFile(png));
            Assert.Equal(new Size(12, 7), given.Size);
            Assert.Null(viewer.Picture);
            Assert.True(viewer.ImportTgaFile(tga));
            Assert.Equal(new Size(8, 4), viewer.Picture.Size);

            bool deleted = false;
            // The handler reads deleted when called, so setting it to true later turns the refused
            // removal into an accepted one.
            viewer.ImageDelete = s => deleted;
            Assert.False(viewer.Remove());
            Assert.NotNull(viewer.Picture);
            deleted = true;
            Assert.True(viewer.Remove());
            Assert.Null(viewer.Picture);
        }
    }
}
