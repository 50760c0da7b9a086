using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using SELVORIO;
using SDController;
using CyvoFen;

namespace TelvaRo
{
    /// <summary>
    /// Dialog for adding, renaming and deleting note categories; the list view mirrors
    /// m_CategoryList with the "Unfiled" entry always left out.
    /// </summary>
    public class SDEditCategoryForm : SDBaseForm
    {
        private System.Windows.Forms.ListView LVEditCategory;
        private System.Windows.Forms.MenuItem DoneMenuItem;
        private System.Windows.Forms.MenuItem NewMenuItem;
        private System.Windows.Forms.MenuItem RenameMenuItem;
        private System.Windows.Forms.MenuItem DeleteMenuItem;
        private System.Windows.Forms.MenuItem OptionsMenuItem;

        private System.Windows.Forms.ListViewItem m_ListViewItem;

        private List<string> m_CategoryList;

        SDMainController m_mainController;
        SDCategoryDB m_CategoryDB;
        System.Windows.Forms.Label CategoryLabel;
        bool m_bUnfiled;
        /// <summary>
        /// Static, so the name picked for Rename is shared across every instance of this form until
        /// the next Rename or construction clears it.
        /// </summary>
        static string m_oldName;
        SDBaseForm m_activeForm = null;

        /// <summary>
        /// Static gate for OnNewCategory and OnRenameCategory: both return at once while it is
        /// false and set it back to false after one run, so it must be set true before each dialog
        /// result is to be applied.
        /// </summary>
        public static bool m_bOnce;
        private int NewH;
        private int NewW;

        public SDEditCategoryForm(SDMainController mainController, SDBaseForm activeForm)
        {
            m_oldName = "";
            m_mainController = mainController;

            // The list is held by reference from the category manager, so Add and Remove here
            // change the manager's list directly.
            m_CategoryList = m_mainController.GetDataModel().GetOutlineModel().GetCategoryMan().GetCategoryList();
            m_CategoryDB = m_mainController.GetDataModel().GetOutlineModel().GetCategoryMan().m_pCategoryDB;

            Initialize();
        }

        private void Initialize()
        {
            base.Initialize();
            // Subscribes to a static event; each new instance adds one more handler, and nothing
            // here removes it, so every live instance reacts to a dialog result.
            SDRenameCategoryForm.EditCategoryEvent += new SDRenameCategoryForm.EditCategoryDelegate(SDRenameCategoryForm_EditCategoryEvent);

            BaseFormMainMenu = new MainMenu();
            this.LVEditCategory = new System.Windows.Forms.ListView();

            this.SuspendLayout();

            for (int i = 0; i < m_CategoryList.Count; i++)
            {
                m_ListViewItem = new ListViewItem();

                // "Unfiled" is never shown, so it can never be selected for Rename or Delete from
                // this list.
                if (m_CategoryList[i].CompareTo("Unfiled") != 0)
                {
                    m_ListViewItem.Text = m_CategoryList[i];
                    this.LVEditCategory.Items.Add(m_ListViewItem);
                }

            }

            this.LVEditCategory.FullRowSelect = true;
            this.LVEditCategory.Name = "listView1";
            this.LVEditCategory.TabIndex = 0;
            this.LVEditCategory.View = System.Windows.Forms.View.List;
            this.LVEditCategory.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10, System.Drawing.FontStyle.Regular);

            this.DoneMenuItem = new System.Windows.Forms.MenuItem();
            this.NewMenuItem = new System.Windows.Forms.MenuItem();
            this.RenameMenuItem = new System.Windows.Forms.MenuItem();
            this.DeleteMenuItem = new System.Windows.Forms.MenuItem();
            this.OptionsMenuItem = new System.Windows.Forms.MenuItem();

            this.DoneMenuItem.Text = "Done";
            this.NewMenuItem.Text = "New";
            this.RenameMenuItem.Text = "Rename";
            this.DeleteMenuItem.Text = "Delete";
            this.OptionsMenuItem.Text = "Options";

            this.DoneMenuItem.Click += new System.EventHandler(DoneMenuItem_Click);
            this.NewMenuItem.Click += new System.EventHandler(NewMenuItem_Click);
            this.RenameMenuItem.Click += new System.EventHandler(RenameMenuItem_Click);
            this.DeleteMenuItem.Click += new System.EventHandler(DeleteMenuItem_Click);

            this.OptionsMenuItem.MenuItems.Add(this.NewMenuItem);
            this.OptionsMenuItem.MenuItems.Add(this.RenameMenuItem);
            this.OptionsMenuItem.MenuItems.Add(this.DeleteMenuItem);

