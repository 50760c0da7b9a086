/*
 * Edits one outline inside a form, keeping an SDOutlineMan (OutlineMan) and an SDUCTreeView of
 * SDUCItem rows in step; row 0 of the tree view is not an SDUCItem, so every row loop starts at
 * index 1. The constructor builds the toolbar, and ShowEditForm must run next: it stores the
 * outline, builds the category and main menus for the current mode, and shows the form. Each edit
 * handler changes the outline through OutlineMan, marks it modified, mirrors the change in the
 * tree view, and then renumbers or re-lays-out the affected rows. Save, print, beam and options
 * requests leave the form through static events that the host must handle. Cut, copy, paste and
 * UndoMenuItem_Click share a one-step undo record, and closing is cancelled so the user can be
 * asked once whether to save before Close_ClickEvent runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using Microsoft.WindowsCE.Forms;
using SDUtilities;


using System.Runtime.InteropServices;
using Microsoft.WindowsMobile.PocketOutlook.MessageInterception;
namespace TelvaRo
{
    public partial class SDEditForm : SDOutlineForm
    {
        //Methods that are present in SDFileIO.dll
        [DllImport("SDFileIO.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr BitmapToDIB(string hBitmap, IntPtr hPal);

        /// <summary>
        /// Managed copy of the Win32 LOGFONT structure for marshalling to native code: five ints,
        /// eight bytes and an inline face name, in sequential layout. The field order and types
        /// must match the native layout, so fields must not be reordered or resized.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class OLOGFONT
        {
            public int lfHeight;
            public int lfWidth;
            public int lfEscapement;
            public int lfOrientation;
            public int lfWeight;
            public Byte lfItalic;
            public Byte lfUnderline;
            public Byte lfStrikeOut;
            public Byte lfCharSet;
            public Byte lfOutPrecision;
            public Byte lfClipPrecision;
            public Byte lfQuality;
            public Byte lfPitchAndFamily;

            /// <summary>
            /// Marshalled as a fixed buffer of 32 characters inside the structure, as LOGFONT
            /// requires; longer face names are cut to fit by the marshaller.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public String lfFaceName = String.Empty;
        }

        /// <summary>
        /// Returns the category names that InitializeCategoryMenu puts on the menu; the list may
        /// hold at most sixteen names, one for each category menu item.
        /// </summary>
        public delegate List<string> CategoryListEventHandler();
        public delegate void CloseFormEventHandler();
        /// <summary>
        /// Handlers get a PassValue; for saves it holds the file name with its extension and the
        /// category, and for print, beam and options both values are empty strings.
        /// </summary>
        public delegate void EditFormEventHandler(PassValue e);
        public delegate void EditFormMenuEventHandler(PassValue e);

        const int CURRENT = 0;
        const int NEXT = 1;
        const int PREVIOUS = 2;
        const int LAST = 3;
        /// <summary>
        /// Current font family and style for row text; FSize goes with them. FontMenuItem_Click
        /// passes all three into the font dialog and replaces them when the dialog returns OK.
        /// </summary>
        private System.Drawing.FontFamily FFamily = System.Drawing.FontFamily.GenericSansSerif;
        private System.Drawing.FontStyle FStyle = System.Drawing.FontStyle.Bold;
        public bool bLoaded;
        /// <summary>
        /// Rows of the outline. Controls[0] is not an SDUCItem, so any code that casts Controls[i]
        /// to SDUCItem must start at index 1 or check for the selected index 0 first.
        /// </summary>
        public SDUCTreeView m_TreeView;
        /// <summary>
        /// Set in ShowEditForm; the input panel handler moves focus into the selected row's text
        /// only while this is true.
        /// </summary>
        public bool b_EditformActive;

        /// <summary>
        /// Invoked directly by InitializeCategoryMenu with no null check, so a handler must be
        /// attached before ShowEditForm runs.
        /// </summary>
        public static event CategoryListEventHandler GetCategoryListEvent;

        /// <summary>
        /// Raised by every save path. The first PassValue value is the trimmed title plus ".tmo" or
        /// ".tmt"; the second is the category, or empty from SaveMenuItem_Click.
        /// </summary>
        public static event EditFormEventHandler SaveOutlineEvent;

        /// <summary>
        /// Raised with two empty strings; the host handler does the printing.
        /// </summary>
        public static event EditFormEventHandler PrintEvent;

        public static event EditFormEventHandler BeamEvent;

        public static event EditFormMenuEventHandler OptionsSettingsMenuItem_ClickEvent;
        private MenuItem OptionsMenuItem;
        private MenuItem CancelMenuItem;
        private MenuItem OptionsSettingsMenuItem;

        private MenuItem SaveSubMenuItem;
        private MenuItem SaveAsTemplateSubMenuItem;
        private MenuItem ItemMenuItem;
        private MenuItem EditMenuItem;
        private MenuItem DeleteCheckedMenuItem;
        private MenuItem UncheckAllMenuItem;
        private MenuItem ExpandAllMenuItem;
        private MenuItem CollapseAllMenuItem;
        private MenuItem DuplicateMenuItem;
        private MenuItem DeleteItemMenuItem;
        private MenuItem AttachNoteMenuItem;
        private MenuItem AttachDrawingMenuItem;
        private MenuItem CutMenuItem;
        private MenuItem CopyMenuItem;
        private MenuItem PasteMenuItem;
        private MenuItem SelectAllMenuItem;
        private MenuItem PhoneLookupMenuItem;
        private MenuItem PrintMenuItem;
        private MenuItem ExportMenuItem;
        private MenuItem PurgeFolderMenuItem;
        private MenuItem MoveItemUpMenuItem;
        private MenuItem MoveItemDownMenuItem;
        private MenuItem Seperator1MenuItem;
        private MenuItem Seperator2MenuItem;
        private MenuItem Seperator3MenuItem;

        /// <summary>
        /// Parent of the sixteen category items. InitializeCategoryMenu refills it on each
        /// ShowEditForm and keeps only as many items as there are category names.
        /// </summary>
        private MenuItem CategoryMenuItem;

        /// <summary>
        /// Fixed pool of category items. Menu position i holds CategoryMenuItem(i+1), which
        /// InitializeCategoryMenu relies on when it renames items by index.
        /// </summary>
        private MenuItem CategoryMenuItem1;
        private MenuItem CategoryMenuItem2;
        private MenuItem CategoryMenuItem3;
        private MenuItem CategoryMenuItem4;
        private MenuItem CategoryMenuItem5;
        private MenuItem CategoryMenuItem6;
        private MenuItem CategoryMenuItem7;
        private MenuItem CategoryMenuItem8;
        private MenuItem CategoryMenuItem9;
        private MenuItem CategoryMenuItem10;
        private MenuItem CategoryMenuItem11;
        private MenuItem CategoryMenuItem12;
        private MenuItem CategoryMenuItem13;
        private MenuItem CategoryMenuItem14;
        private MenuItem CategoryMenuItem15;
        private MenuItem CategoryMenuItem16;

        private Panel SDToolbar;
        private PictureBox ImgShowBullet;
        private PictureBox ImgShowChkbox;
        private PictureBox ImgHideChkdItem;
        private PictureBox ImgAddItem;
        private PictureBox ImgIndentRight;
        private PictureBox ImgIndentLeft;
        private PictureBox ImgTrash;
        private ImageList ToolbarImgList;
        private TextBox OutlineTitleBox;
        /// <summary>
        /// Outline title read from the outline, replaced by "Untitled" plus TmoCount for a new
        /// outline, then copied into OutlineTitleBox.
        /// </summary>
        private string Title = "";
        /// <summary>
        /// Working-area height and width recomputed by SDEditForm_Resize and LoadUCTreeView; in
        /// landscape the toolbar height is taken off the height first.
        /// </summary>
        private int NewH;
        private int NewW;
        private CyvoFen.SDOutlineMan OutlineMan;
        /// <summary>
        /// View mode flags. They start with bullets shown; after any toolbar view button is pressed
        /// exactly one of the three is true, and UpdateTbar draws the active one with its masked
        /// image.
        /// </summary>
        public bool bShowBullet = true;
        public bool bShowChecked = false;
        public bool bHideChecked = false;
        /// <summary>
        /// View mode saved with the outline by SaveViewProperties: 0 after Show Checked, 1 after
        /// Show Bullet, 2 after Hide Checked.
        /// </summary>
        uint m_ShowItemsMode;
        /// <summary>
        /// Shared by all edit forms and raised on every ShowEditForm call, so successive new
        /// outlines get titles such as Untitled1, Untitled2 and so on.
        /// </summary>
        private static int TmoCount;
        /// <summary>
        /// Form-local clipboard filled by cut and copy and inserted by paste; the system clipboard
        /// is not used. It starts empty, so a paste before any cut or copy inserts nothing.
        /// </summary>
        private String SelectedText = "";
        private String SelectAllText = "";
        /// <summary>
        /// One of the TelvaRo.MODE_Enum values, as an int. It decides which menus AddMenus shows
        /// and which save handler Form_Closed calls.
        /// </summary>
        private int m_mode;
        public bool AutoChk;
        private System.Drawing.Color BgdColor = System.Drawing.Color.White;
        private System.Drawing.Color AltColor = System.Drawing.Color.Cyan;
        private System.Drawing.Color AltTextColor = Color.Black;

        //Variable to store Undo functionality information
        private int m_iPos;
        /// <summary>
        /// Pending undo action, together with m_iPos, the caret or selection start it was recorded
        /// at. -1 means nothing to undo, 2 a cut and 3 a paste; the other values are compared
        /// against utilities.Undo.DELETE and utilities.Undo.ADD. Every undo branch sets it back to
        /// -1, so undo goes back only one step.
        /// </summary>
        private int m_iUndoAction = -1;
        /// <summary>
        /// Text that an undo puts back or takes out: the cut text for a cut, or the clipboard text
        /// for a paste.
        /// </summary>
        private String m_sUndoText = "";
        /// <summary>
        /// True after a cut and false after a copy. A paste undo uses it to choose between
        /// restoring whole texts from before the cut and removing only the pasted characters.
        /// </summary>
        private bool m_bCut = false;
        /// <summary>
        /// Whole text of the cut row before the cut, used to restore that row when a paste made
        /// after the cut is undone.
        /// </summary>
        private string m_CutFullText = "";
        /// <summary>
        /// Row the last cut was made in, or the row selected at a copy. It is compared with the
        /// paste row to decide which rows a paste undo restores.
        /// </summary>
        private SDUCItem m_UndoUCItem = null;
        /// <summary>
        /// Row that typing and paste undo act on. UndoMenuItem_Click looks up its current index, so
        /// the undo still reaches the row after rows above it move, and is dropped once the row has
        /// been removed.
        /// </summary>
        private SDUCItem m_TypedUCItem = null;
        /// <summary>
        /// Text of the paste row just before the paste, restored when a paste into a different row
        /// than the cut row is undone.
        /// </summary>
        private string m_textBeforePaste = "";

        /// <summary>
        /// Orientation the rows were last built for, stored as the int value of
        /// SystemSettings.ScreenOrientation. SDEditForm_Resize rebuilds the rows when the current
        /// orientation differs from it.
        /// </summary>
        public int CurrentOrientation;
        public static System.Drawing.Graphics Creategraphic;


        /// <summary>
        /// Builds controls and the toolbar only. The form has no outline and is not shown until
        /// ShowEditForm is called.
        /// </summary>
        public SDEditForm()
        {
            Initialize();
            InitializeToolbar();

        }

        /// <summary>
        /// Must be called once after construction and before any menu or toolbar handler runs.
        /// m_Outline must not be null: InitializeCategoryMenu and the isNew check after the guarded
        /// block use it whatever the null test says.
        /// </summary>
        public void ShowEditForm(CyvoFen.SDOutlineMan m_Outline, int mode,
             System.Drawing.Color AppBackgroundcolor, Color AppAltertextcolor,
        Color AppAlternatingcolor,bool AutoCheck)
        {


            // A new input panel is made on each call. The save paths and Form_Closed disable,
            // dispose and null it, and its handler returns early once it is gone.
            m_SInputPanel = new Microsoft.WindowsCE.Forms.InputPanel();

            m_SInputPanel.EnabledChanged += new EventHandler(m_SInputPanel_EnabledChanged);

            OutlineMan = m_Outline;
            m_mode = mode;
            this.BgdColor = AppBackgroundcolor;
            this.AltColor = AppAlternatingcolor;
            this.AltTextColor = AppAltertextcolor;
            AutoChk = AutoCheck;
            // Raised before the title is chosen, so the first new outline of the process gets the
            // suffix 1.
            TmoCount++;

            // Runs before AddMenus because AddMenus puts CategoryMenuItem, already filled with
            // categories, into the Options menu.
            InitializeCategoryMenu();


            if (OutlineMan != null)
            {
                // The title comes back through an out parameter; for a new outline it is replaced
                // straight away.
                OutlineMan.GetOutlineTitle(out this.Title);

                if (OutlineMan.isNew() == true)
                {
                    Title = "Untitled" + TmoCount.ToString();
                }

                OutlineTitleBox.Text = this.Title;
                // Hands the AutoCheck choice from the caller to the outline before Init runs.
                OutlineMan.SetAutoCheckMode(AutoChk);

                Init();
            }

            // For a new outline the whole placeholder title is selected in the title box, so the
            // first typed key replaces it.
            if (OutlineMan.isNew() == true)
            {
                OutlineTitleBox.Focus();
                OutlineTitleBox.SelectAll();

                // Existingfile and savedastemplate together decide in SaveSubMenuItem_Click
                // whether the outline is marked new before saving.
                Existingfile = false;
            }
            else
            {
                Existingfile = true;
            }
            savedastemplate = false;
            // OptionsMenuItem is created here rather than in the constructor, so AddMenus, which
            // fills it, must come after this point.
            OptionsMenuItem = new MenuItem();
            OptionsMenuItem.Text = SELVORIO.SDResources.SDEDITFRMSTR3;
            AddMenus();



            // PromptOnce is cleared so the next close asks about saving once. LoadingTree is set
            // to false only after Show, which ends the loading state that LoadUCTree turns on.
            b_EditformActive = true;
            PromptOnce = false;
            this.Show();
            m_TreeView.LoadingTree = false;
        }
        /// <summary>
        /// Height the input panel takes from the form, measured when the panel opens and given back
        /// when it closes.
        /// </summary>
        int diff;
      
        /// <summary>
        /// Shrinks the tree view when the input panel opens and grows it back when the panel
        /// closes. Open: diff = form height - visible desktop height, and the tree height becomes
        /// height - diff + 37. Close: height + diff - 37. Example: form 268, visible desktop 188,
        /// so diff 80; a tree of 200 becomes 157, then 157 + 80 - 37 = 200 again. The scroll
        /// maximum gets +6 on open and -6 on close.
        /// </summary>
        void m_SInputPanel_EnabledChanged(object sender, EventArgs e)
        {
            if (this.m_SInputPanel == null)
            {
                return;
            }
            if (!this.m_SInputPanel.Enabled)
            {
                this.m_TreeView.setSize(this.m_TreeView.Width, this.m_TreeView.Height + diff - 37);
                this.m_TreeView.Scroller.Height = m_TreeView.Height;
                this.m_TreeView.Scroller.Maximum = this.m_TreeView.Scroller.Maximum - 6;
            }
            else if (this.m_SInputPanel.Enabled == true)
            {
                // diff is stored in the field so the close branch can undo exactly the amount
                // taken here; the panel must open before it closes for the two to balance.
                diff = this.Height - this.m_SInputPanel.VisibleDesktop.Height;

                this.m_TreeView.setSize(this.m_TreeView.Width, this.m_TreeView.Height - diff + 37);

                this.m_TreeView.Scroller.Height = m_TreeView.Height - 8;
                this.m_TreeView.Scroller.Maximum = this.m_TreeView.Scroller.Maximum + 6;

                if (OutlineTitleBox.Focused == false && this.b_EditformActive == true)
                {
                    // Row 0 is not an SDUCItem, so focus is moved only for a selected index above
                    // 0, and only when the title box does not have focus.
                    int pos = m_TreeView.SelectedIndex;
                    if (pos > 0)
                    {
                        ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole menu tree from the prepared menu items. Each parent is cleared first,
        /// so calling it again does not add duplicates. Options, Export and the two save submenu
        /// items are added only in MODE_MYOUTLINES; in other modes SaveMenuItem stays without
        /// children.
        /// </summary>
        private void AddMenus()
        {
            ItemMenuItem.MenuItems.Clear();
            ItemMenuItem.MenuItems.Add(MoveItemUpMenuItem);
            ItemMenuItem.MenuItems.Add(MoveItemDownMenuItem);
            ItemMenuItem.MenuItems.Add(Seperator1MenuItem);
            ItemMenuItem.MenuItems.Add(DuplicateMenuItem);
            ItemMenuItem.MenuItems.Add(DeleteItemMenuItem);
            ItemMenuItem.MenuItems.Add(Seperator2MenuItem);
            ItemMenuItem.MenuItems.Add(AttachNoteMenuItem);
            ItemMenuItem.MenuItems.Add(AttachDrawingMenuItem);

            EditMenuItem.MenuItems.Clear();
            EditMenuItem.MenuItems.Add(UndoMenuItem);
            EditMenuItem.MenuItems.Add(CutMenuItem);
            EditMenuItem.MenuItems.Add(CopyMenuItem);
            EditMenuItem.MenuItems.Add(PasteMenuItem);
            EditMenuItem.MenuItems.Add(Seperator3MenuItem);
            EditMenuItem.MenuItems.Add(SelectAllMenuItem);

            SettingsMenuItem.MenuItems.Clear();
            if (m_mode == (int)TelvaRo.MODE_Enum.MODE_MYOUTLINES)
            {
                SettingsMenuItem.MenuItems.Add(OptionsSettingsMenuItem);
            }
            SettingsMenuItem.MenuItems.Add(FontMenuItem);
            SettingsMenuItem.MenuItems.Add(PrintMenuItem);
            if (m_mode == (int)TelvaRo.MODE_Enum.MODE_MYOUTLINES)
            {
                SettingsMenuItem.MenuItems.Add(ExportMenuItem);
            }

            OptionsMenuItem.MenuItems.Clear();
            OptionsMenuItem.MenuItems.Add(CategoryMenuItem);
            OptionsMenuItem.MenuItems.Add(ItemMenuItem);
            OptionsMenuItem.MenuItems.Add(EditMenuItem);
            OptionsMenuItem.MenuItems.Add(SettingsMenuItem);
            OptionsMenuItem.MenuItems.Add(DeleteCheckedMenuItem);
            OptionsMenuItem.MenuItems.Add(UncheckAllMenuItem);
            OptionsMenuItem.MenuItems.Add(ExpandAllMenuItem);
            OptionsMenuItem.MenuItems.Add(CollapseAllMenuItem);
            OptionsMenuItem.MenuItems.Add(CancelMenuItem);

            SaveMenuItem.MenuItems.Clear();
            if (m_mode == (int)TelvaRo.MODE_Enum.MODE_MYOUTLINES)
            {

                SaveMenuItem.MenuItems.Add(SaveSubMenuItem);
                SaveMenuItem.MenuItems.Add(SaveAsTemplateSubMenuItem);
            }
            // The base form's main menu is emptied and refilled with Save and Options, then set as
            // the form menu.
            base.BaseFormMainMenu.MenuItems.Clear();
            base.BaseFormMainMenu.MenuItems.Add(SaveMenuItem);
            base.BaseFormMainMenu.MenuItems.Add(OptionsMenuItem);
            this.Menu = BaseFormMainMenu;
        
        }
            #region Menus
            #endregion
            #region Categorymenu
            #endregion

        /// <summary>
        /// Set before the tree view adds or moves rows: 1 before a left indent, 2 before a right
        /// indent, 3 before a duplicate or a full reload.
        /// </summary>
        public static int LeftOrRightIndent;
        /// <summary>
        /// Soft input panel created by ShowEditForm. After a save or close it is null, and its
        /// handler and the note and drawing dialogs check for that.
        /// </summary>
        Microsoft.WindowsCE.Forms.InputPanel m_SInputPanel;

        /// <summary>
        /// Checks only the character just left of the caret, which is the one just typed. Example:
        /// with "Trip!" and the caret at 5, '!' fails IsValidNameChar, so it is removed, giving
        /// "Trip", and the caret moves to the end.
        /// </summary>
        private void OutlineTitleBox_TextChanged(object sender, EventArgs e)
        {
            // A caret at 0, as with an empty box, has no character before it to check.
            if (OutlineTitleBox.SelectionStart == 0)
            {
                return;
            }

            if (!IsValidNameChar(OutlineTitleBox.Text[OutlineTitleBox.SelectionStart - 1]))
            {
                MessageBox.Show("Special characters are not allowed. Please enter a valid alphabetic or numeric character.");
                // Changing Text here raises this handler again; that second pass finds a valid
                // character before the caret and does nothing.
                OutlineTitleBox.Text = OutlineTitleBox.Text.Remove(OutlineTitleBox.SelectionStart - 1, 1);
                OutlineTitleBox.SelectionStart = OutlineTitleBox.Text.Length;
                OutlineTitleBox.Focus();

                return;
            }
        }

        /// <summary>
        /// Accepts any Unicode letter or digit, as Char.IsLetterOrDigit decides, plus the plain
        /// space. Every other character, including '-', '_' and '.', is refused. The title later
        /// becomes a file name with ".tmo", ".tmt" or ".rtf" added.
        /// </summary>
        private bool IsValidNameChar(char msg_char)
        {
            bool bFlag = false;

            if (Char.IsLetterOrDigit(msg_char))
            {
                bFlag = true;
                return bFlag;
            }
            else
            {
                int nIndex = (int)msg_char;
                if (nIndex == ' ')
                {
                    bFlag = true;
                    return bFlag;
                }
                else
                {
                    bFlag = false;
                    return bFlag;
                }
            }
        }

        #region Categorymenufunctions
        /// <summary>
        /// Keeps one menu item per category name. It adds all sixteen items, renames the first
        /// strlist.Count, then removes index strlist.Count until sixteen minus strlist.Count have
        /// gone. Example: 5 names rename items 0 to 4, and index 5 is removed eleven times. More
        /// than sixteen names would index past the items.
        /// </summary>
        private void InitializeCategoryMenu()
        {
            List<string> strlist = GetCategoryListEvent();

            CategoryMenuItem.MenuItems.Clear();
            AddCategoryMenuItems();

            for (int i = 0; i < strlist.Count; i++)
            {
                CategoryMenuItem.MenuItems[i].Text = strlist[i];
            }
            for (int i = 0; i < (16 - strlist.Count); i++)
            {
                CategoryMenuItem.MenuItems.RemoveAt(strlist.Count);
            }
            // IndexOf gives -1 when the name is missing, and indexing the menu with -1 throws. So
            // the list must contain "Unfiled" for a new outline, and the outline's own category
            // for an existing one.
            if (OutlineMan.isNew())
            {
                UncheckCategoryMenuItems();
                int x = strlist.IndexOf("Unfiled");

                CategoryMenuItem.MenuItems[x].Checked = true;

            }
            else
            {
                UncheckCategoryMenuItems();
                int x = strlist.IndexOf(OutlineMan.getCategoryName());
                CategoryMenuItem.MenuItems[x].Checked = true;
            }
        }

        /// <summary>
        /// Every category handler works the same way: it stores the item's text as the outline's
        /// category, clears all checks, and checks the clicked item, so the menu behaves like a
        /// radio group. The chosen category goes out with SaveOutlineEvent on the next save.
        /// </summary>
        private void CategoryMenuItem16_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem16.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem16.Checked = true;

        }

        private void CategoryMenuItem15_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem15.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem15.Checked = true;
        }

        private void CategoryMenuItem14_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem14.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem14.Checked = true;
        }

        private void CategoryMenuItem13_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem13.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem13.Checked = true;
        }

        private void CategoryMenuItem12_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem12.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem12.Checked = true;
        }

        private void CategoryMenuItem11_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem11.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem11.Checked = true;
        }

        private void CategoryMenuItem10_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem10.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem10.Checked = true;
        }

        private void CategoryMenuItem9_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem9.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem9.Checked = true;
        }

        private void CategoryMenuItem8_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem8.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem8.Checked = true;
        }

        private void CategoryMenuItem7_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem7.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem7.Checked = true;
        }

        private void CategoryMenuItem6_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem6.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem6.Checked = true;
        }

        private void CategoryMenuItem5_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem5.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem5.Checked = true;
        }

        private void CategoryMenuItem4_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem4.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem4.Checked = true;
        }

        private void CategoryMenuItem3_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem3.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem3.Checked = true;
        }

        private void CategoryMenuItem2_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem2.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem2.Checked = true;
        }

        private void CategoryMenuItem1_Click(object sender, EventArgs e)
        {
            OutlineMan.SetCategoryName(CategoryMenuItem1.Text);

            UncheckCategoryMenuItems();
            CategoryMenuItem1.Checked = true;
        }

        /// <summary>
        /// The order here sets which item sits at which index. InitializeCategoryMenu renames and
        /// removes by index, so the order must stay 1 to 16.
        /// </summary>
        private void AddCategoryMenuItems()
        {
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem1);
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem2);
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem3);
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem4);
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem5);
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem6);
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem7);
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem8);
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem9);
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem10);
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem11);
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem12);
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem13);
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem14);
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem15);
            this.CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem16);
        }
        #endregion

        /// <summary>
        /// Undoes the single recorded action and then clears the record. A cut undo (2) works on
        /// m_UndoUCItem. Paste (3), DELETE and ADD work on the row m_TypedUCItem now occupies.
        /// </summary>
        private void UndoMenuItem_Click(object sender, EventArgs e)
        {
            if (m_iUndoAction == -1)
            {
                return;
            }

            String sNodeText = "";
            SDUCItem objUCItem = null;
            int nIndex = m_TreeView.SelectedIndex;
            // A typing or paste undo goes to the row it was recorded in; a row since taken out has
            // none.
            if (m_iUndoAction != 2 && (nIndex = m_TreeView.Controls.IndexOf(m_TypedUCItem)) < 0)
                return;

            // The cut branch ignores this row and works on m_UndoUCItem, but the cast still runs
            // on the selected row.
            objUCItem = (SDUCItem)m_TreeView.Controls[nIndex];

            if (m_iUndoAction == (int)utilities.Undo.DELETE)
            {
                sNodeText = ((SDUCItem)m_TreeView.Controls[nIndex]).m_NodeText.Text;
                // The removed text goes back one place before the recorded position. Example:
                // "cart" with "a" removed leaves "crt"; with m_iPos 2, Insert(1, "a") gives "cart"
                // again and the caret is put at 2.
                sNodeText = sNodeText.Insert((m_iPos - 1), (m_sUndoText));
                ((SDUCItem)m_TreeView.Controls[nIndex]).m_NodeText.Text = "";
                ((SDUCItem)m_TreeView.Controls[nIndex]).m_NodeText.Text = sNodeText;
                ((SDUCItem)m_TreeView.Controls[nIndex]).m_NodeText.SelectionStart = m_iPos;
                m_iUndoAction = -1;
                return;
            }

            if (m_iUndoAction == (int)utilities.Undo.ADD)
            {
                sNodeText = ((SDUCItem)m_TreeView.Controls[nIndex]).m_NodeText.Text;
                // Removes the single typed character at the recorded position. Example: "cart"
                // with m_iPos 1 becomes "crt".
                sNodeText = sNodeText.Remove(m_iPos, 1);
                ((SDUCItem)m_TreeView.Controls[nIndex]).m_NodeText.Text = "";
                ((SDUCItem)m_TreeView.Controls[nIndex]).m_NodeText.Text = sNodeText;
                ((SDUCItem)m_TreeView.Controls[nIndex]).m_NodeText.SelectionStart = m_iPos;
                m_iUndoAction = -1;
                return;
            }

            if (m_iUndoAction == 2)
            {
                // Puts the cut text back where it was taken out. Example: "hello world" with
                // "world" cut at 6 left "hello "; inserting at 6 gives "hello world". The caret is
                // left where it is.
                sNodeText = m_UndoUCItem.m_NodeText.Text;
                sNodeText = sNodeText.Insert(m_iPos, (m_sUndoText));
                m_UndoUCItem.m_NodeText.Text = sNodeText;
                m_iUndoAction = -1;
                return;
            }

            // Paste undo. After a cut, whole texts are restored. After a copy, only the pasted
            // characters are removed.
            if (m_iUndoAction == 3)
            {
                if (m_bCut == true)
                {
                    // The paste went into a different row from the cut. The paste row gets its
                    // text from before the paste and the cut row its text from before the cut, so
                    // one undo reverses both.
                    if (m_UndoUCItem.Equals(objUCItem) == false)
                    {
                        ((SDUCItem)m_TreeView.Controls[nIndex]).m_NodeText.Text = m_textBeforePaste;
                        ((SDUCItem)m_TreeView.Controls[nIndex]).m_NodeText.SelectionStart = m_iPos;
                        m_UndoUCItem.m_NodeText.Text = m_CutFullText;
                        m_iUndoAction = -1;
                        return;
                    }
                    ((SDUCItem)m_TreeView.Controls[nIndex]).m_NodeText.Text = m_CutFullText;
                    ((SDUCItem)m_TreeView.Controls[nIndex]).m_NodeText.SelectionStart = m_iPos;
                    m_iUndoAction = -1;
                    return;
                }
                else if (m_bCut == false)
                {
                    sNodeText = ((SDUCItem)m_TreeView.Controls[nIndex]).m_NodeText.Text;
                    // Example: "abc", copy "b", paste at 3 gives "abcb"; removing one character at
                    // 3 gives "abc" again.
                    sNodeText = sNodeText.Remove(m_iPos, m_sUndoText.Length);
                    ((SDUCItem)m_TreeView.Controls[nIndex]).m_NodeText.Text = sNodeText;
                    ((SDUCItem)m_TreeView.Controls[nIndex]).m_NodeText.SelectionStart = m_iPos;
                    m_iUndoAction = -1;
                    return;
                }
            }
        }

        private void OutlineTitleBox_GotFocus(object sender, EventArgs e)
        {
            // Turns off the item, edit and bulk menus while the title is being edited, since those
            // act on the selected row.
            UpdateMenus(false);
        }
        /*
         * This function is used to export outlines 
         * to a RTF File using CyvoFen function  - WriteOutlineItem
         */
        bool savedastemplate;//To resolve when outline is newly created and saved as template then changed name to new and entered save will create as template not as an outline
        /// <summary>
        /// False when ShowEditForm opened a new outline and true for an outline that already
        /// existed.
        /// </summary>
        bool Existingfile;
        /// <summary>
        /// Writes every visible item to an RTF file in the working folder, named after the trimmed
        /// title. FileMode.Create replaces a file of the same name. Items hidden under collapsed
        /// parents are not visited by the visible walk, so they are not written.
        /// </summary>
        private void ExportMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Outline will be exported to a RTF File. Do you want to continue?",
                "Outline Alert", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                CyvoFen.RTFDocument rtfDoc = new CyvoFen.RTFDocument();
                string filePath = SELVORIO.SDResources.IDS_WORKING_DIR + OutlineTitleBox.Text.Trim() + ".rtf";

                rtfDoc.OpenRTF(filePath, FileMode.Create, FileAccess.Write);

                rtfDoc.WriteRTFFrame();

                object pos = OutlineMan.getFirstVisible();

                // Outline positions are objects, and the walk ends at a boxed 0. Equals compares
                // the value; == on object would compare references and never match.
                while (pos.Equals(0) == false)
                {
                    uint lvl=0;
                    CyvoFen.SDOutlineItem sdoutline = OutlineMan.getAt(pos);
                    lvl = sdoutline.getLevel();
                    string itemText = sdoutline.GetItemText();
                    
                    // The item's level goes to the RTF writer as an int, and the writer uses it
                    // for the item's indent level.
                    rtfDoc.WriteOutlineItem(itemText, (int)(lvl));

                    pos = OutlineMan.getNextVisible(pos);
                }
                rtfDoc.CloseRTF();
                MessageBox.Show("Outline exported");
                rtfDoc = null;
                GC.Collect();
            }

        }

        #region Key_handling


        bool MovetoNext = false;
        bool MovetoPrev = false;
        /// <summary>
        /// Set by the Hide Checked button. The two Show buttons call ShowCheckedItems only while it
        /// is true, to bring the hidden rows back, and then clear it.
        /// </summary>
        bool HideChkdClicked = false;
        
        #endregion




        /// <summary>
        /// In portrait a working area of 215 px or less gives the tree 68 % of the height,
        /// otherwise 76 %. Example: 294 px gives 223. In landscape the toolbar height is taken off
        /// first, so 214 px gives (214 - 26) * 0.76 = 142. Portrait is 0 or 180 degrees.
        /// LoadUCTreeView repeats these rules and must stay in step.
        /// </summary>
        private void SDEditForm_Resize(object sender, EventArgs e)
        {
            bool flag = false;
            // Resize can fire before the tree view exists, or after DisposeAllControls has
            // released it.
            if (m_TreeView == null)
            {
                return;
            }
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
                if (NewH <= 215)
                {
                    flag = true;
                }
            }
            else if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle270 ||
                SystemSettings.ScreenOrientation == ScreenOrientation.Angle90)
            {
                // In landscape the 26-pixel toolbar height is taken off before the percentage is
                // applied. The small-screen 68 % rule is applied only in portrait.
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
                NewH -= SDToolbar.Height;

            }
            if (flag == true)
            {
                OutlineTitleBox.Size = new Size(NewW, OutlineTitleBox.Size.Height);
                m_TreeView.setSize(NewW, (int)(NewH * 0.68));
            }
            else
            {
                OutlineTitleBox.Size = new Size(NewW, OutlineTitleBox.Size.Height);
         
                m_TreeView.setSize(NewW, (int)(NewH * 0.76));
            }
            // Only a real orientation change rebuilds the rows. A plain resize just sets the new
            // sizes, and the rows stay in place.
            if ((int)SystemSettings.ScreenOrientation != CurrentOrientation)//checking whether the orientation has changed and updating the items
            {
                CurrentOrientation = (int)SystemSettings.ScreenOrientation;
                LoadUCTree();
            }
          
        }

        #region MenuItem_Handlers
        /*
         * The following methods are the Event Handlers for 
         * Move Item Up movement of the item one position up
         * than the current position
         */
        private void MoveItemUpMenuItem_Click(object sender, EventArgs e)
        {
            // The selected row must not be row 0, which is not an SDUCItem and would fail the
            // cast.
            object pos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;

            // The move is refused while checked items are hidden. Otherwise the outline moves the
            // item first, and the tree view then mirrors it and all rows from 1 are renumbered.
            if (pos.Equals(0) == false && this.OutlineMan.canMoveUpItem(pos) && !bHideChecked)
            {
                OutlineMan.moveUpItem(pos);
                OutlineMan.setModifiedFlag(true);
                m_TreeView.MoveItemUp(m_TreeView.SelectedIndex);

                for (int i = 1; i < m_TreeView.Controls.Count; i++)
                {
                    this.m_TreeView.UpdateNumbering((SDUCItem)m_TreeView.Controls[i]);
                }
            }
        }

        /*
        * The following method is the Event Handlers for 
        * Cancel Menu which asks the confirmation for exiting the form 
        */
        private void CancelMenuItem_Click(object sender, EventArgs e)
        {
            // Close leads into the closing handling, where Form_Closed cancels the close and asks
            // whether to save.
            GC.Collect();
            Close();
        }

        //This event handler define the actions to be done when
        //Print menu item is selected
        private void PrintMenuItem_Click(object sender, EventArgs e)
        {
            // Raised with two empty strings, and no handler check is made, so the host must be
            // subscribed.
            PrintEvent(new PassValue("", ""));
        }

        //Beam the line item
        private void BeamMenuItem_Click(object sender, EventArgs e)
        {
            BeamEvent(new PassValue("", ""));
        }

        //This method handles the event when the font
        //Menu item is clicked. It display the FontEditForm
        //for selecting the font style , name and size.
        //The checking is done for invalid operation as well.
        //It will further update the entire Outline structure.
        private void FontMenuItem_Click(object sender, EventArgs e)
        {
            // Any face other than Tahoma, Courier New or Times is the generic family picked.
            // LoadUCTreeView applies the chosen font to every row and stores it in the outline.
            SDFontDialogForm fDialog = new SDFontDialogForm(FFamily, FSize, FStyle);

            fDialog.ShowDialog();

            // The new font is used only when the dialog returns OK; the dialog is disposed either
            // way.
            if (fDialog.DialogResult == DialogResult.OK)
            {
                switch (fDialog.TextFF.Name)
                {
                    case "Tahoma":
                        FFamily = System.Drawing.FontFamily.GenericSansSerif;
                        break;
                    case "Courier New":
                        FFamily = System.Drawing.FontFamily.GenericMonospace;
                        break;
                    case "Times":
                        FFamily = System.Drawing.FontFamily.GenericSerif;
                        break;
                    default:
                        FFamily = fDialog.TextFF;
                        break;
                }
                FStyle = fDialog.TextFStyle;
                FSize = fDialog.TextSize;
                // The tree view's font properties are set before the rows are refreshed, so the
                // rows and the tree view both use the new font.
                m_TreeView.FntFamily = FFamily;
                m_TreeView.FntSize = FSize;
                m_TreeView.FntStyle = FStyle;
                LoadUCTreeView(FFamily, FSize, FStyle);
            }

            fDialog.Dispose();
            fDialog = null;
            GC.Collect();
        }

        //This method handles the event when the Save As Template
        //Sub Menu item is clicked and also performs the action to save
        //the outline as a template with the extension *tmt. 
        private void SaveAsTemplateSubMenuItem_Click(object sender, EventArgs e)
        {
            // Saves the outline as a template and keeps the form open. The title box must not be
            // empty. The outline is marked new and the save goes out as title plus ".tmt" with the
            // current category.
            try
            {
                if (OutlineTitleBox.Text == "")
                {
                    MessageBox.Show("Please give a name to the outline.",
                        "Outline Alert", MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                        MessageBoxDefaultButton.Button1);
                    return;
                }

                // Marks this session as having saved a template, so a later plain Save of a
                // never-saved outline also marks it new.
                savedastemplate = true;
                string titleText = OutlineTitleBox.Text.Trim();
                string category = OutlineMan.getCategoryName();
                // The view mode is written into the outline before the save event, so it is stored
                // with the file.
                SaveViewProperties();
                OutlineMan.setNewFlag(true);
                SaveOutlineEvent(new PassValue(titleText + ".tmt", category));
                MessageBox.Show("Template Saved.", "Outline Alert", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                // The input panel is disposed here even though the form stays open, and the input
                // panel handler returns early while it is null.
                if (this.m_SInputPanel != null)
                {
                    if (this.m_SInputPanel.Enabled == true)
                    {
                        this.m_SInputPanel.Enabled = false;
                    }
                    this.m_SInputPanel.Dispose();
                    this.m_SInputPanel = null;
                }
                GC.Collect();
            }
            catch (Exception ex)
            {
                // Any failure during the save is dropped after the cursor is reset, and no message
                // is shown.
                Cursor.Current = Cursors.Default;
                string str = ex.Message;
            }

        }

        //This method handles the event when the Save
        //Menu item.The following actions and events are
        //performed with close handling.
        private void SaveMenuItem_Click(object sender, EventArgs e)
        {
            // Save path for modes other than MODE_MYOUTLINES, and the one Form_Closed uses for
            // them. A new outline is saved as ".tmt" and a template as ".tmo" after the outline is
            // marked new, both with an empty category. In any other mode nothing is saved, but the
            // form still goes on to Close_ClickEvent.
            try
            {
                if (OutlineTitleBox.Text == "")
                {
                    MessageBox.Show("Please give a name to the outline.",
                        "Outline Alert", MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }

                // The wait cursor is reset by the catch below or by SDEditForm_GotFocus when the
                // form gets focus again.
                Cursor.Current = Cursors.WaitCursor;

                if (this.m_mode == (int)TelvaRo.MODE_Enum.MODE_NEWOUTLINE)
                {
                    string titleText = OutlineTitleBox.Text.Trim();
                    SaveViewProperties();
                    SaveOutlineEvent(new PassValue(titleText + ".tmt", ""));
                }
                else if (this.m_mode == (int)TelvaRo.MODE_Enum.MODE_TEMPLATES)
                {
                    string titleText = OutlineTitleBox.Text.Trim();
                    SaveViewProperties();
                    OutlineMan.setNewFlag(true);
                    SaveOutlineEvent(new PassValue(titleText + ".tmo", ""));
                }
                if (this.m_SInputPanel != null)
                {
                    if (this.m_SInputPanel.Enabled == true)
                    {
                        this.m_SInputPanel.Enabled = false;
                    }
                    this.m_SInputPanel.Dispose();
                    this.m_SInputPanel = null;
                }
                GC.Collect();
                Close_ClickEvent();
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                string str = ex.Message;
            }
        }

        //Following method uncheck all the checked items 
        //handled by the event UncheckAll Menu Item
        private void UncheckAllMenuItem_Click(object sender, EventArgs e)
        {


            // Clears every check in the outline first, then shows any rows that Hide Checked had
            // removed, then makes each row's checkbox visible and unchecked, even in bullet view.
            try
            {
                this.OutlineMan.uncheckAll();
                this.OutlineMan.setModifiedFlag(true);
                // ShowCheckedItems runs only when the tree has rows.
                if (m_TreeView.Controls.Count != 0)
                {
                    m_TreeView.ShowCheckedItems();
                }
                for (int i = 1; i < m_TreeView.Controls.Count; i++)//Since outline title is a sdEdit type control, when loaded the first time from main.exe will throw a exception while trying to cast,since it is sdUCItem type
                {
                    ((SDUCItem)m_TreeView.Controls[i]).m_CheckBox.Visible = true;
                }

                for (int i = 1; i < m_TreeView.Controls.Count; i++)
                {
                    ((SDUCItem)m_TreeView.Controls[i]).m_CheckBox.CheckState = CheckState.Unchecked;
                    ((SDUCItem)m_TreeView.Controls[i]).Checked = false;
                }
            }
            catch (Exception ex)
            {
                string str = ex.Message;
                GC.Collect();
            }
        }

        //This method performs the deletion of the checked items
        //on the event DeleteChecked Menu Item
        private void DeleteCheckedMenuItem_Click(object sender, EventArgs e)
        {
            // After confirmation the checked rows leave the tree view and then the outline.
            // ensureNotEmpty(0) keeps at least one item in the outline. If the tree is left with
            // no controls at all, it is rebuilt from the outline by LoadUCTree.
            if (MessageBox.Show("Are you sure you want to delete the checked items.", "Outline Alert", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                m_TreeView.DeleteCheckedItems();
                OutlineMan.deleteAllChecked();
                OutlineMan.ensureNotEmpty(0);
                OutlineMan.setModifiedFlag(true);
                if (m_TreeView.Controls.Count == 0)
                {
                    LoadUCTree();
                }
            }
        }

        //Event that handles the ExpandAll menu item,displays
        //the next leveled expanded items in the treeview
        private void ExpandAllMenuItem_Click(object sender, EventArgs e)
        {
            // With row 0 selected the cast throws. The catch turns that into a no-op, and the tree
            // view and outline are expanded only for a real item position.
            try
            {
                object pos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;

                if (pos.Equals(0) == false)
                {
                    m_TreeView.ExpandAllItems();
                    OutlineMan.ExpandAllNodes();
                    OutlineMan.setModifiedFlag(true);
                }
            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }

            GC.Collect();
        }

        //Event that handles the CollapseAll menu item,hides the
        //previous sub nodes and handles expand collapse flag
        //for the selected index item
        private void CollapseAllMenuItem_Click(object sender, EventArgs e)
        {
            // Handled like ExpandAll: the tree view collapses first, then the outline, and a
            // failed cast on row 0 is dropped.
            try
            {
                object pos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;

                if (pos.Equals(0) == false)
                {
                    m_TreeView.CollapseAllItems();
                    OutlineMan.CollapseAllNodes();
                    OutlineMan.setModifiedFlag(true);
                }
            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }

            GC.Collect();
        }

        //Event that handles the DuplicateMenu Item.
        //It finds for the Item selected in treeview,duplicates the item
        //as news pane.
        private void DuplicateMenuItem_Click(object sender, EventArgs e)
        {
            // The check refuses only a count above 100, so an outline of exactly 100 items can
            // still grow to 101. A leaf item gets a single new row. An item with children is
            // copied with its subtree by DuplicateItem.
            LeftOrRightIndent = 3;
            uint count = OutlineMan.getCount();
            if (count > 100)
            {
                MessageBox.Show("Outline has reached its maximum limit for items.Please save the file or delete few items to continue.",
                    "Outline Alert", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            object pos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;

            if (pos.Equals(0) == false)
            {
                uint childcount = OutlineMan.getChildCount(pos);
                if (childcount == 0)
                {
                    object dupPos = OutlineMan.duplicate(pos);
                    uint lvl = OutlineMan.getAt(dupPos).getLevel();
                    // After AddItemAt, the text of the row just above the selected index is copied
                    // into the selected row, so the duplicate row shows the original's text.
                    m_TreeView.AddItemAt(dupPos, lvl, m_TreeView.SelectedIndex, false);
                    ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Text =
                        ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex - 1]).m_NodeText.Text;

                }
                else
                {
                    OutlineMan.duplicate(pos);
                    m_TreeView.DuplicateItem(m_TreeView.SelectedIndex);
                }
                OutlineMan.setModifiedFlag(true);
            }
        }

        //This method handles the Delete Item menu item
        //and performs the action for selected item
        private void DeleteItemMenuItem_Click(object sender, EventArgs e)
        {
            // The first visible item cannot be deleted, so the outline always keeps a first row.
            // The child count goes to the tree view first, so the rows of the children are removed
            // too. Then the outline deletes the item and the rows from the selected index down are
            // renumbered.
            object pos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;

            if (pos.Equals(0) == false)
            {
                object firstvisible = OutlineMan.getFirstVisible();
                if (firstvisible.Equals(pos) == false)
                {
                    uint chldcount = this.OutlineMan.getChildCount(pos);
                    this.m_TreeView.DeleteItemAt(m_TreeView.SelectedIndex, chldcount);
                    this.OutlineMan.deleteItem(pos);
                    OutlineMan.setModifiedFlag(true);
                    for (int i = m_TreeView.SelectedIndex; i < m_TreeView.Controls.Count; i++)
                    {
                        this.m_TreeView.UpdateNumbering((SDUCItem)m_TreeView.Controls[i]);
                    }
                }
            }
        }

        //Settinh the Options menu item
        private void OptionsSettingsMenuItem_Click(object sender, EventArgs e)
        {
            // Raised with two empty strings; the host handles the settings screen.
            OptionsSettingsMenuItem_ClickEvent(new PassValue("", ""));
        }

        //This method performs the save operation
        //of the file with .tmo extension by calling
        //the event EditForm
        private void SaveSubMenuItem_Click(object sender, EventArgs e)
        {
            // Save path for MODE_MYOUTLINES. It writes title plus ".tmo" with the current
            // category, and closes the form on success. If a template was saved earlier in this
            // session for an outline that was new, the outline is marked new first, so this save
            // does not overwrite the template.
            try
            {
                if (OutlineTitleBox.Text == "")
                {
                    MessageBox.Show("Please give a name to the outline.",
                        "Outline Alert", MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;

                if (savedastemplate == true && Existingfile == false)
                {
                    OutlineMan.setNewFlag(true);
                }

                string titleText = OutlineTitleBox.Text.Trim();
                string category = OutlineMan.getCategoryName();
                SaveViewProperties();

                // The extension here is ".tmo", while SaveAsTemplateSubMenuItem_Click uses ".tmt";
                // the host tells the two kinds apart by it.
                SaveOutlineEvent(new PassValue(titleText + ".tmo", category));

                if (this.m_SInputPanel != null)
                {
                    if (this.m_SInputPanel.Enabled == true)
                    {
                        this.m_SInputPanel.Enabled = false;
                    }
                    this.m_SInputPanel.Dispose();
                    this.m_SInputPanel = null;
                }
                GC.Collect();
                Close_ClickEvent();
            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }
        }

        //Method to add attachment drawing by calling 
        //DisplayDrawingForm
        private void AttachDrawingMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the same dialog path as the drawing indicator on a row, always for the selected
            // row.
            DisplayDrawingForm();
        }

        //Method to add Attachment note by calling
        //DisplayNoteFOrm()
        private void AttachNoteMenuItem_Click(object sender, EventArgs e)
        {
            DisplayNoteForm();
        }

        //Selects the entire text of the marked note
        void SelectAllMenuItem_Click(object sender, EventArgs e)
        {
            // Selects all of the selected row's text and keeps a copy of it in SelectAllText.
            SelectAllText = "";
            SelectAllText = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Text;
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SelectAll();
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Focus();
        }

        //Paste menu item action released
        void PasteMenuItem_Click(object sender, EventArgs e)
        {
            // Records the undo state before the paste: row, caret position, text before the paste
            // and the pasted text. The action is set to 3, so UndoMenuItem_Click can reverse the
            // paste.
            m_textBeforePaste = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Text;
            m_sUndoText = SelectedText;
            m_iUndoAction = 3;
            m_TypedUCItem = (SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex];
            m_iPos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SelectionStart;
           
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Text =
                ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Text.Insert(m_iPos, SelectedText);
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Focus();
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SelectionStart =
                ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.TextLength;
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Height = 0;
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.ResizeControls = true;


            // After the text changes, the row is re-measured. Its height is set to 0 and
            // ResizeControls lets the text box recompute its lines, then the text box and the row
            // are sized to FHeight times LineCount.
            int newwidth = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Width;
            // Line height from the font: Courier New at 14 or 16 adds 7 and other Courier sizes
            // add 6; other faces add 9 at 14 or 16, 8 at 11 or 12 and 7 otherwise. Example: 10 pt
            // Tahoma gives 17, so a three-line row is 51 px high. CutMenuItem_Click and
            // LoadUCTreeView use the same table, so all three must stay in step.
            int FHeight = 0;
            if (FFamily.Name == "Courier New")
            {
                if (FSize == 14 || FSize == 16)
                {
                    FHeight = ((int)FSize) + 7;
                }
                else
                {
                    FHeight = ((int)FSize) + 6;
                }
            }
            else
            {
                if (FSize == 14 || FSize == 16)
                {
                    FHeight = ((int)FSize) + 9;
                }
                else if (FSize == 12 || FSize == 11)
                {
                    FHeight = ((int)FSize) + 8;
                }
                else
                {
                    FHeight = ((int)FSize) + 7;
                }
            }
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Size =
                        new Size(((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Width,
                        FHeight * ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.LineCount);

            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Size =
            new Size(newwidth, FHeight * ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.LineCount);

            // The scroll range is the sum of the line spacing of all rows from 1, and one scroll
            // step is the text height of row 1, so at least one item row must exist.
            float scrolllength = 0;
            for (int i = 1; i < m_TreeView.Controls.Count; i++)
            {
                scrolllength += ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.TotalLineSpacing;

            }

            m_TreeView.Scroller.Maximum = (int)scrolllength;
            m_TreeView.Scroller.SmallChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
            m_TreeView.Scroller.LargeChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
            // Small and large scroll steps end up equal: one text line.
            m_TreeView.Scroller.SmallChange = m_TreeView.Scroller.LargeChange;           
        }

        //To copy the selected text in the textbox
        //Release Copy  action
        void CopyMenuItem_Click(object sender, EventArgs e)
        {
            // m_bCut false makes a later paste undo remove only the pasted text and leave this
            // item alone.
            // A cut still to be undone keeps the item it was made in.
            if (m_iUndoAction != 2)
                m_UndoUCItem = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]);
            m_bCut = false;
            // Only the highlighted text is copied; with nothing selected the clipboard becomes
            // empty and a later paste inserts nothing.
            SelectedText = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SelectedText;
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Focus();
        }

        //Cut menu item action release
        void CutMenuItem_Click(object sender, EventArgs e)
        {
            // Cuts the selection from the selected row. Before the text changes it records the
            // whole text, the caret position and the cut text for undo action 2. Example: "hello
            // world" with "world" selected at 6 becomes "hello ".
            string strFull = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Text;
            SelectedText = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SelectedText;

            //Record info in member variables for implenting undo
            m_sUndoText = SelectedText;
            // m_bCut true tells a following paste undo to restore whole texts rather than remove
            // only the pasted characters.
            m_iUndoAction = 2;
            m_CutFullText = strFull;
            m_bCut = true;
            m_iPos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SelectionStart;
            m_UndoUCItem = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]);

            // Removes the selected characters starting at the selection start, the same position
            // stored in m_iPos, so undo can insert them back at that position.
            string strCut = strFull.Remove(((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SelectionStart, SelectedText.Length);
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Text = strCut;
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Focus();
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Height = 0;
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.ResizeControls = true;
            // Same height and scroll recalculation as after a paste, since the cut can change the
            // number of lines.
            int newwidth = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Width;
            int FHeight = 0;
            if (FFamily.Name == "Courier New")
            {
                if (FSize == 14 || FSize == 16)
                {
                    FHeight = ((int)FSize) + 7;
                }
                else
                {
                    FHeight = ((int)FSize) + 6;
                }
            }
            else
            {
                if (FSize == 14 || FSize == 16)
                {
                    FHeight = ((int)FSize) + 9;
                }
                else if (FSize == 12 || FSize == 11)
                {
                    FHeight = ((int)FSize) + 8;
                }
                else
                {
                    FHeight = ((int)FSize) + 7;
                }
            }
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Size =
                        new Size(((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Width,
                        FHeight * ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.LineCount);

            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Size =
            new Size(newwidth, FHeight * ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.LineCount);

            float scrolllength = 0;
            for (int i = 1; i < m_TreeView.Controls.Count; i++)
            {
                scrolllength += ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.TotalLineSpacing;

            }

            m_TreeView.Scroller.Maximum = (int)scrolllength;
            m_TreeView.Scroller.SmallChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
            m_TreeView.Scroller.LargeChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
            m_TreeView.Scroller.SmallChange = m_TreeView.Scroller.LargeChange;
        }

        #endregion

        #region Toolbar controls
        //this method handles the creation and placement 
        //of the toolbar controls in the form
        void InitializeToolbar()
        {            
            // InitTBar must run first, because every button takes its image from ToolbarImgList by
            // index.
            InitTBar();
            SDToolbar = new Panel();
            this.ImgShowBullet = new PictureBox();
            this.ImgShowChkbox = new PictureBox();
            this.ImgHideChkdItem = new PictureBox();
            this.ImgAddItem = new PictureBox();
            this.ImgIndentRight = new PictureBox();
            this.ImgIndentLeft = new PictureBox();
            this.ImgTrash = new PictureBox();
           
            //Setting properties and assigning events of the Images
            //used in Toolbar
            if (bShowBullet == true)
            {
                // Each view button shows its masked image (7, 8, 9) when its mode is active and
                // its plain image (0, 1, 2) otherwise, the same mapping that UpdateTbar uses.
                ImgShowBullet.Image = ToolbarImgList.Images[7];
            }
            else
            {
                ImgShowBullet.Image = ToolbarImgList.Images[0];
            }
            // Buttons are 24 px square and placed 30 px apart from x = 10, inside a 26 px bar
            // docked at the bottom of the form.
            ImgShowBullet.Location = new System.Drawing.Point(10, 1);
            ImgShowBullet.Name = "ShowBulletBox";
            ImgShowBullet.Size = new System.Drawing.Size(24, 24);
            ImgShowBullet.Click += new EventHandler(this.ImgShowBullet_Click);

            if (bShowChecked == true)
            {
                ImgShowChkbox.Image = ToolbarImgList.Images[8];
            }
            else
            {
                ImgShowChkbox.Image = ToolbarImgList.Images[1];
            }
            ImgShowChkbox.Location = new System.Drawing.Point(40, 1);
            ImgShowChkbox.Name = "ShowChkBox";
            ImgShowChkbox.Size = new System.Drawing.Size(24, 24);
            ImgShowChkbox.Click += new EventHandler(this.ImgShowChkbox_Click);

            if (bHideChecked == true)
            {
                ImgHideChkdItem.Image = ToolbarImgList.Images[9];
            }
            else
            {
                ImgHideChkdItem.Image = ToolbarImgList.Images[2];
            }
            ImgHideChkdItem.Location = new System.Drawing.Point(70, 1);
            ImgHideChkdItem.Name = "HideChkBox";
            ImgHideChkdItem.Size = new System.Drawing.Size(24, 24);
            ImgHideChkdItem.Click += new EventHandler(this.ImgHideChkdItem_Click);

            ImgAddItem.Image = ToolbarImgList.Images[3];
            ImgAddItem.Location = new System.Drawing.Point(100, 1);
            ImgAddItem.Name = "AddItemBox";
            ImgAddItem.Size = new System.Drawing.Size(24, 24);
            ImgAddItem.Click += new EventHandler(this.ImgAddItem_Click);

            ImgIndentLeft.Image = ToolbarImgList.Images[4];
            ImgIndentLeft.Location = new System.Drawing.Point(130, 1);
            ImgIndentLeft.Name = "LeftBox";
            ImgIndentLeft.Size = new System.Drawing.Size(24, 24);
            ImgIndentLeft.Click += new EventHandler(this.ImgIndentLeft_Click);

            ImgIndentRight.Image = ToolbarImgList.Images[5];
            ImgIndentRight.Location = new System.Drawing.Point(160, 1);
            ImgIndentRight.Name = "RightBox";
            ImgIndentRight.Size = new System.Drawing.Size(24, 24);
            ImgIndentRight.Click += new EventHandler(this.ImgIndentRight_Click);

            ImgTrash.Image = ToolbarImgList.Images[6];
            ImgTrash.Location = new System.Drawing.Point(190, 1);
            ImgTrash.Name = "TrashBox";
            ImgTrash.Size = new System.Drawing.Size(24, 24);

            //Adding images to the toolbar and location and size properties
            SDToolbar.Controls.Add(ImgIndentRight);
            SDToolbar.Controls.Add(ImgIndentLeft);
            SDToolbar.Controls.Add(ImgAddItem);
            SDToolbar.Controls.Add(ImgHideChkdItem);
            SDToolbar.Controls.Add(ImgShowChkbox);
            SDToolbar.Controls.Add(ImgShowBullet);
            SDToolbar.Location = new System.Drawing.Point(0, 233);
            SDToolbar.Name = "panel1";
            SDToolbar.BackColor = System.Drawing.Color.LightBlue;
            SDToolbar.Size = new System.Drawing.Size(240, 26);
            SDToolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Controls.Add(SDToolbar);
            // Resets the cursor whenever the form gets focus, which ends a wait cursor left by a
            // save or close.
            this.GotFocus += new EventHandler(this.SDEditForm_GotFocus);
        }

        #endregion

        /// <summary>
        /// Releases the tree view's images, its rows and the tree view itself, then sets the field
        /// to null. After this SDEditForm_Resize returns early, while handlers that use the tree
        /// view directly need it to exist.
        /// </summary>
        public void DisposeAllControls()
        {
            if (m_TreeView != null)
            {
                if (m_TreeView.ImgList != null)
                {
                    m_TreeView.ImgList.Dispose();
                    m_TreeView.ImgList = null;
                }
                m_TreeView.ClearControls();
                m_TreeView.Dispose();
                m_TreeView = null;
                GC.Collect();
            }

        }

        /// <summary>
        /// Redraws the three view buttons from the current flags, using the masked image for the
        /// active mode and the plain image for the others.
        /// </summary>
        public void UpdateTbar()
        {
            if (bShowBullet == true)
            {
                ImgShowBullet.Image = ToolbarImgList.Images[7];
            }
            else
            {
                ImgShowBullet.Image = ToolbarImgList.Images[0];
            }
            if (bShowChecked == true)
            {
                ImgShowChkbox.Image = ToolbarImgList.Images[8];
            }
            else
            {
                ImgShowChkbox.Image = ToolbarImgList.Images[1];
            }
            if (bHideChecked == true)
            {
                ImgHideChkdItem.Image = ToolbarImgList.Images[9];
            }
            else
            {
                ImgHideChkdItem.Image = ToolbarImgList.Images[2];
            }
        }

        private void SDEditForm_GotFocus(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        /*
         * Following method handles the click event of the Add Item button.
         * It performs the action of addiing the item below the selected
         * item in the treeview. The check is done for the maximum limit
         * of items in the outline ie 100 items. Outline class is notified 
         * of the change and is reflected to the treeview if suceessful.
         */
        private void ImgAddItem_Click(object sender, EventArgs e)
        {
            // Image 10 is shown while the add runs; the last statement puts image 3 back.
            ImgAddItem.Image = ToolbarImgList.Images[10];
            uint count = OutlineMan.getCount();
            // The limit check is the same as for Duplicate: a count above 100 is refused, so an
            // outline can grow to 101 items.
            if (count > 100)
            {
                MessageBox.Show("Outline has reached its maximum limit for items.Please save the file or delete few items to continue.",
                    "Outline Alert", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            if (this.m_TreeView.SelectedIndex == 0)
            {
                return;
            }

            object pos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;

            if (pos.Equals(0) == false)
            {
               // The outline inserts the new item after the selected one and makes sure it is
               // visible. Its level sets the indent of the new row that the tree view adds at the
               // selected index.
               object newpos = OutlineMan.insertNew(pos);
       
                OutlineMan.setModifiedFlag(true);
                OutlineMan.ensureVisible(newpos);
                uint lvl = OutlineMan.getAt(newpos).getLevel();
            
                m_TreeView.AddItemAt(newpos, lvl, m_TreeView.SelectedIndex, false);
            }
            ImgAddItem.Image = ToolbarImgList.Images[3];
        }

        /*
         * Following method handles the click event of the Hide Checked Item Button.
         * It performs the action of displaying only non checked item in the treeview
         */
        private void ImgHideChkdItem_Click(object sender, EventArgs e)
        {
            // Turns Hide Checked on: the flags and images are set, the outline is told not to show
            // checked items, and mode 2 is recorded. HideCheckedItems then removes the checked
            // rows, and HideChkdClicked lets a later Show button bring them back.
            ImgHideChkdItem.Image = ToolbarImgList.Images[9];
            ImgShowBullet.Image = ToolbarImgList.Images[0];
            ImgShowChkbox.Image = ToolbarImgList.Images[1];
            bHideChecked = true;
            bShowChecked = false;
            bShowBullet = false;
            OutlineMan.setShowCheckedItems(false);
            this.m_TreeView.m_Row.SetShowCheckBox(true);
            m_ShowItemsMode = 2;
            OutlineMan.getLastVisible();
            m_TreeView.HideCheckedItems();
            HideChkdClicked = true;
            // The rows that remain keep visible checkboxes, so items can still be checked in this
            // mode.
            for (int i = 1; i < m_TreeView.Controls.Count; i++)
            {
                ((SDUCItem)m_TreeView.Controls[i]).m_CheckBox.Visible = true;
            }
        }

        /*
         * Following method handles the click event of the Right Indent Item Button.
         * It performs the action of indenting the item one space right than its
         * original position in the treeview. The check is done for the first item in 
         * the treeview and the action is performed if the previous item level is the
         * same as the current item level. 
         */
        private void ImgIndentRight_Click(object sender, EventArgs e)
        {
            // Moves the selected item one level deeper in the outline first, after
            // canMoveRightItem agrees. The tree view then moves the row to the item's new level,
            // and rows from the selected one down are renumbered, since their numbers depend on
            // the new nesting.
            LeftOrRightIndent = 2;
            if (m_TreeView.SelectedIndex == 0)
            {
                return;
            }
            object pos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;

            if (pos.Equals(0) == false)
            {
                if (this.OutlineMan.canMoveRightItem(pos, 0) == false)
                {
                    return;
                }
                this.OutlineMan.moveRightItem(pos);
                OutlineMan.setModifiedFlag(true);
                OutlineMan.ensureVisible(pos);
                uint lvl = OutlineMan.getAt(pos).getLevel();

                m_TreeView.MoveItemRight(m_TreeView.SelectedIndex, lvl, true);

                for (int i = m_TreeView.SelectedIndex; i < m_TreeView.Controls.Count; i++)
                {
                    this.m_TreeView.UpdateNumbering((SDUCItem)m_TreeView.Controls[i]);
                }
            }
        }

        /*
         * Following method handles the click event of the Left Indent Item Button.
         * It performs the action of indenting the item one space left than its
         * original position in the treeview. 
         */
        private void ImgIndentLeft_Click(object sender, EventArgs e)
        {
            // Moves the selected item one level out, after canMoveLeftItem agrees. The outline
            // moves first and the tree view row follows with the new level, then rows from the
            // selected one down are renumbered.
            LeftOrRightIndent = 1;
            if (m_TreeView.SelectedIndex == 0)
            {
                return;
            }
            object pos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;
            if (pos.Equals(0) == false)
            {
                if (OutlineMan.canMoveLeftItem(pos) == false)
                {
                    return;
                }
                OutlineMan.moveLeftItem(pos);
                OutlineMan.setModifiedFlag(true);
                OutlineMan.ensureVisible(pos);
                uint lvl = OutlineMan.getAt(pos).getLevel();

                m_TreeView.MoveItemLeft(m_TreeView.SelectedIndex, lvl, true);

                for (int i = m_TreeView.SelectedIndex; i < m_TreeView.Controls.Count; i++)
                {
                    this.m_TreeView.UpdateNumbering((SDUCItem)m_TreeView.Controls[i]);
                }
            }
        }

        /*
         * Following method handles the click event of the Show Checked Items Button.
         * It performs the action of displaying both checked and unchecked items
         * with the checkbox as well in the treeview
         */
        private void ImgShowChkbox_Click(object sender, EventArgs e)
        {
            // Switches to Show Checked, mode 0: every item is shown with a visible checkbox. The
            // outline line numbers are brought up to date before the form renumbers and
            // re-lays-out the rows.
            ImgShowChkbox.Image = ToolbarImgList.Images[8];
            ImgShowBullet.Image = ToolbarImgList.Images[0];
            ImgHideChkdItem.Image = ToolbarImgList.Images[2];
            //displaying checkbox selection
            bHideChecked = false;
            bShowChecked = true;
            bShowBullet = false;
            OutlineMan.setShowCheckedItems(true);
            this.m_TreeView.m_Row.SetShowCheckBox(true);
            m_ShowItemsMode = 0;
            OutlineMan.updateAllLineNrs();
            // Hidden rows are brought back only when Hide Checked was the previous mode.
            if (HideChkdClicked == true && m_TreeView.Controls.Count != 0)
            {
                m_TreeView.ShowCheckedItems();
            }
            HideChkdClicked = false;

            for (int i = 1; i < m_TreeView.Controls.Count; i++)//Since outline title is a sdEdit type control, when loaded the first time from main.exe will throw a exception while trying to cast,since it is sdUCItem type
            {
                ((SDUCItem)m_TreeView.Controls[i]).m_CheckBox.Visible = true;
            }

            UpdateNumbering();
        }

        /*
         * Following method handles the click event of the Show Bullet Item Button.
         * It performs the action of displaying both checked and unchecked items
         * without the checkbox in the treeview
         */
        private void ImgShowBullet_Click(object sender, EventArgs e)
        {

            // Switches to Show Bullet, mode 1: every item is shown, checked or not, but the row
            // checkboxes are hidden. The outline line numbers are refreshed before UpdateNumbering
            // re-lays-out the rows.
            ImgShowBullet.Image = ToolbarImgList.Images[7];
            ImgShowChkbox.Image = ToolbarImgList.Images[1];
            ImgHideChkdItem.Image = ToolbarImgList.Images[2];
            bHideChecked = false;
            bShowChecked = false;
            bShowBullet = true;
            OutlineMan.setShowCheckedItems(true);
            this.m_TreeView.m_Row.SetShowCheckBox(false);
            UpdateTbar();
            m_ShowItemsMode = 1;
            OutlineMan.updateAllLineNrs();
            if (HideChkdClicked == true && m_TreeView.Controls.Count != 0)
            {
                m_TreeView.ShowCheckedItems();
            }
            HideChkdClicked = false;
            for (int i = 1; i < m_TreeView.Controls.Count; i++)//Since outline title is a sdEdit type control, when loaded the first time from main.exe will throw a exception while trying to cast,since it is sdUCItem type
            {
                ((SDUCItem)m_TreeView.Controls[i]).m_CheckBox.Visible = false;
            }

            UpdateNumbering();
            GC.Collect();
        }

        /*
         * Deactivating the form leaves it open.
         */
        protected override void SDBaseForm_Deactivate(object sender, EventArgs e)
        {
        }
        #region Initialize Outline Data

        //Get drawing click event
        void SDUCTreeNode_DrawingClickEvent(object NodePos)
        {
            // Row indicator clicks open the same drawing dialog as the menu, for the selected row;
            // any failure is dropped.
            try
            {
                DisplayDrawingForm();
            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }
        }

        //Release Note Click Event
        void SDUCTreeNode_NoteClickEvent(object NodePos)
        {
            try
            {
                DisplayNoteForm();
            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }
        }

        /*
         * Initializes the Toolbar controls
         */
        private void InitTBar()
        {
            // The order of the images sets their indices: 0 to 6 are the plain toolbar images, 7
            // to 9 the masked view images, 10 the masked add image, and 11 and 12 further masked
            // images. Adding, removing or reordering an image shifts every index used in this
            // form.
            ToolbarImgList = new ImageList();
            ToolbarImgList.Images.Add(SELVORIO.SDResources.ShowBullets);
            ToolbarImgList.Images.Add(SELVORIO.SDResources.ShowChecked);
            ToolbarImgList.Images.Add(SELVORIO.SDResources.HideChecked);
            ToolbarImgList.Images.Add(SELVORIO.SDResources.Add);
            ToolbarImgList.Images.Add(SELVORIO.SDResources.Back);
            ToolbarImgList.Images.Add(SELVORIO.SDResources.Forward);
            ToolbarImgList.Images.Add(SELVORIO.SDResources.EmptyFolder);
            ToolbarImgList.Images.Add(SELVORIO.SDResources.ShowBulletsMasked);
            ToolbarImgList.Images.Add(SELVORIO.SDResources.ShowCheckedMasked);
            ToolbarImgList.Images.Add(SELVORIO.SDResources.HideCheckedMasked);
            ToolbarImgList.Images.Add(SELVORIO.SDResources.AddMasked);
            ToolbarImgList.Images.Add(SELVORIO.SDResources.BackMask);
            ToolbarImgList.Images.Add(SELVORIO.SDResources.ForwardMask);
            ToolbarImgList.ImageSize = new System.Drawing.Size(24, 24);
        }

        /*
        Initializing the treeview with the Outline data read 
        from the specific outline .tmo file
         */
        public void LoadUCTree()
        {
            // Rebuilds every row from the outline's visible items. The scroll bar goes at the
            // right edge: at Width - 14 in landscape, and at the fixed x of 226 in portrait.
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle90 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle270)
            {
                m_TreeView.Scroller.Location = new System.Drawing.Point(this.Width - 14, 0);
                m_TreeView.Scroller.Size = new System.Drawing.Size(14, m_TreeView.Height);

            }
            else if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
            {
                m_TreeView.Scroller.Location = new System.Drawing.Point(226, 0);
                m_TreeView.Scroller.Size = new System.Drawing.Size(14, m_TreeView.Height);
            }
            object pos = OutlineMan.getFirstVisible();
            m_TreeView.ClearControls();

            // LoadingTree stays true when this method returns; ShowEditForm sets it back to false
            // after the form is shown.
            m_TreeView.LoadingTree = true;
            m_TreeView.Scroller.Maximum = 0;
            while (!pos.Equals(0))
            {
                uint lvl = 0;
                lvl = OutlineMan.getAt(pos).getLevel();
                // Set before each AddItem, marking the add as part of a full reload rather than an
                // indent.
                LeftOrRightIndent = 3;

                m_TreeView.AddItem(pos, lvl);
                pos = OutlineMan.getNextVisible(pos);
            }


            float scrolllength = 0;
            for (int i = 1; i < m_TreeView.Controls.Count; i++)
            {
                scrolllength += ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.TotalLineSpacing;

            }

            m_TreeView.Scroller.Maximum = (int)scrolllength;
            m_TreeView.Scroller.SmallChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
            m_TreeView.Scroller.LargeChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
            m_TreeView.Scroller.SmallChange = m_TreeView.Scroller.LargeChange;
        }

        /*
        Initializing the treeview with the TreeView properties as set in MMI
         */
        public void LoadUCTreeView(FontFamily FFamily, float FSize, FontStyle FStyle)
        {
            // Scrolls back to the top first, so row positions worked out from y = 0 match what is
            // on screen.
            if (m_TreeView.Scroller.Value != 0)
                m_TreeView.Scroller.Value=0;
            
            try{
            Point location = new Point(this.Left, this.Top);
            int x = 0;
            int y = 0;
            int theight = 0;
            int newwidth = 0;
            int FHeight = 0;

            for(int i = 1;i<m_TreeView.Controls.Count;i++){
                // Returns at once when the row being checked already uses the requested font. If
                // row 1 already matches, no row is changed and the font is not stored in the
                // outline.
                if (((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Font.Name == FFamily.Name &&
                    ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Font.Size == FSize &&
                    ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Font.Style == FStyle)
                {
                    return;
                }
                // Rows are stacked with a 2 px gap, and each one indents 18 px per level from the
                // form's left edge plus 2. Example: Left 0 and level 2 give x = 38. A row at y = 2
                // that is 20 high puts the next row at 24.
                x = location.X + 2 + (((SDUCItem)m_TreeView.Controls[i]).Level * 18);
                y += 2;
                if (i != 0)
                {
                    ((SDUCItem)m_TreeView.Controls[i]).Location = new Point(0, y);
                }
                // The font is built from the form's fields, while the parameters of the same names
                // are used for the checks; FontMenuItem_Click passes the fields, so the two agree.
                Font textFont = new Font(this.FFamily.Name, this.FSize, this.FStyle);
                ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Font = textFont;
                
                m_TreeView.UpdateNumbering(((SDUCItem)m_TreeView.Controls[i]));

                        CyvoFen.SDOutlineItem sdItem = OutlineMan.getAt(((SDUCItem)m_TreeView.Controls[i]).Nodepos);
                        byte nrScheme = m_TreeView.m_NrScheme.getLevelSelection((int)sdItem.getLevel());
                        // Text width is the working-area width times 0.5 when the row has a note
                        // or drawing, otherwise times 0.75, minus 18 px per level. With numbering
                        // on and an indicator of 16 px or more, the extra indicator width is also
                        // taken off. Example: width 240, level 1 and no attachments give 180 - 18
                        // = 162; with a note and a 24 px indicator, 120 - 18 - 8 = 94.
                        if (((SDUCItem)m_TreeView.Controls[i]).HasNote == true || ((SDUCItem)m_TreeView.Controls[i]).HasDrawing == true)
                        {
                            if (nrScheme == 0)
                            {
                                m_TreeView.SetIndicatorBtnDefaultWidth(((SDUCItem)m_TreeView.Controls[i]));
                                ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size =
                                    new Size((int)(Screen.PrimaryScreen.WorkingArea.Width * 0.5 - (((SDUCItem)m_TreeView.Controls[i]).Level * 18)),
                                                  ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size.Height);
                            }
                            else
                            {
                                m_TreeView.SetIndicatorBtnWidth(((SDUCItem)m_TreeView.Controls[i]));
                                if (((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Width >= 16)
                                {
                                    int diff = ((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Width - 16;
                                    ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size =
                                        new Size((int)(Screen.PrimaryScreen.WorkingArea.Width * 0.5 - (((SDUCItem)m_TreeView.Controls[i]).Level * 18) - diff),
                                                  ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size.Height);
                                }
                            }
                        }
                        else if (((SDUCItem)m_TreeView.Controls[i]).HasNote == true && ((SDUCItem)m_TreeView.Controls[i]).HasDrawing == true)
                        {
                            if (nrScheme == 0)
                            {
                                m_TreeView.SetIndicatorBtnDefaultWidth(((SDUCItem)m_TreeView.Controls[i]));
                                ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size =
                                    new Size((int)(Screen.PrimaryScreen.WorkingArea.Width * 0.5 - (((SDUCItem)m_TreeView.Controls[i]).Level * 18)),
                                                  ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size.Height);
                            }
                            else
                            {
                                m_TreeView.SetIndicatorBtnWidth(((SDUCItem)m_TreeView.Controls[i]));
                                if (((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Width >= 16)
                                {
                                    int diff = ((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Width - 16;
                                    ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size =
                                        new Size((int)(Screen.PrimaryScreen.WorkingArea.Width * 0.5 - (((SDUCItem)m_TreeView.Controls[i]).Level * 18) - diff),
                                                  ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size.Height);
                                }
                            }
                        }
                        else
                        {
                            if (nrScheme == 0)
                            {
                                m_TreeView.SetIndicatorBtnDefaultWidth(((SDUCItem)m_TreeView.Controls[i]));
                                ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size =
                                    new Size((int)(Screen.PrimaryScreen.WorkingArea.Width * 0.75 - (((SDUCItem)m_TreeView.Controls[i]).Level * 18)),
                                              ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size.Height);
                            }
                            else
                            {
                                m_TreeView.SetIndicatorBtnWidth(((SDUCItem)m_TreeView.Controls[i]));
                                if (((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Width >= 16)
                                {
                                    int diff = ((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Width - 16;
                                    ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size =
                                        new Size((int)(Screen.PrimaryScreen.WorkingArea.Width * 0.75 - (((SDUCItem)m_TreeView.Controls[i]).Level * 18) - diff),
                                                  ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size.Height);
                                }
                            }
                        }

                        ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Height = 0;
                ((SDUCItem)m_TreeView.Controls[i]).Height = 0;


                ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.ResizeControls = true;
                 // The height is set to 0 and ResizeControls lets the text box measure itself. The
                 // new height is that measured height plus FHeight per line. Example: 17 measured,
                 // 10 pt Tahoma (17), two lines: 17 + 34 = 51.
                 theight = ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Height;
                 newwidth = ((SDUCItem)m_TreeView.Controls[i]).Width;
                 FHeight = 0;
                if (FFamily.Name=="Courier New"){
                    if (FSize == 14 || FSize == 16)
                {
                    FHeight = ((int)FSize) + 7;
                }
                else
                {
                    FHeight = ((int)FSize) + 6;
                }
                }
                else
                {
                    if (FSize == 14 || FSize == 16)
                {
                    FHeight = ((int)FSize) + 9;
                }
                else if (FSize == 12 || FSize == 11)
                {
                    FHeight = ((int)FSize) + 8;
                }
                else
                {
                    FHeight = ((int)FSize) + 7;
                }
                }
                ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size =
                            new Size(((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Width,
                            theight + FHeight * ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.LineCount);

                
                ((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Size =
                  new Size(((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Width, ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Height);

                ((SDUCItem)m_TreeView.Controls[i]).Size =
                 new Size(newwidth, theight + FHeight * ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.LineCount);
                ((SDUCItem)m_TreeView.Controls[i]).SetLocations(x);
                // The next row starts at the bottom of this one, plus the 2 px added at the top of
                // the loop.
                y = ((SDUCItem)m_TreeView.Controls[i]).Location.Y + ((SDUCItem)m_TreeView.Controls[i]).Height;

            }
            y = 0;

            theight = 0;
            newwidth = 0;
            bool bFlag = false;
            if (m_TreeView == null)
            {
                return;
            }
            // Same size rules as SDEditForm_Resize, applied again after the rows change size.
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW= Screen.PrimaryScreen.WorkingArea.Width;
                if (NewH <= 215)
                {
                    bFlag = true;
                }
            }
            else if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle270 ||
                SystemSettings.ScreenOrientation == ScreenOrientation.Angle90)
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
                NewH -= SDToolbar.Height;

            }
            if (bFlag == true)
            {
                OutlineTitleBox.Size = new Size(NewW, OutlineTitleBox.Size.Height);
                m_TreeView.setSize(NewW, (int)(NewH * 0.68));
            }
            else
            {
                OutlineTitleBox.Size = new Size(NewW, OutlineTitleBox.Size.Height);
                
                m_TreeView.setSize(NewW, (int)(NewH * 0.76));
            }

            // The scroll bar is turned on once the last row's top lies below the tree view's
            // height.
            if (m_TreeView.Scroller.Visible == false)
            {
                if (((SDUCItem)m_TreeView.Controls[m_TreeView.Controls.Count - 1]).Location.Y > m_TreeView.Height)
                {
                    m_TreeView.Scroller.Enabled = true;
                    m_TreeView.Scroller.Visible = true;
                }
            }

            float scrolllength = 0;
            for (int i = 1; i < m_TreeView.Controls.Count; i++)
            {
                scrolllength += ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.TotalLineSpacing;

            }

            m_TreeView.Scroller.Maximum = (int)scrolllength;
            m_TreeView.Scroller.SmallChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
            m_TreeView.Scroller.LargeChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
            m_TreeView.Scroller.SmallChange = m_TreeView.Scroller.LargeChange;
           
            
            // The chosen font is stored in the outline together with the screen's vertical DPI, so
            // the font is kept when the outline is saved.
            Graphics graph = this.CreateGraphics();
            OutlineMan.setOutlineFont(FFamily, FSize, FStyle,graph.DpiY);
        }
            catch(Exception ex)
            {
                // Any failure during the refresh is dropped.
                string str = ex.Message;
                GC.Collect();
            }
}

        //Enables or disables the item related menus
        //depending on whether the title box has the focus
        private void UpdateMenus(bool bUpdate)
        {
            // False while the title box has focus, so commands that need a selected row cannot run
            // then.
            ItemMenuItem.Enabled = bUpdate;
            EditMenuItem.Enabled = bUpdate;
            CollapseAllMenuItem.Enabled = bUpdate;
            ExpandAllMenuItem.Enabled = bUpdate;
            DeleteCheckedMenuItem.Enabled = bUpdate;
            UncheckAllMenuItem.Enabled = bUpdate;
        }

        //Stores the current show items mode in the outline
        private void SaveViewProperties()
        {
            // Called by every save path just before the save event, so the outline is saved with
            // the current view mode.
            OutlineMan.SetShowCheckedItems(m_ShowItemsMode);
        }

        //Displays the note form for the selected item
        //and stores the edited note
        public void DisplayNoteForm()
        {
            // Opens the note dialog with the item's existing note. On OK the edited note is
            // stored, the outline is marked modified and the row's note icon is updated from the
            // new text.
            object pos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;
            if (pos.Equals(0) == false)
            {
                string noteText = OutlineMan.getAt(pos).getNoteText();
                SDOutlineNoteForm noteForm = new SDOutlineNoteForm(noteText);
                noteForm.ShowDialog();
                if (noteForm.DialogResult == DialogResult.OK)
                {
                    noteText = noteForm.GetNotesData();
                    OutlineMan.setNote(pos, noteText);
                    OutlineMan.setModifiedFlag(true);
                    m_TreeView.SetNotesIcon(noteText);
                    // The input panel is closed, so the tree view gets back the height the panel
                    // took.
                    if (this.m_SInputPanel != null && this.m_SInputPanel.Enabled == true)
                    {
                        this.m_SInputPanel.Enabled = false;
                    }
                    noteForm.Dispose();
                    noteForm = null;
                }
            }
        }

        //Displays the drawing form for the selected item
        //and stores or clears the drawing
        public void DisplayDrawingForm()
        {
            try
            {
                // An existing drawing is converted from a DIB to a bitmap handle for the dialog;
                // an item without one opens with IntPtr.Zero.
                object pos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;
                if (pos.Equals(0) == false)
                {
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hDib = IntPtr.Zero;
                    if (OutlineMan.getAt(pos).hasDrawing())
                    {
                        hDib = OutlineMan.getAt(pos).getDrawing();
                    }
                    else
                    {
                        hDib = IntPtr.Zero;
                    }
                    if (hDib != IntPtr.Zero)
                    {
                        hBitmap = ConvertDIBtoBitmap(hDib);
                    }
                    SDOutlineNoteForm drawingForm = new SDOutlineNoteForm(hBitmap);
                    drawingForm.ShowDialog();
                    if (drawingForm.DialogResult == DialogResult.OK)
                    {
                        // A modified drawing is read back from the dialog's image file with
                        // BitmapToDIB and stored. A clear stores IntPtr.Zero. Both flags are
                        // checked in turn, so when both are set the clear, which runs second,
                        // decides the result.
                        if (drawingForm.m_Modified == true)
                        {
                            hBitmap = drawingForm.hBitmap;
                            IntPtr newDib = BitmapToDIB(drawingForm.ImagePath, IntPtr.Zero);
                            OutlineMan.setDrawing(pos, newDib);
                            OutlineMan.setModifiedFlag(true);
                            drawingForm.m_Modified = false;
                            m_TreeView.SetDrawingIcon(true);
                        }
                        if (drawingForm.m_Clear == true)
                        {
                            OutlineMan.setDrawing(pos, IntPtr.Zero);
                            OutlineMan.setModifiedFlag(true);
                            drawingForm.m_Clear = false;
                            m_TreeView.SetDrawingIcon(false);
                        }
                        if (this.m_SInputPanel != null && this.m_SInputPanel.Enabled == true)
                        {
                            this.m_SInputPanel.Enabled = false;
                        }
                        drawingForm.Dispose();
                        drawingForm = null;
                    }
                }
            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }
            GC.Collect();
        }

        
        /*
         * The function handles the number generation depending upon the different
         * levels and schemes set in the scheme view.
         */
        public void UpdateNumbering()
        {
            // Renumbers every row and resets its text width and indent, without changing row
            // heights or positions. Widths come from m_TreeView.Formsize, times 0.55 for a row
            // with a note or drawing and 0.75 otherwise, minus 18 px per level. Example: Formsize
            // 240, level 1, with a note and no numbering: 132 - 18 = 114.
            Point location = new Point(this.Left, this.Top);
            int x = 0;
            for (int i = 1; i < m_TreeView.Controls.Count; i++)
            {
                SDUCItem listItem = ((SDUCItem)m_TreeView.Controls[i]);
                this.m_TreeView.UpdateNumbering(listItem);

                CyvoFen.SDOutlineItem sdItem = OutlineMan.getAt(listItem.Nodepos);
                byte nrScheme = m_TreeView.m_NrScheme.getLevelSelection((int)sdItem.getLevel());
                if (listItem.HasNote == true || listItem.HasDrawing == true)
                {
                    if (nrScheme == 0)
                    {
                        m_TreeView.SetIndicatorBtnDefaultWidth(listItem);
                        listItem.m_NodeText.Size =
                            new Size((int)(m_TreeView.Formsize * 0.55 - (listItem.Level * 18)),
                                          listItem.m_NodeText.Size.Height);
                    }
                    else
                    {
                        m_TreeView.SetIndicatorBtnWidth(listItem);
                        if (listItem.m_IndicatorBtn.Width >= 16)
                        {
                            int diff = listItem.m_IndicatorBtn.Width - 16;
                            listItem.m_NodeText.Size =
                                new Size((int)(m_TreeView.Formsize * 0.55 - (listItem.Level * 18) - diff), listItem.m_NodeText.Size.Height);
                        }
                    }
                }
                else if (listItem.HasNote == true && listItem.HasDrawing == true)
                {
                    if (nrScheme == 0)
                    {
                        m_TreeView.SetIndicatorBtnDefaultWidth(listItem);
                        listItem.m_NodeText.Size =
                            new Size((int)(m_TreeView.Formsize * 0.55 - (listItem.Level * 18)),
                                          listItem.m_NodeText.Size.Height);
                    }
                    else
                    {
                        m_TreeView.SetIndicatorBtnWidth(listItem);
                        if (listItem.m_IndicatorBtn.Width >= 16)
                        {
                            int diff = listItem.m_IndicatorBtn.Width - 16;
                            listItem.m_NodeText.Size =
                                new Size((int)(m_TreeView.Formsize * 0.55 - (listItem.Level * 18) - diff), listItem.m_NodeText.Size.Height);
                        }
                    }
                }
                else
                {
                    if (nrScheme == 0)
                    {
                        m_TreeView.SetIndicatorBtnDefaultWidth(listItem);
                        listItem.m_NodeText.Size =
                            new Size((int)(m_TreeView.Formsize * 0.75 - (listItem.Level * 18)),
                                         listItem.m_NodeText.Size.Height);
                    }
                    else
                    {
                        m_TreeView.SetIndicatorBtnWidth(listItem);
                        if (listItem.m_IndicatorBtn.Width >= 16)
                        {
                            int diff = listItem.m_IndicatorBtn.Width - 16;
                            listItem.m_NodeText.Size =
                                new Size((int)(m_TreeView.Formsize * 0.75 - (listItem.Level * 18) - diff), listItem.m_NodeText.Size.Height);
                        }
                    }
                }
                // Each row is indented 18 px per level from the form's left edge plus 2, the same
                // rule that LoadUCTreeView uses.
                x = location.X + 2 + (listItem.Level * 18);
                listItem.SetLocations(x);

            }


        }
        #endregion

        /// <summary>
        /// Shows the form when it loads.
        /// </summary>
        protected override void Form_Load(object sender, EventArgs e)
        {
            this.Visible = true;
        }

        /*
         * The methods handles the closed event for the main file.
         * The window needs to be closed in a graceful way and the
         * save event should be performed thereby releasing all
         * memory resources
         */

        bool PromptOnce;
        /// <summary>
        /// Every close is cancelled here. The input panel is released, and the first time the user
        /// is asked whether to save. No goes to Close_ClickEvent. Yes goes to SaveSubMenuItem_Click
        /// in MODE_MYOUTLINES and to SaveMenuItem_Click otherwise, and each of those calls
        /// Close_ClickEvent itself once the save succeeds.
        /// </summary>
        protected override void Form_Closed(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            if (this.m_SInputPanel != null)
            {
                if (this.m_SInputPanel.Enabled == true)
                {
                    this.m_SInputPanel.Enabled = false;
                }
                this.m_SInputPanel.Dispose();
                this.m_SInputPanel = null;
            }
            GC.Collect();
            // After the first prompt, later closes only repeat the cancel and clean-up;
            // ShowEditForm clears PromptOnce for the next time the form is shown.
            if (PromptOnce == true)
            {
                return;
            }
            PromptOnce = true;
            if (MessageBox.Show("Do you want to save this Outline?",
                    "Outline Alert", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
            {
                Cursor.Current = Cursors.WaitCursor;
                Close_ClickEvent();
            } 
            else if (this.m_mode == (int)TelvaRo.MODE_Enum.MODE_MYOUTLINES)
            {
                SaveSubMenuItem_Click(this, new EventArgs());
            }
            else
            {
                SaveMenuItem_Click(this, new EventArgs());
            }           
        }
    }
}
