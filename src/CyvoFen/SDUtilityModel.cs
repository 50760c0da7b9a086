using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Handheld;

namespace CyvoFen
{
    /// <summary>
    /// The device services the controllers call: the colour chooser, MMS, printing and Bluetooth.
    /// The handheld's own programs are reached through the Handheld stand-in.
    /// </summary>
    public class SDUtilityModel
    {
        private Color m_Color;
        private string[] m_Devices = new string[0];
        private IntPtr[] m_Items = new IntPtr[0];

        public SDUtilityModel()
        {
        }

        #region Colour

        /// <summary>
        /// Shows the colour chooser starting at the colour; true when OK keeps a new choice.
        /// </summary>
        public bool DispColorDlg(int color)
        {
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = Color.FromArgb(color);
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                m_Color = dlg.Color;
                return true;
            }
        }

        public byte DisplayRColor()
        {
            return m_Color.R;
        }

        public byte DisplayGColor()
        {
            return m_Color.G;
        }

        public byte DisplayBColor()
        {
            return m_Color.B;
        }

        #endregion

        #region Messaging and printing

        /// <summary>
        /// Hands the file to the messaging program's composer; 0 when the message is composed.
        /// </summary>
        public int MMSCompose(string attachment)
        {
            try
            {
                Device.Post("MMS", "Compose MMS", attachment);
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Prints the text of the window's controls where they stand. 0: cancelled, 1: printed,
        /// 2: no printer to print with.
        /// </summary>
        public uint PrintDlg(IntPtr hwnd)
        {
            Control view = Control.FromHandle(hwnd);
            if (view == null || PrinterSettings.InstalledPrinters.Count == 0)
                return 2;
            PrintDocument doc = new PrintDocument();
            doc.DocumentName = view.Text;
            doc.PrintPage += delegate(object sender, PrintPageEventArgs e)
            {
                PrintControls(view, view, e.Graphics, e.MarginBounds.Location);
            };
            using (PrintDialog dlg = new PrintDialog())
            {
                dlg.Document = doc;
                if (dlg.ShowDialog(view) != DialogResult.OK)
                    return 0;
            }
            try
            {
                doc.Print();
                return 1;
            }
            catch (Exception)
            {
                return 2;
            }
        }

        private void PrintControls(Control view, Control parent, Graphics g, Point origin)
        {
            foreach (Control c in parent.Controls)
            {
                if (!c.Visible)
                    continue;
                if (c is TextBoxBase && c.Text.Length != 0)
                {
                    Point at = view.PointToClient(c.PointToScreen(Point.Empty));
                    g.DrawString(c.Text, c.Font, Brushes.Black, origin.X + at.X, origin.Y + at.Y);
                }
                PrintControls(view, c, g, origin);
            }
        }

        #endregion

        #region Bluetooth

        /// <summary>
        /// The radio's state: 0 = off, 1 = on.
        /// </summary>
        public int BluetoothStatus()
        {
            return Device.BluetoothOn ? 1 : 0;
        }

        public bool InitBluetooth()
        {
            return true;
        }

        /// <summary>
        /// Finds the devices in range; none while the radio is off.
        /// </summary>
        public void SearchBluetoothDevices()
        {
            foreach (IntPtr item in m_Items)
                Marshal.FreeHGlobal(item);
            m_Devices = Device.BluetoothOn ? Device.Setting("HANDHELD_BT_DEVICES") : new string[0];
            m_Items = new IntPtr[m_Devices.Length];
            for (int i = 0; i < m_Devices.Length; i++)
                m_Items[i] = Marshal.StringToHGlobalUni(m_Devices[i]);
        }

        public int GetCount()
        {
            return m_Devices.Length;
        }

        /// <summary>
        /// A NUL-terminated UTF-16 name, valid until the next search.
        /// </summary>
        public IntPtr GetItem(int i)
        {
            return m_Items[i];
        }

        /// <summary>
        /// Pushes the file to a device found by the last search; 0 when sent.
        /// </summary>
        public int FileTransfer(string remoteDeviceName, string fileName, string filePath)
        {
            if (Array.IndexOf(m_Devices, remoteDeviceName) < 0)
                return -1;
            try
            {
                Device.Post("Bluetooth", "To: " + remoteDeviceName + "\nName: " + fileName, filePath);
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        #endregion
    }
}
