namespace TelvaRo
{
    using System;
    using System.Xml.XPath;
    using System.Windows.Forms;
    using System.Drawing;
    using Microsoft.WindowsCE.Forms;

    internal class SDOutlineNoteForm : SDBaseForm
    {
        private string Data = "";
        //MenuItem
        private MenuItem SaveMenuItem;
        private MenuItem OptionsMenuItem;
        private MenuItem DeleteMenuItem;
        private MenuItem UndoMenuItem;
        private MenuItem ClearMenuItem;
        private MenuItem SaveDrawingMenuItem;
        private MenuItem DrawingOptionsMenuItem;
        private MenuItem DeleteDrawingMenuItem;
        private MenuItem OpenDrawingMenuItem;        
        private int Datalen;
        private IntPtr ptr;
        private byte[] Datainbytes;
        private TextBox m_ctlRichInk;
        private Graphics dc;
        public Bitmap Img;
        public string ImagePath = "";
        public Bitmap Bmp;
        public IntPtr hBitmap;
        public Rectangle DestRect;
        public Rectangle srcRect;
        public bool m_Clear;
        public bool m_Modified;
        private int MousePos;
        private bool Remove = false;
        private bool Add = false;
        private char RemovedChar;
        private char AddedChar;

        /// <summary>
        /// Builds the text-note form. An empty string leaves Data as "" and the text box empty.
        /// </summary>
        public SDOutlineNoteForm(string NotesData)
            : base()
        {

            Initialize();
            this.InitInkCtrl();
            if (NotesData.Length != 0)
            {
                Data = NotesData;
                Datalen = NotesData.Length;
                SetInkData();
            }

        }

        /// <summary>
        /// Builds the picture form. A zero handle leaves Bmp null, so nothing is drawn until a file
        /// is opened.
        /// </summary>
        public SDOutlineNoteForm(IntPtr Hbitmap)
            : base()
        {
            this.InitializeDrawing();
            if (Hbitmap != IntPtr.Zero )
            {
                Bmp = BitmapBuffer.FromHbitmap(Hbitmap);
            }
        }

        private void Initialize()
        {
            base.Initialize();           

            SaveMenuItem = new MenuItem();
            OptionsMenuItem = new MenuItem();
            DeleteMenuItem = new MenuItem();
            UndoMenuItem = new MenuItem();
            ClearMenuItem = new MenuItem();            

            // text for Save menu
            SaveMenuItem.Text = "Save";
            OptionsMenuItem.Text = "Options";
            DeleteMenuItem.Text = "Delete Note";
            UndoMenuItem.Text ="Undo";
            ClearMenuItem.Text = "Clear";

            SaveMenuItem.Click += new EventHandler(SaveMenuItem_Click);
            DeleteMenuItem.Click += new EventHandler(DeleteMenuItem_Click);
            UndoMenuItem.Click += new EventHandler(UndoMenuItem_Click);
            ClearMenuItem.Click += new EventHandler(ClearMenuItem_Click);

            OptionsMenuItem.MenuItems.Add(DeleteMenuItem);
            OptionsMenuItem.MenuItems.Add(ClearMenuItem);
            OptionsMenuItem.MenuItems.Add(UndoMenuItem);                       

            // The base menu's items are replaced, so only Save and Options appear on this form.
            BaseFormMainMenu.MenuItems.Clear();
            BaseFormMainMenu.MenuItems.Add(SaveMenuItem);
            BaseFormMainMenu.MenuItems.Add(OptionsMenuItem);
            
            this.Menu = BaseFormMainMenu;

            this.AutoScroll = true;
            this.Text = "Notes";          
        }

        private void InitializeDrawing()
        {
            base.Initialize();

            SaveDrawingMenuItem = new MenuItem();
            DrawingOptionsMenuItem = new MenuItem();
            DeleteDrawingMenuItem = new MenuItem();
            OpenDrawingMenuItem = new MenuItem();
            OptionsMenuItem = new MenuItem();

            SaveDrawingMenuItem.Text = "Save";
            DrawingOptionsMenuItem.Text = "Options";
            DeleteDrawingMenuItem.Text = "Delete Drawing";
            OptionsMenuItem.Text = "Options";
            OpenDrawingMenuItem.Text = "Open File";
           

            SaveDrawingMenuItem.Click += new EventHandler(SaveDrawingMenuItem_Click);
            DeleteDrawingMenuItem.Click += new EventHandler(DeleteDrawingMenuItem_Click);
            OpenDrawingMenuItem.Click += new EventHandler(OpenDrawingMenuItem_Click);
            // Both menu setups put an Options item on the same base menu; the picture form offers
            // only Open File and Delete Drawing under it.
            OptionsMenuItem.MenuItems.Clear();
            OptionsMenuItem.MenuItems.Add(OpenDrawingMenuItem);
            OptionsMenuItem.MenuItems.Add(DeleteDrawingMenuItem);
            
            BaseFormMainMenu.MenuItems.Clear();
            BaseFormMainMenu.MenuItems.Add(SaveDrawingMenuItem);
            BaseFormMainMenu.MenuItems.Add(OptionsMenuItem);    

            this.Menu = BaseFormMainMenu;
            this.AutoScroll = true;
            this.Text = "Drawing";
            this.Paint += new PaintEventHandler(SDOutlineNoteForm_Paint);
            m_Clear = false;
            m_Modified = false;            
        }

