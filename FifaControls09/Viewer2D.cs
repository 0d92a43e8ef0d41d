/* ----------------------------------------------------- *
 * Namespace: FifaControls09
 * Class: Viewer2D
 *
 * A picture with a strip of buttons that import, export and
 * remove it through the handlers set by the forms.
/* ----------------------------------------------------- */

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using FifaLibrary09;

namespace FifaControls09
{
    public class Viewer2D : UserControl
    {
        #region Fields
        /// <summary>
        /// Each handler answers true when it has taken the file or done the removal; the import
        /// methods and Remove show or clear the picture only on true.
        /// </summary>
        public delegate bool FshImportHandler(object sender, Fsh fsh);
        public delegate bool FshExportHandler(object sender);
        public delegate bool ImageImportHandler(object sender, Bitmap bitmap);
        public delegate bool ImageDeleteHandler(object sender);
        public delegate bool TgaImportHandler(object sender, Tga tga);
        public delegate bool TgaExportHandler(object sender);

        /// <summary>
        /// Null handlers are allowed. An export button with no handler does nothing, FSH and TGA
        /// imports fail without one, and image import and Remove act on the picture alone.
        /// </summary>
        public FshImportHandler FshImport;
        public FshExportHandler FshExport;
        public ImageImportHandler ImageImport;
        public ImageDeleteHandler ImageDelete;
        public TgaImportHandler TgaImport;
        public TgaExportHandler TgaExport;

        public ToolStripButton buttonImportFsh;
        public ToolStripButton buttonExportFsh;
        public ToolStripButton buttonImportImage;
        public ToolStripButton buttonExportImage;
        public ToolStripButton buttonImportTga;
        public ToolStripButton buttonExportTga;
        public ToolStripButton buttonRemove;
        public ToolStripButton buttonFullSize;

        /// <summary>
        /// Zoom scales the picture to fit while keeping its aspect ratio.
        /// </summary>
        PictureBox m_PictureBox;
        ToolStrip m_ToolStrip;
        // Kept apart: Visible reads false while the control is not shown.
        bool m_ButtonStripVisible;
        #endregion

        #region Initialization
        public Viewer2D()
        {
            m_PictureBox = new PictureBox();
            m_PictureBox.Dock = DockStyle.Fill;
            m_PictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            m_ToolStrip = new ToolStrip();
            m_ToolStrip.Dock = DockStyle.Bottom;
            m_ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            // The buttons wrap onto more rows where the viewer is narrower than the strip.
            m_ToolStrip.LayoutStyle = ToolStripLayoutStyle.Flow;
            // The strip starts hidden; forms show it through ButtonStripVisible.
            m_ToolStrip.Visible = false;
            // The buttons sit on the strip in the order they are created here.
            buttonImportFsh = NewButton("FSH in", "Import a FSH file", new EventHandler(buttonImportFsh_Click));
            buttonExportFsh = NewButton("FSH out", "Export the FSH file", new EventHandler(buttonExportFsh_Click));
            buttonImportImage = NewButton("Image in", "Import an image file", new EventHandler(buttonImportImage_Click));
            buttonExportImage = NewButton("Image out", "Save the picture as an image file", new EventHandler(buttonExportImage_Click));
            buttonImportTga = NewButton("TGA in", "Import a TGA file", new EventHandler(buttonImportTga_Click));
            buttonExportTga = NewButton("TGA out", "Export the TGA file", new EventHandler(buttonExportTga_Click));
            buttonRemove = NewButton("Remove", "Remove the picture", new EventHandler(buttonRemove_Click));
            buttonFullSize = NewButton("Full size", "Show the picture at full size", new EventHandler(buttonFullSize_Click));
            // The TGA and full size buttons are for the few viewers that show them.
            buttonImportTga.Visible = false;
            buttonExportTga.Visible = false;
            buttonFullSize.Visible = false;
            // The fill control is added first, so that it takes the room the strip leaves.
            Controls.Add(m_PictureBox);
            Controls.Add(m_ToolStrip);
            // The size is set last; the docked picture box and strip follow it.
            Size = new Size(200, 180);
        }

