/*
 * Runs the editor window for one outline: a title box on top, a tree of item rows below it, and a
 * two-level menu of item, edit, view and settings commands. The constructor stores the outline
 * manager and colours and then calls Initialize to build the title box and menus. Init then
 * creates the tree view, and InitialUpdate loads the display mode, font and numbering from the
 * outline before the rows are loaded. Keys and menu commands both act on the row that
 * m_TreeView.SelectedIndex names. Menu commands change the outline through OutlineMan first or
 * last, then update the tree view and refresh the row numbers. The three display flags
 * (bShowBullet, bShowChecked, bHideChecked), m_ShowItemsMode and the View check marks are kept in
 * step by each display command and by Init.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Microsoft.Win32;
using CyvoFen;
using SELVORIO;

namespace TelvaRo
{
    public partial class SDEditForm : SDOutlineForm
    {

        //Event for closing the Edit form and return to OutlinerForm when close is clicked
        public static event CloseFormEventHandler Close_ClickEvent;
        /// <summary>
        /// First top-level menu entry. In mode 0 it gets Save and Save As Template as sub-items; in
        /// other modes it has no sub-items, so its own Click handler is what runs.
        /// </summary>
        private System.Windows.Forms.MenuItem SaveMenuItem;
        /// <summary>
        /// Second top-level entry. It holds the Category, Settings, Item, Edit and View submenus,
        /// followed by Cancel.
        /// </summary>
        private System.Windows.Forms.MenuItem MenuMenuItem;
        #region "Font"
        /// <summary>
        /// Point size used for the row text. InitialUpdate sets it to 10 for a new outline;
        /// otherwise it is derived from the stored font height and capped at 12.
        /// </summary>
        float FSize = 10;
        #endregion
        /// <summary>
        /// Settings submenu. Font and Print are always in it; Options and Export are added only
        /// when m_mode is not 1.
        /// </summary>
        private System.Windows.Forms.MenuItem SettingsMenuItem;
        private System.Windows.Forms.MenuItem UndoMenuItem;
        private System.Windows.Forms.MenuItem FontMenuItem;
        private System.Windows.Forms.MenuItem BeamMenuItem;
        private System.Windows.Forms.MenuItem ViewMenuItem;
        private System.Windows.Forms.MenuItem IndentRightMenuItem;
        private System.Windows.Forms.MenuItem IndentLeftMenuItem;
        /// <summary>
        /// The display commands Show Checked Item, Show Bullet and Hide Checked Item act as a radio
        /// group. Each handler checks itself and clears the other two, matching m_ShowItemsMode 0,
        /// 1 and 2.
        /// </summary>
        private System.Windows.Forms.MenuItem ShowCheckedItemMenuItem;
        private System.Windows.Forms.MenuItem ShowBulletMenuItem;

        /// <summary>
        /// Selecting this hides checked rows, keeps check boxes visible, and sets HideChkdClicked
        /// so that a later Show command restores the hidden rows.
        /// </summary>
        private System.Windows.Forms.MenuItem HideCheckedItemMenuItem;

        /// <summary>
        /// Inserts a new outline item at the selected row, unless the outline already holds more
        /// than 100 items.
        /// </summary>
        private System.Windows.Forms.MenuItem AddNewItemMenuItem;
        private System.Windows.Forms.MenuItem Seperator4MenuItem;
        private System.Windows.Forms.MenuItem Seperator5MenuItem;
        #region "Members"
        /// <summary>
        /// Numbering scheme shared with the tree view. Init creates it empty (numberSelectionNone),
        /// and InitialUpdate loads the outline's numbering bytes and divider into it.
        /// </summary>
        public SDLineNrScheme m_lineNrScheme;
        /// <summary>
        /// Static, so it is shared by every edit form. While it is false, the next ScrollText call
        /// takes the shrink-and-step-back path and then sets it to true; after that, ScrollText
        /// takes the grow path.
        /// </summary>
        public static bool OnceScroll = false;
        #endregion
        /// <summary>
        /// True when the constructor finds the outline is not new, false for a newly created
        /// outline.
        /// </summary>
        private bool ExistingFile;
        public int nCurrentLinePos;
        #region "Constructors"

        /// <summary>
        /// Native entry points in SDFileIO.dll, bound with the Winapi calling convention. They pass
        /// and return raw handles as IntPtr.
        /// </summary>
        [DllImport("SDFileIO.dll", CallingConvention = CallingConvention.Winapi, EntryPoint = "DIBToBitmap")]
        public static extern IntPtr DIBToBitmap(IntPtr hBitmap, IntPtr hPal);

        [DllImport("SDFileIO.dll", CallingConvention = CallingConvention.Winapi, EntryPoint = "ConvertDIBtoBitmap")]
        public static extern IntPtr ConvertDIBtoBitmap(IntPtr hDib);

        /// <summary>
        /// Platform system-metrics call from coredll.dll. CheckOrientation returns its result
        /// unchanged.
        /// </summary>
        [DllImport("coredll.dll", CallingConvention = CallingConvention.Winapi, EntryPoint = "GetSystemMetrics")]
        public static extern int GetSystemMetrics(int nIndex);
        [DllImport("SDFileIO.dll", CallingConvention = CallingConvention.Winapi, EntryPoint = "GetOutlineFontNew")]
        private static extern IntPtr GetOutlineFontNew(IntPtr pDbObject);
        #endregion
        #region FONT


        #endregion
        /// <summary>
        /// Builds the whole editor in a fixed order. Fields are set, Initialize builds the controls
        /// and menus, the category menu is set up, the title is read, and Init loads the tree. The
        /// form is shown only after all of that. TmoCount is incremented once per form and names
        /// untitled outlines: if it was 2 before, a new outline is titled "Untitled3".
        /// </summary>
        public SDEditForm(CyvoFen.SDOutlineMan m_Outline, int mode, Color AppBackgroundcolor, Color AppAltertextcolor, Color AppAlternatingcolor, bool AutoCheck)
            : base()
        {
            // Shows the wait cursor while the tree is built, since loading every row can take a
            // while.
            Cursor.Current = Cursors.WaitCursor;
            OutlineMan = m_Outline;
            m_mode = mode;
            BgdColor = AppBackgroundcolor;
            AltColor = AppAlternatingcolor;
            AltTextColor = AppAltertextcolor;
            AutoChk = AutoCheck;
            TmoCount = TmoCount + 1;
            // Initialize creates the menu objects, including the sixteen category items and the
            // Category entry, so it runs before InitializeCategoryMenu.
            Initialize();
            InitializeCategoryMenu();
            if (OutlineMan != null)
            {
                // The title comes from the outline. It is replaced by the numbered "Untitled" name
                // when the outline is new, and is then copied into the title box.
                OutlineMan.GetOutlineTitle(out Title);
                if (OutlineMan.isNew())
                {
                    Title = "Untitled" + TmoCount.ToString();
                }
              
                OutlineTitleBox.Text = Title;
                // Passes the constructor's AutoCheck setting to the outline manager before the
                // rows are created by Init.
                OutlineMan.SetAutoCheckMode(AutoChk);
                InitializeToolbar();               
                //Init must always be the last call 
                Init();
            }
            // For a new outline, focus goes to the title box with all its text selected, so the
            // first keystrokes replace the generated "Untitled" name.
            if (OutlineMan.isNew())
            {
                OutlineTitleBox.Focus();
                OutlineTitleBox.SelectAll();
                ExistingFile = false;
            }
            else
            {
                ExistingFile = true;
            }
            // State that other handlers of the form read: no template save yet, the editor counts
            // as active, and the one-time prompt has not been given.
            savedastemplate = false;
            b_EditformActive = true;
            PromptOnce = false;
            base.Show();
            // Cleared only after Init has loaded the rows and the form is shown, so the tree view
            // treats everything before this point as loading.
            m_TreeView.LoadingTree = false;

        }
        /// <summary>
        /// Builds the controls and menus once, after base.Initialize. It creates the title box and
        /// every menu item, gives each its text (most from SDResources), and wires the Click
        /// handlers. It then arranges the items into submenus according to m_mode and subscribes to
        /// the form's key, resize, undo and scroll events.
        /// </summary>
        private void Initialize()
        {
            base.Initialize();
            
            #region "Outline Text"
            // The title box sits at the top edge, full form width and 16 pixels high. Init places
            // the tree view at y = 28, below it.
            OutlineTitleBox = new TextBox();
            OutlineTitleBox.Location = new System.Drawing.Point(0, 0);
            OutlineTitleBox.Size = new System.Drawing.Size(this.Width, 16);
            OutlineTitleBox.Text = Title;
            OutlineTitleBox.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 8, System.Drawing.FontStyle.Bold);
            OutlineTitleBox.BackColor = Color.White;
            OutlineTitleBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // Limits the outline title to 32 characters. AcceptsReturn and Multiline are off, so
            // Enter does not add a line here.
            OutlineTitleBox.MaxLength = 32;
            OutlineTitleBox.AcceptsReturn = false;
            OutlineTitleBox.AcceptsTab = false;
            OutlineTitleBox.TabIndex = 1;
            OutlineTitleBox.BorderStyle = BorderStyle.None;
            OutlineTitleBox.Multiline = false;
            OutlineTitleBox.SelectAll();
            // Focus changes on the title box drive menu enabling. LostFocus re-enables the row
            // commands through UpdateMenus(true).
            OutlineTitleBox.GotFocus += new EventHandler(OutlineTitleBox_GotFocus);
            OutlineTitleBox.LostFocus += new EventHandler(OutlineTitleBox_LostFocus);
            OutlineTitleBox.TextChanged += new EventHandler(OutlineTitleBox_TextChanged);
            #endregion

            // Several of these fields (CancelMenuItem, ItemMenuItem, the Cut/Copy/Paste items,
            // Seperator1-3) are declared elsewhere in the partial class. They are all created here
            // before any text or handler is set.
            SaveMenuItem = new MenuItem();
            MenuMenuItem = new MenuItem();
            CancelMenuItem = new MenuItem();
            SaveSubMenuItem = new MenuItem();
            SaveAsTemplateSubMenuItem = new MenuItem();
            ItemMenuItem = new MenuItem();
            EditMenuItem = new MenuItem();
            SettingsMenuItem = new MenuItem();
            DeleteCheckedMenuItem = new MenuItem();
            UncheckAllMenuItem = new MenuItem();
            ExpandAllMenuItem = new MenuItem();
            CollapseAllMenuItem = new MenuItem();
            DuplicateMenuItem = new MenuItem();
            DeleteItemMenuItem = new MenuItem();
            AttachNoteMenuItem = new MenuItem();
            AttachDrawingMenuItem = new MenuItem();
            UndoMenuItem = new MenuItem();
            CutMenuItem = new MenuItem();
            CopyMenuItem = new MenuItem();
            PasteMenuItem = new MenuItem();
            SelectAllMenuItem = new MenuItem();
            FontMenuItem = new MenuItem();
            PrintMenuItem = new MenuItem();
            BeamMenuItem = new MenuItem();
            ExportMenuItem = new MenuItem();

            OptionsSettingsMenuItem = new MenuItem();

            ViewMenuItem = new MenuItem();
            IndentLeftMenuItem = new MenuItem();
            IndentRightMenuItem = new MenuItem();
            ShowBulletMenuItem = new MenuItem();
            ShowCheckedItemMenuItem = new MenuItem();
            HideCheckedItemMenuItem = new MenuItem();

            AddNewItemMenuItem = new MenuItem();
            MoveItemUpMenuItem = new MenuItem();
            MoveItemDownMenuItem = new MenuItem();
            Seperator1MenuItem = new MenuItem();
            Seperator2MenuItem = new MenuItem();
            Seperator3MenuItem = new MenuItem();
            Seperator4MenuItem = new MenuItem();
            Seperator5MenuItem = new MenuItem();

            // 
            // SaveMenuItem
            // 
            this.SaveMenuItem.Text = SDResources.SDEDITFRMSTR1;
            this.MenuMenuItem.Text = "Menu";



            #region "SaveSubMenuItem"
            // The Save sub-item uses the same resource text as its parent SaveMenuItem.
            SaveSubMenuItem.Text = SDResources.SDEDITFRMSTR1;
            #endregion

            #region "SaveAsSubMenuItem"
            SaveAsTemplateSubMenuItem.Text = SDResources.SDEDITFRMSTR2;
            #endregion

            #region "ItemMenuItem"

            ItemMenuItem.Text = SDResources.SDEDITFRMSTR10;
            #endregion

            #region "EditMenuItem"

            EditMenuItem.Text = SDResources.SDEDITFRMSTR9;
            #endregion

            #region "SettingsMenuItem"

            SettingsMenuItem.Text = SDResources.SDEDITFRMSTR8;
            #endregion

            #region "DeleteCheckedMenuItem"

            DeleteCheckedMenuItem.Text = SDResources.SDEDITFRMSTR7;

            #endregion

            #region "UncheckAllMenuItem"

            UncheckAllMenuItem.Text = SDResources.SDEDITFRMSTR6;
            #endregion

            #region "ExpandAllMenuItem"

            ExpandAllMenuItem.Text = SDResources.SDEDITFRMSTR5;
            #endregion

            #region "CollapseAllMenuItem"

            CollapseAllMenuItem.Text = SDResources.SDEDITFRMSTR4;
            #endregion

            #region "DuplicateMenuItem"

            DuplicateMenuItem.Text = SDResources.SDEDITFRMSTR20;
            #endregion

            #region "DeleteItemMenuItem"

            DeleteItemMenuItem.Text = SDResources.SDEDITFRMSTR21;
            #endregion

            #region "AttachNoteMenuItem"

            AttachNoteMenuItem.Text = SDResources.SDEDITFRMSTR22;
            #endregion

            #region "AttachDrawingMenuItem"

            AttachDrawingMenuItem.Text = SDResources.SDEDITFRMSTR23;
            #endregion

            #region "UndoMenuItem"

            UndoMenuItem.Text = SDResources.SDEDITFRMSTR14;
            #endregion

            #region "CutMenuItem"

            CutMenuItem.Text = SDResources.SDEDITFRMSTR15;
            #endregion

            #region "CopyMenuItem"

            CopyMenuItem.Text = SDResources.SDEDITFRMSTR16;
            #endregion

            #region "PasteMenuItem"

            PasteMenuItem.Text = SDResources.SDEDITFRMSTR17;
            #endregion

            #region "SelectAllMenuItem"

            SelectAllMenuItem.Text = SDResources.SDEDITFRMSTR18;
            #endregion

            #region "FontMenuItem"

            FontMenuItem.Text = SDResources.SDFONTSTR1;
            #endregion

            #region "PrintMenuItem"

            PrintMenuItem.Text = SDResources.SDEDITFRMSTR11;

            #endregion

            #region "BeamMenuItem"

            BeamMenuItem.Text = SDResources.IDS_MENU_OPTIONS_BEAM;
            #endregion

            #region "ExportMenuItem"

            ExportMenuItem.Text = SDResources.SDEDITFRMSTR13;
            #endregion

            #region "OptionsSettingsMenuItem"

            OptionsSettingsMenuItem.Text = SDResources.SDEDITFRMSTR3;
            #endregion

            #region "CancelMenuItem"

            CancelMenuItem.Text = SDResources.SDBEAMSTR7;
            #endregion

            #region "MoveItemUpMenuItem"

            MoveItemUpMenuItem.Text = "Move Up";
            #endregion

            #region "MoveItemDownMenuItem"

            MoveItemDownMenuItem.Text = "Move Down";
            #endregion

			#region "SeperatorsMenuItem"

			// A MenuItem whose text is a single hyphen is drawn as a separator line, not as a
			// command.
			Seperator1MenuItem.Text = "-";

			Seperator2MenuItem.Text = "-";

			Seperator3MenuItem.Text = "-";

			Seperator4MenuItem.Text = "-";

			Seperator5MenuItem.Text = "-";

			#endregion

			#region "ViewMenuItem"
			ViewMenuItem.Text = "View";
            #endregion

            #region "IndentLeftMenuItem"
            IndentLeftMenuItem.Text = "Move Left";
            #endregion

            #region "IndentRightMenuItem"
            IndentRightMenuItem.Text = "Move Right";
            #endregion

            #region "AddNewItemMenuItem"
            AddNewItemMenuItem.Text = "Add New Item";
            #endregion

            #region "ShowBulletMenuItem"
            ShowBulletMenuItem.Text = "Show Bullet";
            #endregion

            #region "ShowCheckedItemMenuItem"
            ShowCheckedItemMenuItem.Text = "Show Checked Item";
            #endregion

            #region "HideCheckedItemMenuItem"
            HideCheckedItemMenuItem.Text = "Hide Checked Item";
            #endregion

            // Each command is wired exactly once here. Because Initialize runs once per form,
            // every click reaches its handler once.
            CutMenuItem.Click += new EventHandler(CutMenuItem_Click);
            CopyMenuItem.Click += new EventHandler(CopyMenuItem_Click);
            PasteMenuItem.Click += new EventHandler(PasteMenuItem_Click);
            SelectAllMenuItem.Click += new EventHandler(SelectAllMenuItem_Click);
            AttachNoteMenuItem.Click += new EventHandler(AttachNoteMenuItem_Click);
            AttachDrawingMenuItem.Click += new EventHandler(AttachDrawingMenuItem_Click);
            SaveSubMenuItem.Click += new EventHandler(SaveSubMenuItem_Click);
            SaveMenuItem.Click += new EventHandler(SaveMenuItem_Click);
            SaveAsTemplateSubMenuItem.Click += new EventHandler(SaveAsTemplateSubMenuItem_Click);
            DeleteItemMenuItem.Click += new EventHandler(DeleteItemMenuItem_Click);
            DuplicateMenuItem.Click += new EventHandler(DuplicateMenuItem_Click);
            CollapseAllMenuItem.Click += new EventHandler(CollapseAllMenuItem_Click);
            ExpandAllMenuItem.Click += new EventHandler(ExpandAllMenuItem_Click);
            DeleteCheckedMenuItem.Click += new EventHandler(DeleteCheckedMenuItem_Click);
            UncheckAllMenuItem.Click += new EventHandler(UncheckAllMenuItem_Click);
            FontMenuItem.Click += new EventHandler(FontMenuItem_Click);
            BeamMenuItem.Click += new EventHandler(BeamMenuItem_Click);
            PrintMenuItem.Click += new EventHandler(PrintMenuItem_Click);
            CancelMenuItem.Click += new EventHandler(CancelMenuItem_Click);
            AddNewItemMenuItem.Click += new EventHandler(AddNewItemMenuItem_Click);
            ShowBulletMenuItem.Click += new EventHandler(ShowBulletMenuItem_Click);
            ShowCheckedItemMenuItem.Click += new EventHandler(ShowCheckedItemMenuItem_Click);
            HideCheckedItemMenuItem.Click += new EventHandler(HideCheckedItemMenuItem_Click);
            IndentRightMenuItem.Click += new EventHandler(IndentRightMenuItem_Click);
            IndentLeftMenuItem.Click += new EventHandler(IndentLeftMenuItem_Click);
            OptionsSettingsMenuItem.Click += new EventHandler(OptionsSettingsMenuItem_Click);
            MoveItemDownMenuItem.Click += new EventHandler(MoveItemDownMenuItem_Click);
            MoveItemUpMenuItem.Click += new EventHandler(MoveItemUpMenuItem_Click);
            UndoMenuItem.Click += new EventHandler(UndoMenuItem_Click);
            ExportMenuItem.Click += new EventHandler(ExportMenuItem_Click);

            #region "Categories"
            // Sixteen category items, each with its own Click handler. Their texts are left unset
            // here.
            this.CategoryMenuItem = new System.Windows.Forms.MenuItem();
            CategoryMenuItem.Text = "Category";
            this.CategoryMenuItem1 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem1.Click += new System.EventHandler(this.CategoryMenuItem1_Click);
            
            this.CategoryMenuItem2 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem2.Click += new System.EventHandler(this.CategoryMenuItem2_Click);
            
            this.CategoryMenuItem3 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem3.Click += new System.EventHandler(this.CategoryMenuItem3_Click);

            this.CategoryMenuItem4 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem4.Click += new System.EventHandler(this.CategoryMenuItem4_Click);

            this.CategoryMenuItem5 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem5.Click += new System.EventHandler(this.CategoryMenuItem5_Click);

            this.CategoryMenuItem6 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem6.Click += new System.EventHandler(this.CategoryMenuItem6_Click);

            this.CategoryMenuItem7 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem7.Click += new System.EventHandler(this.CategoryMenuItem7_Click);

            this.CategoryMenuItem8 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem8.Click += new System.EventHandler(this.CategoryMenuItem8_Click);

            this.CategoryMenuItem9 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem9.Click += new System.EventHandler(this.CategoryMenuItem9_Click);

            this.CategoryMenuItem10 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem10.Click += new System.EventHandler(this.CategoryMenuItem10_Click);

            this.CategoryMenuItem11 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem11.Click += new System.EventHandler(this.CategoryMenuItem11_Click);

            this.CategoryMenuItem12 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem12.Click += new System.EventHandler(this.CategoryMenuItem12_Click);

            this.CategoryMenuItem13 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem13.Click += new System.EventHandler(this.CategoryMenuItem13_Click);

            this.CategoryMenuItem14 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem14.Click += new System.EventHandler(this.CategoryMenuItem14_Click);

            this.CategoryMenuItem15 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem15.Click += new System.EventHandler(this.CategoryMenuItem15_Click);

            this.CategoryMenuItem16 = new System.Windows.Forms.MenuItem();
            this.CategoryMenuItem16.Click += new System.EventHandler(this.CategoryMenuItem16_Click);
            #endregion

            // Each submenu is cleared and then filled in a fixed order, which is the order shown
            // to the user. The Item menu reads: add, duplicate, delete, separator, move
            // up/down/left/right, separator, note, drawing.
            ItemMenuItem.MenuItems.Clear();
            ItemMenuItem.MenuItems.Add(AddNewItemMenuItem);
            ItemMenuItem.MenuItems.Add(DuplicateMenuItem);
            ItemMenuItem.MenuItems.Add(DeleteItemMenuItem);
            ItemMenuItem.MenuItems.Add(this.Seperator1MenuItem);
            ItemMenuItem.MenuItems.Add(this.MoveItemUpMenuItem);
            ItemMenuItem.MenuItems.Add(this.MoveItemDownMenuItem);
            ItemMenuItem.MenuItems.Add(this.IndentLeftMenuItem);
            ItemMenuItem.MenuItems.Add(this.IndentRightMenuItem);
            ItemMenuItem.MenuItems.Add(this.Seperator2MenuItem);
            ItemMenuItem.MenuItems.Add(this.AttachNoteMenuItem);
            ItemMenuItem.MenuItems.Add(this.AttachDrawingMenuItem);
            EditMenuItem.MenuItems.Clear();
            EditMenuItem.MenuItems.Add(UndoMenuItem);
            EditMenuItem.MenuItems.Add(this.CutMenuItem);
            EditMenuItem.MenuItems.Add(this.CopyMenuItem);
            EditMenuItem.MenuItems.Add(this.PasteMenuItem);
            EditMenuItem.MenuItems.Add(this.SelectAllMenuItem);
            SettingsMenuItem.MenuItems.Clear();
            // Mode 1 gets a reduced Settings menu with only Font and Print. Options and Export are
            // added only in the other modes.
            if (m_mode != 1)
            {
                SettingsMenuItem.MenuItems.Add(OptionsSettingsMenuItem);
            }
            SettingsMenuItem.MenuItems.Add(this.FontMenuItem);
            SettingsMenuItem.MenuItems.Add(this.PrintMenuItem);
            if (m_mode != 1)
                SettingsMenuItem.MenuItems.Add(this.ExportMenuItem);
            ViewMenuItem.MenuItems.Clear();
            ViewMenuItem.MenuItems.Add(ShowBulletMenuItem);
            ViewMenuItem.MenuItems.Add(ShowCheckedItemMenuItem);
            ViewMenuItem.MenuItems.Add(HideCheckedItemMenuItem);
			ViewMenuItem.MenuItems.Add(this.Seperator5MenuItem);
			ViewMenuItem.MenuItems.Add(this.DeleteCheckedMenuItem);
            ViewMenuItem.MenuItems.Add(this.UncheckAllMenuItem);
            ViewMenuItem.MenuItems.Add(this.ExpandAllMenuItem);
            ViewMenuItem.MenuItems.Add(this.CollapseAllMenuItem);
            
            this.MenuMenuItem.MenuItems.Clear();
            this.MenuMenuItem.MenuItems.Add(CategoryMenuItem);
            this.MenuMenuItem.MenuItems.Add(SettingsMenuItem);
            this.MenuMenuItem.MenuItems.Add(ItemMenuItem);
            this.MenuMenuItem.MenuItems.Add(this.EditMenuItem);
            this.MenuMenuItem.MenuItems.Add(ViewMenuItem);
            this.MenuMenuItem.MenuItems.Add(CancelMenuItem);

            SaveMenuItem.MenuItems.Clear();
            // Only mode 0 gets the Save and Save As Template sub-items. In any other mode
            // SaveMenuItem stays a single command that raises its own Click.
            if (this.m_mode == 0)
            {
                SaveMenuItem.MenuItems.Add(this.SaveSubMenuItem);
                SaveMenuItem.MenuItems.Add(this.SaveAsTemplateSubMenuItem);
            }           

            // The main menu is rebuilt with exactly two top-level items, Save and Menu, and is
            // assigned to the form.
            BaseFormMainMenu.MenuItems.Clear();
            BaseFormMainMenu.MenuItems.Add(this.SaveMenuItem);
            BaseFormMainMenu.MenuItems.Add(this.MenuMenuItem);
            this.Menu = BaseFormMainMenu;
            //
            this.AutoScroll = false;
            this.Anchor = AnchorStyles.Left;
            // Scales the layout by screen DPI, so fixed pixel sizes such as the 16-pixel title box
            // are adjusted on denser screens.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Text = "Outline Editor";
            this.AutoScroll = false;
            //            
            this.Controls.Add(OutlineTitleBox);
            
            // The resize handler sizes the tree view. Init also calls it directly, before the rows
            // are loaded.
            this.Resize += new EventHandler(SDEditForm_Resize);
            // UndoEvent and ScrollText are static events, so each edit form adds its handler and
            // is kept reachable by them until Dispose takes it off.
            SDUCItem.UndoEvent += new SDUCItem.UndoDelegate(SDUCItem_UndoEvent);
            // KeyDown decides which keys the default handling may still act on, and KeyUp does the
            // arrow and Enter navigation. The two work as a pair.
            this.KeyUp += new KeyEventHandler(SDEditForm_KeyUp);
            this.KeyDown +=new KeyEventHandler(SDEditForm_KeyDown);
            SDUCTextBox.ScrollText += new SDUCTextBox.TextBoxEventHandler(SDUCTextBox_ScrollText);
            // A Graphics object for the form, created once and kept in Creategraphic.
            Creategraphic = this.CreateGraphics();
        }

        #region "Keyboard"
        /// <summary>
        /// Marks every key but Delete, Home and End as handled, so the default key handling does
        /// not also move focus or the caret. SDEditForm_KeyUp does the rest of the navigation;
        /// those three, which it lacks, are left to the text box. A Delete is not recorded for
        /// Undo, so, as after Enter, there is nothing left to undo.
        /// </summary>
        private void SDEditForm_KeyDown(object sender, KeyEventArgs e)
        {
            // For example, Down gives Handled = true, so the text box caret is not also moved.
            // Home gives Handled = false, so the text box moves its own caret.
            e.Handled = e.KeyCode != Keys.Delete && e.KeyCode != Keys.Home && e.KeyCode != Keys.End;
            if (e.KeyCode == Keys.Delete)
                m_iUndoAction = -1;
        }

        /// <summary>
        /// A disposed editor leaves the static UndoEvent and ScrollText, which would otherwise keep
        /// it and call its handlers, whose tree DisposeAllControls has taken away.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A new delegate for the same method on the same instance compares equal, so -=
            // removes exactly the handler this form added.
            SDUCItem.UndoEvent -= new SDUCItem.UndoDelegate(SDUCItem_UndoEvent);
            SDUCTextBox.ScrollText -= new SDUCTextBox.TextBoxEventHandler(SDUCTextBox_ScrollText);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Forwards the index to GetSystemMetrics and returns the raw metric. The caller chooses
        /// which metric to ask for.
        /// </summary>
        private int CheckOrientation(int Index)
        {
            return GetSystemMetrics(Index);

        }
        #endregion
        /// <summary>
        /// Handles the static ScrollText event from any SDUCTextBox. First it sums the heights of
        /// rows 1 to SelectedIndex; for SelectedIndex 3, those are Controls[1..3]. One scroll step
        /// is the TextHeight of row 1. Any exception is caught and ignored, so a failed adjustment
        /// leaves the scroller as it was.
        /// </summary>
        private void SDUCTextBox_ScrollText()
        {
            try
            {
                if (m_TreeView != null)
                {
                    int height = 0;
                    for (int i = 0; i < m_TreeView.SelectedIndex; i++)
                    {
                        height = height + m_TreeView.Controls[i + 1].Height;
                    }
                    // First path: if all rows now fit (the total height is less than the view
                    // height), the scroller is reset and hidden. If it still has a non-zero value,
                    // it is moved back by one step. OnceScroll is then set so that later calls
                    // take the other path.
                    if (!OnceScroll)
                    {
                        int Totalheight = 0;
                        // The loop starts at 1 because rows begin at Controls index 1.
                        for (int i = 1; i < m_TreeView.Controls.Count; i++)
                        {
                            Totalheight = Totalheight + m_TreeView.Controls[i].Height;
                        }
                        //After removing text ,Scrollbar will be disabled since Total height<this.height. Else only basic part of the text be will displayed.
                        if (Totalheight < m_TreeView.Height && m_TreeView.Scroller.Visible)
                        {
                            m_TreeView.Scroller.Value = 0;
                            m_TreeView.Scroller.Enabled = false;
                            m_TreeView.Scroller.Visible = false;
                        }
                        if (m_TreeView.Scroller.Value != 0)
                        {
                            m_TreeView.Scroller.Value = m_TreeView.Scroller.Value - (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
                        }
                        OnceScroll = true;
                    }
                    else
                    {
                        // Second path: if the selected row's bottom is below the view and the
                        // scroller is hidden, the scroller is shown.
                        if (height > m_TreeView.Height && !m_TreeView.Scroller.Visible)
                        {
                            m_TreeView.Scroller.Enabled = true;
                            m_TreeView.Scroller.Visible = true;
                            OnceScroll = true;
                        }
                        if (m_TreeView.Scroller.Visible)
                        {
                            // Each call extends Maximum by one step. Value then moves down one
                            // step only while the selected row's bottom is past the view and Value
                            // is not already at Maximum.
                            m_TreeView.Scroller.Maximum = m_TreeView.Scroller.Maximum + (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
                            if (height > m_TreeView.Size.Height && m_TreeView.Scroller.Value != m_TreeView.Scroller.Maximum)
                            {
                                m_TreeView.Scroller.Value = m_TreeView.Scroller.Value + (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        #region "Outline Text"
        #endregion
        #region "Movement"

        /// <summary>
        /// Arrow and Enter navigation is done here by hand, because KeyDown marks those keys
        /// handled. Rows start at Controls index 1, and SelectedIndex names the current row. Within
        /// a row, focus moves among checkbox, indicator button, text, note and drawing. The focused
        /// part is shown black, and the part being left is reset to white.
        /// </summary>
        private void SDEditForm_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // With no tree view loaded, no navigation is done, but the key is still marked
                // handled at the end.
                if (m_TreeView == null)
                    return;
                // Down: the guard skips a SelectedIndex beyond the last row. From the title box,
                // focus goes to the first row with the caret at its start.
                if (e.KeyValue == (int)Keys.Down)
                {
                    if (m_TreeView.SelectedIndex > m_TreeView.Controls.Count - 1)
                        return;
                    if (OutlineTitleBox.Focused)
                    {
                        ((SDUCItem)m_TreeView.Controls[1]).m_NodeText.Focus();
                        ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SetFirstSelection();
                        ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.ScrollToCaret();
                    }
                    else
                    {
                        // If the checkbox, note, drawing or indicator has focus, its highlight is
                        // reset to white and focus returns to the row's text first. The caret
                        // decision below then applies to the text.
                        SDUCItem ucItem = (SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex];
                        if (ucItem.m_CheckBox.Focused)
                        {
                            ucItem.m_CheckBox.BackColor = Color.White;
                            ucItem.m_NodeText.Focus();
                        }
                        if (ucItem.m_Note.Focused)
                        {
                            ucItem.m_Note.BackColor = Color.White;
                            ucItem.m_NodeText.Focus();
                        }
                        if (ucItem.m_Drawing.Focused)
                        {
                            ucItem.m_Drawing.BackColor = Color.White;
                            ucItem.m_NodeText.Focus();
                        }
                        if (ucItem.m_IndicatorBtn.Focused)
                        {
                            ucItem.m_IndicatorBtn.BackColor = Color.White;
                            ucItem.m_NodeText.Focus();
                        }
                        // A single-line row always passes Down on to the next row's text.
                        // SetFirstSelection and ScrollToCaret are then applied to the row
                        // SelectedIndex names.
                        if (ucItem.m_NodeText.LineCount == 1)
                        {
                            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex + 1]).m_NodeText.Focus();
                            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SetFirstSelection();
                            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.ScrollToCaret();
                        }
                        else
                        {
                            // In a multi-line row, Down leaves the row only from the last line.
                            // With 3 lines, CaretLine 2 equals LineCount - 1 and moves to the next
                            // row; CaretLine 0 or 1 stays in the row, and SetSelection moves the
                            // caret down.
                            int pos = ucItem.m_NodeText.CaretLine;
                            if (pos == ucItem.m_NodeText.LineCount - 1)
                            {
                                MovetoNext = true;
                            }
                            else
                            {
                                MovetoNext = false;
                            }
                            if (MovetoNext)
                            {
                                ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex + 1]).m_NodeText.Focus();
                                ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SetFirstSelection();
                                ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.ScrollToCaret();
                                // MovetoNext is only a scratch flag for this decision and is
                                // cleared once it has been used.
                                MovetoNext = false;
                            }
                            else
                                if (!(m_TreeView.SelectedIndex == m_TreeView.Controls.Count - 1 && pos == ucItem.m_NodeText.LineCount - 1))
                                {
                                    ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SetSelection();
                                    ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.ScrollToCaret();
                                }
                        }

                    }
                    // Adds the text heights of rows 1 to SelectedIndex to find how far down the
                    // selected row ends.
                    int height = 0;
                    int i;
                    for (i = 1; i < m_TreeView.SelectedIndex + 1; i++)
                    {
                        height = height + ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Height;
                    }
                    SDUCItem s1 = (SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex];
                    int pos1 = s1.m_NodeText.CaretLine;
                    // Once that bottom is below the view, the scroller advances by one text line.
                    // It advances 10 pixels more when the caret is on the row's first line, that
                    // is, just after entering a new row. With TextHeight 14, that is 24 on entry
                    // and 14 within a row.
                    if (height > m_TreeView.Height && m_TreeView.Scroller.Visible)
                    {
                        if (pos1 == 0)
                        {
                            m_TreeView.Scroller.Value = m_TreeView.Scroller.Value + (int)((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.TextHeight + 10;
                        }
                        else
                        {
                            m_TreeView.Scroller.Value = m_TreeView.Scroller.Value + (int)((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.TextHeight;
                        }
                    }

                    // On the last line of the last row, the scroller moves by the row's
                    // TotalLineSpacing as well, so the end of the text comes into view.
                    if (m_TreeView.SelectedIndex == m_TreeView.Controls.Count - 1 && pos1 == s1.m_NodeText.LineCount - 1 && m_TreeView.Scroller.Visible)
                    {
                        m_TreeView.Scroller.Value = m_TreeView.Scroller.Value + (int)((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.TotalLineSpacing;
                    }
                    return;
                }
                else
                    if (e.KeyValue == (int)Keys.Up)
                    {
                        // Up: the same index guard as Down. When the title box has focus, only the
                        // scroller adjustments below run.
                        if (m_TreeView.SelectedIndex > m_TreeView.Controls.Count - 1)
                            return;
                        if (!OutlineTitleBox.Focused)
                        {
                            // The caret line is read before any focus change, so the decisions
                            // below use the line the caret was on when Up was pressed.
                            SDUCItem s1 = (SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex];
                            int pos1 = s1.m_NodeText.CaretLine;
                            if (s1.m_CheckBox.Focused)
                            {
                                s1.m_CheckBox.BackColor = Color.White;
                                s1.m_NodeText.Focus();
                            }
                            if (s1.m_Note.Focused)
                            {
                                s1.m_Note.BackColor = Color.White;
                                s1.m_NodeText.Focus();
                            }
                            if (s1.m_Drawing.Focused)
                            {
                                s1.m_Drawing.BackColor = Color.White;
                                s1.m_NodeText.Focus();
                            }
                            if (s1.m_IndicatorBtn.Focused)
                            {
                                s1.m_IndicatorBtn.BackColor = Color.White;
                                s1.m_NodeText.Focus();
                            }
                            // From the top line of the first row, Up returns to the title box, and
                            // a visible scroller goes back to its minimum.
                            if (m_TreeView.SelectedIndex == 1 && pos1 == 0)
                            {
                                OutlineTitleBox.Focus();
                                if (m_TreeView.Scroller.Visible)
                                {
                                    m_TreeView.Scroller.Value = m_TreeView.Scroller.Minimum;
                                }
                            }
                            else
                                if (s1.m_NodeText.LineCount == 1)
                                {
                                    ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex - 1]).m_NodeText.Focus();
                                    ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SetLastSelectionForKeyup();
                                    ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.ScrollToCaret();
                                }
                                else
                                {
                                    int pos = s1.m_NodeText.CaretLine;
                                    if (pos == 0)
                                    {
                                        MovetoNext = true;
                                    }
                                    else
                                    {
                                        MovetoNext = false;
                                    }
                                    if (MovetoNext && m_TreeView.SelectedIndex > 1)
                                    {
                                        ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex - 1]).m_NodeText.Focus();
                                        ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SetLastSelectionForKeyup();
                                        ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.ScrollToCaret();
                                        MovetoNext = false;
                                    }
                                    else
                                    {
                                        ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SetSelectionForKeyup();
                                        ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.ScrollToCaret();
                                    }
                                }
                        }
                        // Steps the scroller back one text line, but never below Minimum. With
                        // Value 10 and TextHeight 14, Math.Max gives Minimum instead of -4.
                        if (m_TreeView.Scroller.Value != 0 && m_TreeView.Scroller.Visible)
                        {
                            m_TreeView.Scroller.Value = Math.Max(m_TreeView.Scroller.Minimum, m_TreeView.Scroller.Value - (int)((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.TextHeight);
                        }
                        SDUCItem s2 = (SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex];
                        int pos2 = s2.m_NodeText.CaretLine;
                        // At the top of the first row, the scroller is forced to 0, so the list is
                        // shown from its start.
                        if (m_TreeView.SelectedIndex == 1 && pos2 == 0 && m_TreeView.Scroller.Visible)
                        {
                            m_TreeView.Scroller.Value = 0;
                        }
                        return;
                    }
                    else  // Left
                        if (e.KeyValue == (int)Keys.Left)
                        {
                            // Because KeyDown marks Left as handled, the caret is moved by hand,
                            // one place left and never below 0. The title box case does not
                            // return, so the row checks below still run.
                            if (OutlineTitleBox.Focused)
                            {
                                if (OutlineTitleBox.SelectionStart != 0)
                                    OutlineTitleBox.SelectionStart = OutlineTitleBox.SelectionStart - 1;
                            }
                            SDUCItem ucItem = (SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex];
                            if (ucItem.m_NodeText.Focused)
                            {
                                if (ucItem.m_NodeText.SelectionStart != 0)
                                    ucItem.m_NodeText.SelectionStart = ucItem.m_NodeText.SelectionStart - 1;
                            }
                            // Leftward order within a row runs drawing, note, text, indicator,
                            // checkbox. Leaving the note puts the caret at the end of the text.
                            // Leaving the drawing goes to the note when there is one, otherwise to
                            // the end of the text.
                            if (ucItem.m_Note.Focused)
                            {
                                ucItem.m_Note.BackColor = Color.White;
                                ucItem.m_NodeText.Focus();
                                ucItem.m_NodeText.SelectionStart = ucItem.m_NodeText.TextLength;
                            }
                            else if (ucItem.m_Drawing.Focused && ucItem.HasNote)
                            {
                                ucItem.m_Drawing.BackColor = Color.White;
                                ucItem.m_Note.Focus();
                                ucItem.m_Note.BackColor = Color.Black;
                            }
                            else if (ucItem.m_Drawing.Focused && !ucItem.HasNote)
                            {
                                ucItem.m_Drawing.BackColor = Color.White;
                                ucItem.m_NodeText.Focus();
                                ucItem.m_NodeText.SelectionStart = ucItem.m_NodeText.TextLength;
                            }
                            else if (ucItem.m_NodeText.SelectionStart == 0 && ucItem.HasChildren && !ucItem.m_IndicatorBtn.Focused)
                            {
                                ucItem.m_IndicatorBtn.Focus();
                                ucItem.m_IndicatorBtn.BackColor = Color.Black;
                            }
                            else if (ucItem.m_NodeText.SelectionStart == 0 && !ucItem.HasChildren)
                            {
                                if (ucItem.m_CheckBox.Visible)
                                {
                                    ucItem.m_CheckBox.Focus();
                                    ucItem.m_CheckBox.BackColor = Color.Black;
                                }
                            }
                            else if (ucItem.m_IndicatorBtn.Focused && ucItem.m_CheckBox.Visible && ucItem.m_CheckBox.Visible)
                            {
                                ucItem.m_CheckBox.Focus();
                                ucItem.m_CheckBox.BackColor = Color.Black;
                                ucItem.m_IndicatorBtn.BackColor = Color.White;
                            }
                        }
                        else   // Right
                            if (e.KeyValue == (int)Keys.Right)
                            {

                                // Right in the title box moves the caret one place right, stopping
                                // at the text length.
                                if (OutlineTitleBox.Focused)
                                {
                                    if (OutlineTitleBox.SelectionStart != OutlineTitleBox.Text.Length)
                                        OutlineTitleBox.SelectionStart = OutlineTitleBox.SelectionStart + 1;

                                }
                                SDUCItem ucItem = (SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex];
                                // From the drawing, Right moves to the next row's text. On the
                                // last row it returns without changing the highlight.
                                if (ucItem.m_Drawing.Focused)
                                {
                                    if (m_TreeView.SelectedIndex >= m_TreeView.Controls.Count - 1)
                                        return;
                                    ucItem.m_Drawing.BackColor = Color.White;
                                    ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex + 1]).m_NodeText.Focus();
                                }
                                else if (ucItem.m_Note.Focused && ucItem.HasDrawing)
                                {
                                    ucItem.m_Note.BackColor = Color.White;
                                    ucItem.m_Drawing.Focus();
                                    ucItem.m_Drawing.BackColor = Color.Black;
                                }
                                else if (ucItem.m_Note.Focused && !ucItem.HasDrawing)
                                {
                                    if (m_TreeView.SelectedIndex + 1 > m_TreeView.Controls.Count - 1)
                                        return;
                                    ucItem.m_Note.BackColor = Color.White;
                                    ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex + 1]).m_NodeText.Focus();
                                }
                                else if (ucItem.m_IndicatorBtn.Focused)
                                {
                                    ucItem.m_NodeText.Focus();
                                    ucItem.m_IndicatorBtn.BackColor = Color.White;
                                    ucItem.m_NodeText.SelectionStart = 0;

                                }
                                else if (ucItem.m_CheckBox.Focused && ucItem.HasChildren)
                                {
                                    ucItem.m_IndicatorBtn.Focus();
                                    ucItem.m_IndicatorBtn.BackColor = Color.Black;
                                    ucItem.m_CheckBox.BackColor = Color.White;
                                }
                                else if (ucItem.m_CheckBox.Focused && !ucItem.HasChildren)
                                {
                                    ucItem.m_NodeText.Focus();
                                    ucItem.m_CheckBox.BackColor = Color.White;
                                    ucItem.m_NodeText.SelectionStart = 0;
                                }
                                else if (ucItem.m_NodeText.SelectionStart == ucItem.m_NodeText.TextLength && ucItem.HasNote)
                                {
                                    ucItem.m_Note.Focus();
                                    ucItem.m_Note.BackColor = Color.Black;
                                }
                                else if (ucItem.m_NodeText.SelectionStart == ucItem.m_NodeText.TextLength && !ucItem.HasNote && ucItem.HasDrawing)
                                {
                                    ucItem.m_Drawing.Focus();
                                    ucItem.m_Drawing.BackColor = Color.Black;
                                }
                                // Because Right is marked handled in KeyDown, the caret in the
                                // text is moved by hand, one place at a time, stopping at the end.
                                if (ucItem.m_NodeText.Focused)
                                {
                                    if (ucItem.m_NodeText.SelectionStart != ucItem.m_NodeText.Text.Length)
                                        ucItem.m_NodeText.SelectionStart = ucItem.m_NodeText.SelectionStart + 1;
                                }
                            }
                            else if (e.KeyValue == (int)Keys.Enter)
                            {
                                // Enter acts on whichever part of the selected row has focus. Note
                                // and drawing open their forms, the indicator calls
                                // ChangeNodeState, and the checkbox toggles. The checks are
                                // separate ifs, and each one tests focus again after the previous
                                // step.
                                SDUCItem ucItem = (SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex];
                                if (ucItem.m_Note.Focused)
                                {
                                    DisplayNoteForm();
                                }
                                if (ucItem.m_Drawing.Focused)
                                {
                                    DisplayDrawingForm();
                                }
                                if (ucItem.m_IndicatorBtn.Focused)
                                {
                                    m_TreeView.ChangeNodeState();
                                }
                                if (ucItem.m_CheckBox.Focused)
                                {
                                    // Toggles the check state and puts the caret at the start of
                                    // the row's text.
                                    if (!ucItem.m_CheckBox.Checked)
                                    {
                                        ucItem.m_CheckBox.Checked = true;
                                    }
                                    else
                                    {
                                        ucItem.m_CheckBox.Checked = false;
                                    }
                                    ucItem.m_NodeText.SelectionStart = 0;
                                }
                                // Sets the shared SDUCTextBox.bFirst flag;
                                // AddNewItemMenuItem_Click sets it as well.
                                SDUCTextBox.bFirst = true;
                                // As with Down, when the selected row ends below the view, the
                                // scroller advances, here by the row's full text box height.
                                int height = 0;
                                for (int i = 1; i < m_TreeView.SelectedIndex + 1; i++)
                                {
                                    height = height + ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Height;
                                }
                                if (height > m_TreeView.Height && m_TreeView.Scroller.Visible)
                                {
                                    m_TreeView.Scroller.Value = m_TreeView.Scroller.Value + (int)((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Height;
                                }
                            }
            }
            catch (Exception x)
            {
                // The exception message is read into a local and dropped. Navigation simply stops
                // at the failing step.
                String mesg = x.Message;
            }
            // Marks every key as handled, whichever branch ran and whether or not it threw.
            e.Handled = true;
        }
        #endregion
        #region "Category"

        /// <summary>
        /// Clears the check mark on all sixteen category items in one place.
        /// </summary>
        private void UncheckCategoryMenuItems()
        {
            this.CategoryMenuItem1.Checked = false;
            this.CategoryMenuItem2.Checked = false;
            this.CategoryMenuItem3.Checked = false;
            this.CategoryMenuItem4.Checked = false;
            this.CategoryMenuItem5.Checked = false;
            this.CategoryMenuItem6.Checked = false;
            this.CategoryMenuItem7.Checked = false;
            this.CategoryMenuItem8.Checked = false;
            this.CategoryMenuItem9.Checked = false;
            this.CategoryMenuItem10.Checked = false;
            this.CategoryMenuItem11.Checked = false;
            this.CategoryMenuItem12.Checked = false;
            this.CategoryMenuItem13.Checked = false;
            this.CategoryMenuItem14.Checked = false;
            this.CategoryMenuItem15.Checked = false;
            this.CategoryMenuItem16.Checked = false;
        }

        #endregion
#region "Private Methods"

        /// <summary>
        /// Records the last typing action reported by any SDUCItem, for one level of undo. The
        /// position, action code and text all refer to the row that raised the event, the selected
        /// one while it is typed in (m_TypedUCItem).
        /// </summary>
        private void SDUCItem_UndoEvent(int iPos, int iundoAction, string sUndoText)
        {
            // Uses as, so if SelectedIndex names a control that is not an SDUCItem, m_TypedUCItem
            // becomes null, not throwing.
            m_TypedUCItem = m_TreeView.Controls[m_TreeView.SelectedIndex] as SDUCItem;
            m_iPos = iPos;
            m_iUndoAction = iundoAction;
            m_sUndoText = sUndoText;
        }
        /// <summary>
        /// Item, Edit and four Options commands act on rows, so they are disabled while the title
        /// box has focus.
        /// </summary>
        private void OutlineTitleBox_LostFocus(object sender, EventArgs e)
        {
            // Calls UpdateMenus, not the UpdateMenu method defined at the end of this file.
            UpdateMenus(true);
        }

        /// <summary>
        /// Stores the same three undo values as SDUCItem_UndoEvent but leaves m_TypedUCItem as it
        /// is.
        /// </summary>
        private void SDUCTreeNode_UndoEventNode(int iPos, int iundoAction, string sUndoText)
        {
            m_iPos = iPos;
            m_iUndoAction = iundoAction;
            m_sUndoText = sUndoText;
        }
        #endregion
        #region "Menu"

        /// <summary>
        /// Move Down: the row is moved in the tree view first, then in the outline, and then every
        /// row from 1 to the end is renumbered. It is refused while checked items are hidden
        /// (bHideChecked) or when the outline reports the move is not possible.
        /// </summary>
        private void MoveItemDownMenuItem_Click(object sender, EventArgs e)
        {
            object root = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;
            // Nodepos is an object, so Equals(0) is true only when it holds a boxed int zero. That
            // position is skipped.
            if (!root.Equals(0))  // This may not be necessary
            {
                if (OutlineMan.canMoveDownItem(root) && !bHideChecked)
                {
                    m_TreeView.MoveItemDown(m_TreeView.SelectedIndex);
                    OutlineMan.moveDownItem(root);
                    OutlineMan.setModifiedFlag(true);
                    for (int i = 1; i < m_TreeView.Controls.Count; i++)
                    {
                        SDUCItem s = (SDUCItem)m_TreeView.Controls[i];
                        m_TreeView.UpdateNumbering(s);
                    }
                }
            }
        }

        /// <summary>
        /// Move Left: unlike Move Down, the outline is changed first. The tree row then moves to
        /// the new level read from the outline. Only rows from the selected one to the end are
        /// renumbered, since rows above it keep their numbers.
        /// </summary>
        private void IndentLeftMenuItem_Click(object sender, EventArgs e)
        {
            object root = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;
            if (!root.Equals(0))  // This may not be necessary
            {
                if (OutlineMan.canMoveLeftItem(root))
                {
                    OutlineMan.moveLeftItem(root);
                    OutlineMan.setModifiedFlag(true);
                    OutlineMan.ensureVisible(root);
                    uint level = OutlineMan.getAt(root).getLevel();
                    m_TreeView.MoveItemLeft(m_TreeView.SelectedIndex, level, true);
                    for (int i = m_TreeView.SelectedIndex; i < m_TreeView.Controls.Count; i++)
                    {
                        SDUCItem s = (SDUCItem)m_TreeView.Controls[i];
                        m_TreeView.UpdateNumbering(s);
                    }
                }
            }

        }

        /// <summary>
        /// Move Right follows the same steps as Move Left: check, move in the outline, mark
        /// modified, read the new level, move the tree row, renumber from the selected row onward.
        /// </summary>
        private void IndentRightMenuItem_Click(object sender, EventArgs e)
        {
            object root = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;
            if (!root.Equals(0))  // This may not be necessary
            {
                if (OutlineMan.canMoveRightItem(root, 0))
                {
                    OutlineMan.moveRightItem(root);
                    OutlineMan.setModifiedFlag(true);
                    OutlineMan.ensureVisible(root);
                    uint level = OutlineMan.getAt(root).getLevel();
                    m_TreeView.MoveItemRight(m_TreeView.SelectedIndex, level, true);
                    for (int i = m_TreeView.SelectedIndex; i < m_TreeView.Controls.Count; i++)
                    {
                        SDUCItem s = (SDUCItem)m_TreeView.Controls[i];
                        m_TreeView.UpdateNumbering(s);
                    }
                }
            }
        }

        /// <summary>
        /// Switches to display mode 2. The outline stops showing checked items, check boxes stay
        /// on, and checked rows are hidden in the tree view. Focus goes to the first row that is
        /// still visible, with the caret at its start, and the scroller returns to the top.
        /// </summary>
        private void HideCheckedItemMenuItem_Click(object sender, EventArgs e)
        {
            ShowBulletMenuItem.Checked = false;
            ShowCheckedItemMenuItem.Checked = false;
            HideCheckedItemMenuItem.Checked = true;
            bHideChecked = true;
            bShowChecked = false;
            bShowBullet = false;
            OutlineMan.setShowCheckedItems(false);
            m_TreeView.m_Row.SetShowCheckBox(true);
            m_ShowItemsMode = 2;
            OutlineMan.getLastVisible();
            m_TreeView.HideCheckedItems();
            for (int i = 1; i < m_TreeView.Controls.Count; i++)
            {
                if (((SDUCItem)m_TreeView.Controls[i]).Visible)
                {
                    ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Focus();
                    ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.SelectionStart = 0;
                    break;
                }
            }

            // Records that rows were hidden, so Show Checked Item and Show Bullet know to call
            // ShowCheckedItems and bring them back.
            HideChkdClicked = true;
            //To show the CheckBoxes
            for (int j = 1; j < m_TreeView.Controls.Count; j++)
            {
                ((SDUCItem)m_TreeView.Controls[j]).m_CheckBox.Visible = true;
            }
            if (m_TreeView.Scroller.Visible)
            {
                m_TreeView.Scroller.Value = m_TreeView.Scroller.Minimum;
            }
        }

        /// <summary>
        /// Switches to display mode 0 with checked items and check boxes shown. Line numbers are
        /// recomputed in the outline, and the row numbering is refreshed afterwards.
        /// </summary>
        private void ShowCheckedItemMenuItem_Click(object sender, EventArgs e)
        {
            ShowBulletMenuItem.Checked = false;
            ShowCheckedItemMenuItem.Checked = true;
            HideCheckedItemMenuItem.Checked = false;
            bHideChecked = false;
            bShowChecked = true;
            bShowBullet = false;
            OutlineMan.setShowCheckedItems(true);
            m_TreeView.m_Row.SetShowCheckBox(true);
            m_ShowItemsMode = 0;
            OutlineMan.updateAllLineNrs();
            // Rows are restored only if they were hidden by Hide Checked Item and the tree has
            // controls. The flag is then cleared in either case.
            if (HideChkdClicked && m_TreeView.Controls.Count != 0)
            {
                m_TreeView.ShowCheckedItems();
            }
            HideChkdClicked = false;
            for (int i = 1; i < m_TreeView.Controls.Count; i++)
            {
                ((SDUCItem)m_TreeView.Controls[i]).m_CheckBox.Visible = true;
            }
            UpdateNumbering();
        }

        /// <summary>
        /// Switches to display mode 1. Checked items are shown, but row check boxes are hidden, so
        /// rows appear with bullets. It then restores hidden rows as Show Checked Item does.
        /// </summary>
        private void ShowBulletMenuItem_Click(object sender, EventArgs e)
        {
            ShowBulletMenuItem.Checked = true;
            ShowCheckedItemMenuItem.Checked = false;
            HideCheckedItemMenuItem.Checked = false;
            bHideChecked = false;
            bShowChecked = false;
            bShowBullet = true;
            OutlineMan.setShowCheckedItems(true);
            m_TreeView.m_Row.SetShowCheckBox(false);
            m_ShowItemsMode = 1;
            OutlineMan.updateAllLineNrs();
            if (HideChkdClicked && m_TreeView.Controls.Count != 0)
            {
                m_TreeView.ShowCheckedItems();
            }
            HideChkdClicked = false;
            for (int i = 1; i < m_TreeView.Controls.Count; i++)
            {
                ((SDUCItem)m_TreeView.Controls[i]).m_CheckBox.Visible = false;
            }
            UpdateNumbering();
            // Forces a full garbage collection after the rows have been rebuilt.
            System.GC.Collect();
        }
        #endregion
        #region "Editing"
        /// <summary>
        /// Refuses the insert when the outline already has more than 100 items. A count of 100
        /// still allows one more, so the outline can reach 101 items, and the next attempt at 101
        /// shows the alert.
        /// </summary>
        private void AddNewItemMenuItem_Click(object sender, EventArgs e)
        {
            uint count = OutlineMan.getCount();
            if (count > 100)
            {
                MessageBox.Show("Outline has reached its maximum limit for items.Please save the file or delete few items to continue.", "Outline Alert", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            object root = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;
            if (!root.Equals(0))  // This may not be necessary
            {
                // The new node is created in the outline after the selected node. The tree view
                // then adds a row for it at the selected index, using the node's level.
                object newNode = OutlineMan.insertNew(root);
                OutlineMan.setModifiedFlag(true);
                OutlineMan.ensureVisible(newNode);
                uint level = OutlineMan.getAt(newNode).getLevel();
                m_TreeView.AddItemAt(newNode, level, m_TreeView.SelectedIndex, false);//Pass level not count
            }
            // bFirst is set even when no node was added.
            SDUCTextBox.bFirst = true;
        }
        #region "DisplayingForms"
        #endregion
        #region "DisplayingForms"
        #endregion
        #endregion
        #region Toolbar Methods
        #endregion

        /// <summary>
        /// Creates the tree view and loads it; the constructor calls this last. Resize sizes the
        /// view before InitialUpdate, which needs m_TreeView.m_Row and sets its font. The view is
        /// then added to the form and the rows are loaded. The View check marks are set to match
        /// the final m_ShowItemsMode.
        /// </summary>
        private void Init()
        {
            m_lineNrScheme = new SDLineNrScheme(NumberingSelectionType.numberSelectionNone);
            m_TreeView = new SDUCTreeView(OutlineMan, m_lineNrScheme);
            // Placed at y = 28, below the 16-pixel title box.
            m_TreeView.Location = new Point(0, 28);
            SDEditForm_Resize(this, EventArgs.Empty);
            InitialUpdate();
            this.Controls.Add(m_TreeView);
            // Mode 2 loads the rows as in mode 0, with checked items shown, and then hides them.
            // Rows for checked items therefore exist and can be restored later. HideChkdClicked is
            // set so that a later Show command calls ShowCheckedItems.
            if (m_ShowItemsMode == 2)
            {
                m_ShowItemsMode = 0;
                OutlineMan.setShowCheckedItems(true);
                m_TreeView.m_Row.SetShowCheckBox(true);
                LoadUCTree();
                HideChkdClicked = true;
                m_TreeView.HideCheckedItems();
                m_ShowItemsMode = 2;
                OutlineMan.setShowCheckedItems(false);
                m_TreeView.m_Row.SetShowCheckBox(true);
            }
            else
                LoadUCTree();
            // update the parent UI.
            if (m_ShowItemsMode == 0)
            {
                this.ShowBulletMenuItem.Checked = false;
                this.ShowCheckedItemMenuItem.Checked = true;
                this.HideCheckedItemMenuItem.Checked = false;
            }
            else
                if (m_ShowItemsMode == 1)
                {
                    this.ShowBulletMenuItem.Checked = true;
                    this.ShowCheckedItemMenuItem.Checked = false;
                    this.HideCheckedItemMenuItem.Checked = false;
                }
                else
                    if (m_ShowItemsMode == 2)
                    {
                        this.ShowBulletMenuItem.Checked = false;
                        this.ShowCheckedItemMenuItem.Checked = false;
                        this.HideCheckedItemMenuItem.Checked = true;
                    }
        }

        /// <summary>
        /// Reads the stored display mode, font and numbering from the outline into the form and the
        /// tree view. It runs before the rows are loaded.
        /// </summary>
        private void InitialUpdate()
        {

            // Forces the stored mode into the range 0 to 2 and writes it back. A stored 5 becomes
            // 2, and a stored -1 becomes 0.
            if (OutlineMan.GetShowCheckedItems() < 0)
            {
                OutlineMan.SetShowCheckedItems(0);
            }
            else if (OutlineMan.GetShowCheckedItems() > 2)
            {
                OutlineMan.SetShowCheckedItems(2);
            }
            m_ShowItemsMode = OutlineMan.GetShowCheckedItems();
            switch (m_ShowItemsMode)
            {

                // Each mode sets the outline's checked-item visibility, the row check box setting,
                // and exactly one of the three display flags. The menu handlers set the same
                // combinations.
                case 0:
                    OutlineMan.setShowCheckedItems(true);
                    m_TreeView.m_Row.SetShowCheckBox(true);
                    bShowBullet = false;
                    bShowChecked = true;
                    bHideChecked = false;
                    break;
                case 1:
                    OutlineMan.setShowCheckedItems(true);
                    m_TreeView.m_Row.SetShowCheckBox(false);
                    bShowBullet = true;
                    bShowChecked = false;
                    bHideChecked = false;
                    break;
                case 2:
                    OutlineMan.setShowCheckedItems(false);
                    m_TreeView.m_Row.SetShowCheckBox(true);
                    bShowBullet = false;
                    bShowChecked = false;
                    bHideChecked = true;
                    break;
                default:
                    break;
            }
            // Only an existing outline has a stored font. A new one gets 10-point bold serif.
            if (!OutlineMan.isNew())
            {
                OLOGFONT lfi = new OLOGFONT();
                IntPtr intPtr = OutlineMan.getOutlineFont();
                Marshal.PtrToStructure(intPtr, lfi);
                // A Win32 LOGFONT height may be negative, meaning character height, so only its
                // magnitude is used.
                if (lfi.lfHeight < 0)
                {
                    lfi.lfHeight = lfi.lfHeight * -1;
                } 
                #region "Font"
                // Only Tahoma and Courier New map to sans serif and monospace. Any other face,
                // including Times, falls back to serif.
                switch (lfi.lfFaceName)
                {
                    case "Tahoma":
                        FFamily = FontFamily.GenericSansSerif;
                        break;
                    case "Courier New":
                        FFamily = FontFamily.GenericMonospace;
                        break;
                    case "Times":
                        FFamily = FontFamily.GenericSerif;
                        break;
                    default:
                        FFamily = FontFamily.GenericSerif;
                        break;
                }

                int dpi = (int)this.CreateGraphics().DpiY;
                // Converts the pixel height to points as if at 96 DPI, rounds it, and caps it at
                // 12. For height 13: 13 * 72 / 96 = 9.75, rounded to 10. For height 20: 15, capped
                // to 12.
                FSize = (float)(lfi.lfHeight * 72.0 / 96);
                FSize = (float)Math.Round(FSize, 0);
                if (FSize > 12)
                {
                    FSize = 12;
                }

                FStyle = FontStyle.Regular;
                // Only a weight of exactly 700 sets Bold. The italic, underline and strike-out
                // flags count only when they equal 1.
                if (lfi.lfWeight == 700)
                    FStyle |= FontStyle.Bold;
                if (lfi.lfItalic == 1)
                    FStyle |= FontStyle.Italic;
                if (lfi.lfUnderline == 1)
                    FStyle |= FontStyle.Underline;
                if (lfi.lfStrikeOut == 1)
                    FStyle |= FontStyle.Strikeout;
                #endregion
            }
            else
            {
                FSize = 10;
                FFamily = FontFamily.GenericSerif;
                FStyle = FontStyle.Bold;
            }
            m_TreeView.FntFamily = FFamily;
            m_TreeView.FntSize = FSize;
            m_TreeView.FntStyle = FStyle;

            // The outline's numbering bytes are read into a 10-byte buffer. setNumbering is called
            // only when validateNumbering rejects them, and the same buffer is then passed to the
            // line number scheme.
            byte[] numbering = new byte[10];
            OutlineMan.getNumbering(numbering);
            if (!OutlineMan.validateNumbering(numbering))
            {
                OutlineMan.setNumbering(numbering);
            }
            this.m_lineNrScheme.setScheme(numbering);
            // The divider is set after the scheme, and line numbers are recomputed only once both
            // are in place.
            this.m_lineNrScheme.setDivider(OutlineMan.getNumberingDivider());
            OutlineMan.updateAllLineNrs();
        }

        /// <summary>
        /// Enables or disables the Edit, Item and View submenus together. The Settings and Category
        /// entries are not affected.
        /// </summary>
        public void UpdateMenu(bool bUpdate)
        {
            EditMenuItem.Enabled = bUpdate;
            ItemMenuItem.Enabled = bUpdate;
            ViewMenuItem.Enabled = bUpdate;
        }
    }
}