        private void SDOutlineNoteForm_Paint(object sender, PaintEventArgs e)
        {
            int Width = Screen.PrimaryScreen.WorkingArea.Width;
            int Height = Screen.PrimaryScreen.WorkingArea.Height;
            int x = 0;
            int y = 0;
            // The bitmap from the constructor is drawn only until a file is opened. After that,
            // m_Modified stays true and the picture at ImagePath is drawn instead.
            if ((Bmp != null) && (m_Modified == false))
            {
                dc = e.Graphics;
                // Each side is clamped to the screen working area on its own, so the aspect ratio
                // is not kept. For example, a 480x800 image on a 240x294 area is drawn at 240x294.
                x = Bmp.Width;
                y = Bmp.Height;
                if (Bmp.Width > Width)
                {
                    x = Width;
                }
                if (Bmp.Height > Height)
                {
                    y = Height;
                }
                DestRect = new Rectangle(0, 0, x, y);
                srcRect = new Rectangle(0, 0, Bmp.Width, Bmp.Height);
                dc.DrawImage(Bmp, DestRect, srcRect, GraphicsUnit.Pixel);
                return;
            }
            else if (ImagePath != "")
            {
                dc = e.Graphics;
                // The file is opened and decoded again on every paint. Img keeps the latest decode
                // so that saving can hand it to the caller.
                System.IO.Stream myStream =
                    new System.IO.FileStream(ImagePath, System.IO.FileMode.Open);
                Img = new Bitmap(myStream);
                myStream.Close();
                x = Img.Width;
                y = Img.Height;
                if (Img.Width > Width)
                {
                    x = Width;
                }
                if (Img.Height > Height)
                {
                    y = Height;
                }
                DestRect = new Rectangle(0, 0, x, y);
                srcRect = new Rectangle(0, 0, Img.Width, Img.Height);
                dc.DrawImage(Img, DestRect, srcRect, GraphicsUnit.Pixel);
            }
            // Runs after any drawing above, so once m_Clear is set the form is painted plain with
            // its background color.
            if(m_Clear)
            {
                dc = e.Graphics;
                dc.Clear(BackColor);
            }
        }

        private void OpenDrawingMenuItem_Click(object sender, EventArgs e)
        {
            
            OpenFileDialog Dial = new OpenFileDialog();
            Dial.Filter = "*.JPG|*.JPEG|*.bmp|*.gif";
            Dial.InitialDirectory = "\\My Documents";            
            if (Dial.ShowDialog() == DialogResult.OK)
            {
                ImagePath = Dial.FileName;
            }
            // Set even when the dialog is cancelled, which stops the constructor's bitmap from
            // being painted from then on.
            m_Modified = true;
        }

        private void DeleteDrawingMenuItem_Click(object sender, EventArgs e)
        {
           if(MessageBox.Show("Are you sure you want to delete this drawing", "Delete Drawing", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == DialogResult.OK)
            {
                // The caller sees a deletion as OK together with Bmp null, hBitmap zero and an
                // empty ImagePath.
                m_Clear = true;
                Bmp = null;
                hBitmap = IntPtr.Zero;
                ImagePath = "";
                this.DialogResult = DialogResult.OK;
            }
           this.Update();
        }

        private void SaveDrawingMenuItem_Click(object sender, EventArgs e)
        {
            // Only a picture opened from a file is returned as a bitmap handle. Otherwise the
            // caller gets IntPtr.Zero.
            if (Img != null)
            {
                hBitmap = Img.GetHbitmap();
            }
            else
            {
                hBitmap = IntPtr.Zero;
            }
            DialogResult = DialogResult.OK;
        }

        //Ink Control methods

        /// <summary>
        /// initializes the drawing ctrl
        /// </summary>
        /// <remarks></remarks>
        private void InitInkCtrl()
        {
            this.m_ctlRichInk = new TextBox();
            m_ctlRichInk.Height = this.Height;
            m_ctlRichInk.Width = this.Width;
            m_ctlRichInk.Dock = DockStyle.None;
            this.m_ctlRichInk.AcceptsReturn = true;
            this.m_ctlRichInk.Multiline = true;
            this.m_ctlRichInk.WordWrap = true;
            this.m_ctlRichInk.Parent = this;
            this.Controls.Add(this.m_ctlRichInk);
            this.m_ctlRichInk.KeyPress += new KeyPressEventHandler(m_ctlRichInk_KeyPress);
        }

        private void m_ctlRichInk_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Records a backspace only when the caret is past the start, so Text[MousePos - 1] is
            // the character about to be erased.
            if ((e.KeyChar == (char)8) && (this.m_ctlRichInk.SelectionStart != 0))
            {
                    Add = false;
                    Remove = true;
                MousePos = this.m_ctlRichInk.SelectionStart;
                RemovedChar = this.m_ctlRichInk.Text[MousePos - 1];
            }
            // Any key other than backspace is recorded as an addition. Add and Remove are
            // exclusive, so Undo reverses only the most recent typed or erased character.
            if ((e.KeyChar >= 'a') || (e.KeyChar <= 'z'))
            {
                if (e.KeyChar != (char)8)
                {
                    Add = true;
                    Remove = false;
                    MousePos = this.m_ctlRichInk.SelectionStart;
                    AddedChar = e.KeyChar;               
                }
            }
        }

