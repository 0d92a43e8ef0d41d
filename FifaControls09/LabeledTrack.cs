/* ----------------------------------------------------- *
 * Namespace: FifaControls09
 * Class: LabeledTrack
 *
 * A track bar with a label showing its value (prestige stars,
 * chemistry, overall).
/* ----------------------------------------------------- */

using System;
using System.Windows.Forms;

namespace FifaControls09
{
    /// <summary>
    /// The label takes the right 32 pixels and the track bar fills the rest.
    /// </summary>
    public class LabeledTrack : UserControl
    {
        #region Fields
        /// <summary>
        /// Receives this control and the track bar's new value.
        /// </summary>
        public delegate void ValueChangedCallback(object sender, int value);
        // Called when the value changes, by the user or by the code.
        public ValueChangedCallback ValueChanged;

        TrackBar m_TrackBar;
        Label m_Label;
        #endregion

        #region Initialization
        public LabeledTrack()
        {
            m_TrackBar = new TrackBar();
            m_TrackBar.Dock = DockStyle.Fill;
            m_TrackBar.TickStyle = TickStyle.None;
            // The range starts at 0..100; the Minimum and Maximum properties change it.
            m_TrackBar.Maximum = 100;
            m_TrackBar.ValueChanged += new EventHandler(trackBar_ValueChanged);
            m_Label = new Label();
            m_Label.Dock = DockStyle.Right;
            m_Label.Width = 32;
            m_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // Matches the track bar's starting value of 0, because the label is otherwise written
            // only when the value changes.
            m_Label.Text = "0";
            Controls.Add(m_TrackBar);
            Controls.Add(m_Label);
            Size = new System.Drawing.Size(200, 30);
        }
        #endregion

        #region Properties
        public int Value
        {
            get { return m_TrackBar.Value; }
            // Passed straight to the TrackBar, which throws ArgumentOutOfRangeException for a
            // value outside Minimum..Maximum; an actual change refreshes the label through
            // trackBar_ValueChanged.
            set { m_TrackBar.Value = value; }
        }

        public int Minimum
        {
            get { return m_TrackBar.Minimum; }
            set { m_TrackBar.Minimum = value; }
        }

        public int Maximum
        {
            get { return m_TrackBar.Maximum; }
            set { m_TrackBar.Maximum = value; }
        }
        #endregion

        #region Events
        private void trackBar_ValueChanged(object sender, EventArgs e)
        {
            m_Label.Text = m_TrackBar.Value.ToString();
            // The label is updated before the callback, so a handler that reads the label sees the
            // new value.
            if (ValueChanged != null) ValueChanged(this, m_TrackBar.Value);
        }
        #endregion
    }
}
