using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace TelvaRo
{
    class SDTabPage : TabPage
    {
        private int NewH;
        private int NewW;

        public SDTabPage()
        {
            // The orientation is read once, when the page is built.
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0)
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
            }
            else if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle90 
                || SystemSettings.ScreenOrientation == ScreenOrientation.Angle270)
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
            }
                        
            // 34 pixels of the working-area height are left outside the page. Example: a height of
            // 268 gives a page height of 234.
            this.Size = new Size(NewW,NewH - 34);
            this.ClientSize = new Size(NewW, NewH - (34));
            
        }

        ~SDTabPage()
        {
            
        }
    }
}
