using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Microsoft.WindowsMobile;
using Microsoft.WindowsMobile.PocketOutlook;
using Microsoft.WindowsCE.Forms;

namespace TelvaRo
{
    public class SDListForm : SDOutlineForm
    {
        // Main Menu Items
        private MenuItem NewMenuItem;
        private MenuItem OptionsMenuItem;
        private MenuItem NewSubMenuItem;
        private MenuItem NewFromTemplateMenuItem;
        private MenuItem AboutMenuItem;
        private MenuItem RefreshMenuItem;
        private MenuItem BeamMenuItem;
        private MenuItem FontMenuItem;
        private MenuItem SettingsMenuItem;
        private MenuItem EditFromTemplateMenuItem;
        private MenuItem DeleteOutlineMenuItem;
        private MenuItem AppearanceMenuItem;
        private MenuItem PreferenceMenuItem;
        private MenuItem SecurityMenuItem;
        private MenuItem ExitMenuItem;
      
        //Other Variables
        public CyvoFen.SDOutlineDT m_ObjOutlineTable;
        public List<string> m_CategoryList;
        public SplashForm m_Splash;
        // Controls on the form
        private ListView m_OutlineListView;
        private Label OutlineLabel;
        private ComboBox CategoryCombo;

        public ColumnHeader columnHeaderNo;
        public ColumnHeader columnHeaderName;
        public ColumnHeader columnHeaderCategory;
        public ColumnHeader columnHeaderModDate;
        public ColumnHeader columnHeaderCreDate;
     
        private ListViewItem m_ListViewItemRows;

		//To change the form size
        int yDistance;
        int NewH;
        int NewW;

        // To specify the visibility of columns
        bool Catgry;
        bool CDate;
        bool MDate;
		
		private string m_sSelectedCategory = "All";

		#region Events
        // Events Raising Delegates and their Event Handlers
        public delegate void ListFormMenuEventHandler(PassValue _PassValue);
        /// <summary>
        /// These events are raised without a null check. A handler must be attached before the
        /// matching action happens, or raising the event throws.
        /// </summary>
        public static event ListFormMenuEventHandler NewSubMenuItem_ClickEvent;
        public static event ListFormMenuEventHandler NewFromTemplateMenuItem_ClickEvent;
        public static event ListFormMenuEventHandler AboutMenuItem_ClickEvent;
        public static event ListFormMenuEventHandler BeamMenuItem_ClickEvent;
        public static event ListFormMenuEventHandler FontMenuItem_ClickEvent;
        public static event ListFormMenuEventHandler EditFromTemplateMenuItem_ClickEvent;
        public static event ListFormMenuEventHandler DeleteOutlineMenuItem_ClickEvent;
        public static event ListFormMenuEventHandler AppearanceMenuItem_ClickEvent;
        public static event ListFormMenuEventHandler PreferenceMenuItem_ClickEvent;
        public static event ListFormMenuEventHandler SecurityMenuItem_ClickEvent;
        public static event ListFormMenuEventHandler SelectedIndex_ClickEvent;
        public static event ListFormMenuEventHandler ExitMenuItem_ClickEvent;
        public static event ListFormMenuEventHandler RefreshMenuItem_ClickEvent;

        public delegate void CategoryComboEventHandler(string text);
        public static event CategoryComboEventHandler CategoryCombo_SelectedIndexChangedEvent;

        public delegate void TrialTimeEventHandler();
        public static event TrialTimeEventHandler Check_TrialPeriod;
		#endregion
		
		#region SplashScreen
        /// <summary>
        /// m_Splash must already exist, so InitializeformCompenents has to run first.
        /// </summary>
        public void DisplaySplashScreen()
        {
            m_Splash.Owner = this;
            m_Splash.Visible = true;

            m_Splash.Show();

            // pump message queue so that splash screen is drawn
            Application.DoEvents();
            m_Splash.Enabled = true;

            // this call invokes the lengthy data layer initialization code
            m_ObjOutlineTable.LoadOutlineData();

            m_Splash.StartProgress();
        }
		#endregion
		
        public void InitializeformCompenents(CyvoFen.SDOutlineDT OutlineDT, List<string> CategoryList)
        {
           
            m_ObjOutlineTable = OutlineDT;
            m_CategoryList = CategoryList;
            
            //FIRST START THE SPLASH SCREEN LOAD ITEMS
            m_Splash = new SplashForm();
            
            // The form stays disabled until Form_Load enables it, so the user cannot act on it
            // while the data loads behind the splash screen.
            this.Enabled=false;
            Initialize();
        }
        
