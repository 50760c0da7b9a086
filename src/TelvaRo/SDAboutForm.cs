#region System Reference
using System;
using System.Windows.Forms;
using System.Drawing;
using SELVORIO;
using SDController;
#endregion

namespace TelvaRo
{
    /// <summary>
    /// This form contains the information of the "About" screen and it is used to configure the dynamic
    /// layout of the page during run time
    /// </summary>
    internal sealed class SDAboutForm : SDBaseForm
    {
        #region Global Variables

        /// <summary>
        /// This instance variable holds the registration code shown when the product is not in trial mode
        /// </summary>
        private String m_sRegCode = "";

        /// <summary>
        /// This instance variable holds the height of the working area used for the layout
        /// </summary>
        int NewH;

        /// <summary>
        /// This instance variable holds the width of the working area used for the layout
        /// </summary>
        int NewW;

        private PictureBox PicEvveRia;
        private Label LblEvveRia;
        private Label LblRights;
        private Label LblVersion;
        private Label LblTrial;
        private MenuItem DoneMenuItem;
        private MenuItem MoreMenuItem;
        #endregion

        /// <summary>
        /// This is a parameterized constructor used to pass the registration code over to the screen
        /// </summary>
        /// <param name="sRegcode"></param>
        public SDAboutForm(String sRegcode)
        {
            // The code is stored before Initialize runs, because Initialize reads it when filling
            // the trial label.
            m_sRegCode = sRegcode;
            this.Initialize();
        }

        /// <summary>
        /// This method is responsible for initializing the UI information of the form
        /// </summary>
        private void Initialize()
        {
            // The base form must be initialized first, because BaseFormMainMenu is used below to
            // hold the menu items.
            base.Initialize();

            this.PicEvveRia = new PictureBox();
            this.LblEvveRia = new Label();
            this.LblRights = new Label();
            this.LblVersion = new Label();
            this.LblTrial = new Label();
            this.DoneMenuItem = new MenuItem();
            this.MoreMenuItem = new MenuItem();
            this.BaseFormMainMenu.MenuItems.Add(this.DoneMenuItem);
            this.BaseFormMainMenu.MenuItems.Add(this.MoreMenuItem);

            this.DoneMenuItem.Text = SDResources.SDBEAMSTR6;
            DoneMenuItem.Click += new System.EventHandler(this.DoneMenuItem_Click);
            this.MoreMenuItem.Text = SDResources.IDS_ABOUT_MORE;
            MoreMenuItem.Click += new System.EventHandler(this.MoreMenuItem_Click);
          
            this.PicEvveRia.Image = SDResources.evveRiaLogo;
            this.PicEvveRia.SizeMode = PictureBoxSizeMode.StretchImage;
            this.PicEvveRia.Name = SDResources.IDS_PICTURELABEL;

            this.LblEvveRia.Name = "label1";
            this.LblEvveRia.Text = SDResources.IDS_ABOUT_LBLCOPYRIGHT;
            this.LblEvveRia.TextAlign = ContentAlignment.TopCenter;
            this.LblEvveRia.Font = new Font(FontFamily.GenericMonospace, 8, FontStyle.Regular);

            this.LblRights.Name = "label2";
            this.LblRights.Text = SDResources.IDS_ABOUT_LBLRIGHT;
            this.LblRights.TextAlign = ContentAlignment.TopCenter;
            this.LblRights.Font = new Font(FontFamily.GenericMonospace, 8, FontStyle.Regular);

            this.LblVersion.Name = "label3";
            this.LblVersion.Text = SDResources.IDS_ABOUT_LBLVERSION;
            this.LblVersion.TextAlign = ContentAlignment.TopCenter;
            this.LblVersion.Font = new Font(FontFamily.GenericMonospace, 8, FontStyle.Bold);

            this.LblTrial.Name = "label4";
            // In trial mode the label shows the remaining days. Otherwise it shows the
            // registration code given to the constructor.
            if (SDMainController.TrialMode == true)
            {
                // The day count sits between two resource strings with no added spacing. Any
                // spaces must come from the resources themselves.
                this.LblTrial.Text = SDResources.IDS_ABOUT_LBLTRIAL + System.Convert.ToString(SDMainController.DaysLeft) + SDResources.IDS_DAYS;
            }
            else
            {
                this.LblTrial.Text = m_sRegCode;
            }
            this.LblTrial.TextAlign = ContentAlignment.TopCenter;
            this.LblTrial.Font = new Font(FontFamily.GenericMonospace, 8, FontStyle.Bold);

            // Sizes are scaled relative to 96 DPI, so the same design covers screens with other
            // pixel densities.
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            // Scrolling lets the label stack stay reachable when it runs past the bottom of a
            // short working area.
            this.AutoScroll = true;
            
            this.Controls.Add(this.LblTrial);
            this.Controls.Add(this.LblVersion);
            this.Controls.Add(this.LblRights);
            this.Controls.Add(this.LblEvveRia);
            this.Controls.Add(this.PicEvveRia);
            Menu = this.BaseFormMainMenu;
               
            this.Name = "Form1";
            this.Text = "SplashNotes";
            // Controls get their positions only in this handler. Until the first Resize event
            // fires, they keep their default location and size.
            this.Resize += new System.EventHandler(this.SDAboutForm_Resize);
            this.ResumeLayout(false);
           
            this.Focus();
        }

