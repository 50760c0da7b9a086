/*
 * Runs a note window in one of two modes chosen by the constructor: a note mode (FormType 0) that
 * edits ink held as a string through m_ctlRichInk, and a drawing mode (FormType 1) that shows a
 * bitmap. Menu handlers end the dialog by setting DialogResult after storing results in public
 * state the caller reads: Data through GetNotesData for notes, hBitmap for drawings. Datalen
 * tracks whether ink exists and drives the Undo/Redo enabling in UpdateMenu. Painting draws Bmp or
 * the file at ImagePath, each squeezed to fit the primary screen's working area.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace TelvaRo
{
    partial class SDOutlineNoteForm:SDBaseForm
    {
        #region AddMethodsForSDBaseForm
        private MenuItem SaveMenuItem;
        private MenuItem OptionsMenuItem;
        private MenuItem DeleteMenuItem;
        private MenuItem RedoMenuItem;
        private MenuItem UndoMenuItem;
        private MenuItem ClearMenuItem;
        private MenuItem SaveDrawingMenuItem;
        private MenuItem DrawingOptionsMenuItem;
        private MenuItem DeleteDrawingMenuItem;
        private MenuItem OpenDrawingMenuItem;

        [System.Runtime.InteropServices.DllImport("inkx.dll")]
        public static extern void InitInkX();
        /// <summary>
        /// Length of the current ink data; zero means the note is empty and Undo/Redo get disabled.
        /// </summary>
        private int Datalen;
        private IntPtr ptr;
        private byte[] Datainbytes;
        Graphics dc;
        public Bitmap Img;
        public Bitmap Bmp;
        //For Loading Images in the Note
        public IntPtr hBitmap;
        public Rectangle DestRect;
        public Rectangle srcRect;
        public bool m_Clear;
        public bool m_Modified;
        public int FormType;
        public string ImagePath="";
        public string Data="";
        /// <summary>
        /// NotesData must not be null, since its Length is read; an empty string starts a blank
        /// note with Undo/Redo disabled.
        /// </summary>
        public SDOutlineNoteForm(string NotesData)
        {
            //NoteForm Type = 0 for Notesform and 1 for Drawing From
            FormType = 0;
            Initialize();
            InitInkCtrl();
            if (NotesData.Length>0)
            {
                //Convert it to Byte Array and then pass it to Ink Control.
                Data = NotesData;
                Datalen = NotesData.Length;
                SetInkData();
            }
            else
            {
                UpdateMenu(false);
            }
        }
        public SDOutlineNoteForm(IntPtr Hbitmap)
        {
            //NoteForm Type = 0 for Notesform and 1 for Drawing From
            FormType = 1;
            InitializeDrawing();
            if (Hbitmap != IntPtr.Zero)
            {
                // FromHbitmap copies the pixels into a managed bitmap and deletes the handle, so
                // the caller must not use Hbitmap afterwards.
                Bmp = BitmapBuffer.FromHbitmap(Hbitmap);
            }
        }
        private void Initialize()
        {
            base.Initialize();
            this.SaveMenuItem = new MenuItem();
            this.OptionsMenuItem = new MenuItem();
            this.DeleteMenuItem = new MenuItem();
            this.UndoMenuItem = new MenuItem();
            this.RedoMenuItem = new MenuItem();
            this.ClearMenuItem = new MenuItem();


            this.SaveMenuItem.Text = "Save";
            this.OptionsMenuItem.Text = "Options";
            this.DeleteMenuItem.Text = "Delete Note";
            this.RedoMenuItem.Text = "Redo";
            this.UndoMenuItem.Text = "Undo";
            this.ClearMenuItem.Text = "Clear";

            this.SaveMenuItem.Click += new EventHandler(SaveMenuItem_Click);
            this.DeleteMenuItem.Click += new EventHandler(DeleteMenuItem_Click);
            this.RedoMenuItem.Click += new EventHandler(RedoMenuItem_Click);
            this.UndoMenuItem.Click += new EventHandler(UndoMenuItem_Click);
            this.ClearMenuItem.Click += new EventHandler(ClearMenuItem_Click);
            this.OptionsMenuItem.Popup += new EventHandler(OptionsMenuItem_Popup);


            this.OptionsMenuItem.MenuItems.Add(this.DeleteMenuItem);
            this.OptionsMenuItem.MenuItems.Add(this.ClearMenuItem);
            this.OptionsMenuItem.MenuItems.Add(this.UndoMenuItem);
            this.OptionsMenuItem.MenuItems.Add(this.RedoMenuItem);

            // The base form's menu items are removed so only Save and Options appear.
            this.BaseFormMainMenu.MenuItems.Clear();
            this.BaseFormMainMenu.MenuItems.Add(this.SaveMenuItem);
            this.BaseFormMainMenu.MenuItems.Add(this.OptionsMenuItem);
            this.Menu = BaseFormMainMenu;
            this.AutoScroll = true;
            this.Text = "SplashNotes";
            this.MinimizeBox = false;
            // With no control box, the form is closed through the menu handlers that set
            // DialogResult.
            this.ControlBox = false;
        }
        private void OptionsMenuItem_Popup(object sender, System.EventArgs e)
        {
            if (this.FormType == 0)
            {
                // Refreshes Datalen from the ink control before deciding, so the menu reflects ink
                // drawn since the last save.
                this.GetInkData();
                if (this.Datalen == 0)
                {
                    this.UpdateMenu(false);
                }
                else
                {
                    this.UpdateMenu(true);
                }
            }
        }
        private void SDOutlineNoteForm_Paint(object sender, PaintEventArgs e)
        {
            
            // Both branches draw the whole image into a top-left rectangle whose sides are clamped
            // separately, so an oversize image is squeezed, not cropped: an 800x300 image on a
            // 240x320 working area is drawn 240x300.
            int maxWidth,maxHeight,destWidth,destHeight;
            System.IO.Stream	file; 
            maxWidth = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            maxHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
            destWidth = 0;
            destHeight = 0 ;

            //In case it is the drawing
            if (this.Bmp != null && m_Modified == false)
            {
                
                this.dc = e.Graphics;
                destWidth = Bmp.Width;
                destHeight = Bmp.Height ;
               
                if (Bmp.Width > maxWidth)
                    destWidth = maxWidth;
                if (Bmp.Height > maxHeight)
                    destHeight = maxHeight;

                DestRect = new Rectangle(0, 0, destWidth, destHeight);
                srcRect = new Rectangle(0, 0, Bmp.Width, Bmp.Height);
                this.dc.DrawImage(Bmp, DestRect, srcRect, GraphicsUnit.Pixel);
                // Returning here skips the m_Clear step below, so a shown Bmp is never wiped by
                // it.
                return;
            }
            else if (ImagePath != "")
            {

                this.dc = e.Graphics;
                
                // The file is reopened and decoded on every paint; a missing file throws from
                // FileMode.Open.
                file = new System.IO.FileStream(ImagePath, System.IO.FileMode.Open);
                this.Img = new Bitmap(file) ;
                file.Close();
                file=null;
                destWidth = Img.Width;
                destHeight = Img.Height ;

                if (Img.Width > maxWidth)
                    destWidth = maxWidth;
                if (Img.Height > maxHeight)
                    destHeight = maxHeight;

                DestRect = new Rectangle(0, 0, destWidth, destHeight);
                srcRect = new Rectangle(0, 0, Img.Width, Img.Height);
                this.dc.DrawImage(Img, DestRect, srcRect, GraphicsUnit.Pixel);
            }
            // Runs after any ImagePath drawing, so when set it wipes the whole surface to the
            // background colour.
            if (m_Clear == true)
            {
                this.dc = e.Graphics;
                this.dc.Clear(this.BackColor);
            }

        }
        private void DeleteDrawingMenuItem_Click (object sender, System.EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete this drawing", "Delete Drawing", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
            {
                // With Bmp disposed and ImagePath emptied, the next paint skips both images and
                // only clears the surface.
                this.m_Clear = true;
                if (this.Bmp!=null)
                {
                    this.Bmp.Dispose();
                    this.Bmp = null;
                }
                this.hBitmap = IntPtr.Zero;
                this.ImagePath = "";
                GC.Collect();
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            // Runs whether or not the user confirmed, forcing any pending repaint at once.
            this.Update();
            
        }
        private void SaveDrawingMenuItem_Click (object sender, System.EventArgs e)
        {
            try
            {
                // Only Img, the image loaded from ImagePath while painting, is exported; a drawing
                // held only in Bmp yields a zero handle. GetHbitmap creates a new GDI bitmap
                // handle, and any failure also leaves zero.
                if (Img != null)
                    hBitmap = Img.GetHbitmap();
                else
                    hBitmap = IntPtr.Zero;
            }
            catch (Exception)
            {
                
                hBitmap = IntPtr.Zero;
            }
            this.DialogResult = DialogResult.OK;
        }
        #endregion
        private void ClearMenuItem_Click(object sender, System.EventArgs e)
        {
            ClearInkData();
            // Undo and Redo are disabled because the ink is now empty.
            UpdateMenu(false);
        }

        private void RedoMenuItem_Click(object sender, System.EventArgs e)
        {
            // Redo is a single message to the rich ink control's handle with both parameters zero.
            CyvoFen.WindowsAPIs.SendMessage(m_ctlRichInk.Handle, 0x4EB, 0, 0);
        }

        private void DeleteMenuItem_Click(object sender, System.EventArgs e)
        {
            // Deleting ends the dialog with OK, the same result Save gives.
            if (MessageBox.Show("Delete Note?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                ClearInkData();
                this.DialogResult = DialogResult.OK;
            }
            
        }

        private void SaveMenuItem_Click(object sender, System.EventArgs e)
        {
            // GetInkData runs before closing so Data holds the latest ink when the caller reads
            // GetNotesData.
            GetInkData();
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        //Set ink attributes
        private void SetInkAttributes()
        {
            CyvoFen.WindowsAPIs.SendMessage(m_ctlRichInk.Handle, 0x549, 1, 0);
            CyvoFen.WindowsAPIs.SendMessage(m_ctlRichInk.Handle, 0X51C, 0, 0);
            CyvoFen.WindowsAPIs.SendMessage(m_ctlRichInk.Handle, 0X51F, 32, 0);
        }
        private void ResetData()
        {
            // Data and Datalen are reset together so the Undo/Redo check sees an empty note.
            Data = "";
            Datalen = 0;
        }
        public string GetNotesData()
        {
            return this.Data;
        }
        public void SetNoteData(string NotesData)
        {
            // Only Data changes; Datalen keeps its value until GetInkData runs.
            this.Data = NotesData;
        }
        protected override void Form_Load(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Cancel is left untouched, so this handler never stops the form from closing.
        /// </summary>
        protected override void Form_Closed(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        /// <summary>
        /// Only Undo and Redo are toggled, always together; Clear and Delete stay enabled.
        /// </summary>
        private void UpdateMenu(bool status)
        {
            this.UndoMenuItem.Enabled = status;
            this.RedoMenuItem.Enabled = status;
        }
    }
}