        private void ClearMenuItem_Click(object sender, EventArgs e)
        {
            ClearInkData();
        }

        private void UndoMenuItem_Click(object sender, EventArgs e)
        {
            // Only one of Remove or Add is true at a time, and each is cleared once used, so a
            // second Undo does nothing until another key is pressed.
            bool m = false;
            if (Remove == true)
            {
                Remove = false;
                int j = this.m_ctlRichInk.Text.Length;
                // Rebuilds the text one character longer and puts RemovedChar back at MousePos -
                // 1, where backspace took it from. For example, "ac" with MousePos 2 becomes "abc"
                // when RemovedChar is 'b'.
                char[] cArr = new char[j+1];
                int l = 0;
                for (int i = 0; i < j + 1; i++)
                {
                    if (i == MousePos - 1)
                    {
                        cArr[i] = RemovedChar;
                    }
                    else
                    {
                        cArr[i] = this.m_ctlRichInk.Text[l];
                        l++;
                    }
                }
                string text = new string(cArr);
                this.m_ctlRichInk.Text = text;
            }
            
            if (Add == true)
            {
                Add = false;
                int j = this.m_ctlRichInk.Text.Length;
                // Rebuilds the text one character shorter, dropping the character at MousePos.
                // KeyPress fires before the key is inserted, so SelectionStart is the index the
                // typed character lands at. For example, "axbc" with MousePos 1 becomes "abc".
                char[] cArr = new char[j - 1];
                int l = 0;
                for (int i = 0; i < j - 1; i++)
                {                    
                    // At MousePos no slot is written and l skips the added character. The flag m
                    // makes the next pass step i back, so that same slot is filled from the
                    // following source character.
                    if (i == MousePos)
                    {
                        l++;
                        m = true;
                    }
                    else
                    {
                        if (m == true)
                        {
                            m = false;
                            i--;
                        }
                        cArr[i] = this.m_ctlRichInk.Text[l];
                        l++;
                    }
                }
                string text = new string(cArr);
                this.m_ctlRichInk.Text = text;
            }

        }

        private void DeleteMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Delete Note?", "Delete",
              MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // Data is emptied as well as the text box, so GetNotesData returns "" after an OK
                // close.
                ClearInkData();
                Data = "";
                DialogResult = DialogResult.OK;
            }
        }

        private void SaveMenuItem_Click(object sender, EventArgs e)
        {
            // Data is copied from the text box only here. Closing any other way leaves Data as it
            // was passed in or last set.
            GetInkData();
            DialogResult = DialogResult.OK;
        }        

        /// <summary>
        /// sets the ink content to the drawing ctrl
        /// </summary>
        private void SetInkData()
        {
            // Fills the text box from Data. It is called from the constructor only when the passed
            // text is not empty.
            this.m_ctlRichInk.Text = Data;
        }
        
        /// <summary>
        /// gets the drawing ctrl content
        /// </summary>
        private void GetInkData()
        {
            Data = this.m_ctlRichInk.Text;           
        }

        private void ClearInkData()
        {
            this.m_ctlRichInk.Text = "";
        }

        public string GetNotesData()
        {
            return Data;
        }

        /// <summary>
        /// Sets Data without updating the text box, and a later Save overwrites it with the text
        /// box content.
        /// </summary>
        public void SetNoteData(string NotesData)
        {
            Data = NotesData;
        }

        protected override void Form_Load(object sender, EventArgs e)
        {
        }

        protected override void Form_Closed(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

      

    }

}
