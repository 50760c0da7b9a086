/*
 * Main list window for outlines. It builds a New/Options menu, a category combo box and a
 * five-column details list, and fills the list from the rows of m_ObjOutlineTable.Sorted after
 * asking that table to sort itself. Menu clicks, column-header clicks and open requests are not
 * handled here; they are forwarded through static events, so their subscribers are shared by every
 * instance. InitializeformCompenents must run first: it stores the table and category list that
 * Initialize and the list builders read, and it leaves the form disabled until the first Form_Load
 * enables and shows it. UpdateView is the full refresh: it rebuilds the rows, then applies column
 * visibility, colors and font from an SDConfiguration.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CyvoFen;
using SELVORIO;
using Microsoft.WindowsMobile.PocketOutlook;
using System.Collections.Generic;
using System.Data;
using Microsoft.WindowsCE.Forms;


namespace TelvaRo
{
	public partial class SDListForm : SDOutlineForm
	{
		#region CategoryComboEventHandler

		// Create the delegate.
		public delegate void CategoryComboEventHandler(string text);

		// Create an event using the delegate.
		public static event CategoryComboEventHandler CategoryCombo_SelectedIndexChangedEvent;
		#endregion
		#region ListFormMenuEventHandler
		/// <summary>
		/// Each of these is raised by one click handler below. Because they are static, every
		/// subscriber receives clicks from every SDListForm instance, not just the window it
		/// subscribed through.
		/// </summary>
		public static event ListFormMenuEventHandler NewFromTemplateMenuItem_ClickEvent;
		public static event ListFormMenuEventHandler AboutMenuItem_ClickEvent;
		public static event ListFormMenuEventHandler BeamMenuItem_ClickEvent;
		public static event ListFormMenuEventHandler FontMenuItem_ClickEvent;
		public static event ListFormMenuEventHandler EditFromTemplateMenuItem_ClickEvent;
		public static event ListFormMenuEventHandler DeleteOutlineMenuItem_ClickEvent;
		public static event ListFormMenuEventHandler AppearanceMenuItem_ClickEvent;
		public static event ListFormMenuEventHandler PreferenceMenuItem_ClickEvent;
		public static event ListFormMenuEventHandler SecurityMenuItem_ClickEvent;
		/// <summary>
		/// Raised by OpenOutline_Click with the chosen outline's file name rather than by a menu
		/// item.
		/// </summary>
		public static event ListFormMenuEventHandler SelectedIndex_ClickEvent;
		public static event ListFormMenuEventHandler ExitMenuItem_ClickEvent;
		public static event ListFormMenuEventHandler SettingsMenuItem_ClickEvent;
		public static event ListFormMenuEventHandler RefreshMenuItem_ClickEvent;

		#endregion

		#region SortingEventHandler

		// Create the delegate.
		public delegate void SortingEventHandler(string text);

		// Create an event using the delegate.
		public static event SortingEventHandler Column_SetSortTypeEvent;

		#endregion

		#region TrialTimeEventHandler

		// Create the delegate.
		public delegate void TrialTimeEventHandler();

		// Create an event using the delegate.
		public static event TrialTimeEventHandler Check_TrialPeriod;

		#endregion

		#region Components

		/// <summary>
		/// Open and Delete items for the list's context menu. ListContextMenu_Popup re-adds them
		/// only while a row is selected.
		/// </summary>
		MenuItem OpenOutline;
		MenuItem DeleteOutline;
		ContextMenu ListContextMenu;

		MenuItem NewMenuItem;
		MenuItem OptionsMenuItem;
		MenuItem NewSubMenuItem;
		MenuItem NewFromTemplateMenuItem;
		MenuItem AboutMenuItem;
		MenuItem RefreshMenuItem;
		MenuItem BeamMenuItem;
		MenuItem FontMenuItem;
		MenuItem SettingsMenuItem;
		MenuItem EditFromTemplateMenuItem;
		MenuItem DeleteOutlineMenuItem;
		MenuItem AppearanceMenuItem;
		MenuItem PreferenceMenuItem;
		MenuItem SecurityMenuItem;
		MenuItem ExitMenuItem;
		Label OutlineLabel;
		ComboBox CategoryCombo;

		public ColumnHeader columnHeaderNo;
		public ColumnHeader columnHeaderName;
		public ColumnHeader columnHeaderCategory;
		public ColumnHeader columnHeaderModDate;
		public ColumnHeader columnHeaderCreDate;

		/// <summary>
		/// Scratch reference reused while building rows. After any refill it points at the last row
		/// added.
		/// </summary>
		ListViewItem m_ListViewItemRows;
		int NewH;
		int NewW;
		/// <summary>
		/// CDate and MDate decide which sort name a click on column 2 or 3 raises in
		/// m_OutlineListView_ColumnClick.
		/// </summary>
		bool CDate = false;
		bool MDate = false;
		bool m_bRightClick = false;
		#endregion
		public SplashForm m_Splash;
		public List<string> m_CategoryList;

		/// <summary>
		/// Category filter that UpdateView passes to UpdateList and reselects through
		/// SetCategoryIndex. "All" is the value UpdateList treats as no filter.
		/// </summary>
		string m_sSelectedCategory = "All";
		/// <summary>
		/// Row index selected at the last key release in the list, set by m_OutlineListView_KeyUp.
		/// </summary>
		int index;

		public SDListForm()
		{

		}

		/// <summary>
		/// Call before the form is used. Initialize reads m_CategoryList to fill the combo, and the
		/// list builders read m_ObjOutlineTable. The form stays disabled until Form_Load enables
		/// it.
		/// </summary>
		public void InitializeformCompenents( SDOutlineDT OutlineDT, List<string> CategoryList)
		{
			m_ObjOutlineTable = OutlineDT;
			m_CategoryList = CategoryList;

			m_Splash = new SplashForm();
			Enabled = false;
			Initialize();
		}

		private void Initialize()
		{
			// Call initialize in the base class to set up some properties and such
			base.Initialize();

			NewMenuItem = new MenuItem();	// Path_MainMenu_New -- "New"
			NewMenuItem.Text =			SDResources.IDS_MENU_NEW;

			OptionsMenuItem = new MenuItem();
			OptionsMenuItem.Text =		SDResources.IDS_MENU_OPTIONS;

			NewSubMenuItem = new MenuItem();
			NewSubMenuItem.Text =		SDResources.IDS_MENU_NEW;
			NewSubMenuItem.Click += new EventHandler(NewSubMenuItem_Click);

			NewFromTemplateMenuItem = new MenuItem();
			NewFromTemplateMenuItem.Text = SDResources.IDS_MENU_NEW_FROM_TEMPLATES; 
			NewFromTemplateMenuItem.Click += new EventHandler(NewFromTemplateMenuItem_Click);

			AboutMenuItem = new MenuItem();
			AboutMenuItem.Text =		SDResources.IDS_MENU_OPTIONS_ABOUT;
			AboutMenuItem.Click += new EventHandler(AboutMenuItem_Click);

			RefreshMenuItem = new MenuItem();
			RefreshMenuItem.Text =		SDResources.IDS_MENU_OPTIONS_REFRESH;
			RefreshMenuItem.Click += new EventHandler(RefreshMenuItem_Click);
            
			BeamMenuItem = new MenuItem();
			BeamMenuItem.Text =			SDResources.IDS_MENU_OPTIONS_BEAM;
			BeamMenuItem.Click += new EventHandler(BeamMenuItem_Click);

			FontMenuItem = new MenuItem();
			FontMenuItem.Text =			SDResources.IDS_MENU_OPTIONS_FONT;
			FontMenuItem.Click += new EventHandler(FontMenuItem_Click);

			SettingsMenuItem = new MenuItem();
			SettingsMenuItem.Text =		SDResources.IDS_MENU_OPTIONS_SETTINGS;
			SettingsMenuItem.Click += new EventHandler(SettingsMenuItem_Click);

			EditFromTemplateMenuItem = new MenuItem();
			EditFromTemplateMenuItem.Text =	SDResources.IDS_MENU_OPTIONS_EDIT_FROM_TEMPLATE;
			EditFromTemplateMenuItem.Click +=
				new EventHandler(EditFromTemplateMenuItem_Click);

			DeleteOutlineMenuItem = new MenuItem();
			DeleteOutlineMenuItem.Text =SDResources.IDS_MENU_OPTIONS_DELETE_OUTLINE;
			DeleteOutlineMenuItem.Click += new EventHandler(DeleteOutlineMenuItem_Click);

            AppearanceMenuItem = new MenuItem();
            AppearanceMenuItem.Text = SDResources.IDS_MENU_OPTIONS_SETTINGS_APPEARANCE;
            AppearanceMenuItem.Click += new EventHandler(AppearanceMenuItem_Click);

            PreferenceMenuItem = new MenuItem();
            PreferenceMenuItem.Text = SDResources.IDS_MENU_OPTIONS_SETTINGS_PREFERENCE;
            PreferenceMenuItem.Click += new EventHandler(PreferenceMenuItem_Click);

            SecurityMenuItem = new MenuItem();
            SecurityMenuItem.Text = SDResources.IDS_MENU_OPTIONS_SETTINGS_SECURITY;
            SecurityMenuItem.Click += new EventHandler(SecurityMenuItem_Click);

			ExitMenuItem = new MenuItem();
			ExitMenuItem.Text = "Exit";
			ExitMenuItem.Click += new EventHandler(ExitMenuItem_Click);

			// Two top-level menus: New holds the from-template and plain New items, and Options
			// holds About, Refresh, Beam, Font, Settings, Edit From Template, Delete Outline and
			// Exit, in that order.
			BaseFormMainMenu.MenuItems.Add(NewMenuItem);
			BaseFormMainMenu.MenuItems.Add(OptionsMenuItem);
			NewMenuItem.MenuItems.Add(NewFromTemplateMenuItem);
			NewMenuItem.MenuItems.Add(NewSubMenuItem);
            OptionsMenuItem.MenuItems.Add(AboutMenuItem);
			OptionsMenuItem.MenuItems.Add(RefreshMenuItem);
			OptionsMenuItem.MenuItems.Add(BeamMenuItem);
			OptionsMenuItem.MenuItems.Add(FontMenuItem);
			OptionsMenuItem.MenuItems.Add(SettingsMenuItem);
			OptionsMenuItem.MenuItems.Add(EditFromTemplateMenuItem);
			OptionsMenuItem.MenuItems.Add(DeleteOutlineMenuItem);
			OptionsMenuItem.MenuItems.Add(ExitMenuItem);
       
			Menu = BaseFormMainMenu;
			

			// Initialize a label and combo box to be used at the top of the list
			OutlineLabel = new Label();
			OutlineLabel.Text = "Outline List";
			OutlineLabel.Font = new Font(FontFamily.GenericSerif, 10f, FontStyle.Bold);
			OutlineLabel.TextAlign = ContentAlignment.TopLeft;


			// Combo layout: "All" at index 0, then each category in list order, then "Edit
			// Categories" last. With categories Work and Home the items are All (0), Work (1),
			// Home (2) and Edit Categories (3).
			CategoryCombo = new ComboBox();
			CategoryCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			CategoryCombo.DisplayMember = "Items";
			CategoryCombo.Items.Add("All");			
			for(int i=0;i<m_CategoryList.Count;i++)
			{
				CategoryCombo.Items.Add(m_CategoryList[i]);									
			}

			CategoryCombo.Items.Add("Edit Categories");
			CategoryCombo.Name = "CategoryCombo";
			CategoryCombo.TabIndex = 1;
			// SelectedIndex is set before the SelectedIndexChanged handler is attached, so
			// selecting "All" here does not raise it.
			CategoryCombo.SelectedIndex=0;
			CategoryCombo.SelectedIndexChanged += new EventHandler(this.CategoryCombo_SelectedIndexChanged);
			
			// Initialize the list view control
			PopulateListView();
			
			// Add a KeyUp event to the list
			m_OutlineListView.KeyUp += new KeyEventHandler(m_OutlineListView_KeyUp);			

			// Set the activation to double click
			m_OutlineListView.Activation = ItemActivation.TwoClick;

			// Add in the event for when an item is activated within the list
			m_OutlineListView.ItemActivate += new EventHandler(this.m_OutlineListView_ItemActivate);
			// Mono's two-click activation takes a right-click on the selected row for the second
			// click and activates after the context menu; m_bRightClick stands until that MouseUp.
			m_OutlineListView.MouseDown += delegate(object o, MouseEventArgs me) { m_bRightClick = me.Button == MouseButtons.Right; };
			m_OutlineListView.MouseUp += delegate { m_bRightClick = false; };

			// OPEN & DELETE context menu
			OpenOutline = new MenuItem();
			DeleteOutline = new MenuItem();
			ListContextMenu = new ContextMenu();

			// Add in an event for when it's time pop up the menu
			ListContextMenu.Popup += new EventHandler(ListContextMenu_Popup);
			OpenOutline.Text = "Open";
			DeleteOutline.Text = "Delete";
			
			OpenOutline.Click += new EventHandler(this.OpenOutline_Click);
			DeleteOutline.Click += new EventHandler(this.DeleteOutline_Click);

			// Both items start in the menu, but ListContextMenu_Popup clears and rebuilds the list
			// each time the menu opens.
			ListContextMenu.MenuItems.Clear();
			ListContextMenu.MenuItems.Add(OpenOutline);
			ListContextMenu.MenuItems.Add(DeleteOutline);
			m_OutlineListView.ContextMenu = ListContextMenu;
			
			AutoScroll = true;            
			m_OutlineListView.Focus();      
			Controls.Add(m_OutlineListView);
			Controls.Add(CategoryCombo);
			Controls.Add(OutlineLabel);
			// KeyPreview lets the form receive key events before the focused control does.
			KeyPreview = true;   

			// Give this window a generic name
			Text = "SplashNotes";

			ControlBox = true;		// Enable this form close button
			MinimizeBox = true;		// Enable this form minimize button

			// These form-level handlers are attached only after the menus, combo and list view all
			// exist.
			this.Resize += new EventHandler(this.SDListForm_Resize);
			this.Closing += new CancelEventHandler(this.SDListForm_Closing);
			this.Closed += new EventHandler(this.SDListForm_Closed);
			this.Disposed += new EventHandler(this.SDListForm_Disposed);
			this.Activated +=new EventHandler(this.SDListForm_Activated);
		}

        /// <summary>
        /// Like every menu handler below, this one only raises its static event with an empty
        /// PassValue. The real work happens in whatever has subscribed.
        /// </summary>
        private void SettingsMenuItem_Click(object sender, EventArgs e)
        {
            SettingsMenuItem_ClickEvent(new PassValue("",""));
            
        }

		private void SDListForm_Disposed(object sender, EventArgs e)
		{

		}

		private void SDListForm_Closing(object sender, CancelEventArgs e)
		{

		}
		
		/// <summary>
		/// Rebuilt on every popup. With no row selected the menu is left empty, so Open and Delete
		/// appear only for a selected row.
		/// </summary>
		private void ListContextMenu_Popup(object sender, EventArgs e)
		{
			ListContextMenu.MenuItems.Clear();
			if(m_OutlineListView.SelectedIndices.Count != 0)
			{
				ListContextMenu.MenuItems.Add(OpenOutline);
				ListContextMenu.MenuItems.Add(DeleteOutline);
			}
		}

		private void DeleteOutline_Click(object sender, EventArgs e)
		{
			// Routes to the same handler the Options menu's delete item uses, so both paths behave
			// alike.
			DeleteOutlineMenuItem_Click(this, new EventArgs());
		}

		private void OpenOutline_Click(object sender, EventArgs e)
		{
			
			if(m_OutlineListView.SelectedIndices.Count != 0)
			{
				// SubItems[1] is the Name column written by UpdateList. Masked private rows have
				// an empty name, so the return below leaves them unopened.
				string FileName = m_OutlineListView.Items[m_OutlineListView.SelectedIndices[0]].SubItems[1].Text;
				if(FileName.CompareTo("") == 0)
				{
					return;
				}

				// The name is sent with ".tmo" appended, together with the fixed value "Unfiled".
				// For example, a row named Plan sends "Plan.tmo".
				SelectedIndex_ClickEvent(new PassValue(FileName + ".tmo","Unfiled"));
			}
			else
			{
				MessageBox.Show("Please Select an outline");
			}
			
		}
		
		private void m_OutlineListView_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				// Keyboard handoff from the list to the combo. Releasing Up or Down while row 0 is
				// selected arms movetocombo, and the next Up release then moves focus to
				// CategoryCombo. Any other release clears the flag.
				index =m_OutlineListView.SelectedIndices[0];
				if (movetocombo == true && e.KeyValue == (int)Keys.Up)
				{
					CategoryCombo.Focus();
					movetocombo=false;
					return;
				}
				movetocombo = false;
				if (((e.KeyValue == (int)Keys.Up) && (index == 0)) || ((e.KeyValue == (int)Keys.Down) && (index == 0)))
				{
					movetocombo = true;
				}
			}

			catch(Exception)
			{
				// With no selection, SelectedIndices[0] throws and control lands here. If the list
				// has rows, the first one is focused and selected.
				if(m_OutlineListView.Items.Count > 0)
				{
					m_OutlineListView.Items[0].Focused = true;
					m_OutlineListView.Items[0].Selected = true;
				}
			}
		}

		private void ExitMenuItem_Click(object sender, EventArgs e)
		{
            ExitMenuItem_ClickEvent(new PassValue("",""));
		}

		/// <summary>
		/// GetList and GetCategoryCombo expose the live controls, so outside code can read or
		/// change them directly.
		/// </summary>
		public ListView GetList()
		{
			return m_OutlineListView;
		}

		public ComboBox GetCategoryCombo()
		{
			return CategoryCombo;
		}

		private void EditFromTemplateMenuItem_Click(object sender, EventArgs e)
		{
            EditFromTemplateMenuItem_ClickEvent(new PassValue("",""));
		}
		
		private void FontMenuItem_Click(object sender, EventArgs e)
		{
			FontMenuItem_ClickEvent(new PassValue("",""));
		}

		private void BeamMenuItem_Click(object sender, EventArgs e)
		{
			BeamMenuItem_ClickEvent(new PassValue("",""));
		}
		
		private void AboutMenuItem_Click(object sender, EventArgs e)
		{
			AboutMenuItem_ClickEvent(new PassValue("",""));
		}

		private void NewFromTemplateMenuItem_Click(object sender, EventArgs e)
		{
            NewFromTemplateMenuItem_ClickEvent(new PassValue("",""));

		}

		private void NewSubMenuItem_Click(object sender, EventArgs e)
		{
			NewSubMenuItem_ClickEvent(new PassValue("",""));
		}
	
		/// <summary>
		/// Creates m_OutlineListView itself, so Initialize must call this before wiring list events
		/// or adding the list to Controls. Columns are added as No, Name, Category, CreDate,
		/// ModDate, which matches the sub-item order UpdateList writes. Only the first two columns
		/// get fixed widths, 28 and 99.
		/// </summary>
		private void PopulateListView()
		{		
			// Create the column headers first			
			columnHeaderNo = new ColumnHeader();
			columnHeaderNo.Text = SDResources.IDS_COLUMN_NO;
			columnHeaderNo.Width = 28;

			columnHeaderName = new ColumnHeader();
			columnHeaderName.Text = SDResources.IDS_COLUMN_OUTLINE;
			columnHeaderName.Width = 99;

			columnHeaderCategory = new ColumnHeader();
			columnHeaderCategory.Text = SDResources.IDS_COLUMN_CATEGORY;

			columnHeaderModDate = new ColumnHeader();
			columnHeaderModDate.Text = SDResources.IDS_COLUMN_MODDATE;

			columnHeaderCreDate = new ColumnHeader();
			columnHeaderCreDate.Text = SDResources.IDS_COLUMN_CREDATE;


			m_OutlineListView = new ListView();
			// Its own font: UpdateView disposes it, which must not be the shared default font.
			m_OutlineListView.Font = new Font(m_OutlineListView.Font, m_OutlineListView.Font.Style);
			this.SuspendLayout();
			
			// Then add the columns
			m_OutlineListView.Columns.Add(columnHeaderNo);
			m_OutlineListView.Columns.Add(columnHeaderName);
			m_OutlineListView.Columns.Add(columnHeaderCategory);
			m_OutlineListView.Columns.Add(columnHeaderCreDate);
			m_OutlineListView.Columns.Add(columnHeaderModDate);
			

			m_OutlineListView.TabIndex = 0;			
			
			// Configure the list view to use details mode
			m_OutlineListView.View = View.Details;
			
			// Add the event handler for the list view selection changed event
			m_OutlineListView.SelectedIndexChanged += new EventHandler(OutlineListView_SelectedIndexChanged);
			m_OutlineListView.FullRowSelect = true;
			m_OutlineListView.ColumnClick+=new ColumnClickEventHandler(m_OutlineListView_ColumnClick);
			if(m_OutlineListView.Items.Count > 0)
			{
				m_OutlineListView.Focus();
			}
		}
		
		private void m_OutlineListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{			
			// The modification date column comes last, at index 3 or 4 when both dates are shown.
			if(m_OutlineListView.Columns[e.Column] == columnHeaderModDate)
			{
				Column_SetSortTypeEvent("Modification Date");
				return;
			}
			// Column 0 holds row numbers and raises no sort.
			if(e.Column == 0)
				return;			

			// Column 1 always sorts alphabetically. For columns 2 and 3 the sort name depends on
			// Catgry, CDate and MDate, tested in that order. If none of them is true, nothing is
			// raised.
			if(e.Column == 1 )
			{
				Column_SetSortTypeEvent("Alphabetically");
			}
			else if(e.Column == 2)
			{
				if(Catgry == true)
				{
					Column_SetSortTypeEvent("Category");
				}				
				else if(CDate == true)
				{
					Column_SetSortTypeEvent("Creation Date");	
				}

				else if(MDate == true)
				{
					Column_SetSortTypeEvent("Modification Date");	
				}
			}
			else if(e.Column ==3)
			{
				if(CDate == true)
				{
					Column_SetSortTypeEvent("Creation Date");	
				}
				
				else if(MDate == true)
				{
					Column_SetSortTypeEvent("Modification Date");	
				}

			}
		}

		/// <summary>
		/// Refills the list from scratch. The table is sorted by SortType, and each row of Sorted
		/// is kept if SelectedCategory is "All" or equals that row's Category. Private rows are
		/// dropped under "Hide Records" or shown as an all-empty row under "Mask Records". Any
		/// other PrivacyType shows them normally.
		/// </summary>
		public void UpdateList(string SortType,string PrivacyType, string SelectedCategory)
		{			
			int iCount =1;
			m_OutlineListView.Items.Clear();
			
			
			m_ObjOutlineTable.SortTable(SortType);
			
			foreach(DataRow DR in m_ObjOutlineTable.Sorted.Rows)
			{				
				if(SelectedCategory == "All")
				{					
					// Private is compared by its text form, so only a value whose ToString is
					// exactly "True" counts as private.
					if(PrivacyType == "Hide Records" && (DR["Private"].ToString() == "True"))
					{
						//Hide
					}				
					else if(PrivacyType == "Mask Records" && DR["Private"].ToString() == "True")
					{
						m_ListViewItemRows = new ListViewItem();	
						m_ListViewItemRows.Text = "";
						m_ListViewItemRows.SubItems.Add("");
						m_ListViewItemRows.SubItems.Add("");
						m_ListViewItemRows.SubItems.Add("");
						m_ListViewItemRows.SubItems.Add("");
						m_OutlineListView.Items.Add(m_ListViewItemRows);
						// Masked rows still use up a number, so numbering keeps gaps. Rows public,
						// masked, public show "1", "", "3". Under "Hide Records" the same rows
						// show "1", "3" → "1", "2".
						iCount++;
					}
					else
					{
						m_ListViewItemRows = new ListViewItem();	
						m_ListViewItemRows.Text = (iCount).ToString();
						m_ListViewItemRows.SubItems.Add(DR["Name"].ToString());
						m_ListViewItemRows.SubItems.Add(DR["Category"].ToString());
						m_ListViewItemRows.SubItems.Add(DR["CreDate"].ToString());
						m_ListViewItemRows.SubItems.Add(DR["ModDate"].ToString());
						m_OutlineListView.Items.Add(m_ListViewItemRows);
						iCount++;
					}
				}
				else
				{					
					// Same privacy handling as the "All" branch, applied only to rows whose
					// Category matches exactly and case-sensitively.
					if(DR["Category"].ToString() == SelectedCategory)
					{
						if(PrivacyType == "Hide Records" && DR["Private"].ToString() == "True")
						{
							//hide
						}				
						else if(PrivacyType == "Mask Records" && DR["Private"].ToString() == "True")
						{
							m_ListViewItemRows = new ListViewItem();	
							m_ListViewItemRows.Text = "";
							m_ListViewItemRows.SubItems.Add("");
							m_ListViewItemRows.SubItems.Add("");
							m_ListViewItemRows.SubItems.Add("");
							m_ListViewItemRows.SubItems.Add("");
							m_OutlineListView.Items.Add(m_ListViewItemRows);
							iCount++;
						}
						else
						{
							m_ListViewItemRows = new ListViewItem();	
							m_ListViewItemRows.Text = (iCount).ToString();
							m_ListViewItemRows.SubItems.Add(DR["Name"].ToString());
							m_ListViewItemRows.SubItems.Add(DR["Category"].ToString());
							m_ListViewItemRows.SubItems.Add(DR["CreDate"].ToString());
							m_ListViewItemRows.SubItems.Add(DR["ModDate"].ToString());
							m_OutlineListView.Items.Add(m_ListViewItemRows);
							iCount++;
						}
					}					
				}
			}
		}

		private void OutlineListView_SelectedIndexChanged(object sender, EventArgs e)
		{			
		}

		/// <summary>
		/// Empty override: this form adds no key-press behavior in place of the base form's.
		/// </summary>
		protected override  void SDBaseForm_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

        private void AppearanceMenuItem_Click(object sender, EventArgs e)
        {
            AppearanceMenuItem_ClickEvent(new PassValue("",""));
        }

        private void PreferenceMenuItem_Click(object sender, EventArgs e)
        {
            PreferenceMenuItem_ClickEvent(new PassValue("",""));
        }

        private void SecurityMenuItem_Click(object sender, EventArgs e)
        {
            SecurityMenuItem_ClickEvent(new PassValue("",""));
        }

		protected override void Form_Load(object sender, EventArgs e)
		{
			// Once guard. Only the first load enables and shows the form that
			// InitializeformCompenents left disabled; later loads return at once.
			if(Once)
				return;

			this.Enabled = true;
			this.Visible   = true;
			Once = true;

		}

		private void HideshowColumn(ColumnHeader columnHeader, bool Visibility)
		{
			
		}

		/// <summary>
		/// Rebuilds the items in the same All, categories, Edit Categories order as Initialize, so
		/// index 0 stays "All" and the last index stays "Edit Categories". Items.Clear drops the
		/// current selection, so callers reselect one, for example with SetCategoryIndex.
		/// </summary>
		public void UpdateCategoryCombo( List<string> CategoryList)
		{
			CategoryCombo.Items.Clear();
			CategoryCombo.Items.Add("All");			

			for(int i=0;i<m_CategoryList.Count;i++)
			{
				CategoryCombo.Items.Add(m_CategoryList[i]);									
			}

			CategoryCombo.Items.Add("Edit Categories");
		}

		/// <summary>
		/// Re-sorts the table by "Category", then lists only rows whose Category compares equal to
		/// sCategory (CompareTo returning 0). Matches are numbered from 1 with no gaps.
		/// </summary>
		public void ShowOutlinesOfCategory(string sCategory)
		{
			int iCount =1;
			m_OutlineListView.Items.Clear();
						
			m_ObjOutlineTable.SortTable("Category");
			
			foreach(DataRow DR in m_ObjOutlineTable.Sorted.Rows)
			{
				if( DR["Category"].ToString().CompareTo(sCategory) == 0)
				{
					m_ListViewItemRows = new ListViewItem();	
					m_ListViewItemRows.Text = (iCount).ToString();
					m_ListViewItemRows.SubItems.Add(DR["Name"].ToString());
					m_ListViewItemRows.SubItems.Add(DR["Category"].ToString());
					m_ListViewItemRows.SubItems.Add(DR["CreDate"].ToString());
					m_ListViewItemRows.SubItems.Add(DR["ModDate"].ToString());
					m_OutlineListView.Items.Add(m_ListViewItemRows);
					iCount++;
				}
			}
		}

		/// <summary>
		/// Lists only rows whose Private text is "False". An empty sCatName means every category;
		/// otherwise only that category is shown. Sorted is not re-sorted here, so rows keep the
		/// order from the last SortTable call. Skipped rows take no number, so numbering has no
		/// gaps.
		/// </summary>
		public void HidePrivateRecords(string sCatName)
		{
			m_OutlineListView.Items.Clear();
			if(sCatName.CompareTo("") == 0)
			{
				int iCount =1;
				foreach(DataRow DR in m_ObjOutlineTable.Sorted.Rows)
				{
					if(DR["Private"].ToString().CompareTo("False") ==0)
					{
						m_ListViewItemRows = new ListViewItem();	
						m_ListViewItemRows.Text = (iCount).ToString();
						m_ListViewItemRows.SubItems.Add(DR["Name"].ToString());
						m_ListViewItemRows.SubItems.Add(DR["Category"].ToString());
						m_ListViewItemRows.SubItems.Add(DR["CreDate"].ToString());
						m_ListViewItemRows.SubItems.Add(DR["ModDate"].ToString());
						m_OutlineListView.Items.Add(m_ListViewItemRows);
						iCount++;
					}
				}
			}
			else
			{
				int iCount =1;
				foreach(DataRow DR in m_ObjOutlineTable.Sorted.Rows)
				{
					if((DR["Private"].ToString().CompareTo("False") ==0) && (DR["Category"].ToString().CompareTo(sCatName) == 0))
					{
						m_ListViewItemRows = new ListViewItem();	
						m_ListViewItemRows.Text = (iCount).ToString();
						m_ListViewItemRows.SubItems.Add(DR["Name"].ToString());
						m_ListViewItemRows.SubItems.Add(DR["Category"].ToString());
						m_ListViewItemRows.SubItems.Add(DR["CreDate"].ToString());
						m_ListViewItemRows.SubItems.Add(DR["ModDate"].ToString());
						m_OutlineListView.Items.Add(m_ListViewItemRows);
						iCount++;
					}
				}
			}			
		}

		public void SetCategoryIndex(string sCatName)
		{
			// IndexOf returns -1 for a name not in the combo, which leaves nothing selected. Any
			// change of index raises the combo's SelectedIndexChanged handler.
			CategoryCombo.SelectedIndex = CategoryCombo.Items.IndexOf(sCatName);
		}

		public void UpdateView(SDConfiguration Configuration)
		{
			// UpdateList must run first because it clears and recreates the items. Per-item colors
			// applied before it would be thrown away with the old rows.
			UpdateList(Configuration.Preferences["Sorting"].Value,Configuration.Security["Privacy"].Value,m_sSelectedCategory);
			UpdateColumns(Convert.ToBoolean(Configuration.Preferences["ShowCategory"].Value),
							Convert.ToBoolean(Configuration.Preferences["ShowCreationDate"].Value),
							Convert.ToBoolean(Configuration.Preferences["ShowModificationDate"].Value));

			if(Convert.ToBoolean(Configuration.Appearances["ShowBackGroundColor"].Value))
			{
				// BackGroundColor is stored as an integer ARGB value that Color.FromArgb(int)
				// unpacks. For example, -1 gives opaque white.
				m_OutlineListView.BackColor = Color.FromArgb(Convert.ToInt32(Configuration.Appearances["BackGroundColor"].Value));
			}
			else
				m_OutlineListView.ResetBackColor();

			if(Convert.ToBoolean(Configuration.Appearances["ShowAlternateColor"].Value))
			{
				// Only indices 0, 2 and 4 and so on (the 1st, 3rd and 5th rows) get
				// AlternateColor. Odd rows are freshly created by UpdateList, so they keep the
				// default item background.
				for(int i=0;i<m_OutlineListView.Items.Count;i++)
				{
					if(i%2 == 0)
						m_OutlineListView.Items[i].BackColor = Color.FromArgb(Convert.ToInt32(Configuration.Appearances["AlternateColor"].Value));
				}
			}

			if(Convert.ToBoolean(Configuration.Appearances["ShowAlternateTextColor"].Value))
			{
				for(int i=0;i<m_OutlineListView.Items.Count;i++)
				{
					if(i%2 == 0)
						m_OutlineListView.Items[i].ForeColor = Color.FromArgb(Convert.ToInt32(Configuration.Appearances["AlternateTextColor"].Value));
				}
			}
			else
			{
				// When alternate text color is off, every row is reset to black text.
				for(int i=0;i<m_OutlineListView.Items.Count;i++)
				{
						m_OutlineListView.Items[i].ForeColor = Color.Black;
				}
			}
			// The stored family name is matched against the three generic family names. Any other
			// value falls back to generic serif.
			FontFamily m_FontFamily = FontFamily.GenericSerif;
			if(Configuration.Font["Family"].Value == FontFamily.GenericMonospace.Name)
			{
				m_FontFamily = FontFamily.GenericMonospace;
			}
			else if(Configuration.Font["Family"].Value == FontFamily.GenericSansSerif.Name)
			{
				m_FontFamily = FontFamily.GenericSansSerif;
			}
			else if(Configuration.Font["Family"].Value == FontFamily.GenericSerif.Name)
			{
				m_FontFamily = FontFamily.GenericSerif;
			}

			// Size, Bold, Italic, Underline and StrikeOut come from text settings, so Convert
			// throws if a value is not a number or a boolean.
			float fSize = Convert.ToSingle(Configuration.Font["Size"].Value);
			bool Bold = Convert.ToBoolean(Configuration.Font["Bold"].Value);
			bool Italic = Convert.ToBoolean(Configuration.Font["Italic"].Value);
			bool Underline = Convert.ToBoolean(Configuration.Font["Underline"].Value);
			bool StrikeOut = Convert.ToBoolean(Configuration.Font["StrikeOut"].Value);
		

			// Style flags are OR-ed together, so Bold and Underline both set give Bold |
			// Underline.
			FontStyle m_FontStyle = FontStyle.Regular;
			if(Convert.ToBoolean(Configuration.Font["Bold"].Value))
			{
				m_FontStyle |= FontStyle.Bold;
			}
			if(Convert.ToBoolean(Configuration.Font["Italic"].Value))
			{
				m_FontStyle |= FontStyle.Italic;
			}
			if(Convert.ToBoolean(Configuration.Font["Underline"].Value))
			{
				m_FontStyle |= FontStyle.Underline;
			}
			if(Convert.ToBoolean(Configuration.Font["StrikeOut"].Value))
			{
				m_FontStyle |= FontStyle.Strikeout;
			}
			

			m_OutlineListView.Font.Dispose();
			// The new Font throws if fSize is zero or negative, and that happens after the old
			// font has already been disposed.
			m_OutlineListView.Font = new Font(m_FontFamily,fSize,m_FontStyle);
			// Reselects m_sSelectedCategory in the combo after the refresh. Then the main menu is
			// rebuilt with only New and Options at the top level and assigned to the form again.
			SetCategoryIndex(m_sSelectedCategory);
			BaseFormMainMenu.MenuItems.Clear();
			BaseFormMainMenu.MenuItems.Add(NewMenuItem);
			BaseFormMainMenu.MenuItems.Add(OptionsMenuItem);
			Menu = BaseFormMainMenu;

		}
	}
}