        /// <summary>
        /// This event handler is fired when the screen is resized and it is responsible for updating the layout of the screen
        /// according to the new screen resolution. It is directly fired by the operating system
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SDAboutForm_Resize(object sender, EventArgs e)
        {
            // Each of the four orientations updates NewH and NewW; 180 is portrait, as 0 is.
            if (Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle0 || Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle180)
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
            }
            else if (Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle90 || Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle270)
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
            }
            // Every position and size is a fraction of the working area, so the layout follows the
            // screen. With a 240x294 area, the logo sits at (79, 35) and measures 74x82.
            PicEvveRia.Location = new Point((int)(NewW * 0.33), (int)(NewH * 0.12));
            PicEvveRia.Size = new Size((int)(NewW * 0.31), (int)(NewH * 0.28));
            this.LblEvveRia.Location = new Point((int)(NewW * 0.032), (PicEvveRia.Location.Y + PicEvveRia.Height + 6));
            this.LblEvveRia.Size = new Size((int)(NewW * 0.91), (int)(NewH * 0.1));
            this.LblRights.Location = new Point((int)(NewW * 0.14), (int)(LblEvveRia.Location.Y + LblEvveRia.Height + 5));
            this.LblRights.Size = new Size((int)(NewW * 0.69), LblEvveRia.Height);
            // Version and trial labels stack directly under the rights label with no gap, at Y =
            // 186 and Y = 215 in the example. They copy its X, width and height, so changing the
            // rights label moves and resizes both.
            this.LblVersion.Location = new Point(LblRights.Location.X, (int)(LblRights.Location.Y + LblRights.Height));
            this.LblVersion.Size = new Size(LblRights.Width, LblRights.Height);
            this.LblTrial.Location = new Point(LblRights.Location.X, (int)(LblVersion.Location.Y + LblVersion.Height));
            this.LblTrial.Size = new Size(LblRights.Width,  LblRights.Height);
        }
        /// <summary>
        /// This method is fired when MoreMenuItem is selected and it shows the screen with more information about the product
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoreMenuItem_Click(object sender, EventArgs e)
        {
            // Each selection creates and shows a new form, without waiting for it to close.
            SDMoreForm more = new SDMoreForm();
            more.Show();
        }

        /// <summary>
        /// This method disposes all resources representing from the form and closes the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoneMenuItem_Click(object sender, EventArgs e)
        {
            this.Dispose();
            this.Close();
        }

        ~SDAboutForm()
        {
        }
    }
}
