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
    public class SDEditForm : SDOutlineForm
    {
        public bool bLoaded = false;

        //Event for closing the Edit form and return to OutlinerForm when close is clicked
        public static event CloseFormEventHandler Close_ClickEvent;
        public delegate void CloseFormEventHandler();
        
        public static event CategoryListEventHandler GetCategoryListEvent;
        public delegate List<string> CategoryListEventHandler();
        
        public static event EditFormEventHandler SaveOutlineEvent;
        public delegate bool EditFormEventHandler(PassValue e);

        public static event EditFormEventHandler PrintEvent;
        
        public static event EditFormEventHandler BeamEvent;
        
        public static event EditFormMenuEventHandler OptionsSettingsMenuItem_ClickEvent;
        public delegate void EditFormMenuEventHandler(PassValue e);
        public bool b_EditformActive;

        public SDUCTreeView m_TreeView;
        private System.Windows.Forms.MenuItem SaveMenuItem;
        private System.Windows.Forms.MenuItem MenuMenuItem;
        private System.Windows.Forms.MenuItem CancelMenuItem;
        private System.Windows.Forms.MenuItem OptionsSettingsMenuItem;
        private System.Windows.Forms.MenuItem SaveSubMenuItem;
        private System.Windows.Forms.MenuItem SaveAsTemplateSubMenuItem;

        #region "Font"
        FontFamily FFamily = FontFamily.GenericSansSerif;
        FontStyle FStyle = FontStyle.Bold;
        float FSize = 10;
        #endregion

        private System.Windows.Forms.MenuItem ItemMenuItem;
        private System.Windows.Forms.MenuItem EditMenuItem;
        private System.Windows.Forms.MenuItem SettingsMenuItem;
        private System.Windows.Forms.MenuItem DeleteCheckedMenuItem;
        private System.Windows.Forms.MenuItem UncheckAllMenuItem;
        private System.Windows.Forms.MenuItem ExpandAllMenuItem;
        private System.Windows.Forms.MenuItem CollapseAllMenuItem;
        private System.Windows.Forms.MenuItem DuplicateMenuItem;
        private System.Windows.Forms.MenuItem DeleteItemMenuItem;
        private System.Windows.Forms.MenuItem AttachNoteMenuItem;
        private System.Windows.Forms.MenuItem AttachDrawingMenuItem;
        private System.Windows.Forms.MenuItem UndoMenuItem;
        private System.Windows.Forms.MenuItem CutMenuItem;
        private System.Windows.Forms.MenuItem CopyMenuItem;
        private System.Windows.Forms.MenuItem PasteMenuItem;
        private System.Windows.Forms.MenuItem SelectAllMenuItem;
        private System.Windows.Forms.MenuItem FontMenuItem;
        private System.Windows.Forms.MenuItem PrintMenuItem;
        private System.Windows.Forms.MenuItem BeamMenuItem;
        private System.Windows.Forms.MenuItem ExportMenuItem;
        private System.Windows.Forms.MenuItem ViewMenuItem;
        private System.Windows.Forms.MenuItem IndentRightMenuItem;
        private System.Windows.Forms.MenuItem IndentLeftMenuItem;
        private System.Windows.Forms.MenuItem ShowCheckedItemMenuItem;
        private System.Windows.Forms.MenuItem ShowBulletMenuItem;

        private System.Windows.Forms.MenuItem HideCheckedItemMenuItem;

        private System.Windows.Forms.MenuItem AddNewItemMenuItem;
        private System.Windows.Forms.MenuItem MoveItemUpMenuItem;
        private System.Windows.Forms.MenuItem MoveItemDownMenuItem;
        private System.Windows.Forms.MenuItem Seperator1MenuItem;
        private System.Windows.Forms.MenuItem Seperator2MenuItem;
        private System.Windows.Forms.MenuItem Seperator3MenuItem;
        private System.Windows.Forms.MenuItem Seperator4MenuItem;
        private System.Windows.Forms.MenuItem Seperator5MenuItem;
        private System.Windows.Forms.MenuItem CategoryMenuItem;
        private System.Windows.Forms.MenuItem CategoryMenuItem1;
        private System.Windows.Forms.MenuItem CategoryMenuItem2;
        private System.Windows.Forms.MenuItem CategoryMenuItem3;
        private System.Windows.Forms.MenuItem CategoryMenuItem4;
        private System.Windows.Forms.MenuItem CategoryMenuItem5;
        private System.Windows.Forms.MenuItem CategoryMenuItem6;
        private System.Windows.Forms.MenuItem CategoryMenuItem7;
        private System.Windows.Forms.MenuItem CategoryMenuItem8;
        private System.Windows.Forms.MenuItem CategoryMenuItem9;
        private System.Windows.Forms.MenuItem CategoryMenuItem10;
        private System.Windows.Forms.MenuItem CategoryMenuItem11;
        private System.Windows.Forms.MenuItem CategoryMenuItem12;
        private System.Windows.Forms.MenuItem CategoryMenuItem13;
        private System.Windows.Forms.MenuItem CategoryMenuItem14;
        private System.Windows.Forms.MenuItem CategoryMenuItem15;
        private System.Windows.Forms.MenuItem CategoryMenuItem16;
        private System.Windows.Forms.TextBox OutlineTitleBox;
        private int NewH, NewW;
        #region "Members"
        public SDLineNrScheme m_lineNrScheme;
        private CyvoFen.SDOutlineMan OutlineMan;

        public bool bShowChecked;
        public bool bHideChecked;
        public bool bShowBullet = true;
        private uint m_ShowItemsMode;
        private int m_mode;
        private Color BgdColor = Color.White;
        private Color AltColor = Color.White;
        private Color AltTextColor = Color.Black;
        public bool AutoChk = false;
        private int m_iUndoAction = -1;
        private string m_sUndoText = "";
        public static bool OnceScroll = false;
        private string Title = "";
        private int m_iPos = 0;
        private string SelectedText = "";
        private string SelectAllText = "";
        private bool m_bCut = false;
        private SDUCItem m_UndoUCItem;
        private string m_CutFullText = "";
        private static int TmoCount = 0;
        private string m_textBeforePaste = "";
        private bool PromptOnce;
        private bool savedastemplate;
        #endregion
        private bool ExistingFile;

        public static Graphics Creategraphic;
        public int nCurrentLinePos;
        private bool MovetoNext;
        private bool MovetoPrev;
        private bool HideChkdClicked;

        #region "Constructors"
        [DllImport("SDFileIO.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Winapi, EntryPoint = "BitmapToDIB")]
        public static extern IntPtr BitmapToDIB(String hBitmap, IntPtr hPal);

        [DllImport("SDFileIO.dll", CallingConvention = CallingConvention.Winapi, EntryPoint = "DIBToBitmap")]
        public static extern IntPtr DIBToBitmap(IntPtr hBitmap, IntPtr hPal);

        [DllImport("SDFileIO.dll", CallingConvention = CallingConvention.Winapi, EntryPoint = "ConvertDIBtoBitmap")]
        public static extern IntPtr ConvertDIBtoBitmap(IntPtr hDib);

        [DllImport("coredll.dll", CallingConvention = CallingConvention.Winapi, EntryPoint = "GetSystemMetrics")]
        public static extern int GetSystemMetrics(int nIndex);
        [DllImport("SDFileIO.dll", CallingConvention = CallingConvention.Winapi, EntryPoint = "GetOutlineFontNew")]
        private static extern IntPtr GetOutlineFontNew(IntPtr pDbObject);

        #endregion
        #region FONT
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class OLOGFONT
        {
            public int lfHeight;
            public int lfWidth;
            public int lfEscapement;
            public int lfOrientation;
            public int lfWeight;
            public byte lfItalic;
            public byte lfUnderline;
            public byte lfStrikeOut;
            public byte lfCharSet;
            public byte lfOutPrecision;
            public byte lfClipPrecision;
            public byte lfQuality;
            public byte lfPitchAndFamily;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public String lfFaceName = String.Empty;
        }


        #endregion
        /// <summary>
        /// Creates the editor for one outline. mode 0 is a normal outline with the Save submenu,
        /// mode 1 is a template without Options or Export, and mode 2 is a new outline saved by the
        /// Save button. Colors and auto-check are stored before any control is built.
        /// </summary>
        public SDEditForm(CyvoFen.SDOutlineMan m_Outline, int mode, Color AppBackgroundcolor, Color AppAltertextcolor, Color AppAlternatingcolor, bool AutoCheck)
            : base()
        {
            Cursor.Current = Cursors.WaitCursor;
            OutlineMan = m_Outline;
            m_mode = mode;
            BgdColor = AppBackgroundcolor;
            AltColor = AppAlternatingcolor;
            AltTextColor = AppAltertextcolor;
            AutoChk = AutoCheck;
            // TmoCount is static and counts every edit form made, so new outlines are named
            // Untitled1, Untitled2 and so on in creation order.
            TmoCount = TmoCount + 1;
            Initialize();
            InitializeCategoryMenu();
            if (OutlineMan != null)
            {
                OutlineMan.GetOutlineTitle(out Title);
                if (OutlineMan.isNew())
                {
                    Title = "Untitled" + TmoCount.ToString();
                }
              
                OutlineTitleBox.Text = Title;
                // Auto-check mode is pushed to the model before the tree is built.
                OutlineMan.SetAutoCheckMode(AutoChk);
                InitializeToolbar();               
                //Init must always be the last call 
                Init();
            }
            // For a new outline the title is selected, so typing replaces the default name.
            // ExistingFile decides later whether a save after a template save must create a new
            // file.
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
            savedastemplate = false;
            b_EditformActive = true;
            PromptOnce = false;
            base.Show();
            // Row loading is finished only after the form is shown, and from then on the tree
            // treats changes as edits.
            m_TreeView.LoadingTree = false;

        }
        /// <summary>
        /// Builds the title box and all menus. Which items appear depends on m_mode, so m_mode must
        /// be set before this runs.
        /// </summary>
        private void Initialize()
        {
            base.Initialize();
            
            #region "Outline Text"
            OutlineTitleBox = new TextBox();
            OutlineTitleBox.Location = new System.Drawing.Point(0, 0);
            OutlineTitleBox.Size = new System.Drawing.Size(this.Width, 16);
            OutlineTitleBox.Text = Title;
            OutlineTitleBox.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 8, System.Drawing.FontStyle.Bold);
            OutlineTitleBox.BackColor = Color.White;
            OutlineTitleBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // The title is capped at 32 characters, before the extension is added.
            OutlineTitleBox.MaxLength = 32;
            OutlineTitleBox.AcceptsReturn = false;
            OutlineTitleBox.AcceptsTab = false;
            OutlineTitleBox.TabIndex = 1;
            OutlineTitleBox.BorderStyle = BorderStyle.None;
            OutlineTitleBox.Multiline = false;
            OutlineTitleBox.SelectAll();
            OutlineTitleBox.GotFocus += new EventHandler(OutlineTitleBox_GotFocus);
            OutlineTitleBox.LostFocus += new EventHandler(OutlineTitleBox_LostFocus);
            OutlineTitleBox.TextChanged += new EventHandler(OutlineTitleBox_TextChanged);
            #endregion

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
            // Templates (mode 1) get neither Options nor Export.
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
            // Only mode 0 gets the Save submenu. In other modes Save is a plain item handled by
            // SaveMenuItem_Click.
            if (this.m_mode == 0)
            {
                SaveMenuItem.MenuItems.Add(this.SaveSubMenuItem);
                SaveMenuItem.MenuItems.Add(this.SaveAsTemplateSubMenuItem);
            }           

            BaseFormMainMenu.MenuItems.Clear();
            BaseFormMainMenu.MenuItems.Add(this.SaveMenuItem);
            BaseFormMainMenu.MenuItems.Add(this.MenuMenuItem);
            this.Menu = BaseFormMainMenu;
            //
            this.AutoScroll = false;
            this.Anchor = AnchorStyles.Left;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Text = "Outline Editor";
            this.AutoScroll = false;
            //            
            this.Controls.Add(OutlineTitleBox);
            
            this.Resize += new EventHandler(SDEditForm_Resize);
            // UndoEvent and ScrollText are static events, so each edit form adds its handler and
            // is kept reachable by them.
            SDUCItem.UndoEvent += new SDUCItem.UndoDelegate(SDUCItem_UndoEvent);
            this.KeyUp += new KeyEventHandler(SDEditForm_KeyUp);
            this.KeyDown +=new KeyEventHandler(SDEditForm_KeyDown);
            SDUCTextBox.ScrollText += new SDUCTextBox.TextBoxEventHandler(SDUCTextBox_ScrollText);
            // Creategraphic is static and is replaced by each new edit form.
            Creategraphic = this.CreateGraphics();
        }

        #region "Keyboard"
        /// <summary>
        /// Marks every key as handled, so the default key handling does not also move focus or the
        /// caret. All navigation is done in SDEditForm_KeyUp.
        /// </summary>
        private void SDEditForm_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        private int CheckOrientation(int Index)
        {
            return GetSystemMetrics(Index);

        }
        #endregion
        /// <summary>
        /// Handler for the static SDUCTextBox.ScrollText event. The first call after OnceScroll is
        /// cleared can hide the scroller when the text no longer fills the tree. Later calls show
        /// it once the selected row is below the visible height, and grow its range by one line.
        /// </summary>
        private void SDUCTextBox_ScrollText()
        {
            try
            {
                if (m_TreeView != null)
                {
                    int height = 0;
                    // Sums heights of the rows above the selected one, using Controls[i + 1]
                    // because rows start at index 1.
                    for (int i = 0; i < m_TreeView.SelectedIndex; i++)
                    {
                        height = height + m_TreeView.Controls[i + 1].Height;
                    }
                    // OnceScroll is static, so the first-call branch runs once across all edit
                    // forms until some code clears it.
                    if (!OnceScroll)
                    {
                        int Totalheight = 0;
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
                        // Scrolls back one line of the first row, not the selected row.
                        if (m_TreeView.Scroller.Value != 0)
                        {
                            m_TreeView.Scroller.Value = m_TreeView.Scroller.Value - (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
                        }
                        OnceScroll = true;
                    }
                    else
                    {
                        if (height > m_TreeView.Height && !m_TreeView.Scroller.Visible)
                        {
                            m_TreeView.Scroller.Enabled = true;
                            m_TreeView.Scroller.Visible = true;
                            OnceScroll = true;
                        }
                        if (m_TreeView.Scroller.Visible)
                        {
                            // Each later call adds one line of the first row to the range, so the
                            // range keeps growing with repeated calls.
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

        /// <summary>
        /// Runs after each change and checks only the character just before the caret. A rejected
        /// character is removed, a message is shown, and the caret goes to the end. Pasted text is
        /// checked only at that one position.
        /// </summary>
        private void OutlineTitleBox_TextChanged(object sender, EventArgs e)
        {
            // With the caret at 0 there is no character before it to check.
            if (OutlineTitleBox.SelectionStart == 0)
            {
                return;
            }
            if (!IsValidNameChar(OutlineTitleBox.Text[OutlineTitleBox.SelectionStart - 1]))
            {
                MessageBox.Show("Special characters are not allowed.Please enter a valid alphabetic or numeric character.");
                OutlineTitleBox.Text = OutlineTitleBox.Text.Remove(OutlineTitleBox.SelectionStart - 1, 1);
                OutlineTitleBox.SelectionStart = OutlineTitleBox.Text.Length;
                OutlineTitleBox.Focus();
            }
        }

        /// <summary>
        /// Letters, digits and the space character (code 32) are allowed. Anything else, including
        /// '.', '_' and '-', is rejected. The title becomes a file name, with an extension added on
        /// save.
        /// </summary>
        private bool IsValidNameChar(char msg_char)
        {
            bool isValid = false;
            if (Char.IsLetterOrDigit(msg_char))
            {
                isValid = true;
            }
            else
            {
                int ascii;
                ascii = (int)msg_char;
                if (ascii == 32)
                {
                    isValid = true;
                }
                else
                {
                    isValid = false;
                }
            }
            return isValid;
        }
        #endregion
        #region "Movement"

        /// <summary>
        /// Arrow and Enter navigation is done here by hand, because KeyDown marks every key
        /// handled. Rows start at Controls index 1, and SelectedIndex names the current row. Within
        /// a row, focus moves among checkbox, indicator button, text, note and drawing. The focused
        /// part is shown black, and the part being left is reset to white.
        /// </summary>
        private void SDEditForm_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (m_TreeView == null)
                    return;
                // Key value 40 is Down. From the title box it goes to the first row. From a
                // one-line row, or from the last line of a multi-line row, it moves to the next
                // row. Otherwise it moves the caret down one line inside the row.
                if (e.KeyValue == 40)  // Down
                {
                    if (m_TreeView.SelectedIndex > m_TreeView.Controls.Count - 1)
                        return;
                    // The title box sits above the tree, so Down from it always enters row 1,
                    // whatever SelectedIndex was.
                    if (OutlineTitleBox.Focused)
                    {
                        ((SDUCItem)m_TreeView.Controls[1]).m_NodeText.Focus();
                        ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SetFirstSelection();
                        ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.ScrollToCaret();
                    }
                    else
                    {
                        // Any non-text part of the row that has focus hands it back to the text
                        // and loses its highlight before the line move is worked out.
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
                        if (ucItem.m_NodeText.LineCount == 1)
                        {
                            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex + 1]).m_NodeText.Focus();
                            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SetFirstSelection();
                            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.ScrollToCaret();
                        }
                        else
                        {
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
                    // Height here is the sum of text heights of rows 1 through the selected one.
                    // Once it passes the tree height, the view scrolls by one line. It scrolls 10
                    // pixels extra when the caret has just landed on the first line of a row.
                    int height = 0;
                    int i;
                    for (i = 1; i < m_TreeView.SelectedIndex + 1; i++)
                    {
                        height = height + ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Height;
                    }
                    SDUCItem s1 = (SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex];
                    int pos1 = s1.m_NodeText.CaretLine;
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

                    // On the last line of the last row, the scroller moves on by that row's full
                    // line spacing, so the end of the text comes into view.
                    if (m_TreeView.SelectedIndex == m_TreeView.Controls.Count - 1 && pos1 == s1.m_NodeText.LineCount - 1 && m_TreeView.Scroller.Visible)
                    {
                        m_TreeView.Scroller.Value = m_TreeView.Scroller.Value + (int)((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.TotalLineSpacing;
                    }
                    return;
                }
                else
                    if (e.KeyValue == 38)  // Up
                    {
                        if (m_TreeView.SelectedIndex > m_TreeView.Controls.Count - 1)
                            return;
                        if (!OutlineTitleBox.Focused)
                        {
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
                                    // Moving up to the previous row from line 0 is allowed only
                                    // above row 1, so the title-box case above is never bypassed.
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
                        // Every Up press that leaves the scroller off zero scrolls back one line
                        // of the current row. Row 1 line 0 then forces the scroller to exactly 0.
                        if (m_TreeView.Scroller.Value != 0 && m_TreeView.Scroller.Visible)
                        {
                            m_TreeView.Scroller.Value = m_TreeView.Scroller.Value - (int)((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.TextHeight;
                        }
                        SDUCItem s2 = (SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex];
                        int pos2 = s2.m_NodeText.CaretLine;
                        if (m_TreeView.SelectedIndex == 1 && pos2 == 0 && m_TreeView.Scroller.Visible)
                        {
                            m_TreeView.Scroller.Value = 0;
                        }
                        return;
                    }
                    else  // Left
                        if (e.KeyValue == 37)
                        {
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
                            if (e.KeyValue == 39)
                            {

                                if (OutlineTitleBox.Focused)
                                {
                                    if (OutlineTitleBox.SelectionStart != OutlineTitleBox.Text.Length)
                                        OutlineTitleBox.SelectionStart = OutlineTitleBox.SelectionStart + 1;

                                }
                                SDUCItem ucItem = (SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex];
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
                                // The caret advance is applied after focus may have moved into the
                                // text, so coming from the indicator or checkbox lands on position
                                // 1, not 0.
                                if (ucItem.m_NodeText.Focused)
                                {
                                    if (ucItem.m_NodeText.SelectionStart != ucItem.m_NodeText.Text.Length)
                                        ucItem.m_NodeText.SelectionStart = ucItem.m_NodeText.SelectionStart + 1;
                                }
                            }
                            else if (e.KeyValue == 13)
                            {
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
                                // bFirst is a shared static flag on SDUCTextBox and is set after
                                // every Enter, whichever part had focus.
                                SDUCTextBox.bFirst = true;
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
                String mesg = x.Message;
            }
            e.Handled = true;
        }
        #endregion

        #region "Category"

        /// <summary>
        /// Fills the Category menu from the list supplied by GetCategoryListEvent. Every category
        /// handler must be subscribed before any edit form is built. At most 16 categories fit,
        /// because only 16 fixed items exist.
        /// </summary>
        private void InitializeCategoryMenu()
        {
            List<string> items = GetCategoryListEvent();
            CategoryMenuItem.MenuItems.Clear();
            AddCategoryMenuItems();
            for (int i = 0; i < items.Count; i++)
            {
                CategoryMenuItem.MenuItems[i].Text = items[i];
            }
            // Trims unused slots by removing at index items.Count repeatedly. For example, with 5
            // categories, the item at index 5 is removed 11 times, leaving 5. More than 16
            // categories fail earlier, when indexing past the sixteenth item.
            for (int j = 0; j < 16 - items.Count; j++)
            {
                CategoryMenuItem.MenuItems.RemoveAt(items.Count);
            }
            // A new outline is placed in "Unfiled", and an existing one in its stored category. If
            // that name is not in the list, IndexOf gives -1 and the menu indexer throws.
            if (OutlineMan.isNew())
            {
                UncheckCategoryMenuItems();
                CategoryMenuItem.MenuItems[items.IndexOf("Unfiled")].Checked = true;
            }
            else
            {
                UncheckCategoryMenuItems();
                CategoryMenuItem.MenuItems[items.IndexOf(OutlineMan.getCategoryName())].Checked = true;
            }
            
        }

        /// <summary>
        /// The sixteen category handlers are identical except for the item. Each stores the item's
        /// text as the category in the model, then makes that item the only checked one.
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
        /// All 16 items are cleared, including ones removed from the menu, so each click handler
        /// can then check just its own item.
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

        private void AddCategoryMenuItems()
        {
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem1);
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem2);
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem3);
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem4);
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem5);
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem6);
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem7);
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem8);
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem9);
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem10);
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem11);
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem12);
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem13);
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem14);
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem15);
            CategoryMenuItem.MenuItems.Add(this.CategoryMenuItem16);
        }

        #endregion
