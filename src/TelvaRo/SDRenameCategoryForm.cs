/*
 * A dialog that takes a category name, either for a new category or to rename one, depending on
 * the mode passed in. The constructor builds the menu, label and text box in code, and the form
 * lays them out relative to the screen whenever it resizes. Typed characters are checked one at a
 * time. On OK the form sets SDEditCategoryForm.m_bOnce, raises the static EditCategoryEvent with
 * the mode and trimmed name, and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SELVORIO;
using SDController;
using Microsoft.WindowsCE.Forms;

namespace TelvaRo
{

    /// <summary>
    /// Summary description for SDRenameCategoryForm.
    /// </summary>
    public class SDRenameCategoryForm : SDBaseForm
    {
        #region Delegates And Event Handlers

        /// <summary>
        /// Static, so a handler attached once receives calls from every instance of the form. It is
        /// invoked directly, so a handler must be attached before a New or changed Rename is
        /// confirmed.
        /// </summary>
        public static event EditCategoryDelegate EditCategoryEvent;
       
        #endregion

        public delegate void EditCategoryDelegate(String Text, String catName);

        #region Constructors

        /// <summary>
        /// Compared with the trimmed text on Rename, so an unchanged name raises no event.
        /// </summary>
        private String Original_Category = "";
        /// <summary>
        /// sMode selects the mode: "New" or "Rename"; other values make OK do nothing.
        /// </summary>
        public SDRenameCategoryForm(String sMode, String sCategory)
        {
            // Initialize must run first because it creates TxtCategory.
            Initialize();
            Original_Category = sCategory;
            TxtCategory.Text = sCategory;
            FormType = sMode;
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Initialize utility object and add menu options
        /// </summary>
        private void Initialize()
        {
            base.Initialize();
            this.BaseFormMainMenu = new System.Windows.Forms.MainMenu();
            this.OKMenuItem = new System.Windows.Forms.MenuItem();
            this.CancelMenuItem = new System.Windows.Forms.MenuItem();
            this.LblEditCategory = new System.Windows.Forms.Label();
            this.TxtCategory = new System.Windows.Forms.TextBox();
            // Layout is suspended while the controls are added and set, and resumed at the end
            // without an immediate layout pass.
            this.SuspendLayout();

            //Constructing Menus
            this.BaseFormMainMenu.MenuItems.Add(this.OKMenuItem);
            this.BaseFormMainMenu.MenuItems.Add(this.CancelMenuItem);

            this.OKMenuItem.Text = SDResources.IDS_OKMENUITEM_REGISTRATION;
            this.OKMenuItem.Click += new System.EventHandler(this.OKMenuItem_Click);
            this.CancelMenuItem.Text = SDResources.SDBEAMSTR7;
            this.CancelMenuItem.Click += new System.EventHandler(this.CancelMenuItem_Click);

            // These positions are only a start; the Resize handler replaces them with
            // screen-relative ones.
            this.LblEditCategory.Location = new System.Drawing.Point(27, 50);
            this.LblEditCategory.Name = "label1";
            this.LblEditCategory.Size = new System.Drawing.Size(180, 20);
            this.LblEditCategory.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10F, System.Drawing.FontStyle.Regular);
            this.LblEditCategory.Text = SDResources.IDS_RENAMECATEGORY_LABEL;

            // 
            // textBox1
            // 
            this.TxtCategory.Location = new System.Drawing.Point(27, 70);
            this.TxtCategory.Name = "textBox1";
            this.TxtCategory.Size = new System.Drawing.Size(180, 21);
            this.TxtCategory.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10F, System.Drawing.FontStyle.Regular);
            this.TxtCategory.TabIndex = 1;
            this.TxtCategory.TextChanged += new System.EventHandler(this.TxtCategory_TextChanged);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Controls.Add(this.TxtCategory);
            this.Controls.Add(this.LblEditCategory);
            this.Menu = this.BaseFormMainMenu;
            this.Name = "Form1";
            this.Text = "SplashNotes";
            this.Resize += new System.EventHandler(this.SDRenameCategoryForm_Resize);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Checks only the character just before the caret, which is usually the one just typed.
        /// With "Work#" and the caret at 5, '#' fails and is removed, leaving "Work". A caret at 0
        /// has nothing before it, and characters pasted elsewhere in the text are not checked.
        /// </summary>
        private void TxtCategory_TextChanged(object sender, EventArgs e)
        {
            if (TxtCategory.SelectionStart == 0)
                return;
            if (!IsValidNameChar(TxtCategory.Text[TxtCategory.SelectionStart - 1]))
            {
                MessageBox.Show("Special characters are not allowed.Please enter a valid alphabetic or numeric character.");
                TxtCategory.Text = TxtCategory.Text.Remove((TxtCategory.SelectionStart - 1), 1);
                TxtCategory.SelectionStart = TxtCategory.Text.Length;
                TxtCategory.Focus();
            }
        }

        /// <summary>
        /// Accepts anything Char.IsLetterOrDigit accepts, non-Latin letters included, plus the
        /// plain space (32); tabs and punctuation are rejected.
        /// </summary>
        private bool IsValidNameChar(Char msg_char)
        {
            bool flag = false;
            if (Char.IsLetterOrDigit(msg_char))
            {
                flag = true;
            }
            else
            {
                int temp_char = (int)msg_char;
                if (temp_char == 32) flag = true;
                else flag = false;
            }
            return flag;
        }
        #endregion

        #region User Events
        private void SDRenameCategoryForm_Resize(object sender, EventArgs e)
        {
            // Both orientation branches read the same working area, so the layout follows the
            // current screen size. With any other orientation, NewH and NewW keep their last
            // values.
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
            }
            else if ((SystemSettings.ScreenOrientation == ScreenOrientation.Angle90) || (SystemSettings.ScreenOrientation == ScreenOrientation.Angle270))
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
            }

            // For example, a 240 by 268 working area puts the label at (7, 91) with size 199 by
            // 28, and the text box 4 pixels below it at (7, 123) with the same size.
            LblEditCategory.Location = new System.Drawing.Point((int)(NewW * 0.03), (int)(NewH * 0.34));
            LblEditCategory.Size = new System.Drawing.Size((int)(NewW * 0.83), (int)(NewH * 0.107));
            // 
            // textBox1
            // 
            TxtCategory.Location = new System.Drawing.Point(LblEditCategory.Location.X, LblEditCategory.Location.Y + LblEditCategory.Height + 4);
            TxtCategory.Size = new System.Drawing.Size(LblEditCategory.Width, LblEditCategory.Height);
        }

        private void OKMenuItem_Click(object sender, System.EventArgs e)
        {
            // A name that is blank after trimming is refused, and the form stays open.
            if (TxtCategory.Text.Trim().CompareTo("") == 0)
            {
                MessageBox.Show(SDResources.IDS_INVALID_CATEGORY_NAME);
                return;
            }
            // New always raises the event. Rename raises it only for a changed name and closes
            // either way.
            if (FormType.CompareTo("New") == 0)
            {
                // m_bOnce is set before the event is raised, so the handlers already see it.
                TelvaRo.SDEditCategoryForm.m_bOnce = true;
                EditCategoryEvent(FormType, TxtCategory.Text.Trim());
                Close();
            }
            else if (FormType.CompareTo("Rename") == 0)
            {
                if (TxtCategory.Text.Trim() != Original_Category)
                {
                    MessageBox.Show(SDResources.IDS_MSG_RENAME_CATEGORY);
                    TelvaRo.SDEditCategoryForm.m_bOnce = true;
                    EditCategoryEvent(FormType, TxtCategory.Text.Trim());

                }
                Close();
            }
        }

        private void CancelMenuItem_Click(object sender, System.EventArgs e)
        {
            // Closes without raising the event.
            Close();
        }

        #endregion

        #region Private Variables

        private Label LblEditCategory;
        private MenuItem OKMenuItem;
        private MenuItem CancelMenuItem;
        private TextBox TxtCategory;

        /// <summary>
        /// The last working-area size, kept between resizes.
        /// </summary>
        private int NewH;
        private int NewW;
        private String FormType;
        #endregion

    }
}