        private void Initialize()
        {
            // base class initialize
            base.Initialize();

            // Menu definitions
            this.NewMenuItem = new MenuItem();
            this.NewMenuItem.Text = SELVORIO.SDResources.IDS_MENU_NEW;

            this.OptionsMenuItem = new MenuItem();
            this.OptionsMenuItem.Text = SELVORIO.SDResources.IDS_MENU_OPTIONS;

            this.NewSubMenuItem = new MenuItem();
            this.NewSubMenuItem.Text = SELVORIO.SDResources.IDS_MENU_NEW;
            this.NewSubMenuItem.Click += new System.EventHandler(this.NewSubMenuItem_Click);

            this.NewFromTemplateMenuItem = new MenuItem();
            this.NewFromTemplateMenuItem.Text = SELVORIO.SDResources.IDS_MENU_NEW_FROM_TEMPLATES;
            this.NewFromTemplateMenuItem.Click += new System.EventHandler(this.NewFromTemplateMenuItem_Click);

            this.AboutMenuItem = new MenuItem();
            this.AboutMenuItem.Text = SELVORIO.SDResources.IDS_MENU_OPTIONS_ABOUT;
            this.AboutMenuItem.Click += new System.EventHandler(this.AboutMenuItem_Click);

            this.RefreshMenuItem = new MenuItem();
            this.RefreshMenuItem.Text = SELVORIO.SDResources.IDS_MENU_OPTIONS_REFRESH;
            this.RefreshMenuItem.Click += new System.EventHandler(this.RefreshMenuItem_Click);

            this.BeamMenuItem = new MenuItem();
            this.BeamMenuItem.Text = SELVORIO.SDResources.IDS_MENU_OPTIONS_BEAM;
            this.BeamMenuItem.Click += new System.EventHandler(this.BeamMenuItem_Click);



            this.FontMenuItem = new MenuItem();
            this.FontMenuItem.Text = SELVORIO.SDResources.IDS_MENU_OPTIONS_FONT;
            this.FontMenuItem.Click += new System.EventHandler(this.FontMenuItem_Click);

            this.SettingsMenuItem = new MenuItem();
            this.SettingsMenuItem.Text = SELVORIO.SDResources.IDS_MENU_OPTIONS_SETTINGS;

            this.EditFromTemplateMenuItem = new MenuItem();
            this.EditFromTemplateMenuItem.Text = SELVORIO.SDResources.IDS_MENU_OPTIONS_EDIT_FROM_TEMPLATE;
            this.EditFromTemplateMenuItem.Click += new System.EventHandler(this.EditFromTemplateMenuItem_Click);

            this.DeleteOutlineMenuItem = new MenuItem();
            this.DeleteOutlineMenuItem.Text = SELVORIO.SDResources.IDS_MENU_OPTIONS_DELETE_OUTLINE;
            this.DeleteOutlineMenuItem.Click += new System.EventHandler(this.DeleteOutlineMenuItem_Click);

            this.AppearanceMenuItem = new MenuItem();
            this.AppearanceMenuItem.Text = SELVORIO.SDResources.IDS_MENU_OPTIONS_SETTINGS_APPEARANCE;
            this.AppearanceMenuItem.Click += new System.EventHandler(this.AppearanceMenuItem_Click);

            this.PreferenceMenuItem = new MenuItem();
            this.PreferenceMenuItem.Text = SELVORIO.SDResources.IDS_MENU_OPTIONS_SETTINGS_PREFERENCE;
            this.PreferenceMenuItem.Click += new System.EventHandler(this.PreferenceMenuItem_Click);

            this.SecurityMenuItem = new MenuItem();
            this.SecurityMenuItem.Text = SELVORIO.SDResources.IDS_MENU_OPTIONS_SETTINGS_SECURITY;
            this.SecurityMenuItem.Click += new System.EventHandler(this.SecurityMenuItem_Click);

            this.ExitMenuItem = new MenuItem();
            this.ExitMenuItem.Text = "Exit";
            this.ExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);

            this.BaseFormMainMenu.MenuItems.Add(NewMenuItem);
            this.BaseFormMainMenu.MenuItems.Add(OptionsMenuItem);

            this.NewMenuItem.MenuItems.Add(NewFromTemplateMenuItem);
            this.NewMenuItem.MenuItems.Add(NewSubMenuItem);

            this.OptionsMenuItem.MenuItems.Add(AboutMenuItem);
            this.OptionsMenuItem.MenuItems.Add(RefreshMenuItem);
            this.OptionsMenuItem.MenuItems.Add(BeamMenuItem);
            this.OptionsMenuItem.MenuItems.Add(FontMenuItem);
            this.OptionsMenuItem.MenuItems.Add(SettingsMenuItem);
            this.OptionsMenuItem.MenuItems.Add(EditFromTemplateMenuItem);
            this.OptionsMenuItem.MenuItems.Add(DeleteOutlineMenuItem);
            this.OptionsMenuItem.MenuItems.Add(ExitMenuItem);

            this.SettingsMenuItem.MenuItems.Add(AppearanceMenuItem);
            this.SettingsMenuItem.MenuItems.Add(PreferenceMenuItem);
            this.SettingsMenuItem.MenuItems.Add(SecurityMenuItem);

            this.Menu = this.BaseFormMainMenu;

            // Initialize the controls on the form
            this.OutlineLabel = new System.Windows.Forms.Label();
            this.OutlineLabel.Location = new System.Drawing.Point(0, 0);
            this.OutlineLabel.Font = new System.Drawing.Font(FontFamily.GenericMonospace, 10f, FontStyle.Bold);
            this.OutlineLabel.Size = new System.Drawing.Size(62, 18);
            this.OutlineLabel.Text = "Outline List";
            this.OutlineLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;

            //TO ADD COMBO BOX TO THE FORM
            this.CategoryCombo = new System.Windows.Forms.ComboBox();
            this.CategoryCombo.DisplayMember = "Items";
            CategoryCombo.Items.Add("All");
            // "All" always comes first and "Edit Categories" always comes last, with the category
            // names in between. UpdateCategoryCombo keeps the same layout.
            for (int i = 0; i < m_CategoryList.Count; i++)
            {
                this.CategoryCombo.Items.Add(m_CategoryList[i]);
            }
            this.CategoryCombo.Items.Add("Edit Categories");
            this.CategoryCombo.Name = "CategoryCombo";
            this.CategoryCombo.Location = new System.Drawing.Point(200, 0);
            this.CategoryCombo.Size = new System.Drawing.Size(130, 18);
            this.CategoryCombo.Font = new System.Drawing.Font(FontFamily.GenericMonospace, 10f, FontStyle.Regular);
            this.CategoryCombo.TabIndex = 1;
            // The index is set before the handler is attached, so building the combo raises no
            // category event.
            this.CategoryCombo.SelectedIndex = 0;
            this.CategoryCombo.SelectedIndexChanged += new System.EventHandler(this.CategoryCombo_SelectedIndexChanged);