#region "Private Methods"

        /// <summary>
        /// Records the last typing action reported by any SDUCItem, for one level of undo. The
        /// position, action code and text all refer to the row selected when Undo is chosen, not
        /// the row that raised the event.
        /// </summary>
        private void SDUCItem_UndoEvent(int iPos, int iundoAction, string sUndoText)
        {
            m_iPos = iPos;
            m_iUndoAction = iundoAction;
            m_sUndoText = sUndoText;
        }

        /// <summary>
        /// Single-level undo keyed on m_iUndoAction: -1 nothing, 0 typed character, 1 backspace, 2
        /// cut, 3 paste. Every branch resets the code to -1, so a second Undo does nothing.
        /// </summary>
        private void UndoMenuItem_Click(object sender, EventArgs e)
        {
            if (m_iUndoAction == -1)
                return;
            string fullText = "";
            SDUCItem ucItem = null;
            int pos = m_TreeView.SelectedIndex;
            ucItem = (SDUCItem)m_TreeView.Controls[pos];
            // For code 0 the text is inserted at m_iPos - 1, so m_iPos must be at least 1. At 0,
            // Insert throws.
            if (m_iUndoAction == 0)//Text is enered .undo the last char.
            {
                fullText = ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.Text;
                fullText = fullText.Insert(m_iPos - 1, m_sUndoText);
                ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.Text = "";
                ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.Text = fullText;
                ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.SelectionStart = m_iPos;
                m_iUndoAction = -1;
            }
            else
                if (m_iUndoAction == 1) //Text is removed.undo the backspace action
                {
                    fullText = ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.Text;
                    // For code 1, a one-character text is cut at m_iPos - 1 and a longer text at
                    // m_iPos. Both positions must lie inside the current text, or Remove throws.
                    if (fullText.Length == 1)
                        fullText = fullText.Remove(m_iPos - 1, 1);
                    else
                        fullText = fullText.Remove(m_iPos, 1);
                    ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.Text = "";
                    ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.Text = fullText;
                    ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.SelectionStart = m_iPos;

                    m_iUndoAction = -1;
                }
                else
                    if (m_iUndoAction == 2) //Cut. Undo cut action
                    {

                        // Cut undo puts the text back into the row that was cut from, at the saved
                        // position. It also blanks the selected row. When both are the same row,
                        // the restored text is assigned last and wins.
                        fullText = m_UndoUCItem.m_NodeText.Text;
                        fullText = fullText.Insert(m_iPos, m_sUndoText);
                        ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.Text = "";
                        m_UndoUCItem.m_NodeText.Text = fullText;
                        m_iUndoAction = -1;
                    }
                    else
                        if (m_iUndoAction == 3) //Paste
                        {
                            // Paste after a cut restores the pre-paste text of the target row and
                            // the pre-cut text of the source row. If they are the same row, only
                            // the pre-cut text is needed, since it already held the pasted text.
                            if (m_bCut)// Undo cut +paste action
                            {
                                if (!m_UndoUCItem.Equals(ucItem))
                                {
                                    ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.Text = m_textBeforePaste;
                                    ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.SelectionStart = m_iPos;
                                    m_UndoUCItem.m_NodeText.Text = m_CutFullText;
                                    m_iUndoAction = -1;
                                }
                                else
                                {
                                    ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.Text = m_CutFullText;
                                    ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.SelectionStart = m_iPos;
                                    m_iUndoAction = -1;
                                }
                            }
                            else
                            {
                                // Paste after a copy removes exactly the pasted length from the
                                // saved caret position.
                                fullText = ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.Text;
                                fullText = fullText.Remove(m_iPos, m_sUndoText.Length);
                                ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.Text = fullText;
                                ((SDUCItem)m_TreeView.Controls[pos]).m_NodeText.SelectionStart = m_iPos;
                                m_iUndoAction = -1;

                            }
                        }
        }
        /// <summary>
        /// Item, Edit and View menus work on the selected row, so they are disabled while the title
        /// box has focus.
        /// </summary>
        private void OutlineTitleBox_LostFocus(object sender, EventArgs e)
        {
            UpdateMenu(true);
        }

        private void OutlineTitleBox_GotFocus(object sender, EventArgs e)
        {
            UpdateMenu(false);
        }

        /// <summary>
        /// Writes each visible item as text plus level into an RTF file named after the trimmed
        /// title in the working directory. FileMode.Create replaces any existing file with that
        /// name. Collapsed children are not exported.
        /// </summary>
        private void ExportMenuItem_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show("Outline will be exported to a RTF File. Do you want to continue?", "Outline Alert", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                RTFDocument RTFFile = new RTFDocument();
                string RTFpath = SDResources.IDS_WORKING_DIR + OutlineTitleBox.Text.Trim() + ".rtf";
                RTFFile.OpenRTF(RTFpath, System.IO.FileMode.Create, FileAccess.Write);
                RTFFile.WriteRTFFrame();
                object pos = OutlineMan.getFirstVisible();
                // Position 0 marks the end of the visible list.
                while (!pos.Equals(0))
                {
                    uint level = 0;
                    SDOutlineItem item = OutlineMan.getAt(pos);
                    level = item.getLevel();
                    string Text = item.GetItemText();
                    RTFFile.WriteOutlineItem(Text, (int)level);
                    pos = OutlineMan.getNextVisible(pos);
                }
                RTFFile.CloseRTF();
                System.Windows.Forms.MessageBox.Show("Outline exported");
                RTFFile = null;
                System.GC.Collect();
            }
        }

        private void SDUCTreeNode_UndoEventNode(int iPos, int iundoAction, string sUndoText)
        {
            m_iPos = iPos;
            m_iUndoAction = iundoAction;
            m_sUndoText = sUndoText;
        }

        /// <summary>
		/// To dispose all the controls of the form.
		/// </summary>
		public void DisposeAllControls()
		{
			if(m_TreeView != null)
			{
                if (m_TreeView.ImgList != null)
                {
                    m_TreeView.ImgList.Dispose();
                    m_TreeView.ImgList = null;
                }

				m_TreeView.Dispose();
				m_TreeView = null;
			}
        }
        #endregion


        #region "Menu"
        /// <summary>
        /// On every resize the title box takes the full working-area width, and the tree takes the
        /// working-area height minus 30 for the title row. Both orientation branches read the same
        /// values.
        /// </summary>
        private void SDEditForm_Resize(object sender, EventArgs e)
        {
            if (m_TreeView == null)
                return;
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0)
            {
                NewH = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                NewW = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            }
            else if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle270 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle90)
            {
                NewH = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                NewW = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            }
            OutlineTitleBox.Size = new Size(NewW, OutlineTitleBox.Size.Height);
            m_TreeView.setSize(NewW, NewH - 30);
            // GetSystemMetrics index 17 sets the scroller height. The scroller is 10 pixels wide
            // at the form's right edge.
            int x = CheckOrientation(17);
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle90 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle270)
            {
                m_TreeView.Scroller.Location = new Point(Width - 10, 2);
                m_TreeView.Scroller.Size = new Size(10, x);
            }
            else if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0)
            {
                m_TreeView.Scroller.Location = new Point(Width - 10, 2);
                m_TreeView.Scroller.Size = new Size(10, x);
            }
        }

        /// <summary>
        /// The model moves first and the view follows, then every row is renumbered, because one
        /// move changes numbers of both swapped items and their children.
        /// </summary>
        private void MoveItemUpMenuItem_Click(object sender, EventArgs e)
        {
            object root = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;
            if (!root.Equals(0))  // This may not be necessary
            {
                if (OutlineMan.canMoveUpItem(root))
                {
                    OutlineMan.moveUpItem(root);
                    OutlineMan.setModifiedFlag(true);
                    m_TreeView.MoveItemUp(m_TreeView.SelectedIndex);
                    for (int i = 1; i < m_TreeView.Controls.Count; i++)
                    {
                        SDUCItem s = (SDUCItem)m_TreeView.Controls[i];
                        m_TreeView.UpdateNumbering(s);
                    }
                }
            }
        }

        /// <summary>
        /// Here the view row moves before the model, the reverse of move up. Then all rows are
        /// renumbered.
        /// </summary>
        private void MoveItemDownMenuItem_Click(object sender, EventArgs e)
        {
            object root = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;
            if (!root.Equals(0))  // This may not be necessary
            {
                if (OutlineMan.canMoveDownItem(root))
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
        /// After the model outdents the item, ensureVisible expands its new parents, and the row
        /// takes its new level from the model. Only rows from the selected one down are renumbered,
        /// since rows above keep their numbers.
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
        /// Same as outdent but deeper. canMoveRightItem gets 0 as its second argument.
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
        /// Switches to mode 2. The model stops showing checked items and the view hides their rows.
        /// Focus goes to the first still-visible row, and the scroller returns to the top.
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
            // The return value of getLastVisible is not used.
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

            // HideChkdClicked tells the show-checked and bullet modes that hidden rows must be
            // shown again before switching.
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
        /// Switches to mode 0. Hidden rows come back only if hide-checked was used since the last
        /// switch. All checkboxes are then shown and the row layout is redone.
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
        /// Switches to mode 1. Checked items stay visible, but every checkbox is hidden, which
        /// changes row widths, so layout is redone.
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
            System.GC.Collect();
        }
        #endregion
        #region "Editing"
        /// <summary>
        /// Adds a new item after the selected one. The limit is on the model's total count: adding
        /// is refused once it exceeds 100, so at exactly 100 one more can still be added.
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
                object newNode = OutlineMan.insertNew(root);
                OutlineMan.setModifiedFlag(true);
                OutlineMan.ensureVisible(newNode);
                uint level = OutlineMan.getAt(newNode).getLevel();
                // AddItemAt takes the item's level, not a count, to set indentation.
                m_TreeView.AddItemAt(newNode, level, m_TreeView.SelectedIndex, false);//Pass level not count
            }
            // bFirst is set even when the selected position is 0 and nothing is added.
            SDUCTextBox.bFirst = true;
        }

        /// <summary>
        /// Cancel offers to save. Yes runs the normal save, which closes only if the save succeeds.
        /// No closes without saving.
        /// </summary>
        private void CancelMenuItem_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show("Do you want to save this Outline?", "Outline Alert", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                SaveSubMenuItem_Click(this, new EventArgs());

            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                Close_ClickEvent();
            }
        }
        #region "DisplayingForms"
        /// <summary>
        /// Print, Beam and the options event are static events, so the handler of whichever form
        /// subscribed acts. With no subscriber, the call throws.
        /// </summary>
        private void PrintMenuItem_Click(object sender, EventArgs e)
        {
            PrintEvent(new PassValue("", ""));
        }

        private void BeamMenuItem_Click(object sender, EventArgs e)
        {
            BeamEvent(new PassValue("", ""));
        }

        /// <summary>
        /// The dialog starts at the current font. On OK, the font is kept here, passed to the tree,
        /// and applied to every row. Cancel changes nothing.
        /// </summary>
        private void FontMenuItem_Click(object sender, EventArgs e)
        {
            SDFontDialogForm fdf = new SDFontDialogForm(FFamily, FSize, FStyle);
            fdf.ShowDialog();
            if (fdf.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                FFamily = fdf.TextFF;
                FStyle = fdf.TextFStyle;
                FSize = fdf.TextSize;
                m_TreeView.FntFamily = FFamily;
                m_TreeView.FntSize = FSize;
                m_TreeView.FntStyle = FStyle;
                LoadUCTreeView(FFamily, FSize, FStyle);
            }
            fdf.Dispose();
            fdf = null;
            System.GC.Collect();
        }

        /// <summary>
        /// Saves a copy as a template with extension .tmt, keeping the category. setNewFlag(true)
        /// makes the save create a new file. The savedastemplate flag makes a later plain save of a
        /// new outline also save as new.
        /// </summary>
        private void SaveAsTemplateSubMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (OutlineTitleBox.Text == "")
                {
                    System.Windows.Forms.MessageBox.Show("Please give a name to the outline.", "Outline Alert", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    return;
                }
                savedastemplate = true;
                string Name = OutlineTitleBox.Text.Trim();
                string category = OutlineMan.getCategoryName();
                SaveViewProperties();
                OutlineMan.setNewFlag(true);
                if (SaveOutlineEvent(new TelvaRo.PassValue(Name + ".tmt", category)))
                {
                    System.Windows.Forms.MessageBox.Show("Template Saved.", "Outline Alert", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    System.GC.Collect();
                }
            }
            catch (Exception x)
            {
                string msg = x.Message;
            }
        }

        /// <summary>
        /// Save button for modes 1 and 2. Mode 1 writes a .tmt template, and mode 2 writes a new
        /// .tmo outline. The form closes only when the save event returns true. In mode 0 this does
        /// nothing, because the Save submenu is used.
        /// </summary>
        private void SaveMenuItem_Click(object sender, EventArgs e)
        {
           
            try
            {
                if (OutlineTitleBox.Text == "")
                {
                    System.Windows.Forms.MessageBox.Show("Please give a name to the outline.", "Outline Alert", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                if (m_mode == 1)// saves template
                {
                    string Name = OutlineTitleBox.Text.Trim();
                    SaveViewProperties();
                    if (SaveOutlineEvent(new TelvaRo.PassValue(Name + ".tmt", "")))
                    {
                        System.GC.Collect();
                        Close_ClickEvent();
                    }
                }
                else
                    if (m_mode == 2)// saves new outline (by clicking save button)
                    {
                        string Name = OutlineTitleBox.Text.Trim();
                        SaveViewProperties();
                        OutlineMan.setNewFlag(true);
                        if (SaveOutlineEvent(new TelvaRo.PassValue(Name + ".tmo", "")))
                        {
                            System.GC.Collect();
                            Close_ClickEvent();
                        }
                    }
            }
            catch (Exception x)
            {
                string msg = x.Message;
                System.GC.Collect();
            }
        }

        /// <summary>
        /// Unchecks every item in the model and on screen. Hidden checked rows are shown again,
        /// because nothing stays checked to hide.
        /// </summary>
        private void UncheckAllMenuItem_Click(object sender, EventArgs e)
        {
            OutlineMan.uncheckAll();
            OutlineMan.setModifiedFlag(true);
            if (m_TreeView.Controls.Count != 0)
                m_TreeView.ShowCheckedItems();
            for (int i = 1; i < m_TreeView.Controls.Count; i++)
            {
                ((SDUCItem)m_TreeView.Controls[i]).m_CheckBox.Visible = true;
            }
            for (int i = 1; i < m_TreeView.Controls.Count; i++)
            {
                ((SDUCItem)m_TreeView.Controls[i]).m_CheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
                ((SDUCItem)m_TreeView.Controls[i]).Checked = false;
            }
        }

        /// <summary>
        /// The view drops checked rows before the model deletes them. ensureNotEmpty leaves the
        /// model at least one item. If every row was removed, the tree is reloaded from the model.
        /// </summary>
        private void DeleteCheckedMenuItem_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show("Are you sure you want to delete the checked items.", "Outline Alert", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == DialogResult.Yes)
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

        #endregion
        /// <summary>
        /// Expand and collapse change both view and model and mark the outline modified, since
        /// expand state is saved. Any exception is swallowed.
        /// </summary>
        private void ExpandAllMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                object root = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;
                if (!root.Equals(0))  // This may not be necessary
                {
                    m_TreeView.ExpandAllItems();
                    OutlineMan.ExpandAllNodes();
                    OutlineMan.setModifiedFlag(true);
                }
            }
            catch (Exception x)
            {
                string msg = x.Message;
            }
            System.GC.Collect();
        }

        private void CollapseAllMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                object root = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;
                if (!root.Equals(0))  // This may not be necessary
                {
                    m_TreeView.CollapseAllItems();
                    OutlineMan.CollapseAllNodes();
                    OutlineMan.setModifiedFlag(true);
                }
            }
            catch (Exception x)
            {
                string msg = x.Message;
            }
            System.GC.Collect();
        }

        /// <summary>
        /// Duplicate uses the same over-100 limit as adding. A childless item is duplicated in the
        /// model and one row is added. An item with children is copied by the view first and then
        /// by the model.
        /// </summary>
        private void DuplicateMenuItem_Click(object sender, EventArgs e)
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
                uint n = OutlineMan.getChildCount(root);
                if (n == 0)
                {
                    // simple case.  There is just one node.
                    object newNode = OutlineMan.duplicate(root);
                    uint level = OutlineMan.getAt(newNode).getLevel();
                    // Copies the text of the row just above the selected index into the selected
                    // row.
                    m_TreeView.AddItemAt(newNode, level, m_TreeView.SelectedIndex, false);//Pass level not count
                    ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Text = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex - 1]).m_NodeText.Text;
                }
                else
                {
                    //more complicated case of duplicating selection with children nodes.

                    m_TreeView.DuplicateItem(m_TreeView.SelectedIndex);
                    OutlineMan.duplicate(root);
                }
                OutlineMan.setModifiedFlag(true);
            }
        }

        /// <summary>
        /// Deletes the selected item with its children. The first visible item is always kept, so
        /// the outline never becomes empty this way.
        /// </summary>
        private void DeleteItemMenuItem_Click(object sender, EventArgs e)
        {
            object root = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;
            if (!root.Equals(0))  // This way we can skip over messing with the root
            {
                object firstVisible = OutlineMan.getFirstVisible();
                if (!firstVisible.Equals(root)) //We have to keep the root.
                {
                    // Tell OutlineMan to Delete the selected node
                    //GetCount to delete the no of controls in paranet pages.

                    uint ChildCnt = OutlineMan.getChildCount(root);
                    // The child count is read from the model before deleteItem, because the view
                    // needs it to remove the same number of child rows.
                    m_TreeView.DeleteItemAt(m_TreeView.SelectedIndex, ChildCnt);

                    OutlineMan.deleteItem(root);
                    OutlineMan.setModifiedFlag(true);
                    for (int i = m_TreeView.SelectedIndex; i < m_TreeView.Controls.Count; i++)
                    {
                        SDUCItem s = (SDUCItem)m_TreeView.Controls[i];
                        m_TreeView.UpdateNumbering(s);
                    }
                }
            }
        }

        private void OptionsSettingsMenuItem_Click(object sender, EventArgs e)
        {
            OptionsSettingsMenuItem_ClickEvent(new PassValue("",""));
        }

        /// <summary>
        /// Normal outline save to .tmo with the current category. The view mode is stored first so
        /// it is saved with the outline, and the form closes only on success.
        /// </summary>
        private void SaveSubMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (OutlineTitleBox.Text == "")
                {
                    System.Windows.Forms.MessageBox.Show("Please give a name to the outline.", "Outline Alert", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                // A new outline already saved as a template is saved as new again, so the outline
                // does not overwrite the template.
                if (savedastemplate == true && ExistingFile == false)
                    OutlineMan.setNewFlag(true);
                string Name = OutlineTitleBox.Text.Trim();
                string category = OutlineMan.getCategoryName();
                SaveViewProperties();
                if (SaveOutlineEvent(new TelvaRo.PassValue(Name + ".tmo", category)))
                {
                    System.GC.Collect();
                    Close_ClickEvent();
                }
                else
                {
                    return;
                }
            }
            catch (Exception x)
            {
                string msg = x.Message;
            }
        }
        #region "DisplayingForms"
        private void AttachDrawingMenuItem_Click(object sender, EventArgs e)
        {
            DisplayDrawingForm();
        }
        /// <summary>
        /// Opens the drawing editor on the selected item. A stored DIB is converted to a bitmap for
        /// the dialog. On OK, a modified drawing is converted back from the dialog's image path and
        /// stored, and a cleared drawing stores a zero handle and hides the icon.
        /// </summary>
        public void DisplayDrawingForm()
        {
            try
            {
                object Nodepos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;
                if (!Nodepos.Equals(0))  // This may not be necessary
                {
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hImage = IntPtr.Zero;
                    if (OutlineMan.getAt(Nodepos).hasDrawing())
                    {
                        hImage = OutlineMan.getAt(Nodepos).getDrawing();
                    }
                    else
                        hImage = IntPtr.Zero;
                    if (!hImage.Equals(IntPtr.Zero))
                        hBitmap = ConvertDIBtoBitmap(hImage);
                    SDOutlineNoteForm OutlineDrawingForm = new SDOutlineNoteForm(hBitmap);
                    OutlineDrawingForm.ShowDialog();
                    if (OutlineDrawingForm.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        if (OutlineDrawingForm.m_Modified)
                        {
                            hBitmap = OutlineDrawingForm.hBitmap;
                            IntPtr hDIB = BitmapToDIB(OutlineDrawingForm.ImagePath, IntPtr.Zero);
                            OutlineMan.setDrawing(Nodepos, hDIB);
                            OutlineMan.setModifiedFlag(true);
                            OutlineDrawingForm.m_Modified = false;
                            m_TreeView.SetDrawingIcon(true);
                        }
                        // Both checks run, so when both flags are set the clear, applied second,
                        // wins.
                        if (OutlineDrawingForm.m_Clear)
                        {
                            OutlineMan.setDrawing(Nodepos, System.IntPtr.Zero);
                            OutlineMan.setModifiedFlag(true);
                            OutlineDrawingForm.m_Clear = false;
                            m_TreeView.SetDrawingIcon(false);
                        }
                        OutlineDrawingForm.Dispose();
                        OutlineDrawingForm = null;
                    }
                }
            }
            catch (Exception x)
            {
                string msg = x.Message;
            }
            System.GC.Collect();
        }

        private void AttachNoteMenuItem_Click(object sender, EventArgs e)
        {
            DisplayNoteForm();
        }
        private void SelectAllMenuItem_Click(object sender, EventArgs e)
        {
            SelectAllText = "";
            SelectAllText = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Text;
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SelectAll();
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Focus();
        }

        /// <summary>
        /// Inserts the last cut or copied text at the caret, records undo code 3, then resizes the
        /// row to its new line count and recomputes the scroller range. Nothing goes through the
        /// system clipboard. SelectedText is held by this form only.
        /// </summary>
        private void PasteMenuItem_Click(object sender, EventArgs e)
        {
            // The text before paste is kept for the cut+paste undo, which writes it back verbatim.
            m_textBeforePaste = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Text;
            m_sUndoText = SelectedText;
            m_iUndoAction = 3;
            m_iPos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SelectionStart;
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Text = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Text.Insert(m_iPos, SelectedText);
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Focus();
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SelectionStart = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.TextLength;
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Height = 0;
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.ResizeControls = true;
            int width = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Width;
            int Height = 0;
            if (FFamily.Name == "Courier New")
            {
                if (FSize == 14 || FSize == 16)
                    Height = (int)FSize + 9;
                else
                    Height = (int)FSize + 8;
            }
            else if (FSize == 14 || FSize == 16)
            {
                Height = (int)FSize + 9;
            }
            else if (FSize == 12 || FSize == 11)
            {
                Height = (int)FSize + 9;
            }
            else
                Height = (int)FSize + 8;
            // Each line is TextHeight plus 3 pixels, and the row is that times the line count. For
            // example, TextHeight 14.6 with 3 lines gives (14 + 3) * 3 = 51.
            Height = (int)((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.TextHeight + 3;
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Size = new System.Drawing.Size(((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Width, Height * ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.LineCount);
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Size = new System.Drawing.Size(width, Height * ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.LineCount);
            // The range is rebuilt from all rows, because the pasted text can change this row's
            // line count.
            float TotalHeight = 0;
            for (int i = 1; i < m_TreeView.Controls.Count; i++)
            {
                TotalHeight = TotalHeight + ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.TotalLineSpacing;
            }
            m_TreeView.Scroller.Maximum = (int)TotalHeight;
            m_TreeView.Scroller.SmallChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
            m_TreeView.Scroller.LargeChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
            m_TreeView.Scroller.SmallChange = m_TreeView.Scroller.LargeChange;
        }

        /// <summary>
        /// Copy stores only the selected text and its row. m_bCut is cleared, so a later paste is
        /// undone by removal rather than by restoring the cut row.
        /// </summary>
        private void CopyMenuItem_Click(object sender, EventArgs e)
        {
            m_UndoUCItem = (SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex];
            m_bCut = false;
            SelectedText = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SelectedText;
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Focus();
        }

        /// <summary>
        /// Cut removes the selection from the row, saves the whole previous text for undo, then
        /// resizes the row and scroller as paste does.
        /// </summary>
        private void CutMenuItem_Click(object sender, EventArgs e)
        {
            string fullText = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Text;
            SelectedText = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SelectedText;
            m_sUndoText = SelectedText;
            m_iUndoAction = 2;
            m_CutFullText = fullText;
            m_bCut = true;
            m_iPos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SelectionStart;
            m_UndoUCItem = (SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex];
            // Removal starts at SelectionStart and runs for the selected length. With nothing
            // selected the length is 0 and the text is unchanged.
            String str = fullText.Remove(((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.SelectionStart, SelectedText.Length);
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Text = str;
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Focus();
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Height = 0;
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.ResizeControls = true;
            int width = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Width;
            int Height = 0;
            if (FFamily.Name == "Courier New")
            {
                if (FSize == 14 || FSize == 16)
                    Height = (int)FSize + 9;
                else
                    Height = (int)FSize + 8;
            }
            else if (FSize == 14 || FSize == 16)
            {
                Height = (int)FSize + 9;
            }
            else if (FSize == 12 || FSize == 11)
            {
                Height = (int)FSize + 9;
            }
            else
                Height = (int)FSize + 8;
            Height = (int)((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.TextHeight + 3;
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Size = new System.Drawing.Size(((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.Width, Height * ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.LineCount);
            ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Size = new System.Drawing.Size(width, Height * ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).m_NodeText.LineCount);
            float TotalHeight = 0;
            for (int i = 1; i < m_TreeView.Controls.Count; i++)
            {
                TotalHeight = TotalHeight + ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.TotalLineSpacing;
            }
            m_TreeView.Scroller.Maximum = (int)TotalHeight;
            m_TreeView.Scroller.SmallChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
            m_TreeView.Scroller.LargeChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
            m_TreeView.Scroller.SmallChange = m_TreeView.Scroller.LargeChange;
        }

        #endregion
        #endregion

        #region Toolbar Methods

        private void InitializeToolbar()
        {
            this.GotFocus += new EventHandler(SDEditForm_GotFocus);
        }

        private void SDEditForm_GotFocus(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Overridden empty, so deactivating this form skips the base form's deactivate handling.
        /// </summary>
        protected override void SDBaseForm_Deactivate(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Builds the tree view and fills it. The constructor calls this last, so the title box,
        /// menus and toolbar already exist when the rows are added.
        /// </summary>
        private void Init()
        {
            m_lineNrScheme = new SDLineNrScheme(NumberingSelectionType.numberSelectionNone);
            m_TreeView = new SDUCTreeView(OutlineMan, m_lineNrScheme);
            m_TreeView.Location = new Point(0, 28);
            m_TreeView.setSize(Width, Height);
            InitialUpdate();
            this.Controls.Add(m_TreeView);
            // In hide-checked mode the tree is first loaded with every item shown and checkboxes
            // on. HideCheckedItems then works on those loaded rows, and the hide-checked state is
            // restored afterwards. Loading while checked items are already hidden would give
            // HideCheckedItems nothing to hide.
            if (m_ShowItemsMode == 2)
            {
                m_ShowItemsMode = 0;
                OutlineMan.setShowCheckedItems(true);
                m_TreeView.m_Row.SetShowCheckBox(true);
                LoadUCTree();
                HideChkdClicked = true;
                m_TreeView.HideCheckedItems();
                // The stored mode and the model's show flag are set back to hide-checked only
                // after the rows exist, so SaveViewProperties later writes mode 2 again.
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

        private void SDUCTreeNode_NoteClickEvent(object NodePos)
        {
            try
            {
                DisplayNoteForm();
            }
            catch (Exception x)
            {
                string s = x.Message;
            }
        }

        /// <summary>
        /// Reads the saved view mode, font and numbering scheme from the model into this form and
        /// the tree view. It has to run before LoadUCTree, because rows take their font and
        /// numbering from what is set here.
        /// </summary>
        private void InitialUpdate()
        {

            // Clamps the stored mode into 0..2 (0 show checked, 1 bullets, 2 hide checked). For
            // example, a stored 5 becomes 2 and a stored -1 becomes 0. The clamped value is
            // written back to the model before it is read.
            if (OutlineMan.GetShowCheckedItems() < 0)
            {
                OutlineMan.SetShowCheckedItems(0);
            }
            else if (OutlineMan.GetShowCheckedItems() > 2)
            {
                OutlineMan.SetShowCheckedItems(2);
            }
            m_ShowItemsMode = OutlineMan.GetShowCheckedItems();
            // Each mode sets three things that must agree: the model's show-checked flag, whether
            // rows draw checkboxes, and the three public b-flags. Mode 1 keeps checked items
            // visible but hides checkboxes.
            switch (m_ShowItemsMode)
            {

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
            // A new outline has no stored font, so it gets the fixed default in the else branch.
            // Only an existing outline's font record is read through the marshalled OLOGFONT.
            if (!OutlineMan.isNew())
            {
                OLOGFONT lfi = new OLOGFONT();
                IntPtr intPtr = OutlineMan.getOutlineFont();
                // OLOGFONT is declared sequential with a 32-character inline face name. Its field
                // order and sizes must match the native record returned by getOutlineFont, or
                // every field after a mismatch reads the wrong bytes.
                Marshal.PtrToStructure(intPtr, lfi);
                // A negative lfHeight is only made positive, so -13 and 13 both give the same size
                // below.
                if (lfi.lfHeight < 0)
                {
                    lfi.lfHeight = lfi.lfHeight * -1;
                } 
                #region "Font"
                // Only these face names are mapped. Tahoma gets sans serif, Courier New gets
                // monospace, and any other name falls back to serif.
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
                // Converts the stored pixel height to points at a fixed 96 per inch, whatever the
                // device DPI. For example, lfHeight 13 gives 13*72/96 = 9.75, which rounds to 10.
                // lfHeight 20 gives 15, which the cap below cuts to 12.
                FSize = (float)(lfi.lfHeight * 72.0 / 96);
                FSize = (float)Math.Round(FSize, 0);
                // Loaded sizes never exceed 12 points. The font dialog can still set a larger size
                // later.
                if (FSize > 12)
                {
                    FSize = 12;
                }

                // Style is rebuilt from scratch. Weight 700 is the standard bold weight, and any
                // other weight loads as not bold. Italic, underline and strikeout each count only
                // when their byte is exactly 1.
                FStyle = FontStyle.Regular;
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

            // Fixed ten-byte buffer for the numbering scheme, filled by the model. If the model
            // reports it invalid, the same buffer is handed back to setNumbering before the
            // line-number scheme takes it.
            byte[] numbering = new byte[10];
            OutlineMan.getNumbering(numbering);
            if (!OutlineMan.validateNumbering(numbering))
            {
                OutlineMan.setNumbering(numbering);
            }
            this.m_lineNrScheme.setScheme(numbering);
            this.m_lineNrScheme.setDivider(OutlineMan.getNumberingDivider());
            // Line numbers are recomputed after scheme and divider are set, so rows loaded next
            // show numbers in the current scheme.
            OutlineMan.updateAllLineNrs();
        }

        /// <summary>
        /// Rebuilds every row from the model's visible items, then sets scroller range and step
        /// from the new rows. The view is cleared first, so calling it again does not duplicate
        /// rows.
        /// </summary>
        public void LoadUCTree()
        {

            int x = CheckOrientation(17);
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle90 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle270)
            {
                m_TreeView.Scroller.Location = new Point(Width - 10, 2);
                m_TreeView.Scroller.Size = new Size(10, x);
            }
            else
                if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0)
                {
                    m_TreeView.Scroller.Location = new Point(Width - 10, 2);
                    m_TreeView.Scroller.Size = new Size(10, x);
                }
            // Walks visible positions until the model returns 0, which ends the list. Collapsed or
            // hidden items are never added.
            object cNode = OutlineMan.getFirstVisible();
            m_TreeView.ClearControls();
            // LoadingTree stays true after this method. The constructor clears it once the form is
            // shown.
            m_TreeView.LoadingTree = true;
            m_TreeView.Scroller.Maximum = 0;
            while (!cNode.Equals(0))
            {
                uint level = 0;
                level = OutlineMan.getAt(cNode).getLevel();
                m_TreeView.AddItem(cNode, level);
                cNode = OutlineMan.getNextVisible(cNode);
            }

            // Rows start at index 1 of the tree view's Controls; index 0 is never treated as a row
            // here. The scroller range is the sum of each row's TotalLineSpacing. For example,
            // three rows of 17, 34 and 17 give a Maximum of 68.
            float TotalHeight = 0;
            for (int i = 1; i < m_TreeView.Controls.Count; i++)
            {
                TotalHeight = TotalHeight + ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.TotalLineSpacing;
            }
            m_TreeView.Scroller.Maximum = (int)TotalHeight;
            // Both scroll steps equal the first row's text height, so one arrow press or page
            // press moves by one line of that row. This throws if the tree has no row at index 1.
            m_TreeView.Scroller.SmallChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
            m_TreeView.Scroller.LargeChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
            m_TreeView.Scroller.SmallChange = m_TreeView.Scroller.LargeChange;
        }

        ///<summary>
        ///Function Updates the current Font.
        ///</summary>
        public void LoadUCTreeView(FontFamily FFamily, float FSize, FontStyle FStyle)
        {
            try
            {
                Point pp = new Point(this.Left, this.Top);
                int x = 0, y = 0, height = 0;
                for (int i = 1; i < m_TreeView.Controls.Count; i++)
                {
                    if (((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Font.Name == FFamily.Name && ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Font.Size == FSize && ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Font.Style == FStyle)
                    {
                        return;
                    }
                    SDUCTextBox.bFirst = true;

                    // Rows are indented 18 pixels per level from the form's left edge plus 2, and
                    // each row starts 2 pixels below the previous row's bottom.
                    x = pp.X + 2 + ((SDUCItem)m_TreeView.Controls[i]).Level * 18;
                    y = y + 2;
                    if (i != 0)
                    {
                        ((SDUCItem)m_TreeView.Controls[i]).Location = new Point(0, y);
                    }
                    ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Font = new System.Drawing.Font(FFamily, FSize, FStyle);
                    m_TreeView.UpdateNumbering((SDUCItem)m_TreeView.Controls[i]);
                    CyvoFen.SDOutlineItem item = OutlineMan.getAt(((SDUCItem)m_TreeView.Controls[i]).Nodepos);
                    byte indi = m_TreeView.m_NrScheme.getLevelSelection((int)item.getLevel());
                    if (((SDUCItem)m_TreeView.Controls[i]).HasNote || ((SDUCItem)m_TreeView.Controls[i]).HasDrawing)
                    {
                        if (indi == (byte)0)
                        {
                            // Widths here use 50% or 75% of the screen working width, not Formsize
                            // as in UpdateNumbering. For example, a 240-pixel screen at level 1
                            // gives 120 - 18 = 102 with a note.
                            m_TreeView.SetIndicatorBtnDefaultWidth((SDUCItem)m_TreeView.Controls[i]);
                            ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size = new System.Drawing.Size((int)(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width * 0.5) - ((SDUCItem)m_TreeView.Controls[i]).Level * 18, ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size.Height);
                        }
                        else
                        {
                            m_TreeView.SetIndicatorBtnWidth((SDUCItem)m_TreeView.Controls[i]);
                            if (((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Width >= 14)
                            {
                                int Indicatorwidth = ((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Width - 14;
                                ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size = new System.Drawing.Size((int)(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width * 0.5) - ((SDUCItem)m_TreeView.Controls[i]).Level * 18 - Indicatorwidth, ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size.Height);
                            }
                        }
                    }
                    else
                        if (((SDUCItem)m_TreeView.Controls[i]).HasNote && ((SDUCItem)m_TreeView.Controls[i]).HasDrawing)
                        {
                            if (indi == (byte)0)
                            {
                                m_TreeView.SetIndicatorBtnDefaultWidth((SDUCItem)m_TreeView.Controls[i]);
                                ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size = new System.Drawing.Size((int)(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width * 0.5) - ((SDUCItem)m_TreeView.Controls[i]).Level * 18, ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size.Height);
                            }
                            else
                            {
                                m_TreeView.SetIndicatorBtnWidth((SDUCItem)m_TreeView.Controls[i]);
                                if (((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Width >= 14)
                                {
                                    int Indicatorwidth = ((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Width - 14;
                                    ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size = new System.Drawing.Size((int)(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width * 0.5) - ((SDUCItem)m_TreeView.Controls[i]).Level * 18 - Indicatorwidth, ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size.Height);
                                }
                            }
                        }
                        else if (indi == (byte)0)
                        {
                            m_TreeView.SetIndicatorBtnDefaultWidth((SDUCItem)m_TreeView.Controls[i]);
                            ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size = new System.Drawing.Size((int)(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width * 0.75) - ((SDUCItem)m_TreeView.Controls[i]).Level * 18, ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size.Height);
                        }
                        else
                        {
                            m_TreeView.SetIndicatorBtnWidth((SDUCItem)m_TreeView.Controls[i]);
                            if (((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Width >= 14)
                            {
                                int Indicatorwidth = ((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Width - 14;
                                ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size = new System.Drawing.Size((int)(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width * 0.75) - ((SDUCItem)m_TreeView.Controls[i]).Level * 18 - Indicatorwidth, ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size.Height);
                            }
                        }
                    int width = ((SDUCItem)m_TreeView.Controls[i]).Width;
                    //To update the Height & size of the text
                    height = 0;
                    if (FFamily.Name == "Courier New")
                    {
                        if (FSize == 14 || FSize == 16)
                            height = (int)FSize + 9;
                        else
                            height = (int)FSize + 8;
                    }
                    else if (FSize == 14 || FSize == 16)
                    {
                        height = (int)FSize + 9;
                    }
                    else if (FSize == 12 || FSize == 11)
                    {
                        height = (int)FSize + 9;
                    }
                    else
                        height = (int)FSize + 8;
                    // Row height is line count times (TextHeight + 3), and the indicator button is
                    // made as tall as the text.
                    height = (int)((SDUCItem)m_TreeView.Controls[i]).m_NodeText.TextHeight + 3;
                    ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Size = new System.Drawing.Size(((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Width, height * ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.LineCount);
                    ((SDUCItem)m_TreeView.Controls[i]).Size = new System.Drawing.Size(width, height * ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.LineCount);
                    ((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Size = new System.Drawing.Size(((SDUCItem)m_TreeView.Controls[i]).m_IndicatorBtn.Width, ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.Height);
                    ((SDUCItem)m_TreeView.Controls[i]).SetLocations(x);
                    y = ((SDUCItem)m_TreeView.Controls[i]).Location.Y + ((SDUCItem)m_TreeView.Controls[i]).Height;
                }
                y = 0;
                if (m_TreeView == null)
                    return;
                if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0)
                {
                    NewH = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                    NewW = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                }
                else if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle270 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle90)
                {
                    NewH = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                    NewW = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                }
                OutlineTitleBox.Size = new Size(NewW, OutlineTitleBox.Size.Height);
                // The tree gets the working height minus 25 here, while resize uses minus 30.
                m_TreeView.setSize(NewW, NewH - 25);
                //Scrollbar will be shown only if the treeview is having more items
                if (!m_TreeView.Scroller.Visible)
                {
                    if (m_TreeView.Controls[m_TreeView.Controls.Count - 1].Location.Y > m_TreeView.Height)
                    {
                        m_TreeView.Scroller.Enabled = true;
                        m_TreeView.Scroller.Visible = true;
                    }
                }
                //Update the Scrollbar maximum value depending to the data.
                float TotalHeight = 0;
                for (int i = 1; i < m_TreeView.Controls.Count; i++)
                {
                    TotalHeight = TotalHeight + ((SDUCItem)m_TreeView.Controls[i]).m_NodeText.TotalLineSpacing;
                }
                m_TreeView.Scroller.Maximum = (int)TotalHeight;
                m_TreeView.Scroller.SmallChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
                m_TreeView.Scroller.LargeChange = (int)((SDUCItem)m_TreeView.Controls[1]).m_NodeText.TextHeight;
                m_TreeView.Scroller.SmallChange = m_TreeView.Scroller.LargeChange;

                this.CreateGraphics();
                // The font is saved with a fixed 96 DPI, matching the 96 used when it is read back
                // in InitialUpdate.
                OutlineMan.setOutlineFont(FFamily, FSize, FStyle, 96);

            }
            catch (Exception x)
            {
                string Msg = x.Message;
                System.GC.Collect();
            }

        }

        /// <summary>
        /// Only the view mode is written here. It must run before each save so the saved outline
        /// reopens in the same mode.
        /// </summary>
        private void SaveViewProperties()
        {
            OutlineMan.SetShowCheckedItems(m_ShowItemsMode);
        }

        /// <summary>
        /// Opens the note editor on the selected item. On OK, the note is stored, the outline is
        /// marked modified, and the note icon follows the new text.
        /// </summary>
        public void DisplayNoteForm()
        {
            object Nodepos = ((SDUCItem)m_TreeView.Controls[m_TreeView.SelectedIndex]).Nodepos;
            if (!Nodepos.Equals(0))  // This may not be necessary
            {
                string noteText = OutlineMan.getAt(Nodepos).getNoteText();
                SDOutlineNoteForm OutlineNoteForm = new SDOutlineNoteForm(noteText);
                OutlineNoteForm.ShowDialog();
                if (OutlineNoteForm.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    noteText = OutlineNoteForm.GetNotesData();
                    OutlineMan.setNote(Nodepos, noteText);
                    OutlineMan.setModifiedFlag(true);
                    m_TreeView.SetNotesIcon(noteText);
                    OutlineNoteForm.Dispose();
                    OutlineNoteForm = null;
                }
            }

        }

        /// <summary>
        /// Renumbers every row, then resizes its text to fit beside the indicator. Text width is
        /// 55% of Formsize with a note or drawing, 75% otherwise, less 18 pixels per level, less
        /// any indicator width beyond 14. For example, Formsize 240 at level 2 with a 20-pixel
        /// indicator gives 180 - 36 - 6 = 138.
        /// </summary>
        public void UpdateNumbering()
        {
            Point pp = new Point(this.Left, this.Top);
            int x = 0;
            for (int i = 1; i < m_TreeView.Controls.Count; i++)
            {
                SDUCItem s = (SDUCItem)m_TreeView.Controls[i];
                m_TreeView.UpdateNumbering(s);
                CyvoFen.SDOutlineItem item = OutlineMan.getAt(s.Nodepos);
                byte indi = m_TreeView.m_NrScheme.getLevelSelection((int)item.getLevel());
                if (s.HasNote || s.HasDrawing)
                {
                    if (indi == (byte)0)
                    {
                        m_TreeView.SetIndicatorBtnDefaultWidth(s);
                        s.m_NodeText.Size = new System.Drawing.Size((int)(m_TreeView.Formsize * 0.55) - s.Level * 18, s.m_NodeText.Size.Height);
                    }
                    else
                    {
                        m_TreeView.SetIndicatorBtnWidth(s);
                        if (s.m_IndicatorBtn.Width >= 14)
                        {
                            int Indicatorwidth = s.m_IndicatorBtn.Width - 14;
                            s.m_NodeText.Size = new System.Drawing.Size((int)(m_TreeView.Formsize * 0.55) - s.Level * 18 - Indicatorwidth, s.m_NodeText.Size.Height);
                        }
                    }
                }
                else
                    if (s.HasNote && s.HasDrawing)
                    {
                        if (indi == (byte)0)
                        {
                            m_TreeView.SetIndicatorBtnDefaultWidth(s);
                            s.m_NodeText.Size = new System.Drawing.Size((int)(m_TreeView.Formsize * 0.55) - s.Level * 18, s.m_NodeText.Size.Height);
                        }
                        else
                        {
                            m_TreeView.SetIndicatorBtnWidth(s);
                            if (s.m_IndicatorBtn.Width >= 14)
                            {
                                int Indicatorwidth = s.m_IndicatorBtn.Width - 14;
                                s.m_NodeText.Size = new System.Drawing.Size((int)(m_TreeView.Formsize * 0.55) - s.Level * 18 - Indicatorwidth, s.m_NodeText.Size.Height);
                            }
                        }
                    }
                    else
                        if (indi == (byte)0)
                        {
                            m_TreeView.SetIndicatorBtnDefaultWidth(s);
                            s.m_NodeText.Size = new System.Drawing.Size((int)(m_TreeView.Formsize * 0.75) - s.Level * 18, s.m_NodeText.Size.Height);
                        }
                        else
                        {
                            m_TreeView.SetIndicatorBtnWidth(s);
                            if (s.m_IndicatorBtn.Width >= 14)
                            {
                                int Indicatorwidth = s.m_IndicatorBtn.Width - 14;
                                s.m_NodeText.Size = new System.Drawing.Size((int)(m_TreeView.Formsize * 0.75) - s.Level * 18 - Indicatorwidth, s.m_NodeText.Size.Height);
                            }
                        }
                x = pp.X + 2 + s.Level * 18;
                s.SetLocations(x);
            }
        }

        protected override void Form_Load(object sender, EventArgs e)
        {
            this.Visible = true;
        }

        /// <summary>
        /// Prompts to save at most once per form. Any later close event returns at once. Mode 0
        /// uses the outline save, and other modes use the Save button path.
        /// </summary>
        protected override void Form_Closed(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (PromptOnce)
                return;
            PromptOnce = true;
            if (System.Windows.Forms.MessageBox.Show("Do you want to save this Outline?", "Outline Alert", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                if (m_mode == 0)
                {
                    SaveSubMenuItem_Click(this, new EventArgs());
                }
                else
                {
                    SaveMenuItem_Click(this, new EventArgs());
                }
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                Close_ClickEvent();
            }
        }

        public void UpdateMenu(bool bUpdate)
        {
            EditMenuItem.Enabled = bUpdate;
            ItemMenuItem.Enabled = bUpdate;
            ViewMenuItem.Enabled = bUpdate;
        }
    }
}
