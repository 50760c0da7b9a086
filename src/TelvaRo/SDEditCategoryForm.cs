/*
 * Lets the user add, rename and delete outline categories in a list that hides "Unfiled".
 * Initialize fills the list from m_CategoryList, which must be set before it runs. New and Rename
 * open SDRenameCategoryForm, whose static EditCategoryEvent brings the entered name back to
 * OnNewCategory or OnRenameCategory. Each change goes to both the native store m_CategoryDB and
 * m_CategoryList, and updateList then redraws the view. OK saves the categories and passes the
 * list to the main controller and to the form this one was opened from.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SDController;
using CyvoFen;
using SELVORIO;
using SDConnectivity;
using System.Data.SqlTypes;
using Microsoft.WindowsCE.Forms;

namespace TelvaRo
{
    public partial class SDEditCategoryForm : SDBaseForm
    {

        private ListView LVEditCategory;
        private Button BtnOK;
        private Button BtnNew;
        private Button BtnRename;
        private Button BtnDelete;

        private MenuItem DoneMenuItem;
        private MenuItem NewMenuItem;
        private MenuItem RenameMenuItem;
        private MenuItem DeleteMenuItem;

        private ListViewItem m_ListViewItem;
        private List<String> m_CategoryList;
        private SDMainController m_mainController;
        private SDCategoryDB m_CategoryDB;
        private System.Windows.Forms.Label CategoryLabel;
        /// <summary>
        /// Set when the category chosen for rename is "Unfiled"; OnRenameCategory then adds the new
        /// name instead of renaming.
        /// </summary>
        private bool m_bUnfiled = false;
        /// <summary>
        /// Static, so the name picked in BtnRename_Click is still at hand when the dialog's event
        /// reaches OnRenameCategory.
        /// </summary>
        private static string m_oldName;
        private SDBaseForm m_activeForm;
        /// <summary>
        /// Static gate for OnNewCategory and OnRenameCategory. Each returns at once unless it is
        /// true, and sets it false after one run, so when several handlers receive the same event
        /// only the first to run while it is true makes a change.
        /// </summary>
        public static bool m_bOnce;
         private int NewH, NewW;

        private void Initialize()
        {
            base.Initialize();
            // The event is static, so the handler joins the class-wide event rather than one
            // dialog, and each call to Initialize adds another handler.
            SDRenameCategoryForm.EditCategoryEvent += new SDRenameCategoryForm.EditCategoryDelegate(SDRenameCategoryForm_EditCategoryEvent);    

            this.BaseFormMainMenu = new System.Windows.Forms.MainMenu();

            this.LVEditCategory = new System.Windows.Forms.ListView();
            this.BtnOK = new System.Windows.Forms.Button();
            this.BtnNew = new System.Windows.Forms.Button();
            this.BtnRename = new System.Windows.Forms.Button();
            this.BtnDelete = new System.Windows.Forms.Button();
            this.SuspendLayout();

            // "Unfiled" is left out of the view, so it is not offered for rename or delete here;
            // updateList applies the same filter.
            for (int i = 0; i < m_CategoryList.Count; i++)
            {
                this.m_ListViewItem = new ListViewItem();
               
                if (m_CategoryList[i].CompareTo("Unfiled") != 0)
                {                   
                    this.m_ListViewItem.Text = m_CategoryList[i];
                    this.LVEditCategory.Items.Add(this.m_ListViewItem);      
                }
            }
            this.LVEditCategory.FullRowSelect = true;
            this.LVEditCategory.Name = "listView1";
            this.LVEditCategory.TabIndex = 0;
            this.LVEditCategory.View = System.Windows.Forms.View.List;

            this.BtnOK.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BtnOK.Name = "button1";
            this.BtnOK.TabIndex = 1;
            this.BtnOK.Text = SDResources.IDS_OKMENUITEM_REGISTRATION;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);

            this.BtnNew.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BtnNew.Name = "button2";
            this.BtnNew.TabIndex = 1;
            this.BtnNew.Text = SDResources.IDS_MENU_NEW;
            this.BtnNew.Click += new System.EventHandler(this.BtnNew_Click);

            this.BtnRename.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BtnRename.Name = "button3";
            this.BtnRename.TabIndex = 1;
            this.BtnRename.Text = SDResources.IDS_EDITCATEGORY_BTNRENAME;
            this.BtnRename.Click += new System.EventHandler(this.BtnRename_Click);

            this.BtnDelete.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BtnDelete.Name = "button4";
            this.BtnDelete.TabIndex = 1;
            this.BtnDelete.Text = SDResources.IDS_EDITCATEGORY_BTNDELETE;
            this.BtnDelete.Click += new System.EventHandler(this.BtnDelete_Click);

            this.DoneMenuItem = new MenuItem();
            this.DoneMenuItem.Text = "Done";
            this.DoneMenuItem.Click+=new EventHandler(DoneMenuItem_Click);
            this.NewMenuItem = new MenuItem();
            this.NewMenuItem.Text = "New";
            this.NewMenuItem.Click += new EventHandler(NewMenuItem_Click);
            this.RenameMenuItem = new MenuItem();
            this.RenameMenuItem.Text = "Rename";
            this.RenameMenuItem.Click += new EventHandler(RenameMenuItem_Click);
            this.DeleteMenuItem = new MenuItem();
            this.DeleteMenuItem.Text = "Delete";
            this.DeleteMenuItem.Click += new EventHandler(DeleteMenuItem_Click);
            this.OptionsMenuItem = new MenuItem();
            this.OptionsMenuItem.Text = "Options";
            this.OptionsMenuItem.MenuItems.Add(this.NewMenuItem);
            this.OptionsMenuItem.MenuItems.Add(this.RenameMenuItem);
            this.OptionsMenuItem.MenuItems.Add(this.DeleteMenuItem);

            // Clearing first leaves Done and Options as the only top-level items.
            this.BaseFormMainMenu.MenuItems.Clear();
            this.BaseFormMainMenu.MenuItems.Add(this.DoneMenuItem);
            this.BaseFormMainMenu.MenuItems.Add(this.OptionsMenuItem);

            this.CategoryLabel = new System.Windows.Forms.Label();
            this.CategoryLabel.Text = "Category List";
            this.CategoryLabel.TextAlign = ContentAlignment.TopLeft;
            this.CategoryLabel.Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);           
           
            
            this.ControlBox = false;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            // No control gets a location or size here; SDEditCategoryForm_Resize places every
            // control from the screen's working area, and ResumeLayout(false) skips an immediate
            // layout pass.
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.LVEditCategory);
            this.Controls.Add(this.CategoryLabel);
            this.Controls.AddRange(new Control[] { this.BtnOK, this.BtnNew, this.BtnRename, this.BtnDelete });
            this.Menu = this.BaseFormMainMenu;
            this.Resize += new EventHandler(SDEditCategoryForm_Resize);
            this.Name = "Form1";
            this.Text = "SplashNotes";
            this.ResumeLayout(false);

        }

        private void DeleteMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, the user is prompted and nothing happens; otherwise the
                // first selected item's text names the category.
                if (LVEditCategory.SelectedIndices.Count == 0)
                {
                    MessageBox.Show(SDResources.IDS_SELECT_CATEGORY);

                    return;
                }
                String catName = LVEditCategory.Items[LVEditCategory.SelectedIndices[0]].Text;


                OnDeleteCategory(catName);
            }
            catch (Exception ex)
            {
                // Failures are caught and dropped without telling the user.
                string mesg = ex.Message;
            }
        }
        /// <summary>
        /// Both orientation branches, portrait (0 and 180 degrees) and landscape, read the same
        /// working area.
        /// </summary>
        void SDEditCategoryForm_Resize(object sender, EventArgs e)
        {
            if (Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle0 || Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle180)
            {
                NewH = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                NewW = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                
                
            }
            else if (Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle90 || Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle270)
            {
                NewH = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                NewW = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                
            }
            
            // Every size is a fraction of the working area, cut toward zero by the int casts, and
            // each control is placed after the one before it; NewW - NewW is just 0. For a 240 by
            // 268 area: the label sits at 0,0 and is 108 by 23, the list is at y 27 and is 230 by
            // 158, and the buttons share y 200, with OK at x 14 width 38, New at 57 width 40,
            // Rename at 102 width 60 and Delete at 167 width 60, ending at x 227.
            this.CategoryLabel.Location = new System.Drawing.Point(NewW - NewW, NewH - NewH);
                this.CategoryLabel.Size = new System.Drawing.Size((int)(NewW * 0.45), (int)(NewH * 0.089));
           
            this.LVEditCategory.Location = new System.Drawing.Point(NewW - NewW, CategoryLabel.Location.Y + CategoryLabel.Height + 4);
                this.LVEditCategory.Size = new System.Drawing.Size((int)(NewW * 0.96), (int)(NewH * 0.59));
                
            this.BtnOK.Location = new System.Drawing.Point((int)(NewW * 0.06), LVEditCategory.Location.Y + LVEditCategory.Height + 15);
                this.BtnOK.Size = new System.Drawing.Size((int)(NewW * 0.16), (int)(NewH * 0.074));
                
            this.BtnNew.Location = new System.Drawing.Point(BtnOK.Location.X + BtnOK.Width + 5, BtnOK.Location.Y);
                this.BtnNew.Size = new System.Drawing.Size(BtnOK.Width + 2, (int)(NewH * 0.074));
                
            this.BtnRename.Location = new System.Drawing.Point(BtnNew.Location.X + BtnNew.Width + 5, BtnOK.Location.Y);
                this.BtnRename.Size = new System.Drawing.Size((int)(NewW * 0.25), (int)(NewH * 0.074));
                
            this.BtnDelete.Location = new System.Drawing.Point(BtnRename.Location.X + BtnRename.Width + 5, BtnOK.Location.Y);
                this.BtnDelete.Size = new System.Drawing.Size((int)(NewW * 0.25), (int)(NewH * 0.074));
        }

        private void SDRenameCategoryForm_EditCategoryEvent(string Text, string catName)
        {
            // Dispatches by the label the dialog was opened with, "New" or "Rename"; any other
            // label is ignored.
            if (Text.CompareTo("New") == 0)
            {
                OnNewCategory(catName);

            }
            else if (Text.CompareTo("Rename") == 0)
            {
                OnRenameCategory(catName);
            }
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            if (LVEditCategory.SelectedIndices.Count == 0)
            {
                MessageBox.Show(SDResources.IDS_SELECT_CATEGORY);

                return;
            }
            String catName = LVEditCategory.Items[LVEditCategory.SelectedIndices[0]].Text;


            OnDeleteCategory(catName);

        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // The list form's combo is refreshed, the categories are saved to Categories.dat in
            // the working directory, and the model's category manager is given m_CategoryList, all
            // before this form hides.
            m_mainController.GetListForm().UpdateCategoryCombo(m_CategoryList);
            Type optionType = typeof(SDOutlineOptionForm);
            
            string dbFile = "";
            dbFile = SDResources.IDS_WORKING_DIR + "Categories.dat";  // Hard coded
            m_mainController.GetDataModel().GetOutlineModel().SaveCategoryFile(dbFile);
            m_mainController.GetDataModel().GetOutlineModel().GetCategoryMan().SetCategoryList(m_CategoryList);
            this.Hide();
            // IsInstanceOfType returns false for null, so when no options form opened this one,
            // the main list view is refreshed instead.
            if (optionType.IsInstanceOfType(m_activeForm))
            {
                ((SDOutlineOptionForm)m_activeForm).UpdateCategoryCombo(m_mainController.GetDataModel().GetOutlineModel().GetCategoryMan().GetCategoryList());
            }
            else
            {
                m_mainController.UpdateListFormView();
            }
        }

        private void BtnRename_Click(object sender, EventArgs e)
        {
            if (LVEditCategory.SelectedIndices.Count == 0)
            {
                MessageBox.Show(SDResources.IDS_SELECT_CATEGORY);

                return;
            }

            // This static name is what OnRenameCategory later renames from.
            m_oldName = LVEditCategory.Items[LVEditCategory.SelectedIndices[0]].Text;  //Get the select index in List box
            if (m_oldName.CompareTo("Unfiled") == 0)
            {
                m_bUnfiled = true;
            }
            SDRenameCategoryForm RenameCats = new SDRenameCategoryForm("Rename", m_oldName);
            RenameCats.Show();

        }

        private void BtnNew_Click(object sender, EventArgs e)
        {
            // Checked before the dialog opens, so the user is never asked for a name that cannot
            // be stored.
            if (m_CategoryDB.isFull()) //Check the list is full
            {
                MessageBox.Show("Maximum count of categories is reached!\n");

                return;
            }

            SDRenameCategoryForm RenameCats = new SDRenameCategoryForm("New", "");
            RenameCats.Show();
        }

        public void OnNewCategory(string catName)
        {
            try
            {
                if (!m_bOnce)
                {
                    return;
                }
                IntPtr Hwnd;
                Hwnd = IntPtr.Zero;
                // The code treats IntPtr.Zero from FindCategorybyName as "no such category" and
                // IntPtr.Zero from AddNewCategory as "not added", so a duplicate name only shows a
                // message.
                IntPtr retPtr = m_CategoryDB.FindCategorybyName(catName);
                if (retPtr != IntPtr.Zero)
                {
                    MessageBox.Show(SDResources.IDS_SAME_CATEGORY_NAME);
                }
                else
                {
                    retPtr = m_CategoryDB.AddNewCategory(catName, Hwnd);
                    if (retPtr != IntPtr.Zero)
                        m_CategoryList.Add(catName);
                    updateList();
                }
                // The gate is cleared after a duplicate as well as after an add, so later events
                // are ignored until it is set true again.
                m_bOnce = false;
            }
            catch (Exception ex)
            {
                string e = ex.Message;
            }
        }

        public void OnDeleteCategory(string catName)
        {
            try
            {
                // "Unfiled" is never deleted: choosing it only shows an empty message box. Any
                // other category is deleted only after the user confirms with OK.
                if (catName.CompareTo("Unfiled") == 0)
                {
                    MessageBox.Show("");
                }
                else if (DialogResult.OK == MessageBox.Show(SDResources.IDS_MSG_DELETE_CATEGORY, "",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1))
                {
                    // The category leaves the store and the list, then its name goes to the list
                    // service's RenameCatUnfiled, and the view is redrawn last.
                    m_CategoryDB.DeleteCategorybyName(catName);
                    m_CategoryList.Remove(catName);
                    m_mainController.GetListService().RenameCatUnfiled(catName);
                    updateList();
                }
            }
            catch (Exception ex)
            {
                string e = ex.Message;
            }
        }

        public void OnRenameCategory(string catName)
        {
            try
            {
                if(!m_bOnce)
                {
                    return;
                }
                IntPtr Hwnd;
                Hwnd = IntPtr.Zero;
                // The new name is looked up before any change. If it already exists, the old
                // category is deleted from the store instead of renamed, merging the two;
                // otherwise the store renames it in place and the new name joins the list.
                IntPtr retPtr = m_CategoryDB.FindCategorybyName(catName);
                if (!m_bUnfiled)
                {
                    if (retPtr != IntPtr.Zero)
                    {
                        m_CategoryDB.DeleteCategorybyName(m_oldName);
                    }
                    else
                    {
                        m_CategoryDB.RenameCategory(m_oldName, catName, 0);
                        m_CategoryList.Add(catName);
                    }
                    // Merged or renamed, the old name leaves the list, and its outlines, like an
                    // options form open on it, take the new one.
                    m_CategoryList.Remove(m_oldName);
                    m_mainController.GetListService().RenameCategory(m_oldName, catName);
                    if (m_activeForm is SDOutlineOptionForm)
                        ((SDOutlineOptionForm)m_activeForm).RenameCategory(m_oldName, catName);
                }
                else
                {
                    // For "Unfiled" nothing is renamed: the new name is added as a separate
                    // category if it is free, and Unfiled stays.
                    if (retPtr == IntPtr.Zero)
                    {
                        m_CategoryDB.AddNewCategory(catName, Hwnd);
                        m_CategoryList.Add(catName);
                    }
                }
                updateList();
                m_bOnce = false;
            }
            catch (Exception ex)
            {
                string e = ex.Message;
            }
        }

        /// <summary>
        /// Rebuilds the view from m_CategoryList in list order, skipping "Unfiled" as Initialize
        /// does; failures are caught and dropped.
        /// </summary>
        private void updateList()
        {
            try
            {
                if (LVEditCategory.Items.Count != 0)
                {
                    LVEditCategory.Items.Clear();
                }
             
                for (int i = 0; i < m_CategoryList.Count; i++)
                {
                    if (m_CategoryList[i].CompareTo("Unfiled") != 0)
                    {
                        this.m_ListViewItem = new ListViewItem();
                        this.m_ListViewItem.Text = m_CategoryList[i];
                        this.LVEditCategory.Items.Add(this.m_ListViewItem);
                    }
                }
            }
            catch (Exception ex)
            {
                string e = ex.Message;
            }
        }
    }
}
