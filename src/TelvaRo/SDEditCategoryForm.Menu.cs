/*
 * Menu handlers for the category editing form. The constructor captures the category list and the
 * category database from the main controller's outline model. New and Rename open a naming form,
 * and Done pushes the list back, saves it to the working directory and refreshes whichever form
 * opened the editor. The form must be shown through ShowForm so that Done knows which form to
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using SELVORIO;
using SDController;
using CyvoFen;

namespace TelvaRo
{
    public partial class SDEditCategoryForm : SDBaseForm
    {
        private System.Windows.Forms.MenuItem OptionsMenuItem;

        public SDEditCategoryForm(SDMainController mainController, SDBaseForm activeForm)
        {
            m_oldName = "";
            m_mainController = mainController;

            m_CategoryList = m_mainController.GetDataModel().GetOutlineModel().GetCategoryMan().GetCategoryList();
            m_CategoryDB = m_mainController.GetDataModel().GetOutlineModel().GetCategoryMan().m_pCategoryDB;

            Initialize();
        }

        private void RenameMenuItem_Click(object sender, EventArgs e)
        {
            if (this.LVEditCategory.SelectedIndices.Count == 0)
            {
                MessageBox.Show(SDResources.IDS_SELECT_CATEGORY);
            }
            else
            {  
                // Only the first selected row is used, and the empty-selection case is handled
                // above with a prompt.
                m_oldName = this.LVEditCategory.Items[this.LVEditCategory.SelectedIndices[0]].Text;

                // CompareTo is case-sensitive, so only the exact text Unfiled sets the flag.
                if (m_oldName.CompareTo("Unfiled") == 0)
                {
                    m_bUnfiled = true;
                }

           SDRenameCategoryForm RenameForm = new SDRenameCategoryForm("Rename",m_oldName);
            RenameForm.Show();
            }
        }

        private void NewMenuItem_Click(object sender, EventArgs e)
        {
            // Checked before the naming form opens, so no new name is asked for when the database
            // has no room.
            if (m_CategoryDB.isFull())
            {
                MessageBox.Show("Maximum count of categories is reached!\n");
                return;
            }
            SDRenameCategoryForm RenameForm = new SDRenameCategoryForm("New","");
            RenameForm.Show();
        }

        private void DoneMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                m_mainController.GetListForm().UpdateCategoryCombo(m_CategoryList);
            
                System.Type FormType = typeof(SDOutlineOptionForm);
                string strCategoryFile = SDResources.IDS_WORKING_DIR + "Categories.dat";

                m_mainController.GetDataModel().GetOutlineModel().SaveCategoryFile(strCategoryFile);
                m_mainController.GetDataModel().GetOutlineModel().GetCategoryMan().SetCategoryList(m_CategoryList);

                this.Hide();
                // An options form gets its category combo refreshed from the manager's list; any
                // other opener, including a null m_activeForm, falls back to refreshing the list
                // view.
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

        public void ShowForm(SDBaseForm activeForm)
        {
            m_activeForm = activeForm;
            Show();
        }

    }
}
