/* ----------------------------------------------------- *
 * Namespace: FifaControls09
 * Class: PickUpControl
 *
 * The pick-up list: a combo of the objects of a list, optionally
 * filtered, with the New, Delete, Clone and Refresh buttons.
/* ----------------------------------------------------- */

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FifaLibrary09;

namespace FifaControls09
{
    public class PickUpControl : UserControl
    {
        #region Fields
        public ComboBox combo;
        public ComboBox comboFilterType;
        public ComboBox comboFilterValue;
        public CheckBox buttonYoungPlayer;
        public Button buttonCreate;
        public Button buttonDelete;
        public Button buttonClone;
        public Button buttonRefresh;

        public delegate object PickUpCallback(object sender, object obj);
        public PickUpCallback SelectObject;
        public PickUpCallback CreateObject;
        public PickUpCallback DeleteObject;
        public PickUpCallback CloneObject;
        public PickUpCallback RefreshObject;
        // Called with the chosen filter value, or null when no filter is chosen.
        public PickUpCallback FilterChanged;

        IdArrayList m_ObjectList;
        // The values of each filter kind, in comboFilterType's order after "None".
        List<IdArrayList> m_FilterKinds = new List<IdArrayList>();
        IdObject m_FilterValue;
        // Set while the control fills its combos, so that their events do not call back.
        bool m_Sema;
        #endregion

        #region Initialization
        public PickUpControl()
        {
            // The size is set before the anchored children are added, so that they keep their places.
            SuspendLayout();
            Size = new System.Drawing.Size(520, 56);
            combo = NewCombo(3, 3, 250);
            combo.SelectedIndexChanged += new EventHandler(combo_SelectedIndexChanged);
            buttonCreate = NewButton("New", 0, new EventHandler(buttonCreate_Click));
            buttonDelete = NewButton("Delete", 1, new EventHandler(buttonDelete_Click));
            buttonClone = NewButton("Clone", 2, new EventHandler(buttonClone_Click));
            buttonRefresh = NewButton("Refresh", 3, new EventHandler(buttonRefresh_Click));
            comboFilterType = NewCombo(3, 30, 100);
            comboFilterType.SelectedIndexChanged += new EventHandler(comboFilterType_SelectedIndexChanged);
            comboFilterValue = NewCombo(106, 30, 200);
            comboFilterValue.SelectedIndexChanged += new EventHandler(comboFilterValue_SelectedIndexChanged);
            // The filter combos are shown once FilterValues gives them something to list.
            comboFilterType.Visible = comboFilterValue.Visible = false;
            buttonYoungPlayer = new CheckBox();
            buttonYoungPlayer.Appearance = Appearance.Button;
            buttonYoungPlayer.Text = "Young players";
            buttonYoungPlayer.SetBounds(3, 2, 100, 24);
            buttonYoungPlayer.Visible = false;
            buttonYoungPlayer.CheckedChanged += new EventHandler(buttonYoungPlayer_CheckedChanged);
            Controls.Add(buttonYoungPlayer);
            ResumeLayout();
        }

        // The object combo fills the room left of the buttons, which keep to the right edge, or
        // the whole row where they are hidden.
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            combo.Width = (buttonCreate.Visible ? buttonCreate.Left : Width) - combo.Left - 5;
        }

        private ComboBox NewCombo(int x, int y, int width)
        {
            ComboBox c = new ComboBox();
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.SetBounds(x, y, width, 21);
            Controls.Add(c);
            return c;
        }

        private Button NewButton(string text, int position, EventHandler click)
        {
            Button b = new Button();
            b.Text = text;
            b.SetBounds(258 + position * 64, 2, 62, 24);
            b.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            b.Click += click;
            Controls.Add(b);
            return b;
        }
        #endregion

        #region Properties
        // One filter kind for each non-null list, after the "None" kind.
        public IdArrayList[] FilterValues
        {
            set
            {
                m_Sema = true;
                m_FilterKinds.Clear();
                m_FilterValue = null;
                comboFilterType.Items.Clear();
                comboFilterValue.Items.Clear();
                comboFilterType.Items.Add("None");
                foreach (IdArrayList list in value)
                {
                    if (list == null) continue;
                    m_FilterKinds.Add(list);
                    comboFilterType.Items.Add(KindName(list));
                }
                comboFilterType.SelectedIndex = 0;
                comboFilterValue.Enabled = false;
                comboFilterType.Visible = comboFilterValue.Visible = true;
                m_Sema = false;
            }
        }

