namespace TelvaRo
{
    using System;
    using System.Xml.XPath;
    using System.Windows.Forms;
    using System.Drawing;
    using Microsoft.WindowsCE.Forms;

    internal partial class SDOutlineNoteForm : SDBaseForm
    {
        private TextBox m_ctlRichInk;
        private int MousePos;
        private bool Remove = false;
        private bool Add = false;
        private char RemovedChar;
        private char AddedChar;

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

        private void OpenDrawingMenuItem_Click(object sender, EventArgs e)
        {
            
            OpenFileDialog Dial = new OpenFileDialog();
            Dial.Filter = "JPEG (*.JPG;*.JPEG)|*.JPG;*.JPEG|Bitmap Files(*.bmp)|*.bmp|GIF (*.gif)|*.gif";
            Dial.InitialDirectory = "\\My Documents";            
            if (Dial.ShowDialog() == DialogResult.OK)
            {
                ImagePath = Dial.FileName;
                m_Modified = true;
            }
            Invalidate();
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
            // A typed character or Enter is an addition; Ctrl+C and such are not. Add and Remove are
            // exclusive, so Undo reverses only the most recent typed or erased character.
            if ((e.KeyChar >= ' ') || (e.KeyChar == '\r'))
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

        private void UndoMenuItem_Click(object sender, EventArgs e)
        {
            // Only one of Remove or Add is true at a time, and each is cleared once used, so a
            // second Undo does nothing until another key is pressed.
            bool m = false;
            // The text may have shrunk since the backspace (Delete, cut); past its end there is no
            // place to put the character back.
            if (Remove == true && MousePos <= this.m_ctlRichInk.Text.Length + 1)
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
                this.m_ctlRichInk.Text = new string(cArr);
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
                for (int i = 0; i < j - 1 || m == true; i++)
                {                    
                    // At MousePos no slot is written and l skips the added character. The flag m
                    // makes the next pass step i back, so that same slot is filled from the
                    // following source character; with the skip on the last slot that pass is one
                    // more, which the loop runs while m is set.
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
                this.m_ctlRichInk.Text = new string(cArr);
            }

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
            Datalen = Data.Length;
        }

        private void ClearInkData()
        {
            this.m_ctlRichInk.Text = "";
            // The typed or erased character is gone with the rest, so Undo has nothing to undo.
            Add = Remove = false;
            ResetData();
        }

      

    }

}