            this.BaseFormMainMenu.MenuItems.Clear();
            this.BaseFormMainMenu.MenuItems.Add(this.DoneMenuItem);
            this.BaseFormMainMenu.MenuItems.Add(this.OptionsMenuItem);

            CategoryLabel = new System.Windows.Forms.Label();
            CategoryLabel.Text = "Category List";
            CategoryLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            CategoryLabel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10, System.Drawing.FontStyle.Bold);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 180);

            this.Menu = this.BaseFormMainMenu;
            this.Controls.Add(this.LVEditCategory);
            this.Resize += new System.EventHandler(this.SDEditCategoryForm_Resize);
            this.Name = "Form1";
            this.Text = "SplashNotes";
            this.ResumeLayout(false);
        }

        private void DeleteMenuItem_Click(object sender, EventArgs e)
        { 
            try
            {
                if (this.LVEditCategory.SelectedIndices.Count == 0)
                {
                    MessageBox.Show(SDResources.IDS_SELECT_CATEGORY);
                    return;
                }

                string pName = this.LVEditCategory.Items[this.LVEditCategory.SelectedIndices[0]].Text;
                OnDeleteCategory(pName);
            }

            catch (Exception er)
            {
                string strerror = er.Message;
            }
        }

        private void RenameMenuItem_Click(object sender, EventArgs e)
        {
            if (this.LVEditCategory.SelectedIndices.Count == 0)
            {
                MessageBox.Show(SDResources.IDS_SELECT_CATEGORY);
            }
            else
            {  
                m_oldName = this.LVEditCategory.Items[this.LVEditCategory.SelectedIndices[0]].Text;

                if (m_oldName.CompareTo("Unfiled") == 0)
                {
                    m_bUnfiled = true;
                }

           // The rename dialog is shown modelessly; its result arrives later through
           // EditCategoryEvent, which is why the old name is kept in m_oldName.
           SDRenameCategoryForm f2 = new SDRenameCategoryForm("Rename",m_oldName);
            f2.Show();
            }
        }

        private void NewMenuItem_Click(object sender, EventArgs e)
        {
            // The category store decides the limit; the check happens before the dialog opens, not
            // when the name is added.
            if (m_CategoryDB.isFull())
            {
                MessageBox.Show("Maximum count of categories is reached!\n");
                return;
            }
            SDRenameCategoryForm f2 = new SDRenameCategoryForm("New","");
            f2.Show();
        }

        private void DoneMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The list form gets the edited list before the category file is saved.
                m_mainController.GetListForm().UpdateCategoryCombo(m_CategoryList);
            
                System.Type FormType = typeof(SDOutlineOptionForm);
                string strTempDir = SDResources.IDS_WORKING_DIR + "Categories.dat";

                m_mainController.GetDataModel().GetOutlineModel().SaveCategoryFile(strTempDir);
                m_mainController.GetDataModel().GetOutlineModel().GetCategoryMan().SetCategoryList(m_CategoryList);

                this.Hide();
                // When opened from the outline option form, that form's combo is refreshed;
                // otherwise the main list view is refreshed.
                if (FormType.IsInstanceOfType(m_activeForm))
                {
                    ((SDOutlineOptionForm)m_activeForm).UpdateCategoryCombo(
                        m_mainController.GetDataModel().GetOutlineModel().GetCategoryMan().GetCategoryList());
                }
                else
                {
                    m_mainController.UpdateListFormView();
                }
            }
            catch (Exception er)
            {
                string strerror = er.Message;
            }
        }

        /// <summary>
        /// Records which form opened this one so Done can refresh it; m_activeForm stays null
        /// unless the form is shown through here.
        /// </summary>
        public void ShowForm(SDBaseForm activeForm)
        {
            m_activeForm = activeForm;
            Show();
        }

        private void SDEditCategoryForm_Resize(object sender, System.EventArgs e)
        {
            // Both branches read the same working area, so the layout follows the current screen
            // size whatever the orientation.
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0)
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
            }
            else if ((SystemSettings.ScreenOrientation == ScreenOrientation.Angle90) || (SystemSettings.ScreenOrientation == ScreenOrientation.Angle270))
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
            }

            CategoryLabel.Location = new System.Drawing.Point(NewW - NewW, NewH - NewH);
            // Sizes are fractions of the working area; for a 240 by 268 area the label is 108 by
            // 23 and the list starts at (12, 28).
            CategoryLabel.Size = new System.Drawing.Size((int)(NewW * 0.45), (int)(NewH * 0.089));
            LVEditCategory.Location = new System.Drawing.Point((int)(NewW * 0.05), (int)(NewH * 0.107));
            // Width leaves the same margin on both sides as the left offset.
            LVEditCategory.Size = new System.Drawing.Size(NewW - 2 * LVEditCategory.Location.X, (int)(NewH * 0.77));
        }       



        /// <summary>
        /// Text is the dialog's mode string, "New" or "Rename"; any other value is ignored.
        /// </summary>
        private void SDRenameCategoryForm_EditCategoryEvent(string Text, string catName)
        {
            if (Text.CompareTo("New") == 0)
            {
                OnNewCategory(catName);
            }
            else if (Text.CompareTo("Rename") == 0)
            {   
                OnRenameCategory(catName);
            }
        }

        public void OnNewCategory(string catName)
        {
            try
            {
                if(!m_bOnce)
                    return;

                IntPtr catId = new IntPtr();
                // A non-zero handle means the name already exists, so duplicates are refused with
                // a message.
                IntPtr findCatId = m_CategoryDB.FindCategorybyName(catName);
                if (findCatId != IntPtr.Zero)
                {
                    MessageBox.Show(SDResources.IDS_SAME_CATEGORY_NAME);
                }
                else
                {
                    findCatId = m_CategoryDB.AddNewCategory(catName, catId);
                    m_CategoryList.Add(catName);
                    updateList();
                }
                // Cleared even when the name was a duplicate, so a second result needs the gate
                // set again.
                m_bOnce = false;
            }
            catch (Exception e)
            {

                string strerror = e.Message;
            }
        }

        public void OnDeleteCategory(string catName)
        {
            try
            {
                // Deleting "Unfiled" is refused before the confirmation prompt.
                if (catName.CompareTo("Unfiled") == 0)
                {
                    MessageBox.Show("");
                    return;
                }

                if (DialogResult.OK == MessageBox.Show(SDResources.IDS_MSG_DELETE_CATEGORY, "", MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1))
                {
                    m_CategoryDB.DeleteCategorybyName(catName);
                    m_CategoryList.Remove(catName);
                    // Notes in the removed category are handed to the list service so they move to
                    // "Unfiled".
                    m_mainController.GetListService().RenameCatUnfiled(catName);
                    updateList();
                }
            }

            catch (Exception e)
            {
                String strerror = e.Message;
            }
        }

        public void OnRenameCategory(string catName)
        {
            try
            {
                if(!m_bOnce)
                    return;

                IntPtr catId = new IntPtr();
                IntPtr findCatId = m_CategoryDB.FindCategorybyName(catName);
                // m_bUnfiled is set only when the old name was "Unfiled", and never reset here.
                if (!m_bUnfiled)
                {
                    // When the new name already exists, the old category is removed from the store
                    // but stays in m_CategoryList.
                    if (findCatId != IntPtr.Zero)
                    {
                        m_CategoryDB.DeleteCategorybyName(m_oldName);
                    }
                    else
                    {
                        m_CategoryDB.RenameCategory(m_oldName, catName, 0);
                        m_CategoryList.Remove(m_oldName);
                        m_CategoryList.Add(catName);
                    }
                    
                }
                else
                {
                    // Renaming from "Unfiled" adds a new category instead and leaves "Unfiled" in
                    // place.
                    if (findCatId == IntPtr.Zero)
                    {
                        m_CategoryDB.AddNewCategory(catName, catId);
                        m_CategoryList.Add(catName);
                    }
                }

                updateList();
                m_bOnce = false;
            }
            catch (Exception e)
            {

                string strerror = e.Message;
            }
        }

        /// <summary>
        /// Rebuilds the list view from m_CategoryList, skipping "Unfiled" as Initialize does.
        /// </summary>
        private void updateList()
        {
            try
            {
                if (LVEditCategory.Items.Count != 0)
                    LVEditCategory.Items.Clear();

                for (int i = 0; i < m_CategoryList.Count; i++)
                {
                    if (m_CategoryList[i].CompareTo("Unfiled") != 0)
                    {
                        m_ListViewItem = new ListViewItem();
                        m_ListViewItem.Text = m_CategoryList[i];
                        this.LVEditCategory.Items.Add(m_ListViewItem);
                    }
                }
            }
            catch (Exception e)
            {

                string strerror = e.Message;
            }
        }

    }
}
