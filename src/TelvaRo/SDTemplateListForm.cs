/*
 * Shows the rows of a template table as a numbered list of names and reports the user's choices
 * through static events, each passing the chosen name with ".tmt" appended. The sType string given
 * at construction decides the menu. "New" gives OK plus a Menu holding Delete and Cancel, and
 * "Edit" gives Done and New. Only outside "New" does activating a row or pressing Enter raise
 * SelectedIndex_ClickEvent. Building the list comes first in InitializeComponent, because the
 * layout that follows uses the list view it creates.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CyvoFen;


namespace TelvaRo
{
	public class SDTemplateListForm : SDOutlineForm
	{

        private System.Windows.Forms.MenuItem OkMenuItem;
		private System.Windows.Forms.MenuItem MenuMenuItem;
		private System.Windows.Forms.MenuItem DeleteMenuItem;
		private System.Windows.Forms.MenuItem CancelMenuItem;
		private System.Windows.Forms.MenuItem DoneMenuItem;
		private System.Windows.Forms.MenuItem NewMenuItem;

        private System.Windows.Forms.ListView    m_TemplateListView;
		public  System.Windows.Forms.ListView    m_ListView;
		private System.Windows.Forms.Label       OutlineLabel;

        public System.Windows.Forms.ColumnHeader columnHeaderNo;
		public System.Windows.Forms.ColumnHeader columnHeaderName;

		private System.Windows.Forms.ListViewItem m_ListViewItemRows;
		public	SDOutlineDT m_ObjTemplateTable;
        /// <summary>
        /// Compared against "New" and "Edit". Any other value leaves the base form's menu items in
        /// place and disables nothing else.
        /// </summary>
        private string m_sType;   
		/// <summary>
		/// Last working-area size read on resize. Both stay 0 until the first resize.
		/// </summary>
		int NewH;
		int NewW;
		private System.Drawing.FontFamily Fontfamily = System.Drawing.FontFamily.GenericSansSerif;
		private System.Drawing.FontStyle Fontstyle;
		private float Fontsize;

        public delegate void TemplateListFormMenuEventHandler(PassValue e);
		/// <summary>
		/// Static, so handlers attached here serve every instance of the form. Each event is
		/// invoked directly, so a handler must be attached before the user can trigger it.
		/// </summary>
		public static event TemplateListFormMenuEventHandler OkMenuItem_ClickEvent;
		public static event TemplateListFormMenuEventHandler NewMenuItem_ClickEvent;
		public static event TemplateListFormMenuEventHandler SelectedIndex_ClickEvent;
		public static event TemplateListFormMenuEventHandler CloseTemplateForm;
		public static event TemplateListFormMenuEventHandler DeleteTemplateMenuItem_ClickEvent;

        public SDTemplateListForm(SDOutlineDT TemplateDT,string sType,System.Drawing.FontFamily FFamily,float FSize,System.Drawing.FontStyle FStyle)
		{
			m_ObjTemplateTable = TemplateDT;	
			m_sType = sType;
			Fontfamily = FFamily;
			Fontstyle = FStyle;
			Fontsize = FSize;
			InitializeComponent();
			// Set after InitializeComponent so that it replaces the monospace font that
			// PopulateListView gives the list.
			m_TemplateListView.Font = new System.Drawing.Font(Fontfamily,Fontsize,Fontstyle);
        }

        private void InitializeComponent()
        {
		   this.PopulateListView();
           if (m_sType == "New")
		   {                
				OkMenuItem = new MenuItem();
				OkMenuItem.Text = SELVORIO.SDResources.IDS_OKMENUITEM_REGISTRATION;
				OkMenuItem.Click += new EventHandler(this.OkMenuItem_Click);
                MenuMenuItem = new MenuItem();
                MenuMenuItem.Text="Menu";

				CancelMenuItem = new MenuItem();
				CancelMenuItem.Text = SELVORIO.SDResources.IDS_MENU_CANCEL;
				CancelMenuItem.Click += new EventHandler(this.CancelMenuItem_Click);

				DeleteMenuItem = new MenuItem();
				DeleteMenuItem.Text = "Delete";
				DeleteMenuItem.Click += new EventHandler(this.DeleteMenuItem_Click);

				MenuMenuItem.MenuItems.Add(DeleteMenuItem);
				MenuMenuItem.MenuItems.Add(CancelMenuItem);

				this.BaseFormMainMenu.MenuItems.Clear();
				this.BaseFormMainMenu.MenuItems.Add(OkMenuItem);
				this.BaseFormMainMenu.MenuItems.Add(MenuMenuItem);
		   }
		   else if (m_sType == "Edit")
		   {
				DoneMenuItem = new MenuItem();
				DoneMenuItem.Text = SELVORIO.SDResources.SDBEAMSTR6;
				DoneMenuItem.Click += new EventHandler(this.DoneMenuItem_Click);

				NewMenuItem = new MenuItem();
				NewMenuItem.Text = SELVORIO.SDResources.IDS_MENU_NEW;
				NewMenuItem.Click += new EventHandler(this.NewMenuItem_Click);

				this.BaseFormMainMenu.MenuItems.Clear();
				this.BaseFormMainMenu.MenuItems.Add(DoneMenuItem);
				this.BaseFormMainMenu.MenuItems.Add(NewMenuItem);
	       }
		   this.Menu=this.BaseFormMainMenu;
		   
		   OutlineLabel = new System.Windows.Forms.Label();
		   OutlineLabel.Text = "Template List";
		   OutlineLabel.TextAlign = ContentAlignment.TopLeft;
		   OutlineLabel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10.00f, FontStyle.Regular);

           this.Controls.Add(this.m_TemplateListView);
		   this.Controls.Add(this.OutlineLabel);
		   this.Resize += new System.EventHandler(this.SDTemplateListForm_Resize);		

           this.m_TemplateListView.Activation = ItemActivation.TwoClick;
           this.m_TemplateListView.ItemActivate += new System.EventHandler(this.m_TemplateListView_ItemActivate);
           this.ResumeLayout(false);          
        }


        /// <summary>
        /// With TwoClick activation this runs on a second click of a row. The name is read from the
        /// second column, because the first holds only the row number.
        /// </summary>
        private void m_TemplateListView_ItemActivate(object Sender,System.EventArgs e)
		{
			if(m_sType == "New")
				return;
                  
			if (m_TemplateListView.SelectedIndices.Count != 0)
			{
				String templatename = m_TemplateListView.Items[m_TemplateListView.SelectedIndices[0]].SubItems[1].Text;
				if(templatename.CompareTo("") == 0)
					return;

				SelectedIndex_ClickEvent(new PassValue(templatename+".tmt",""));
			}
		}


		private void SDTemplateListForm_Resize(object sender, System.EventArgs e)
		{
			// Both orientation branches read the same working area. For any other orientation, the
			// sizes from the previous resize are kept.
			if (Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle0 || Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle180)
			{			
				NewH = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height ;
				NewW = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
			}
			else if (Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle270 || Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle90)
			{  
				NewH = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height ;
				NewW = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
			}
        
			// NewW-NewW and NewH-NewH are both 0, so the label sits at the top-left corner.
			OutlineLabel.Location = new System.Drawing.Point(NewW-NewW ,NewH-NewH);
			// For a 240 by 294 working area, the label is 112 by 35, since 240*0.47 = 112.8 and
			// 294*0.12 = 35.28, both truncated.
			OutlineLabel.Size=new System.Drawing.Size((int)(NewW*0.47),(int)(NewH*0.12));
			
			m_TemplateListView.Location = new System.Drawing.Point(OutlineLabel.Location.X,OutlineLabel.Location.Y+OutlineLabel.Height) ;
			// The list fills the height below the label. In the example above, it is placed at y
			// 35 with a size of 240 by 259.
			m_TemplateListView.Size = new System.Drawing.Size(NewW,NewH-OutlineLabel.Height) ;

			columnHeaderNo.Width = 40;
			// The name column takes the remaining width minus 2. At a width of 240 that is 240-42
			// = 198.
			columnHeaderName.Width = NewW-(columnHeaderNo.Width+2);
		}

		private void NewMenuItem_Click(object sender,System.EventArgs e)
		{ 
			NewMenuItem_ClickEvent(new PassValue("",""));         
		}

		private void DoneMenuItem_Click(object sender, System.EventArgs e)
		{
			CloseTemplateForm(new PassValue("",""));		
		}

		private void CancelMenuItem_Click(object sender, System.EventArgs e)
		{						
			this.Close();
		}

				
		private void DeleteMenuItem_Click(object sender,System.EventArgs e)
		{
			if (m_TemplateListView.SelectedIndices.Count != 0)
			{
				String templatename = m_TemplateListView.Items[m_TemplateListView.SelectedIndices[0]].SubItems[1].Text;				
                                
				// The list is rebuilt from the table right after the handlers return, so it shows
				// whatever rows the table holds by then.
				DeleteTemplateMenuItem_ClickEvent( new PassValue(templatename+".tmt",""));
					
				this.UpdateTemplateList(SELVORIO.SDResources.IDS_SORT_ALPHABETIC);				
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("Please Select an outline");
			}
		}

        private void OkMenuItem_Click(object sender,System.EventArgs e)
		{         
            if (m_TemplateListView.SelectedIndices.Count == 0)
			{
				System.Windows.Forms.MessageBox.Show("Please select a template");
				return;
			}
			String templatename = m_TemplateListView.Items[m_TemplateListView.SelectedIndices[0]].SubItems[1].Text;
			// The second value passed is "Unfiled", and the form closes once the handlers return.
			OkMenuItem_ClickEvent(new PassValue(templatename+".tmt","Unfiled"));			
            this.Close();
		}
				
				
		/// <summary>
		/// Creates the list view itself, so it has to run before anything touches
		/// m_TemplateListView.
		/// </summary>
		private void PopulateListView()
		{
			columnHeaderNo = new ColumnHeader();
			columnHeaderNo.Text = "No";
			columnHeaderNo.Width = 40;

			columnHeaderName= new ColumnHeader();
			columnHeaderName.Text = "Template";
 
			m_TemplateListView = new ListView();	
            m_TemplateListView.Items.Clear();


            this.SuspendLayout();
			m_TemplateListView.Columns.Add(this.columnHeaderNo);
			m_TemplateListView.Columns.Add(this.columnHeaderName);
			this.UpdateTemplateList(SELVORIO.SDResources.IDS_SORT_ALPHABETIC);			
			m_TemplateListView.TabIndex = 2;
			m_TemplateListView.View = System.Windows.Forms.View.Details;
			m_TemplateListView.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10.00f, FontStyle.Regular);
			m_TemplateListView.SelectedIndexChanged += new System.EventHandler(this.TemplateListView_SelectedIndexChanged);
            m_TemplateListView.FullRowSelect = true;			
			if(m_TemplateListView.Items.Count > 0)
				m_TemplateListView.Focus();
		}

        
		public void UpdateTemplateList(string SortType)
		{
			// Row numbers start at 1 and follow the table's Sorted order. For example, with sorted
			// names Agenda and Memo, the list shows 1 Agenda and 2 Memo.
			int nItem = 1;
			m_TemplateListView.Items.Clear();
			// The table is sorted again on each update before its Sorted rows are read.
			this.m_ObjTemplateTable.SortTable(SortType);
			
			foreach (System.Data.DataRow row in this.m_ObjTemplateTable.Sorted.Rows)
			{
				m_ListViewItemRows = new System.Windows.Forms.ListViewItem();
				m_ListViewItemRows.Text= nItem.ToString();
                m_ListViewItemRows.SubItems.Add(row["Name"].ToString());                
				this.m_TemplateListView.Items.Add(m_ListViewItemRows);
				nItem++;
			}
		}


		private void TemplateListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		public System.Windows.Forms.ListView GetTemplateList()
		{
			return m_ListView;
		}


		protected override void SDBaseForm_KeyPress(object sender, KeyPressEventArgs e)
		{
			if(m_sType == "New")
				return;
			// Enter is marked handled whether or not a row is selected, but only outside "New"
			// mode.
			if (e.KeyChar == '\r' && !e.Handled)
			{												
				if (m_TemplateListView.SelectedIndices.Count != 0)
				{					
					String templatename = m_TemplateListView.Items[m_TemplateListView.SelectedIndices[0]].SubItems[1].Text;
					SelectedIndex_ClickEvent(new PassValue(templatename+".tmt",""));
				}			
				e.Handled = true;
			}
		}

	}
}
