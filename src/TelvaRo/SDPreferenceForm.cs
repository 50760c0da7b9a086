/*
 * Lets the user choose a sort order, three column checkboxes and an auto-check flag. Done packs
 * the current control values into a Preferencecustom, raises the static PrefDoneEvent and closes
 * the form. Cancel only closes it. The creation-date and modification-date boxes are kept mutually
 * exclusive by their CheckStateChanged handlers. The fixed positions set at construction are
 * replaced by the Resize handler. A handler must be attached to PrefDoneEvent before Done is
 * pressed, because Done invokes the delegate directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Resources;

namespace TelvaRo
{
    public class SDPreferenceForm : SDBaseForm
    {
        /// <summary>
        /// The sender is the form, and e carries the values that were chosen when Done was pressed.
        /// </summary>
        public delegate void PrefDoneDlgEvent(object sender, Preferencecustom e);
        /// <summary>
        /// Static, so it is shared by every instance of the form, and subscribers stay referenced
        /// until they remove themselves.
        /// </summary>
        private static PrefDoneDlgEvent m_PrefDoneDlgEvent;
        public MainMenu PrefMenu;
        public MenuItem DoneMenuItem , CancelItem;
        public ComboBox PrefCmbSort;
        public CheckBox PrefChkCategory;
        public CheckBox PrefChkCreationDate;
        public CheckBox PrefChkModificationDate;
        public CheckBox PrefChkAutoCheck;
        public Label PrefLblSort;
        public Label PrefLblColumns;
        public Label PrefLblAutoCheck;
        int NewH, NewW;

        /// <summary>
        /// Subscribers attach through the class itself, as SDPreferenceForm.PrefDoneEvent +=
        /// handler, and not through an instance.
        /// </summary>
        public static event PrefDoneDlgEvent PrefDoneEvent
        {
            add { m_PrefDoneDlgEvent += value; }
            remove { m_PrefDoneDlgEvent -= value; }
        }
    #region method
        public SDPreferenceForm()
        {
            InitializePrefForm();
        }
        /// <summary>
        /// To initialize all the variables and control of this form
        /// </summary>
        private void InitializePrefForm()
        {

            // Reads the SELVORIO.SDResources strings from this form's assembly; only the four sort
            // entries use it.
            ResourceManager RsManager = new ResourceManager("SELVORIO.SDResources", this.GetType().Assembly);
            //Initialization of the MainMenu Item
            PrefMenu = new MainMenu();
            DoneMenuItem = new MenuItem();
            CancelItem = new MenuItem();
            PrefMenu.MenuItems.Add(DoneMenuItem);
            PrefMenu.MenuItems.Add(CancelItem);
            DoneMenuItem.Text = "Done";
            CancelItem.Text = "Cancel";

            //to initialize Control in the form

            PrefCmbSort = new ComboBox();
            // DropDownList lets the user pick only a listed entry, so Text is always the selected
            // item's string, and that string is what Done passes on.
            PrefCmbSort.DropDownStyle = ComboBoxStyle.DropDownList;
            PrefChkCategory = new CheckBox();
            PrefChkCreationDate = new CheckBox();
            PrefChkModificationDate = new CheckBox();
            PrefChkAutoCheck = new CheckBox();
            PrefLblAutoCheck = new Label();
            PrefLblColumns = new Label();
            PrefLblSort = new Label();

            PrefLblSort.Location = new Point (15, 29);
            PrefLblSort.Size = new Size (90, 22);
            PrefLblSort.Text = "Sort By:";
            PrefLblSort.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            PrefLblSort.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace ,8 , System.Drawing.FontStyle.Bold); 

            PrefCmbSort.Location = new Point (122, 29);
            PrefCmbSort.Size = new Size (150, 22);
            // This value is replaced further down: the later assignment of 2 is the one that
            // stays.
            PrefCmbSort.TabIndex = 0;
            PrefCmbSort.Text = "";
            PrefCmbSort.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace ,8 , System.Drawing.FontStyle.Regular); 

            PrefCmbSort.TabIndex = 2;
            // The item order is alphabetical, category, creation date, modification date. The last
            // three reuse the checkbox resource strings as their sort names.
            PrefCmbSort.Items.Add (RsManager.GetString ("IDS_PREFERENCE_CMBITEM_ALPHABETICALLY"));
            PrefCmbSort.Items.Add (RsManager.GetString ("IDS_PREFERENCE_CHK_CATEGORY"));
            PrefCmbSort.Items.Add (RsManager.GetString ("IDS_PREFERENCE_CHK_CREATIONDATE"));
            PrefCmbSort.Items.Add (RsManager.GetString ("IDS_PREFERENCE_CHK_MODIFICATIONDATE"));
            // Selects the first entry, so Done reports the alphabetical choice unless the user
            // picks another.
            PrefCmbSort.SelectedIndex = 0 ;
            
            
            
            PrefLblColumns.Location = new Point (15, 62);
            PrefLblColumns.Size = new Size (90, 22);
            PrefLblColumns.Text = "Columns:";
            PrefLblColumns.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            PrefLblColumns.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace ,8 , System.Drawing.FontStyle.Bold); 
            
            PrefChkCategory.Location = new Point (120, 62);
            PrefChkCategory.Size = new Size (130, 22);
            PrefChkCategory.Text = "Category";
            PrefChkCategory.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace ,8 , System.Drawing.FontStyle.Regular);  
            // The Category box has an empty handler, so it is independent of the other two boxes.
            PrefChkCategory.CheckStateChanged += new EventHandler(PrefChkCategory_CheckStateChanged);
            
            PrefChkCreationDate.Location = new Point (120, 90);
            PrefChkCreationDate.Size = new Size (130, 22);
            PrefChkCreationDate.Text = "Creation Date";
            PrefChkCreationDate.Font  =  new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace ,8 , System.Drawing.FontStyle.Regular); 
            PrefChkCreationDate.CheckStateChanged += new EventHandler(PrefChkCreationDate_CheckStateChanged);
            
            
            
            PrefChkModificationDate.Location = new Point (120, 118);
            PrefChkModificationDate.Size = new Size (140, 22);
            PrefChkModificationDate.Text = "Modification Date";
            PrefChkModificationDate.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace ,8 , System.Drawing.FontStyle.Regular); 
            
            PrefChkModificationDate.CheckStateChanged += new EventHandler(PrefChkModificationDate_CheckStateChanged);
            
            PrefLblAutoCheck.Location = new Point (15, 150);
            PrefLblAutoCheck.Size = new Size (90, 22);
            PrefLblAutoCheck.Text = "Auto-Check:";
            PrefLblAutoCheck.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            PrefLblAutoCheck.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace ,8 , System.Drawing.FontStyle.Bold); 

            PrefChkAutoCheck.Location = new Point (123, 150);
            // Width 16 leaves room for the box only; PrefLblAutoCheck shows the caption beside it.
            PrefChkAutoCheck.Size = new Size(16, 22);
            PrefChkAutoCheck.Text = "Auto-Check";
           
            DoneMenuItem.Click += new EventHandler (DoneMenuItem_Click);
            CancelItem.Click += new EventHandler (CancelItem_Click);
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            // Sets a white background for the form.
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add (PrefCmbSort);
            this.Controls.Add (PrefChkCategory);
            this.Controls.Add (PrefChkCreationDate);
            this.Controls.Add (PrefChkModificationDate);
            this.Controls.Add (PrefChkAutoCheck);
            this.Controls.Add(PrefLblAutoCheck);
            this.Controls.Add(PrefLblColumns);
            this.Controls.Add(PrefLblSort);

            // Attaches the Done and Cancel menu to this form.
            Menu = PrefMenu;

            this.Name = "Form1";
            this.Text = "Preferences";
            this.Resize += new EventHandler(SDPreferenceForm_Resize); 
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Replaces the fixed positions set in InitializePrefForm with a stack of rows scaled to
        /// the working area, in each of the four orientations as in the About form.
        /// </summary>
        private void SDPreferenceForm_Resize(object sender, System.EventArgs e)
        {
            // Both branches read the same working area. If the orientation matches neither branch,
            // NewH and NewW keep their previous values.
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
            }
            else if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle90 ||
                SystemSettings.ScreenOrientation == ScreenOrientation.Angle270)
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
            }
            
                // On a 240x268 working area: the sort label is at (19,13) with size 182x24; the
                // combo is at y 38 with height 29; the columns label is at y 71; Category is at y
                // 96; Creation Date at y 126; Modification Date at y 156; the auto-check label at
                // y 189; and the box at (21,214). The bottom is 243, which fits within 268.
                PrefLblSort.Location = new Point ((int)(NewW *.08) , (int)(NewH *.05));
                PrefLblSort.Size = new Size ((int)(NewW *.76) , (int)(NewH*.09));

                // Each row is placed from the bottom of the row above. The assignments must stay
                // in this order, and changing one height moves every row below it.
                PrefCmbSort.Location = new Point (PrefLblSort.Location.X , PrefLblSort.Location.Y + PrefLblSort.Height + 1);
                PrefCmbSort.Size = new Size (PrefLblSort.Width , (int)(NewH *.11));

                PrefLblColumns.Location = new Point (PrefLblSort.Location.X , PrefCmbSort.Location.Y + PrefCmbSort.Height+4);
                PrefLblColumns.Size = new Size (PrefLblSort.Width , PrefLblSort.Height);

                PrefChkCategory.Location = new Point (PrefLblSort.Location.X , PrefLblColumns.Location.Y + PrefLblColumns.Height + 1);
                PrefChkCategory.Size = new Size (PrefLblSort.Width , (int)(NewH*.11));

                PrefChkCreationDate.Location = new Point (PrefCmbSort.Location.X , PrefChkCategory.Location.Y + PrefChkCategory.Height + 1);
                PrefChkCreationDate.Size = new Size (PrefLblSort.Width , (int)(NewH*.11));

                PrefChkModificationDate.Location = new Point (PrefCmbSort.Location.X , PrefChkCreationDate.Location.Y + PrefChkCreationDate.Height+1);
                PrefChkModificationDate.Size = new Size (PrefLblSort.Width , (int)(NewH*.11));

                PrefLblAutoCheck.Location = new Point (PrefLblSort.Location.X , PrefChkModificationDate.Location.Y + PrefChkModificationDate.Height + 4);
                PrefLblAutoCheck.Size = new Size (PrefLblSort.Width , PrefLblSort.Height);

                // The box sits 2 pixels right of the Category column and keeps a fixed width of
                // 17.
                PrefChkAutoCheck.Location = new Point (PrefChkCategory.Location.X+2 , PrefLblAutoCheck.Location.Y + PrefLblAutoCheck.Height + 1);
                PrefChkAutoCheck.Size = new Size (17 , (int)(NewH*.11));

        }

        /// <summary>
        /// Checking this box clears Creation Date. Clearing it raises Creation Date's handler,
        /// which sees the box unchecked and changes nothing, so the two handlers do not loop.
        /// </summary>
        private void PrefChkModificationDate_CheckStateChanged(object sender, EventArgs e)
        {
            if (PrefChkModificationDate.Checked)
            {
                PrefChkCreationDate.Checked = false;
            }
        }

        private void PrefChkCategory_CheckStateChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Mirrors the modification-date handler, so at most one of the two date boxes is checked.
        /// </summary>
        private void PrefChkCreationDate_CheckStateChanged(object sender, EventArgs e)
        {
            if (PrefChkCreationDate.Checked)
            {
                PrefChkModificationDate.Checked = false;
            }
        }
        #region EVENT HANDLER
        /// <summary>
        /// Event Window procedure for Cancel Click event of CancelMenu Item
        /// </summary>
        private void CancelItem_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Event Window procedure for Click event of DoneMenu Item
        /// </summary>
        private void DoneMenuItem_Click(object sender, EventArgs e)
        {   
            // Arguments follow Preferencecustom's parameter order. The event is raised before
            // Close, so handlers can still read the form's controls through the sender.
            m_PrefDoneDlgEvent(this, new Preferencecustom(this.PrefCmbSort.Text , this.PrefChkCategory.Checked, this.PrefChkCreationDate.Checked, this.PrefChkModificationDate.Checked, this.PrefChkAutoCheck.Checked));
            Close();
        }
        #endregion EVENT HANDLER
        #endregion method
    }
    /// <summary>
    /// A snapshot of the preference values; they are set once in the constructor and only read
    /// after that.
    /// </summary>
    public class Preferencecustom
    {
        private string sorting;
        private bool showCategory;
        private bool showCreationDate;
        private bool showModificationDate;
        private bool autoCheck;
    /// <summary>
    /// The four bool parameters share one type, so callers must keep the order: category, creation
    /// date, modification date, auto-check.
    /// </summary>
    public  Preferencecustom (string sSorting , bool bShowCategory , bool bShowCreationDate , bool bShowModificationDate , bool bAutoCheck)
    {
        sorting = sSorting;
        showCategory = bShowCategory;
        showCreationDate = bShowCreationDate;
        showModificationDate = bShowModificationDate;
        autoCheck = bAutoCheck;
    }
    /// <summary>
    /// Holds the display text of the chosen sort entry, not its index.
    /// </summary>
    public string PrefSort
    {
        get { return sorting; }
    }

    public bool ChkPrefCategory
    {
        get { return showCategory; }
    }

    /// <summary>
    /// True only when the creation-date box was checked at Done; the form's handlers never let it
    /// be true together with ChkPrefModificationdate.
    /// </summary>
    public bool ChkPrefCreationdate
    {
        get { return showCreationDate; }
    }
    public bool ChkPrefModificationdate
    {
        get { return showModificationDate; }
    }

    /// <summary>
    /// Reports the auto-check box as it stood when Done was pressed.
    /// </summary>
    public bool ChkPrefAutocheck
    {
        get { return autoCheck; }
    }
    
    }
}
