using System.Drawing;
using System.Windows.Forms;

namespace TelvaRo
{
    /// <summary>
    /// Start-up screen, shown while the outline list loads; the list form closes it in OnLoad.
    /// </summary>
    public class SplashForm : Form
    {
        public SplashForm()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.BackColor = Color.White;
            PictureBox picture = new PictureBox();
            picture.Image = SELVORIO.SDResources.SplashScreen_white;
            picture.SizeMode = PictureBoxSizeMode.AutoSize;
            this.Controls.Add(picture);
            this.ClientSize = picture.Size;
        }

        /// <summary>
        /// Called after the list is loaded; Application.Run follows, so it returns at once.
        /// </summary>
        public void StartProgress()
        {
            this.Refresh();
        }
    }
}