        /// <summary>
        /// Adds a text button with a tooltip to the end of the strip and wires its click handler.
        /// </summary>
        private ToolStripButton NewButton(string text, string toolTip, EventHandler click)
        {
            ToolStripButton b = new ToolStripButton(text);
            b.ToolTipText = toolTip;
            b.Click += click;
            m_ToolStrip.Items.Add(b);
            return b;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The picture box's own Image object. Setting it does not dispose the previous image, and
        /// the full size window shows this same object.
        /// </summary>
        public Image Picture
        {
            get { return m_PictureBox.Image; }
            set { m_PictureBox.Image = value; }
        }

        public bool ButtonStripVisible
        {
            get { return m_ButtonStripVisible; }
            // Sets the stored flag and the strip together, so the getter reports what was asked
            // even while the viewer is not on screen.
            set
            {
                m_ButtonStripVisible = value;
                m_ToolStrip.Visible = value;
            }
        }
        #endregion

        #region Import, export and remove
        // Reads the file, hands it to the handler and shows it when the handler takes it; a
        // viewer with no image handler just shows the image.
        public bool ImportFshFile(string fileName)
        {
            // The file is read before the handler is asked, so a file that is not an FSH throws
            // here and the picture stays as it was.
            Fsh fsh = new Fsh(fileName);
            // Unlike an image file, an FSH file with no FshImport handler is not shown and the
            // call returns false.
            return ShowIf(FshImport != null && FshImport(this, fsh), fsh.Bitmap);
        }

        public bool ImportImageFile(string fileName)
        {
            Bitmap bitmap;
            // The bitmap is copied so that it does not depend on the stream once this is closed.
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            using (Image image = Image.FromStream(stream))
            {
                // The handler gets this copy, and the same copy is shown when it accepts it.
                bitmap = new Bitmap(image);
            }
            return ShowIf(ImageImport == null || ImageImport(this, bitmap), bitmap);
        }

        public bool ImportTgaFile(string fileName)
        {
            Tga tga = new Tga(fileName);
            // As with FSH, a TGA import needs a handler that returns true to be shown.
            return ShowIf(TgaImport != null && TgaImport(this, tga), tga.Bitmap);
        }

        // Asks the handler to delete the picture and clears it when that is done; a viewer with
        // no delete handler just clears it.
        public bool Remove()
        {
            // Passing null clears the picture when the deletion is accepted.
            return ShowIf(ImageDelete == null || ImageDelete(this), null);
        }

        /// <summary>
        /// Shows picture only when done is true, then returns done so callers can pass it on. For
        /// example, FshImport returning false leaves the old picture and yields false.
        /// </summary>
        private bool ShowIf(bool done, Image picture)
        {
            if (done) Picture = picture;
            return done;
        }

        // Imports the file the user chooses.
        private void AskAndImport(string filter, Func<string, bool> import)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = filter;
                // A cancelled dialog imports nothing, and the result of the import is not used.
                if (dialog.ShowDialog() == DialogResult.OK) import(dialog.FileName);
            }
        }
        #endregion

        #region Events
        private void buttonImportFsh_Click(object sender, EventArgs e)
        {
            AskAndImport("FSH files (*.fsh)|*.fsh", ImportFshFile);
        }

        private void buttonImportImage_Click(object sender, EventArgs e)
        {
            // The filter also matches .jpeg files, though its label lists only *.jpg.
            AskAndImport("Image files (*.png;*.bmp;*.jpg;*.gif)|*.png;*.bmp;*.jpg;*.jpeg;*.gif", ImportImageFile);
        }

        private void buttonImportTga_Click(object sender, EventArgs e)
        {
            AskAndImport("TGA files (*.tga)|*.tga", ImportTgaFile);
        }

        private void buttonExportFsh_Click(object sender, EventArgs e)
        {
            // The handler's result is not used; the handler does the export itself.
            if (FshExport != null) FshExport(this);
        }

        private void buttonExportTga_Click(object sender, EventArgs e)
        {
            if (TgaExport != null) TgaExport(this);
        }

        private void buttonExportImage_Click(object sender, EventArgs e)
        {
            // With no picture there is nothing to save, so no dialog opens.
            if (Picture == null) return;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "PNG (*.png)|*.png|BMP (*.bmp)|*.bmp|JPEG (*.jpg)|*.jpg";
                if (dialog.ShowDialog() != DialogResult.OK) return;
                // These formats follow the order of the filter entries. FilterIndex counts from 1,
                // so choosing the third entry, JPEG, gives index 3 and formats[2], Jpeg.
                ImageFormat[] formats = { ImageFormat.Png, ImageFormat.Bmp, ImageFormat.Jpeg };
                // FileMode.Create replaces any file already at that path.
                using (FileStream stream = new FileStream(dialog.FileName, FileMode.Create))
                {
                    Picture.Save(stream, formats[dialog.FilterIndex - 1]);
                }
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // The result is not used; the picture stays when the handler refuses.
            Remove();
        }

        private void buttonFullSize_Click(object sender, EventArgs e)
        {
            if (Picture == null) return;
            // A new window is opened, not as a dialog, on each click, so several can be open at
            // once.
            Form form = new Form();
            form.Text = "Full size";
            form.AutoScroll = true;
            PictureBox box = new PictureBox();
            // AutoSize makes the box as large as the picture, and AutoScroll adds scroll bars once
            // the window is smaller than it.
            box.SizeMode = PictureBoxSizeMode.AutoSize;
            box.Image = Picture;
            form.Controls.Add(box);
            // The window opens with a client area the size of the picture.
            form.ClientSize = Picture.Size;
            form.Show();
        }
        #endregion
    }
}
