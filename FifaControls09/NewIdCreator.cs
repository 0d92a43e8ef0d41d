/* ----------------------------------------------------- *
 * Namespace: FifaControls09
 * Class: NewIdCreator
 *
 * The New ID dialog: an id (and a name) is typed or chosen from
 * the entries of a CMS file, and OK creates the object with it.
/* ----------------------------------------------------- */

using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using FifaLibrary09;

namespace FifaControls09
{
    /// <summary>
    /// The caller sets IdList, and optionally CmsFileName, before showing the dialog. After OK it
    /// reads NewId, NewName and NewObject.
    /// </summary>
    public class NewIdCreator : Form
    {
        #region Fields
        /// <summary>
        /// The list the free id comes from and the list in which buttonOK_Click creates the new
        /// object through CreateNewId.
        /// </summary>
        public IdArrayList IdList;
        public int NewId;
        /// <summary>
        /// Null when the name box is empty.
        /// </summary>
        public string NewName;
        /// <summary>
        /// Null while the dialog is showing; after OK it holds whatever CreateNewId returned.
        /// </summary>
        public IdObject NewObject;

        string m_CmsFileName;
        ComboBox comboCms;
        NumericUpDown numericId;
        TextBox textName;
        Button buttonOK;
        Button buttonCancel;

        // One id and name entry of a CMS file.
        class CmsEntry
        {
            public int Id;
            public string Name;

            public override string ToString()
            {
                // The combo shows this text; for example, id 17 with the name X appears as "17 X".
                return Id.ToString() + " " + Name;
            }
        }
        #endregion

        #region Initialization
        public NewIdCreator()
        {
            Text = "New ID";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 140);

            comboCms = new ComboBox();
            // Entries can only be picked, not typed.
            comboCms.DropDownStyle = ComboBoxStyle.DropDownList;
            comboCms.SetBounds(12, 12, 296, 21);
            comboCms.SelectedIndexChanged += new EventHandler(comboCms_SelectedIndexChanged);
            numericId = new NumericUpDown();
            // The Minimum stays at NumericUpDown's default of 0, so only 0..int.MaxValue can be
            // entered and the cast in buttonOK_Click is exact.
            numericId.Maximum = int.MaxValue;
            numericId.SetBounds(60, 44, 120, 20);
            textName = new TextBox();
            textName.SetBounds(60, 72, 248, 20);
            buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.SetBounds(152, 106, 75, 24);
            // OK has no DialogResult, so the dialog stays open until the Click handler has created
            // the object and set the result.
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel = new Button();
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.SetBounds(233, 106, 75, 24);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            // Each label's y is 3 pixels below its box's top so the texts line up.
            Controls.AddRange(new Control[] { comboCms, NewLabel("Id", 47), numericId, NewLabel("Name", 75), textName, buttonOK, buttonCancel });
        }

        private Label NewLabel(string text, int y)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(12, y, 46, 20);
            return label;
        }
        #endregion

        #region Properties
        // The XML file whose entries (root elements with an id and a name attribute) the combo lists.
        public string CmsFileName
        {
            get { return m_CmsFileName; }
            set
            {
                // The name is stored even when the file is missing; the combo is then left empty.
                m_CmsFileName = value;
                comboCms.Items.Clear();
                if (!File.Exists(value)) return;
                XmlDocument doc = new XmlDocument();
                // Opened read-only and closed before the entries are walked.
                using (FileStream stream = new FileStream(value, FileMode.Open, FileAccess.Read))
                {
                    doc.Load(stream);
                }
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    XmlElement element = node as XmlElement;
                    // Skips comments, text and other children that are not elements.
                    if (element == null) continue;
                    CmsEntry entry = new CmsEntry();
                    // A missing attribute gives "", so a missing or non-numeric id makes int.Parse
                    // throw and ends the load, leaving the entries added so far; a missing name
                    // becomes "".
                    entry.Id = int.Parse(element.GetAttribute("id"));
                    entry.Name = element.GetAttribute("name");
                    comboCms.Items.Add(entry);
                }
            }
        }
        #endregion

        #region Events
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The override also runs on hide; only showing resets the state.
            if (!Visible) return;
            // Nothing is created until OK is pressed again; the id starts at a free one.
            NewObject = null;
            // With no IdList, or a negative result, the id box keeps its previous value.
            int freeId = IdList == null ? -1 : IdList.GetNewId();
            if (freeId >= 0) numericId.Value = freeId;
        }

        private void comboCms_SelectedIndexChanged(object sender, EventArgs e)
        {
            CmsEntry entry = (CmsEntry)comboCms.SelectedItem;
            if (entry == null) return;
            // Choosing an entry overwrites both boxes, replacing the free id and any typed name.
            numericId.Value = entry.Id;
            textName.Text = entry.Name;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            NewId = (int)numericId.Value;
            NewName = textName.Text.Length > 0 ? textName.Text : null;
            // CreateNewId returns null when the id is taken or out of the table's range.
            NewObject = IdList.CreateNewId(NewId);
            // Closes with OK even when NewObject is null, so the caller must check NewObject.
            DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