        // The list the combo shows; null shows only the filter and the young players button.
        public IdArrayList ObjectList
        {
            get { return m_ObjectList; }
            set
            {
                m_ObjectList = value;
                buttonYoungPlayer.Visible = value == null;
                combo.Visible = buttonCreate.Visible = buttonDelete.Visible = buttonClone.Visible = buttonRefresh.Visible = value != null;
                FillCombo();
            }
        }

        // A list of one object (the free agents team) is named by it, others by their objects' kind.
        private static string KindName(IdArrayList list)
        {
            if (list.Count == 1) return list[0].ToString();
            return list.Count > 0 ? list[0].GetType().Name : list.GetType().Name;
        }
        #endregion

        #region Selection
        // Selects obj; when it is selected already, puts it in again so that its new name shows.
        public void SwitchObject(object obj)
        {
            int index = combo.Items.IndexOf(obj);
            if (index >= 0 && index == combo.SelectedIndex)
            {
                m_Sema = true;
                combo.Items[index] = obj;
                combo.Invalidate();
                m_Sema = false;
            }
            else
            {
                Select(obj);
            }
        }

        // Selects obj, adding it to the combo when it is not there; the combo event calls SelectObject.
        private void Select(object obj)
        {
            if (obj == null) return;
            int index = combo.Items.IndexOf(obj);
            if (index < 0) index = combo.Items.Add(obj);
            combo.SelectedIndex = index;
        }

        // Lists the objects that pass the filter and selects the one selected before, else the first.
        private void FillCombo()
        {
            object previous = combo.SelectedItem;
            m_Sema = true;
            combo.Items.Clear();
            combo.SelectedIndex = -1;
            if (m_ObjectList != null)
            {
                IdArrayList list = m_FilterValue == null ? m_ObjectList : m_ObjectList.Filter(m_FilterValue);
                combo.Items.AddRange(list.ToArray());
            }
            m_Sema = false;
            if (previous != null && combo.Items.Contains(previous)) Select(previous);
            else if (combo.Items.Count > 0) combo.SelectedIndex = 0;
        }

        private void ApplyFilter(IdObject value)
        {
            m_FilterValue = value;
            if (m_ObjectList != null) FillCombo();
            if (FilterChanged != null) FilterChanged(this, value);
        }
        #endregion

        #region Events
        private void combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Sema || combo.SelectedItem == null) return;
            if (SelectObject != null) SelectObject(this, combo.SelectedItem);
        }

        private void comboFilterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Sema) return;
            int kind = comboFilterType.SelectedIndex;
            m_Sema = true;
            comboFilterValue.Items.Clear();
            if (kind > 0) comboFilterValue.Items.AddRange(m_FilterKinds[kind - 1].ToArray());
            comboFilterValue.Enabled = kind > 0;
            m_Sema = false;
            // A chosen kind filters by its first value at once; "None" shows the whole list.
            if (comboFilterValue.Items.Count > 0) comboFilterValue.SelectedIndex = 0;
            else ApplyFilter(null);
        }

        private void comboFilterValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Sema || comboFilterValue.SelectedItem == null) return;
            ApplyFilter((IdObject)comboFilterValue.SelectedItem);
        }

        private void buttonYoungPlayer_CheckedChanged(object sender, EventArgs e)
        {
            // The list filtered by the same value is asked for again, with or without young players only.
            if (FilterChanged != null) FilterChanged(this, m_FilterValue);
        }

        private void buttonCreate_Click(object sender, EventArgs e)
        {
            if (CreateObject != null) Select(CreateObject(this, combo.SelectedItem));
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            object current = combo.SelectedItem;
            if (DeleteObject == null || current == null) return;
            int index = combo.SelectedIndex;
            object result = DeleteObject(this, current);
            m_Sema = true;
            combo.Items.Remove(current);
            combo.SelectedIndex = -1;
            m_Sema = false;
            // The callback returns null after a delete: the neighbour in the list is selected.
            if (result == null && combo.Items.Count > 0) result = combo.Items[Math.Min(index, combo.Items.Count - 1)];
            Select(result);
        }

        private void buttonClone_Click(object sender, EventArgs e)
        {
            object current = combo.SelectedItem;
            if (CloneObject != null && current != null) Select(CloneObject(this, current));
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            if (RefreshObject != null) Select(RefreshObject(this, combo.SelectedItem));
        }
        #endregion
    }
}
