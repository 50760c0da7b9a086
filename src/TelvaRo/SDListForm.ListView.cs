/*
 * Shows the outline list in a ListView, sizes it to the screen and the user's column choices, and
 * hands user actions on to other code through events carrying a PassValue or the category text.
 * DisplaySplashScreen shows the splash while the outline table loads, and OnLoad then closes it.
 * MaskPrivateRecords fills the list from the table's Sorted rows. UpdateColumns rebuilds the
 * headers and trims subitems from the rows that MaskPrivateRecords built, so it relies on their
 * five-entry layout. SDListForm_Resize and UpdateColumns share the Catgry, CDate and MDate flags
 * to work out column widths.
 */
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
    public partial class SDListForm : SDOutlineForm
    {
      
        //Other Variables
        public CyvoFen.SDOutlineDT m_ObjOutlineTable;
        // Controls on the form
        private ListView m_OutlineListView;

		//To change the form size
        int yDistance;

        // To specify the visibility of columns
        bool Catgry;

		#region Events
        // Events Raising Delegates and their Event Handlers
        public delegate void ListFormMenuEventHandler(PassValue _PassValue);
        /// <summary>
        /// Static, so handlers attach to the class rather than to one form instance.
        /// </summary>
        public static event ListFormMenuEventHandler NewSubMenuItem_ClickEvent;
		#endregion
		
		#region SplashScreen
        /// <summary>
        /// Must run before OnLoad, because OnLoad closes m_Splash and sets it to null. The splash
        /// is shown first and the queue pumped so it is painted before the blocking data load
        /// starts.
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

            // Progress starts only after LoadOutlineData has returned.
            m_Splash.StartProgress();
        }
		#endregion

        void m_OutlineListView_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking Escape as handled keeps the list view from doing its default processing of
            // that key.
            if (e.KeyValue == (int)Keys.Escape)
            {
                e.Handled = true;
            }
        }

        private void RefreshMenuItem_Click(object sender, EventArgs e)
        {

            // The wait cursor spans the handlers of the refresh event, which run synchronously
            // inside this call.
            Cursor.Current = Cursors.WaitCursor;
            RefreshMenuItem_ClickEvent(new PassValue("", ""));
            Cursor.Current = Cursors.Default;
        }

        #region TrialTimeChecking
        void SDListForm_Activated(object sender, EventArgs e)
        {
            // The trial check runs on every activation of the form, not just on the first one.
            Check_TrialPeriod();
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad runs first, so Load handlers finish while the splash is still up. The
            // splash is then closed, disposed and nulled so a later call finds nothing to close.
            base.OnLoad(e);
            //Remove the splash screen after loading data
            if (m_Splash != null)
            {
                this.m_Splash.Close();
                this.m_Splash.Dispose();
                m_Splash = null;
            }
        }

        /// <summary>
        /// Closing this form ends the application by raising the exit event with an empty
        /// PassValue.
        /// </summary>
        void SDListForm_Closed(object sender, EventArgs e)
        {
            // To Exit the application
            ExitMenuItem_ClickEvent(new PassValue("",""));
        }

        private void SDListForm_Resize(object sender, EventArgs e)
        {


            int Column1Width;
            int columnCount = 1;

            // Portrait sets yDistance to 0 and landscape to 7. Both branches take NewH and NewW
            // from the working area.
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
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

            // NewW - NewW and NewH - NewH are 0, so the label sits at the top-left corner. With a
            // 240x268 working area, the label is 122x32 after truncation.
            this.OutlineLabel.Location = new System.Drawing.Point(NewW - NewW, NewH - NewH);
            this.OutlineLabel.Size = new System.Drawing.Size((int)(NewW * 0.51), (int)(NewH * 0.122));
            // With NewW 240, the combo starts at x 150 and is 97 wide. Its height follows the
            // label's.
            CategoryCombo.Location = new System.Drawing.Point((int)(NewW * (0.625)), NewH - NewH);
            CategoryCombo.Size = new System.Drawing.Size((int)(NewW * (0.406)), OutlineLabel.Height);
            // The list starts one pixel below the label and fills the rest of the height: 268 - 32
            // - 1 = 235 for the example above.
            this.m_OutlineListView.Location = new System.Drawing.Point(NewW - NewW, (OutlineLabel.Location.Y + OutlineLabel.Height) + 1);
            this.m_OutlineListView.Size = new System.Drawing.Size(NewW, (NewH - OutlineLabel.Height) - 1);

            // Each block splits the working width, less 42 pixels, evenly among the visible
            // columns. The blocks run in order, so the MDate block overwrites Name and Category
            // widths set earlier. With width 240, two columns get (240-42)/2 = 99 each and three
            // get 66 each.
            if (Catgry)
            {
                columnCount = columnCount + 1;
                Rectangle rectangle = Screen.PrimaryScreen.WorkingArea;
                int width = rectangle.Width;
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

            // Name alone gets the whole remainder plus 2, for example (240-42)/1 + 2 = 200.
            if (!Catgry && !CDate && !MDate)
            {
                columnCount = 1;
                int width = Screen.PrimaryScreen.WorkingArea.Width;
                Column1Width = ((width - 42) / columnCount) + 2;
                columnHeaderName.Width = Column1Width;
            }
        }

        private void CategoryCombo_SelectedIndexChanged(object sender,EventArgs e)
        {
            // The "Edit Categories" entry is not kept as the selected category, but its text is
            // still passed to the event.
            if (CategoryCombo.Text.CompareTo("Edit Categories") != 0)
                m_sSelectedCategory = CategoryCombo.Text;

            CategoryCombo_SelectedIndexChangedEvent(CategoryCombo.Text);
        }
        private void DeleteOutlineMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing is deleted while the combo has focus, even if a row is selected. SubItems[1]
            // is the Name, because the item's own text holds the row number.
            if (m_OutlineListView.SelectedIndices.Count != 0 && CategoryCombo.Focused == false)
            {
                string sOutlineName = m_OutlineListView.Items[m_OutlineListView.SelectedIndices[0]].SubItems[1].Text;
                DeleteOutlineMenuItem_ClickEvent(new PassValue((sOutlineName + ".tmo"), ""));
            }
            else
                MessageBox.Show("Please Select an outline");
        }

        private void m_OutlineListView_ItemActivate(object sender, EventArgs e)
        {
            // Activation is ignored while m_bRightClick is set.
            if (m_bRightClick)
                return;
            if (this.m_OutlineListView.SelectedIndices.Count != 0)
            {
                string sOutlineName = m_OutlineListView.Items[m_OutlineListView.SelectedIndices[0]].SubItems[1].Text;
                // Masked private rows carry an empty name, so they cannot be opened.
                if (sOutlineName.CompareTo("") == 0)
                    return;

                // The second PassValue is always "Unfiled", whatever the row's category.
                SelectedIndex_ClickEvent(new PassValue((sOutlineName + ".tmo"),"Unfiled"));
            }
        }

        /// <summary>
        /// Stores the flags for SDListForm_Resize, then rebuilds the headers in the fixed order No,
        /// Name, Category, CreDate, ModDate. Subitem trimming assumes each item still holds the
        /// five entries MaskPrivateRecords adds; RemoveAt throws ArgumentOutOfRangeException when
        /// an index is past the end.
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
                Column1Width = (width - 42) / j;
                columnHeaderName.Width = Column1Width;
                columnHeaderCategory.Width = Column1Width;

            }
            else if (!Category)
            {
                // Index 2 is the Category subitem, so removing it lets the later values line up
                // under the remaining headers.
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
                if (!Category)
                {
                    // With Category already removed, index 2 now holds the creation date.
                    for (i = 0; i < m_OutlineListView.Items.Count; i++)
                    {
                        this.m_OutlineListView.Items[i].SubItems.RemoveAt(2);
                    }
                }
                else if (Category)
                {
                    if (ModificationDate)
                    {
                        for (i = 0; i < m_OutlineListView.Items.Count; i++)
                        {
                            // With Category kept, index 3 is the creation date; removing it moves
                            // the modification date under the fourth header.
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
            // Unlike SDListForm_Resize, no +2 is added here, so with width 240 Name is 198 until
            // the next resize sets it to 200.
            if (!Category && !CreationDate && !ModificationDate)
            {
                j = 1;
                int width = Screen.PrimaryScreen.WorkingArea.Width;
                Column1Width = (width - 42) / j;
                columnHeaderName.Width = Column1Width;
            }
        }

        //Don't let form display before setting the  Text attribute
        static bool Once = false;
        static bool movetocombo = false;

        /// <summary>
        /// An empty sCatName shows every row; any other value shows only rows whose Category text
        /// equals it exactly. The list is cleared first, so each call replaces the contents.
        /// </summary>
        public void MaskPrivateRecords(string sCatName)
        {
            m_OutlineListView.Items.Clear();
            if (sCatName.CompareTo("") == 0)
            {
                int j = 1;
                
                // j counts every row placed, masked ones included, so numbers show position. For
                // example, public, private, public rows show "1", "", "3".
                foreach (DataRow row in this.m_ObjOutlineTable.Sorted.Rows)
                {
                    // The field is reused, but each pass creates a new item, so items already
                    // added are not changed.
                    this.m_ListViewItemRows = new ListViewItem("");
                    // Only the exact text "False" counts as public. Any other value, including
                    // DBNull, whose ToString gives "", leaves the row blank.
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
                        // A private row keeps its place with an empty number and four empty
                        // subitems, so the other rows keep their positions and the row has the
                        // same subitem count for UpdateColumns.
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
                // In the filtered branch, j counts only matching rows, so numbering restarts from
                // 1 within the category.
                int j = 1;
                foreach (DataRow row in this.m_ObjOutlineTable.Sorted.Rows)
                {
                    // The comparison is a case-sensitive, culture-aware CompareTo on the Category
                    // text.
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
    }
}
