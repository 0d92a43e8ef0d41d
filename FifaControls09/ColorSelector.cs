/* ----------------------------------------------------- *
 * Namespace: FifaControls09
 * Class: ColorSelector
 *
 * A dialog showing a palette as swatches: a click selects a
 * colour, OK keeps it.
/* ----------------------------------------------------- */

using System;
using System.Drawing;
using System.Windows.Forms;

namespace FifaControls09
{
    /// <summary>
    /// A modal colour picker: one Panel per palette entry in a grid, with OK and Cancel under it.
    /// After ShowDialog returns OK, the caller reads SelectedIndex or SelectedColor.
    /// </summary>
    public class ColorSelector : Form
    {
        #region Fields
        /// <summary>
        /// Swatches per row: entry i sits in column i % c_Columns of row i / c_Columns.
        /// </summary>
        const int c_Columns = 16;
        /// <summary>
        /// Grid pitch in pixels; each swatch is drawn 2 pixels smaller, which leaves a 2-pixel gap
        /// between neighbours.
        /// </summary>
        const int c_Swatch = 20;

        Color[] m_Palette;
        Panel[] m_Swatches;
        int m_SelectedIndex;
        #endregion

        #region Initialization
        public ColorSelector(Color[] palette, int index)
        {
            m_Palette = palette;
            Text = "Select a colour";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            m_Swatches = new Panel[palette.Length];
            for (int i = 0; i < palette.Length; i++)
            {
                Panel swatch = new Panel();
                swatch.BackColor = palette[i];
                // Example: entry 35 is in column 3 of row 2, so it is placed at (8 + 60, 8 + 40) =
                // (68, 48) and is 18 by 18.
                swatch.SetBounds(8 + (i % c_Columns) * c_Swatch, 8 + (i / c_Columns) * c_Swatch, c_Swatch - 2, c_Swatch - 2);
                // The Tag carries the palette index back to swatch_Click, so one handler serves
                // every swatch.
                swatch.Tag = i;
                swatch.Click += new EventHandler(swatch_Click);
                swatch.DoubleClick += new EventHandler(swatch_DoubleClick);
                m_Swatches[i] = swatch;
                Controls.Add(swatch);
            }
            // Rounds up: 33 colours need 3 rows, 32 need 2.
            int rows = (palette.Length + c_Columns - 1) / c_Columns;
            // Sixteen columns of 20 pixels plus two 8-pixel margins give 336, so with these
            // constants the 180 minimum never applies.
            int width = Math.Max(16 + c_Columns * c_Swatch, 180);
            // The buttons start 8 pixels below the last row: an 8-pixel top margin, rows * 20,
            // then 8 more.
            int y = 16 + rows * c_Swatch;

            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.DialogResult = DialogResult.OK;
            // Cancel ends 8 pixels from the right edge (width - 83 + 75), and OK ends 8 pixels
            // before Cancel starts.
            buttonOK.SetBounds(width - 166, y, 75, 24);
            Button buttonCancel = new Button();
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.SetBounds(width - 83, y, 75, 24);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            // The extra 32 fits the 24-pixel buttons plus an 8-pixel bottom margin.
            ClientSize = new Size(width, y + 32);

            // Must come after the swatches exist, because the setter walks m_Swatches to set the
            // borders.
            SelectedIndex = index;
        }
        #endregion

        #region Properties
        // The palette index of the selected colour; an index out of the palette (-1) selects nothing.
        public int SelectedIndex
        {
            get { return m_SelectedIndex; }
            set
            {
                // Any int is stored without a check; a value outside the palette leaves every
                // swatch borderless, and SelectedColor then returns Color.Empty.
                m_SelectedIndex = value;
                for (int i = 0; i < m_Swatches.Length; i++)
                {
                    m_Swatches[i].BorderStyle = i == value ? BorderStyle.Fixed3D : BorderStyle.None;
                }
            }
        }

        public Color SelectedColor
        {
            get { return m_SelectedIndex >= 0 && m_SelectedIndex < m_Palette.Length ? m_Palette[m_SelectedIndex] : Color.Empty; }
        }
        #endregion

        #region Events
        private void swatch_Click(object sender, EventArgs e)
        {
            // Unboxes the palette index that the constructor stored in the swatch's Tag.
            SelectedIndex = (int)((Control)sender).Tag;
        }

        // The first click of a double click has selected the colour.
        private void swatch_DoubleClick(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, just as the OK button does.
            DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