            // This creates the list view, so it must run before the list's handlers are attached
            // below.
            this.PopulateListView();

            this.m_OutlineListView.KeyDown += new KeyEventHandler(m_OutlineListView_KeyDown);
            this.m_OutlineListView.KeyUp += new KeyEventHandler(m_OutlineListView_KeyUp);
            this.m_OutlineListView.Activation = ItemActivation.TwoClick;
            this.m_OutlineListView.ItemActivate += new EventHandler(m_OutlineListView_ItemActivate);
            
            this.AutoScroll = true;
            this.m_OutlineListView.Focus();

            this.Controls.Add(this.m_OutlineListView);

            this.Controls.Add(this.CategoryCombo);
            this.Controls.Add(this.OutlineLabel);

            // Form definition
            this.KeyPreview = true;
            
            this.Text = "BelroLin";
            this.Resize += new EventHandler(SDListForm_Resize);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SDListForm_Closing);
            this.Closed += new EventHandler(SDListForm_Closed);
            this.Disposed += new EventHandler(SDListForm_Disposed);
            this.Activated += new EventHandler(SDListForm_Activated);

        }

        void m_OutlineListView_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking Escape as handled keeps the list control from acting on it further.
            if (e.KeyValue == (int)Keys.Escape)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shows the wait cursor while the refresh handler runs and restores the default cursor
        /// afterwards.
        /// </summary>
        private void RefreshMenuItem_Click(object sender, EventArgs e)
        {

            Cursor.Current = Cursors.WaitCursor;
            RefreshMenuItem_ClickEvent(new PassValue("", ""));
            Cursor.Current = Cursors.Default;
        }

        #region TrialTimeChecking
        /// <summary>
        /// The trial period is checked on every activation, including each time the form regains
        /// focus.
        /// </summary>
        void SDListForm_Activated(object sender, EventArgs e)
        {
            Check_TrialPeriod();
        }
        #endregion

        /// <summary>
        /// The splash is closed only after the data has loaded. Setting it to null keeps a second
        /// load from closing it again.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //Remove the splash screen after loading data
            if (m_Splash != null)
            {
                this.m_Splash.Close();
                this.m_Splash.Dispose();
                m_Splash = null;
            }
        }

        private void SDListForm_Disposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Closing this form raises the same event as the Exit menu, so both ways out go through
        /// one exit path.
        /// </summary>
        void SDListForm_Closed(object sender, EventArgs e)
        {
            // To Exit the application
            ExitMenuItem_ClickEvent(new PassValue("",""));
        }

        private void SDListForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Moving to the combo takes two Up presses at the top row. The first Up (or a Down) on row
        /// 0 sets movetocombo. The next Up moves focus to the combo; any other key clears the flag.
        /// </summary>
        private void m_OutlineListView_KeyUp(object sender, KeyEventArgs e)
        {

            try
            {
                // This throws when nothing is selected. The catch then selects and focuses the
                // first row if there is one, so later key presses have a row to work from.
                index = this.m_OutlineListView.SelectedIndices[0];
                if (movetocombo && (e.KeyValue == (int)Keys.Up))
                {
                    CategoryCombo.Focus();
                    movetocombo = false;
                    return;
                }
                else if(movetocombo)
                {
                    movetocombo = false;
                }

                if ((e.KeyValue == (int)Keys.Up) && index == 0)
                {
                    movetocombo = true;
                }
                else if ((e.KeyValue == (int)Keys.Down) && index == 0)
                {
                    movetocombo = true;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                if (this.m_OutlineListView.Items.Count != 0)
                {
                    this.m_OutlineListView.Items[0].Focused = true;
                    this.m_OutlineListView.Items[0].Selected = true;
                }
            }
        }

        private void SDListForm_Resize(object sender, EventArgs e)
        {


            int Column1Width;
            int columnCount = 1;

            // Portrait (Angle0) and both landscape angles take the working area as it is;
            // yDistance is the only value that differs between them.
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0)
            {
                yDistance = 0;
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
            }
            else if ((SystemSettings.ScreenOrientation == ScreenOrientation.Angle270) || (SystemSettings.ScreenOrientation == ScreenOrientation.Angle90))
            {
                yDistance = 7;
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
            }

            // NewW - NewW and NewH - NewH are both always 0, so the label sits at the top-left
            // corner.
            this.OutlineLabel.Location = new System.Drawing.Point(NewW - NewW, NewH - NewH);
            // The label and combo are sized as fractions of the working area. For example, 240x268
            // gives a label of 122x32 and a combo at x=150 that is 97 wide. The list starts one
            // pixel under the label.
            this.OutlineLabel.Size = new System.Drawing.Size((int)(NewW * 0.51), (int)(NewH * 0.122));
            CategoryCombo.Location = new System.Drawing.Point((int)(NewW * (0.625)), NewH - NewH);
            CategoryCombo.Size = new System.Drawing.Size((int)(NewW * (0.406)), OutlineLabel.Height);
            this.m_OutlineListView.Location = new System.Drawing.Point(NewW - NewW, (OutlineLabel.Location.Y + OutlineLabel.Height) + 1);
            this.m_OutlineListView.Size = new System.Drawing.Size(NewW, (NewH - OutlineLabel.Height) - 1);

            // These column branches run in sequence, and later ones overwrite the widths set by
            // earlier ones. The final widths therefore depend on the last matching branch. For
            // example, with Category and ModDate on and CreDate off, the MDate branch sets three
            // equal thirds.
            if (Catgry)
            {
                columnCount = columnCount + 1;
                Rectangle rectangle = Screen.PrimaryScreen.WorkingArea;
                int width = rectangle.Width;
                // The 42 leaves room for the number column, which is fixed at 40 wide. For
                // example, a working area 240 wide split over 2 columns gives (240 - 42) / 2 = 99
                // each.
                Column1Width = (width - 42) / columnCount;
                columnHeaderName.Width = Column1Width;
                columnHeaderCategory.Width = Column1Width;
            }
            if (CDate)
            {
                if (Catgry)
                {
                    columnCount = 3;
                    Rectangle rectangle = Screen.PrimaryScreen.WorkingArea;
                    int width = rectangle.Width;
                    Column1Width = (width - 42) / columnCount;
                    columnHeaderName.Width = Column1Width;
                    columnHeaderCategory.Width = Column1Width;
                    columnHeaderCreDate.Width = Column1Width;
                }
                if (!Catgry)
                {
                    columnCount = 2;
                    Rectangle rectangle = Screen.PrimaryScreen.WorkingArea;
                    int width = rectangle.Width;
                    Column1Width = (width - 42) / columnCount;
                    columnHeaderName.Width = Column1Width;
                    columnHeaderCreDate.Width = Column1Width;
                }
            }
            else if ((!CDate) && Catgry)
            {
                columnCount = 2;
                Rectangle rectangle = Screen.PrimaryScreen.WorkingArea;
                int width = rectangle.Width;
                Column1Width = (width - 42) / columnCount;
                columnHeaderName.Width = Column1Width;
                columnHeaderCategory.Width = Column1Width;
            }
            if (MDate)
            {
                if (Catgry)
                {
                    columnCount = 3;
                    Rectangle rectangle = Screen.PrimaryScreen.WorkingArea;
                    int width = rectangle.Width;
                    Column1Width = (width - 42) / columnCount;
                    columnHeaderName.Width = Column1Width;
                    columnHeaderCategory.Width = Column1Width;
                    columnHeaderModDate.Width = Column1Width;
                }
                if (!Catgry)
                {
                    columnCount = 2;
                    Rectangle rectangle = Screen.PrimaryScreen.WorkingArea;
                    int width = rectangle.Width;
                    Column1Width = (width - 42) / columnCount;
                    columnHeaderName.Width = Column1Width;
                    columnHeaderModDate.Width = Column1Width;
                }
            }

            if (!Catgry && !CDate && !MDate)
            {
                columnCount = 1;
                int width = Screen.PrimaryScreen.WorkingArea.Width;
                // With only the name column shown, it gets the full remainder plus 2. For example,
                // a width of 240 gives 198 + 2 = 200.
                Column1Width = ((width - 42) / columnCount) + 2;
                columnHeaderName.Width = Column1Width;
            }
        }


        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            ExitMenuItem_ClickEvent(new PassValue("",""));
        }

        /// <summary>
        /// "Edit Categories" is a command entry, not a filter. It is not stored, so the last real
        /// category is restored by SetCategoryIndex in UpdateView. Handlers still receive the
        /// command text.
        /// </summary>
        private void CategoryCombo_SelectedIndexChanged(object sender,EventArgs e)
        {
            if (CategoryCombo.Text.CompareTo("Edit Categories") != 0)
                m_sSelectedCategory = CategoryCombo.Text;

            CategoryCombo_SelectedIndexChangedEvent(CategoryCombo.Text);
        }

        public ListView GetList()
        {
            return this.m_OutlineListView;
        }

        public ComboBox GetCategoryCombo()
        {
            return this.CategoryCombo;
        }
        private void DeleteOutlineMenuItem_Click(object sender, EventArgs e)
        {
            // The combo may hold focus while a list row is still selected. Requiring the list side
            // to be active keeps the delete aimed at what the user is looking at.
            if (m_OutlineListView.SelectedIndices.Count != 0 && CategoryCombo.Focused == false)
            {
                // Cell 1 holds the outline name. The handler receives it as a file name with
                // ".tmo" appended.
                string sOutlineName = m_OutlineListView.Items[m_OutlineListView.SelectedIndices[0]].SubItems[1].Text;
                DeleteOutlineMenuItem_ClickEvent(new PassValue((sOutlineName + ".tmo"), ""));
            }
            else
                MessageBox.Show("Please Select an outline");
        }

        private void EditFromTemplateMenuItem_Click(object sender, EventArgs e)
        {
            EditFromTemplateMenuItem_ClickEvent(new PassValue(("" + ""), ""));
        }

        private void FontMenuItem_Click(object sender, EventArgs e)
        {
            FontMenuItem_ClickEvent(new PassValue("", ""));
        }

        private void BeamMenuItem_Click(object sender, EventArgs e)
        {
            if (m_OutlineListView.SelectedIndices.Count != 0 && CategoryCombo.Focused == false)
            {
                BeamMenuItem_ClickEvent(new PassValue("", ""));
            }
            else
                MessageBox.Show("Please Select an Outline", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }

        private void AboutMenuItem_Click(object sender, EventArgs e)
        {
            AboutMenuItem_ClickEvent(new PassValue("", ""));
        }

        private void NewFromTemplateMenuItem_Click(object sender, EventArgs e)
        {
            NewFromTemplateMenuItem_ClickEvent(new PassValue(("" + ""), ""));
        }

        private void NewSubMenuItem_Click(object sender, EventArgs e)
        {
            NewSubMenuItem_ClickEvent(new PassValue(("" + ""), ""));
        }

        /// <summary>
        /// Columns are added in the same order UpdateList fills each row's cells: No, Name,
        /// Category, CreDate, ModDate.
        /// </summary>
        private void PopulateListView()
        {
            this.columnHeaderNo = new ColumnHeader();
            this.columnHeaderNo.Text = SELVORIO.SDResources.IDS_COLUMN_NO;
            this.columnHeaderNo.Width = 40;
            this.columnHeaderName = new ColumnHeader();
            this.columnHeaderName.Text = SELVORIO.SDResources.IDS_COLUMN_OUTLINE;
            this.columnHeaderCategory = new ColumnHeader();
            this.columnHeaderCategory.Text = SELVORIO.SDResources.IDS_COLUMN_CATEGORY;
            this.columnHeaderModDate = new ColumnHeader();
            this.columnHeaderModDate.Text = SELVORIO.SDResources.IDS_COLUMN_MODDATE;
            this.columnHeaderCreDate = new ColumnHeader();
            this.columnHeaderCreDate.Text = SELVORIO.SDResources.IDS_COLUMN_CREDATE;
            this.m_OutlineListView = new ListView();
            this.SuspendLayout();
            this.m_OutlineListView.Columns.Add(this.columnHeaderNo);
            this.m_OutlineListView.Columns.Add(this.columnHeaderName);
            this.m_OutlineListView.Columns.Add(this.columnHeaderCategory);
            this.m_OutlineListView.Columns.Add(this.columnHeaderCreDate);
            this.m_OutlineListView.Columns.Add(this.columnHeaderModDate);

            this.m_OutlineListView.Location = new System.Drawing.Point(0, 20);
            this.m_OutlineListView.Size = new System.Drawing.Size(320, 170);
            this.m_OutlineListView.TabIndex = 1;
            this.m_OutlineListView.View = View.Details;
            m_OutlineListView.SelectedIndexChanged += new System.EventHandler(this.OutlineListView_SelectedIndexChanged);
            this.m_OutlineListView.FullRowSelect = true;
            int _iCount = this.m_OutlineListView.Items.Count;
        }

        /// <summary>
        /// Opens the outline on a two-click activation. Masked rows have an empty name and are
        /// skipped. The name from cell 1 gets ".tmo" appended and is passed with "Unfiled".
        /// </summary>
        private void m_OutlineListView_ItemActivate(object sender, EventArgs e)
        {
            if (this.m_OutlineListView.SelectedIndices.Count != 0)
            {
                string sOutlineName = m_OutlineListView.Items[m_OutlineListView.SelectedIndices[0]].SubItems[1].Text;
                if (sOutlineName.CompareTo("") == 0)
                    return;

                SelectedIndex_ClickEvent(new PassValue((sOutlineName + ".tmo"),"Unfiled"));
            }
        }

        /// <summary>
        /// Rebuilds the rows from the table sorted by SortType. Every row gets five cells in column
        /// order: number, Name, Category, CreDate, ModDate. "All" matches every category; any other
        /// value must equal the row's Category text exactly.
        /// </summary>
        public void UpdateList(string SortType, string PrivacyType, string SelectedCategory)
        {
            // Row numbers start at 1. Hidden private rows do not use up a number, but masked rows
            // do. For example, visible, masked, visible is numbered 1, blank, 3.
            int i = 1;
            m_OutlineListView.Items.Clear();
            m_ObjOutlineTable.SortTable(SortType);
            foreach (DataRow r in m_ObjOutlineTable.Sorted.Rows)
            {
                if (SelectedCategory == "All")
                {
                    // Private is compared with "True", the text of a boolean cell. A hidden
                    // private row adds nothing.
                    if (PrivacyType == "Hide Records" && r["Private"].ToString() == "True")
                    {

                    }
                    else if (PrivacyType == "Mask Records" && r["Private"].ToString() == "True")
                    {
                        // A masked row keeps its place in the list but shows only empty cells, so
                        // its name cannot be read from the list.
                        this.m_ListViewItemRows = new ListViewItem("");
                        m_ListViewItemRows.Text = "";
                        m_ListViewItemRows.SubItems.Add("");
                        m_ListViewItemRows.SubItems.Add("");
                        m_ListViewItemRows.SubItems.Add("");
                        m_ListViewItemRows.SubItems.Add("");

                        m_OutlineListView.Items.Add(m_ListViewItemRows);
                        i = i + 1;
                    }
                    else
                    {
                        this.m_ListViewItemRows = new ListViewItem("");
                        m_ListViewItemRows.Text = i.ToString();
                        this.m_ListViewItemRows.SubItems.Add(r["Name"].ToString());
                        this.m_ListViewItemRows.SubItems.Add(r["Category"].ToString());
                        this.m_ListViewItemRows.SubItems.Add(r["CreDate"].ToString());
                        this.m_ListViewItemRows.SubItems.Add(r["ModDate"].ToString());

                        m_OutlineListView.Items.Add(m_ListViewItemRows);
                        i = i + 1;
                    }
                }
                else if (r["Category"].ToString() == SelectedCategory)
                {
                    if (PrivacyType == "Hide Records" && r["Private"].ToString() == "True")
                    {

                    }
                    else if (PrivacyType == "Mask Records" && r["Private"].ToString() == "True")
                    {
                        this.m_ListViewItemRows = new ListViewItem("");
                        m_ListViewItemRows.Text = "";
                        m_ListViewItemRows.SubItems.Add("");
                        m_ListViewItemRows.SubItems.Add("");
                        m_ListViewItemRows.SubItems.Add("");
                        m_ListViewItemRows.SubItems.Add("");

                        m_OutlineListView.Items.Add(m_ListViewItemRows);
                        i = i + 1;
                    }
                    else
                    {
                        this.m_ListViewItemRows = new ListViewItem("");
                        m_ListViewItemRows.Text = i.ToString();
                        this.m_ListViewItemRows.SubItems.Add(r["Name"].ToString());
                        this.m_ListViewItemRows.SubItems.Add(r["Category"].ToString());
                        this.m_ListViewItemRows.SubItems.Add(r["CreDate"].ToString());
                        this.m_ListViewItemRows.SubItems.Add(r["ModDate"].ToString());

                        m_OutlineListView.Items.Add(m_ListViewItemRows);
                        i = i + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the columns and re-adds only the enabled ones in the fixed order No, Name,
        /// Category, CreDate, ModDate. It also removes sub-items so each row's cells line up with
        /// the remaining columns. Call it only on rows freshly built with all five cells, as
        /// UpdateList does, because each call removes cells again.
        /// </summary>
        public void UpdateColumns(bool Category, bool CreationDate, bool ModificationDate)
        {
            int i = 0;
            int j = 1;
            int Column1Width = 0;
            Catgry = Category;
            CDate = CreationDate;
            MDate = ModificationDate;

            this.m_OutlineListView.Columns.Clear();
            this.m_OutlineListView.Columns.Add(this.columnHeaderNo);
            this.m_OutlineListView.Columns.Add(this.columnHeaderName);
            
            if (Category)
            {
                m_OutlineListView.Columns.Add(this.columnHeaderCategory);
                j = j + 1;
                Rectangle rectangle = Screen.PrimaryScreen.WorkingArea;
                int width = rectangle.Width;
                // Name and Category share the width left after the number column. For example, a
                // width of 240 gives (240 - 42) / 2 = 99 each.
                Column1Width = (width - 42) / j;
                columnHeaderName.Width = Column1Width;
                columnHeaderCategory.Width = Column1Width;

            }
            else if (!Category)
            {
                // Dropping the Category cell (index 2) moves CreDate to index 2 and ModDate to
                // index 3.
                for (i = 0; i < m_OutlineListView.Items.Count; i++)
                {
                    this.m_OutlineListView.Items[i].SubItems.RemoveAt(2);
                }
            }
            if (CreationDate)
            {
                m_OutlineListView.Columns.Add(this.columnHeaderCreDate);

                if (Category)
                {
                    // Three data columns split the remainder equally. For example, a width of 240
                    // gives 198 / 3 = 66 each.
                    j = 3;
                    Rectangle rectangle = Screen.PrimaryScreen.WorkingArea;
                    int width = rectangle.Width;
                    Column1Width = (width - 42) / j;
                    columnHeaderName.Width = Column1Width;
                    columnHeaderCategory.Width = Column1Width;
                    columnHeaderCreDate.Width = Column1Width;
                }
                if (!Category)
                {
                    j = 2;
                    Rectangle rectangle = Screen.PrimaryScreen.WorkingArea;
                    int width = rectangle.Width;
                    Column1Width = (width - 42) / j;
                    columnHeaderName.Width = Column1Width;
                    columnHeaderCreDate.Width = Column1Width;
                }



            }
            else if (CreationDate == false)
            {
                // When Category is already gone, index 2 now holds CreDate, so removing it leaves
                // ModDate at index 2.
                if (!Category)
                {
                    for (i = 0; i < m_OutlineListView.Items.Count; i++)
                    {
                        this.m_OutlineListView.Items[i].SubItems.RemoveAt(2);
                    }
                }
                else if (Category)
                {
                    // With Category kept and CreDate hidden, index 3 is CreDate. Removing it
                    // shifts ModDate into index 3 under its header. When ModDate is also off, the
                    // extra cells stay but have no column.
                    if (ModificationDate)
                    {
                        for (i = 0; i < m_OutlineListView.Items.Count; i++)
                        {
                            this.m_OutlineListView.Items[i].SubItems.RemoveAt(3);
                        }
                    }
                }

                if (Category)
                {
                    j = 2;
                    Rectangle rectangle = Screen.PrimaryScreen.WorkingArea;
                    int width = rectangle.Width;
                    Column1Width = (width - 42) / j;
                    columnHeaderName.Width = Column1Width;
                    columnHeaderCategory.Width = Column1Width;
                }
            }
            if (ModificationDate)
            {
                m_OutlineListView.Columns.Add(this.columnHeaderModDate);

                if (Category)
                {
                    j = 3;
                    Rectangle rectangle = Screen.PrimaryScreen.WorkingArea;
                    int width = rectangle.Width;
                    Column1Width = (width - 42) / j;
                    columnHeaderName.Width = Column1Width;
                    columnHeaderCategory.Width = Column1Width;
                    columnHeaderModDate.Width = Column1Width;
                }
                if (!Category)
                {
                    j = 2;
                    Rectangle rectangle = Screen.PrimaryScreen.WorkingArea;
                    int width = rectangle.Width;
                    Column1Width = (width - 42) / j;
                    columnHeaderName.Width = Column1Width;
                    columnHeaderModDate.Width = Column1Width;
                }


            }
            else if (ModificationDate == false)
            {
                m_OutlineListView.Columns.Remove(this.columnHeaderModDate);

            }
            if (!Category && !CreationDate && !ModificationDate)
            {
                j = 1;
                int width = Screen.PrimaryScreen.WorkingArea.Width;
                Column1Width = (width - 42) / j;
                columnHeaderName.Width = Column1Width;
            }
        }


        private void OutlineListView_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        protected override void SDBaseForm_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void AppearanceMenuItem_Click(object sender, EventArgs e)
        {
            AppearanceMenuItem_ClickEvent(new PassValue(("" + ""), ""));
        }

        private void PreferenceMenuItem_Click(object sender, EventArgs e)
        {
            PreferenceMenuItem_ClickEvent(new PassValue(("" + ""), ""));
        }

        private void SecurityMenuItem_Click(object sender, EventArgs e)
        {
            SecurityMenuItem_ClickEvent(new PassValue(("" + ""), ""));
        }

        //Don't let form display before setting the  Text attribute
        static bool Once = false;
        /// <summary>
        /// Static, so this flag and Once are shared by every instance of the form.
        /// </summary>
        static bool movetocombo = false;
        int index = 0;

        /// <summary>
        /// Once is static, so only the first load of any list form enables and shows it.
        /// </summary>
        protected override void Form_Load(object sender, EventArgs e)
        {
            if (Once)
                return;

            this.Enabled = true;
            this.Visible = true;

            Once = true;
        }

        private void HideshowColumn(ColumnHeader columnHeader, bool Visibility)
        {

        }

        public void UpdateCategoryCombo(List<string> CategoryList)
        {
            CategoryCombo.Items.Clear(); 

            CategoryCombo.Items.Add("All");
            for (int i = 0; i < m_CategoryList.Count; i++)
            {
                CategoryCombo.Items.Add(m_CategoryList[i]);
            }
            CategoryCombo.Items.Add("Edit Categories");
        }
        
        /// <summary>
        /// Sorts the table by Category and lists every matching row. Privacy is not applied here.
        /// </summary>
        public void ShowOutlinesOfCategory(string sCategory)
        {
            m_OutlineListView.Items.Clear();
            int i = 1;
            m_ObjOutlineTable.SortTable("Category");
            foreach (DataRow r in m_ObjOutlineTable.Sorted.Rows)
            {
                    if (r["Category"].ToString().CompareTo(sCategory) == 0)
                    {
                        this.m_ListViewItemRows = new ListViewItem("");
                        m_ListViewItemRows.Text = i.ToString();
                        this.m_ListViewItemRows.SubItems.Add(r["Name"].ToString());
                        this.m_ListViewItemRows.SubItems.Add(r["Category"].ToString());
                        this.m_ListViewItemRows.SubItems.Add(r["CreDate"].ToString());
                        this.m_ListViewItemRows.SubItems.Add(r["ModDate"].ToString());

                        m_OutlineListView.Items.Add(m_ListViewItemRows);
                        i = i + 1;
                    }
            
            }

        }

        /// <summary>
        /// An empty name means all categories. Only rows whose Private text is exactly "False" are
        /// listed, numbered from 1 with no gaps.
        /// </summary>
        public void HidePrivateRecords(string sCatName)
        {
            m_OutlineListView.Items.Clear();
            if (sCatName.CompareTo("") == 0)
            {
                int j = 1;
                
                foreach (DataRow row in this.m_ObjOutlineTable.Sorted.Rows)
                {
                    if (row["Private"].ToString().CompareTo("False") == 0)
                    {
                        this.m_ListViewItemRows = new ListViewItem("");
                        m_ListViewItemRows.Text = j.ToString();
                        this.m_ListViewItemRows.SubItems.Add(row["Name"].ToString());
                        this.m_ListViewItemRows.SubItems.Add(row["Category"].ToString());
                        this.m_ListViewItemRows.SubItems.Add(row["CreDate"].ToString());
                        this.m_ListViewItemRows.SubItems.Add(row["ModDate"].ToString());

                        m_OutlineListView.Items.Add(m_ListViewItemRows);
                        j = j + 1;
                    }
                }
            }
            else
            {
                int j = 1;
                foreach (DataRow row in this.m_ObjOutlineTable.Sorted.Rows)
                {
                    if (row["Private"].ToString().CompareTo("False") == 0)
                    {
                        if (row["Category"].ToString().CompareTo(sCatName) == 0)
                        {
                            this.m_ListViewItemRows = new ListViewItem("");
                            m_ListViewItemRows.Text = j.ToString();
                            this.m_ListViewItemRows.SubItems.Add(row["Name"].ToString());
                            this.m_ListViewItemRows.SubItems.Add(row["Category"].ToString());
                            this.m_ListViewItemRows.SubItems.Add(row["CreDate"].ToString());
                            this.m_ListViewItemRows.SubItems.Add(row["ModDate"].ToString());

                            m_OutlineListView.Items.Add(m_ListViewItemRows);
                            j = j + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty name means all categories. Private rows stay in place as blank rows and still
        /// take up a number, just as in UpdateList.
        /// </summary>
        public void MaskPrivateRecords(string sCatName)
        {
            m_OutlineListView.Items.Clear();
            if (sCatName.CompareTo("") == 0)
            {
                int j = 1;
                
                foreach (DataRow row in this.m_ObjOutlineTable.Sorted.Rows)
                {
                    this.m_ListViewItemRows = new ListViewItem("");
                    if (row["Private"].ToString().CompareTo("False") == 0)
                    {
                        m_ListViewItemRows.Text = j.ToString();
                        this.m_ListViewItemRows.SubItems.Add(row["Name"].ToString());
                        this.m_ListViewItemRows.SubItems.Add(row["Category"].ToString());
                        this.m_ListViewItemRows.SubItems.Add(row["CreDate"].ToString());
                        this.m_ListViewItemRows.SubItems.Add(row["ModDate"].ToString());
                        
                    }
                    else
                    {
                        m_ListViewItemRows.Text = "";
                        this.m_ListViewItemRows.SubItems.Add("");
                        this.m_ListViewItemRows.SubItems.Add("");
                        this.m_ListViewItemRows.SubItems.Add("");
                        this.m_ListViewItemRows.SubItems.Add("");
                    }
                    
                    m_OutlineListView.Items.Add(m_ListViewItemRows);
                    j = j + 1;
                }
            }
            else
            {
                int j = 1;
                foreach (DataRow row in this.m_ObjOutlineTable.Sorted.Rows)
                {
                    if (row["Category"].ToString().CompareTo(sCatName) == 0)
                    {                            
                            this.m_ListViewItemRows = new ListViewItem("");
                            if (row["Private"].ToString().CompareTo("False") == 0)
                            {
                                m_ListViewItemRows.Text = j.ToString();
                                this.m_ListViewItemRows.SubItems.Add(row["Name"].ToString());
                                this.m_ListViewItemRows.SubItems.Add(row["Category"].ToString());
                                this.m_ListViewItemRows.SubItems.Add(row["CreDate"].ToString());
                                this.m_ListViewItemRows.SubItems.Add(row["ModDate"].ToString());
                            }
                            else
                            {
                                m_ListViewItemRows.Text = "";
                                this.m_ListViewItemRows.SubItems.Add("");
                                this.m_ListViewItemRows.SubItems.Add("");
                                this.m_ListViewItemRows.SubItems.Add("");
                                this.m_ListViewItemRows.SubItems.Add("");
                            }
                            m_OutlineListView.Items.Add(m_ListViewItemRows);
                            j = j + 1;
                    }
                }
            }
        }
        /// <summary>
        /// IndexOf returns -1 for a name not in the combo, which leaves nothing selected. Setting
        /// SelectedIndex raises SelectedIndexChanged, which calls
        /// CategoryCombo_SelectedIndexChanged again.
        /// </summary>
        public void SetCategoryIndex(string sCatName)
        {
            this.CategoryCombo.SelectedIndex = this.CategoryCombo.Items.IndexOf(sCatName);
        }

        /// <summary>
        /// Order matters here. UpdateList builds full five-cell rows, then UpdateColumns trims them
        /// to the visible columns. Colours are applied after both, so they land on the final rows.
        /// </summary>
        public void UpdateView(CyvoFen.SDConfiguration Configuration)
        {
                UpdateList(Configuration.Preferences["Sorting"].Value, Configuration.Security["Privacy"].Value,m_sSelectedCategory);
                UpdateColumns(System.Convert.ToBoolean(Configuration.Preferences["ShowCategory"].Value), System.Convert.ToBoolean(Configuration.Preferences["ShowCreationDate"].Value), System.Convert.ToBoolean(Configuration.Preferences["ShowModificationDate"].Value));

            if (System.Convert.ToBoolean(Configuration.Appearances["ShowBackGroundColor"].Value))
            {
                // The configuration stores colours as an ARGB integer in text form, which FromArgb
                // turns back into a colour.
                this.m_OutlineListView.BackColor = Color.FromArgb(System.Convert.ToInt32(Configuration.Appearances["BackGroundColor"].Value));
            }

            if (System.Convert.ToBoolean(Configuration.Appearances["ShowAlternateColor"].Value))
            {
                for (int i = 0; i < m_OutlineListView.Items.Count; i++)
                {
                    // Only even rows (0, 2, 4, ...) get the alternate colour; odd rows keep the
                    // list's own background.
                    if (i % 2 == 0)
                    {
                        this.m_OutlineListView.Items[i].BackColor = Color.FromArgb(System.Convert.ToInt32(Configuration.Appearances["AlternateColor"].Value));
                    }
                }
            }

            if (System.Convert.ToBoolean(Configuration.Appearances["ShowAlternateTextColor"].Value))
            {
                for (int j = 0; j < m_OutlineListView.Items.Count; j++)
                {
                    if (j % 2 == 0)
                    {
                        this.m_OutlineListView.Items[j].ForeColor = Color.FromArgb(System.Convert.ToInt32(Configuration.Appearances["AlternateTextColor"].Value));
                    }
                }
            }
            else
            {
                // When the alternate text colour is off, every row is reset to black, undoing any
                // colour from an earlier call.
                for (int j = 0; j < m_OutlineListView.Items.Count; j++)
                {
                    this.m_OutlineListView.Items[j].ForeColor = System.Drawing.Color.Black;
                }
            }

            // An unrecognised family name falls back to the generic serif family.
            FontFamily fontfamily = FontFamily.GenericSerif;
            if (Configuration.Font["Family"].Value == FontFamily.GenericMonospace.Name)
            {
                fontfamily = FontFamily.GenericMonospace;
            }
            else if (Configuration.Font["Family"].Value == FontFamily.GenericSansSerif.Name)
            {
                fontfamily = FontFamily.GenericSansSerif;
            }
            else if (Configuration.Font["Family"].Value == FontFamily.GenericSerif.Name)
            {
                fontfamily = FontFamily.GenericSerif;
            }
            float size = System.Convert.ToSingle(Configuration.Font["Size"].Value);
            bool Bold = System.Convert.ToBoolean(Configuration.Font["Bold"].Value);
            bool Italic = System.Convert.ToBoolean(Configuration.Font["Italic"].Value);
            bool Underline = System.Convert.ToBoolean(Configuration.Font["Underline"].Value);
            bool StrikeOut = System.Convert.ToBoolean(Configuration.Font["StrikeOut"].Value);

            FontStyle fStyle = FontStyle.Regular;
            if(System.Convert.ToBoolean(Configuration.Font["Bold"].Value))
            {
                fStyle = fStyle | FontStyle.Bold;
            }
            if (System.Convert.ToBoolean(Configuration.Font["Italic"].Value))
            {
                fStyle = fStyle | FontStyle.Italic;
            }
            if (System.Convert.ToBoolean(Configuration.Font["Underline"].Value))
            {
                fStyle = fStyle | FontStyle.Underline;
            }
            if (System.Convert.ToBoolean(Configuration.Font["StrikeOut"].Value))
            {
                fStyle = fStyle | FontStyle.Strikeout;
            }

            // The old font is disposed before the new one is assigned, because fonts hold native
            // resources on the device.
            m_OutlineListView.Font.Dispose();
            m_OutlineListView.Font = new Font(fontfamily, size, fStyle);

            SetCategoryIndex(m_sSelectedCategory);
            

            // The top menu is rebuilt with just New and Options, which leaves this form's menu bar
            // the same after every update.
            BaseFormMainMenu.MenuItems.Clear();

            BaseFormMainMenu.MenuItems.Add(NewMenuItem);
            BaseFormMainMenu.MenuItems.Add(OptionsMenuItem);
            
            this.Menu = this.BaseFormMainMenu;
        }
    }
}
