/*
 * Edits one outline's category, private flag, numbering scheme and divider, and hands every result
 * out through static events instead of return values. The constructor builds the controls, settles
 * the category, fills the category combo and shows the numbering. At that point m_nm is still a
 * fresh zeroed array, so callers set m_nm and m_div afterwards and call SetNumbering again.
 * Picking a category entry raises EditCategoryEvent and snaps the combo back to the category
 * chosen last; RenameCategory and UpdateCategoryCombo keep that category current while the
 * category editor is open. Done raises OptionsDoneMenuEvent and Cancel raises CancelFormEvent,
 * each before the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SELVORIO;

namespace TelvaRo
{
    /// <summary>
    /// The editor's Settings ▸ Options: the outline's category, private flag, numbering scheme and
    /// divider. The category combo ends with "Edit Categories", which opens the category editor.
    /// </summary>
    public class SDOutlineOptionForm : SDBaseForm
    {
        #region Delegates And Event Handlers

        /// <summary>
        /// Receives the category combo's text, the numbering combo's index as the scheme byte, and
        /// the private flag at the moment a category entry is picked.
        /// </summary>
        public delegate void EditCategoryDelegate(string text, byte NrScheme, bool Private);
        /// <summary>
        /// Receives the remembered category, the scheme byte, the private flag and the divider
        /// character when Done is chosen.
        /// </summary>
        public delegate void NumberingDelegate(string text, byte NrScheme, bool Private, char m_div);
        public delegate void CancelFrmDelegate(string junk);

        /// <summary>
        /// The events are static, so every instance of the form raises to the same subscribers. A
        /// handler stays attached from one form to the next until it is removed.
        /// </summary>
        public static event EditCategoryDelegate EditCategoryEvent;
        public static event NumberingDelegate OptionsDoneMenuEvent;
        public static event CancelFrmDelegate CancelFormEvent;

        #endregion

        #region Variables

        /// <summary>
        /// True while a Roman scheme is chosen; the numbering indicator is then made wider.
        /// </summary>
        public static bool bRoman;

        /// <summary>
        /// The outline's 10 numbering level bytes and its divider, set before SetNumbering.
        /// </summary>
        public byte[] m_nm = new byte[10];
        /// <summary>
        /// The value (char)0 means no divider is set; SetNumbering shows it as ".".
        /// </summary>
        public char m_div;

        private Label LblCategory;
        private ComboBox CmbCategory;
        private CheckBox ChkPrivate;
        private Label LblNumbering;
        private ComboBox CmbNumbering;
        private Label LblDivider;
        private ComboBox CmbDivider;

        /// <summary>
        /// The category chosen last. The selection handler never stores the Edit Categories entry
        /// here, and UpdateCategoryCombo replaces a name that is no longer listed with the entry it
        /// actually selects.
        /// </summary>
        private string m_sCategory;
        /// <summary>
        /// True while code itself changes the category selection, so the selection handler returns
        /// at once and raises no event for those changes.
        /// </summary>
        private bool m_bFilling;

        #endregion

        #region Constructors

        public SDOutlineOptionForm(List<string> categories, string category, bool isPrivate)
        {
            Initialize();
            // A null or empty category is shown as the Unfiled entry.
            m_sCategory = (category == null || category == "") ? SDResources.IDS_OPTIONS_CMBUNFILED : category;
            // This must follow the assignment above, because the refill selects m_sCategory.
            UpdateCategoryCombo(categories);
            ChkPrivate.Checked = isPrivate;
            SetNumbering();
        }

        #endregion

        #region Initialization

        private void Initialize()
        {
            base.Initialize();
            this.LblCategory = new Label();
            this.CmbCategory = new ComboBox();
            this.ChkPrivate = new CheckBox();
            this.LblNumbering = new Label();
            this.CmbNumbering = new ComboBox();
            this.LblDivider = new Label();
            this.CmbDivider = new ComboBox();
            // Layout is deferred while the controls are placed. ResumeLayout(false) at the end
            // lifts this without forcing a layout pass.
            this.SuspendLayout();

            this.AddDoneCancelMenu(new EventHandler(this.DoneMenuItem_Click), new EventHandler(this.CancelMenuItem_Click));

            this.LblCategory.Location = new Point(5, 8);
            this.LblCategory.Size = new Size(90, 20);
            this.LblCategory.Text = SDResources.IDS_COLUMN_CATEGORY;
            this.CmbCategory.Location = new Point(100, 5);
            this.CmbCategory.Size = new Size(130, 22);
            // DropDownList lets the user pick only listed entries, so the combo's Text is always
            // one of its items.
            this.CmbCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            // The handler is attached before any item exists. UpdateCategoryCombo raises
            // m_bFilling so that filling the list fires nothing.
            this.CmbCategory.SelectedIndexChanged += new EventHandler(this.CmbCategory_SelectedIndexChanged);

            this.ChkPrivate.Location = new Point(5, 35);
            this.ChkPrivate.Size = new Size(200, 20);
            this.ChkPrivate.Text = SDResources.IDS_OPTIONS_LBLPRIVATE;

            this.LblNumbering.Location = new Point(5, 68);
            this.LblNumbering.Size = new Size(90, 20);
            this.LblNumbering.Text = SDResources.IDS_OPTIONS_LBLNUMBERING;
            this.CmbNumbering.Location = new Point(100, 65);
            this.CmbNumbering.Size = new Size(130, 22);
            this.CmbNumbering.DropDownStyle = ComboBoxStyle.DropDownList;
            // The order is that of NumberingSelectionType, so the index is the scheme.
            this.CmbNumbering.Items.AddRange(new object[] {
                SDResources.IDS_OPTIONS_CMBNONE, SDResources.IDS_OPTIONS_CMBNUMERIC,
                SDResources.IDS_OPTIONS_CMBALPHABETIC, SDResources.IDS_OPTIONS_CMBLEGAL,
                SDResources.IDS_OPTIONS_CMBROMAN, SDResources.IDS_OPTIONS_CMBMIXED,
                SDResources.IDS_OPTIONS_CMBCUSTOM });

            this.LblDivider.Location = new Point(5, 98);
            this.LblDivider.Size = new Size(90, 20);
            this.LblDivider.Text = "Divider:";
            this.CmbDivider.Location = new Point(100, 95);
            this.CmbDivider.Size = new Size(50, 22);
            this.CmbDivider.DropDownStyle = ComboBoxStyle.DropDownList;
            // Every divider is one character, which DoneMenuItem_Click relies on when it takes the
            // first character of the selection. SetNumbering appends the outline's own divider if
            // it is not among these.
            this.CmbDivider.Items.AddRange(new object[] { ".", "-", ",", ":", "/" });

            this.Controls.Add(this.LblCategory);
            this.Controls.Add(this.CmbCategory);
            this.Controls.Add(this.ChkPrivate);
            this.Controls.Add(this.LblNumbering);
            this.Controls.Add(this.CmbNumbering);
            this.Controls.Add(this.LblDivider);
            this.Controls.Add(this.CmbDivider);
            this.Text = SDResources.SDEDITFRMSTR3;
            this.ResumeLayout(false);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Shows m_nm as the preset it equals (Custom if none) and m_div in the divider combo.
        /// </summary>
        public void SetNumbering()
        {
            // Used only to load each preset's bytes into the buffer below for comparison.
            SDLineNrScheme scheme = new SDLineNrScheme(NumberingSelectionType.numberSelectionNone);
            byte[] preset = new byte[10];
            // Custom stays selected when no preset equals m_nm.
            int sel = (int)NumberingSelectionType.numberSelectionCustom;
            // Custom itself is never loaded, because it is the fallback. The loop counts down and
            // every match overwrites sel, so when several presets hold the same bytes the lowest
            // scheme number wins. If m_nm equals only the Roman preset, sel ends at the Roman
            // value.
            for (int t = (int)NumberingSelectionType.numberSelectionMixed; t >= 0; t--)
            {
                scheme.loadScheme((NumberingSelectionType)t, preset);
                bool same = true;
                // All 10 bytes must match; a single differing level rules the preset out.
                for (int i = 0; i < preset.Length; i++)
                    same = same && preset[i] == m_nm[i];
                if (same)
                    sel = t;
            }
            // The items were added in scheme order, so the scheme number is also the combo index.
            CmbNumbering.SelectedIndex = sel;

            // Example: an m_div of '-' selects the existing "-" entry. A ';' is not listed, so it
            // is appended below and then selected.
            string div = (m_div == (char)0) ? "." : m_div.ToString();
            // Checking first keeps repeated SetNumbering calls from adding the same divider twice.
            if (!CmbDivider.Items.Contains(div))
                CmbDivider.Items.Add(div);
            CmbDivider.SelectedItem = div;
        }

        /// <summary>
        /// The category chosen last keeps being chosen under the name Edit Categories gives it.
        /// </summary>
        public void RenameCategory(string oldName, string newName)
        {
            // Only the remembered name changes; the combo keeps showing the old text until
            // UpdateCategoryCombo refills it.
            if (m_sCategory == oldName)
                m_sCategory = newName;
        }

        /// <summary>
        /// Refills the category combo, ending with "Edit Categories", and selects the category
        /// chosen last.
        /// </summary>
        public void UpdateCategoryCombo(List<string> categories)
        {
            // Clearing the list and setting the selection both change the selected index, which
            // would otherwise reach the selection handler.
            m_bFilling = true;
            CmbCategory.Items.Clear();
            foreach (string category in categories)
                CmbCategory.Items.Add(category);
            // Edit Categories is always the last entry, at index Count - 1, which both this method
            // and the selection handler test for.
            CmbCategory.Items.Add(SDResources.IDS_OPTIONS_CMBEDITCATEGORY);
            int index = CmbCategory.Items.IndexOf(m_sCategory);
            // Example: with categories Business, Personal and Unfiled and an m_sCategory of
            // "Travel", IndexOf gives -1, so the Unfiled entry at index 2 is chosen instead. A
            // remembered name equal to the Edit Categories text falls back the same way.
            if (index < 0 || index == CmbCategory.Items.Count - 1)
                index = CmbCategory.Items.IndexOf(SDResources.IDS_OPTIONS_CMBUNFILED);
            // If Unfiled is not listed either, IndexOf returns -1 and Math.Max turns it into the
            // first entry.
            CmbCategory.SelectedIndex = Math.Max(index, 0);
            // Keeps the remembered category equal to what the combo now shows, so a category that
            // has vanished becomes Unfiled.
            m_sCategory = CmbCategory.Text;
            m_bFilling = false;
        }

        #endregion

        #region User Events

        private void CmbCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores selection changes made by code.
            if (m_bFilling)
                return;
            // The Edit Categories entry, always last, is not remembered as a category; any other
            // pick is.
            if (CmbCategory.SelectedIndex != CmbCategory.Items.Count - 1)
                m_sCategory = CmbCategory.Text;
            // The event is raised for every pick the user makes, not only for Edit Categories. The
            // handler tells them apart by the text it receives.
            if (EditCategoryEvent != null)
                EditCategoryEvent(CmbCategory.Text, (byte)CmbNumbering.SelectedIndex, ChkPrivate.Checked);
            // The combo goes back to the category; Edit Categories ▸ Done refills it.
            m_bFilling = true;
            // After a real category pick, restoring the selection changes nothing; after an Edit
            // Categories pick, it undoes the pick. The guard keeps this change from re-entering
            // the handler.
            CmbCategory.SelectedItem = m_sCategory;
            m_bFilling = false;
        }

        private void DoneMenuItem_Click(object sender, EventArgs e)
        {
            // The flag is static, so its value outlives the form. Every Done sets it, and a
            // non-Roman scheme clears it again.
            bRoman = CmbNumbering.SelectedIndex == (int)NumberingSelectionType.numberSelectionRoman;
            if (OptionsDoneMenuEvent != null)
                OptionsDoneMenuEvent(m_sCategory, (byte)CmbNumbering.SelectedIndex, ChkPrivate.Checked, ((string)CmbDivider.SelectedItem)[0]);
            // The event runs before Close, while the controls still hold the chosen values.
            Close();
        }

        private void CancelMenuItem_Click(object sender, EventArgs e)
        {
            if (CancelFormEvent != null)
                CancelFormEvent("");
            Close();
        }

        #endregion
    }
}
