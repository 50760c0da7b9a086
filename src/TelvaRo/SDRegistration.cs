/*
 * Shows a registration form that offers either a registration code or continued trial use, reports
 * how many trial days remain, and checks a typed code against
 * SDController.SDMainController.m_RegCodeList. The constructor builds the controls and, once
 * DaysLeft is zero or less, switches the form into its expired state. The Resize handler is the
 * only place that sizes and positions controls, as fractions of the screen working area. The flag
 * bFormDeactivate is shared by the handlers: while it is true, losing focus kills the whole
 * process. A caller reads DialogResult (OK or Ignore) and then GetRegistrationText.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using SELVORIO;



namespace TelvaRo
{
    internal class SDRegistration : SDBaseForm
    {
        PictureBox PicEvveRia;
        Label LblVersion, LblExpiry, LblWeblink, LblRegistration;
        TextBox TxtRegistration;
        MenuItem OkMenuItem,TrialMenuItem;
        MainMenu RegistrationMenu;
        /// <summary>
        /// Hold the working-area size read on each resize; they stay zero until an Angle0, 90, 180
        /// or 270 orientation is read.
        /// </summary>
        int NewH,NewW, Original_Height;

        /// <summary>
        /// True means deactivation terminates the process, so each handler that shows a message box
        /// or closes the form clears it first.
        /// </summary>
        bool bFormDeactivate = true;

        public SDRegistration()
        {
        InitializeRegistrationForm();

        // Zero and negative counts both count as expired; the trial item keeps its handler and
        // still returns Ignore, only its caption changes.
        if (SDController.SDMainController.DaysLeft <= 0)
        {    
            MessageBox.Show("Trial version of SplashNotes has expired." +
                            "To use SplashNotes, purchase registration code from the site you downloaded the trial.", "Trial Expired", MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation,
                            MessageBoxDefaultButton.Button1);
            LblExpiry.Text = "Trial has Expired";
            TrialMenuItem.Text = "Exit";
        }
        }
         
        private void InitializeRegistrationForm()
         {
            PicEvveRia = new PictureBox();
            LblVersion = new Label();
            LblExpiry = new Label();
            LblWeblink = new Label();
            LblRegistration = new Label();
            TxtRegistration = new TextBox();
            RegistrationMenu = new MainMenu();
            OkMenuItem = new MenuItem();
            TrialMenuItem = new MenuItem();
            RegistrationMenu.MenuItems.Add(OkMenuItem);
            RegistrationMenu.MenuItems.Add(TrialMenuItem);
            // OKMenuItem
            OkMenuItem.Text = SELVORIO.SDResources.IDS_OKMENUITEM_REGISTRATION;
            TrialMenuItem.Text = SELVORIO.SDResources.IDS_TRIALMENUITEM_REGISTRATION;
            PicEvveRia.Image =(Image) SDResources.evveRiaLogo;
            PicEvveRia.SizeMode = PictureBoxSizeMode.StretchImage;
            PicEvveRia.Name = SDResources.IDS_PICTURELABEL;
            LblVersion.Name = SDResources.IDS_VERSIONLABEL; 
            LblVersion.Text =SDResources.IDS_VERSION;
            LblVersion.TextAlign =ContentAlignment.TopCenter;
            LblVersion.Font = new Font(FontFamily.GenericMonospace, 8, FontStyle.Bold);
            LblExpiry.Name = SDResources.IDS_EXPIRYLABEL;
            // For example, DaysLeft of 12 yields the expiry prefix, then "12", then the days
            // suffix.
            LblExpiry.Text = SDResources.IDS_EXPIRYTEXT + Convert.ToString(SDController.SDMainController.DaysLeft) + SDResources.IDS_DAYS;
            LblExpiry.TextAlign = ContentAlignment.TopCenter;
            LblExpiry.Font = new Font(FontFamily.GenericMonospace, 8, FontStyle.Bold);
            LblWeblink.Name = SDResources.IDS_WEBLINKLABEL;
            LblWeblink.Text =SDResources.IDS_WEBLINKTEXT;
            LblWeblink.Font = new Font(FontFamily.GenericMonospace, 8, FontStyle.Regular);
            LblWeblink.TextAlign =ContentAlignment.TopLeft;
            LblRegistration.Name = SDResources.IDS_REGISTRATIONLABEL;
            LblRegistration.Text = SDResources.IDS_REGISTRATIONTEXT;
            LblRegistration.Font = new Font(FontFamily.GenericMonospace, 8, FontStyle.Bold);
            TxtRegistration.Name = SDResources.IDS_MORE_LBLMORE;
            TxtRegistration.TabIndex = 1;
            TxtRegistration.TabStop = true;
            TxtRegistration.Anchor = AnchorStyles.Top;
            TxtRegistration.Focus();
            TxtRegistration.AcceptsTab = true;
            this.AutoScroll = true;
            this.Controls.Add(LblVersion);
            this.Controls.Add(LblExpiry);
            this.Controls.Add(LblWeblink);
            this.Controls.Add(LblRegistration);
            this.Controls.Add(TxtRegistration);
            this.Controls.Add(PicEvveRia);
            this.Menu = RegistrationMenu;
            this.Text = "SplashNotes";
            // Register the event handler
             this.Resize += new System.EventHandler(SDRegistration_Resize);
             this.Deactivate += new System.EventHandler(this.SDRegistration_Deactivate);
            // Register the event handleR
            OkMenuItem.Click += new System.EventHandler(this.OkMenuItem_Click);
            TrialMenuItem.Click += new System.EventHandler(this.TrialMenuItem_Click);
 
        }

        private void SDRegistration_Deactivate(object sender, System.EventArgs e)
        {
                if (bFormDeactivate)
                {
                    // Ends the process at once, with no dialog result returned to the caller.
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
         }

        private void SDRegistration_Resize(object sender, System.EventArgs e)
        {
            // Both branches read the current working area, so after a rotation the layout follows
            // the new width and height.
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
            {
                NewH = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                NewW = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            }
            else if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle90 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle270)
            // Orientation changed
            {
                // Adjust values
                NewH = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                NewW = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            }
            // For a 240 by 268 working area, the picture is 76 by 56 at (79, 13), since the int
            // casts truncate 76.8, 56.28, 79.2 and 13.4.
            PicEvveRia.Size = new System.Drawing.Size((int)(NewW * 0.32), (int)(NewH * 0.21));
            PicEvveRia.Location = new System.Drawing.Point((int)(NewW * 0.33), (int)(NewH * 0.05));
            // Same example: the version label sits at (20, 77) with size 194 by 24.
            LblVersion.Location = new System.Drawing.Point((int)(NewW * 0.085), (int)(NewH * 0.2888));
            LblVersion.Size = new System.Drawing.Size((int)(NewW * 0.81), (int)(NewH * 0.09));
            // Each later control takes its Y from the bottom of the one above, so these statements
            // must run in this order.
            LblExpiry.Location = new System.Drawing.Point(LblVersion.Location.X, (LblVersion.Location.Y + LblVersion.Height + 3)); 
            LblExpiry.Size = new System.Drawing.Size(LblVersion.Width, LblVersion.Height); 
                     
            LblWeblink.Size = new System.Drawing.Size((int)(NewW * 0.99) - 4, (int)(NewH * 0.22) + 10);
            // NewW - NewW is always 0, so this and the controls below start at the left edge.
            LblWeblink.Location = new System.Drawing.Point(NewW - NewW, (LblExpiry.Location.Y + LblExpiry.Height));
            LblRegistration.Location = new System.Drawing.Point(NewW - NewW, (LblWeblink.Location.Y + LblWeblink.Height + 5));
            LblRegistration.Size = new System.Drawing.Size((NewW - 20), LblVersion.Height);
            TxtRegistration.Location = new System.Drawing.Point(NewW - NewW, LblRegistration.Location.Y + LblRegistration.Height + 1);
            TxtRegistration.Size = new System.Drawing.Size(NewW, (int)(NewH * 0.105));
            }

        /// <summary>
        /// gets registration code text
        /// </summary>
        public string GetRegistrationText()
        {
                // Returns the raw text, not trimmed; OK only closes the form once this text
                // matches a list entry.
                return TxtRegistration.Text;
        }

        private void TrialMenuItem_Click(object sender, EventArgs e)
        {
            // Ignore lets the caller tell trial use from a registration; the flag is cleared so
            // that closing the form does not kill the process.
            DialogResult = DialogResult.Ignore;
           bFormDeactivate = false;          
        }

        private void OkMenuItem_Click(object sender, EventArgs e)
        {
            // An empty entry is rejected before the list scan.
            if (TxtRegistration.Text == "" || (!ValidateRegistrationCode(TxtRegistration.Text)))
            {
                // The message box would deactivate the form, so the flag is off while it shows and
                // back on after, keeping the kill-on-deactivate rule for a failed attempt.
                bFormDeactivate = false;
                MessageBox.Show("Invalid Registration Code. Please provide correct code.");
                TxtRegistration.Text = "";
                bFormDeactivate = true;
                return;
            }

            // Setting DialogResult on a modal form closes it, so the flag is cleared right after
            // to stop the closing deactivation from killing the process.
            DialogResult = DialogResult.OK;
            bFormDeactivate = false;          
        }

        private bool ValidateRegistrationCode(string CheckRegCode)
        {
                // Linear scan with a current-culture, case-insensitive match; an empty list always
                // yields false.
                for (int i = 0; i < SDController.SDMainController.m_RegCodeList.Count; i++)
                {
                    if (SDController.SDMainController.m_RegCodeList[i].Equals(CheckRegCode, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }
                }

                return false;
        }
    }
}
