// Stand-in for the handheld's Microsoft.WindowsCE.Forms library (.NET Compact Framework):
// the screen orientation, which is fixed here, and the soft keyboard (InputPanel), which a
// user opens and closes through Enabled. The handheld's input-panel button on the menu bar is
// the F2 key here: pressed in any of the program's windows, it opens or closes the keyboard.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public enum ScreenOrientation
    {
        Angle0 = 0,
        Angle90 = 1,
        Angle180 = 2,
        Angle270 = 3
    }

    public static class SystemSettings
    {
        public static ScreenOrientation ScreenOrientation
        {
            get { return ScreenOrientation.Angle0; }
        }
    }

    public class InputPanel : System.ComponentModel.Component, IMessageFilter
    {
        // The height the soft keyboard takes at the bottom of the screen while it is open.
        private const int PanelHeight = 80;
        private const int WM_KEYDOWN = 0x0100;
        private bool m_enabled;
        // As in .NET, the key filter serves the thread that added it; Mono keeps one list for all.
        private readonly System.Threading.Thread m_thread = System.Threading.Thread.CurrentThread;

        public InputPanel()
        {
            Application.AddMessageFilter(this);
        }

        /// <summary>
        /// F2, the input-panel button, opens or closes the keyboard and goes no further.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (System.Threading.Thread.CurrentThread != m_thread || m.Msg != WM_KEYDOWN || (Keys)(int)m.WParam != Keys.F2)
                return false;
            Enabled = !Enabled;
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            Application.RemoveMessageFilter(this);
            base.Dispose(disposing);
        }

        public event EventHandler EnabledChanged;

        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                if (EnabledChanged != null)
                    EnabledChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The part of the screen that the keyboard leaves free.
        /// </summary>
        public Rectangle VisibleDesktop
        {
            get
            {
                Rectangle screen = Screen.PrimaryScreen.WorkingArea;
                if (m_enabled)
                    screen.Height -= PanelHeight;
                return screen;
            }
        }
    }
}
