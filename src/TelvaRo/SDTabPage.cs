/*
 * Sizes a tab page to the primary screen's working area, less 34 pixels of height, using the
 * measurements read when the page is constructed.
 */
using System.Windows.Forms;

namespace TelvaRo
{
    class SDTabPage : TabPage
    {
        /// <summary>
        /// Stays zero, as does NewW, if the screen orientation is none of the four angles tested in
        /// the constructor.
        /// </summary>
        private int NewH;
        private int NewW;

        // Constructor
        public SDTabPage()
        {
			//Manage the Portrait and the landscape.
            if(Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle0 || Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle180)
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
            }
            else if (Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle90 || Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle270)
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
			}

            // For example, a 240 by 294 working area gives a 240 by 260 page. Size and ClientSize
            // both get this value.
            this.Size = new System.Drawing.Size(NewW, NewH - 34);
            this.ClientSize = new System.Drawing.Size(NewW, NewH - 34);
		} // End of constructor
         
        // Destructor
        ~SDTabPage()
        { 
		}//Destructor
    }
}
