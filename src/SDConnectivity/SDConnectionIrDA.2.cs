using System;
using System.Windows.Forms;
using System.Net.Sockets;

using System.IO;
using System.Diagnostics;
namespace SDConnectivity
{
    public class SDConnectionIrDA
    {
        public SDConnectionIrDA()
        {
        }
        /// <summary>
        /// Beams by starting Beam.exe with the path as its argument; every error is swallowed, and
        /// if Beam.exe is missing nothing happens and no message is shown.
        /// </summary>
        public void BeamFile(String Attachment)
        {
            try
            {
                Socket socket = new Socket(AddressFamily.Irda, SocketType.Stream, ProtocolType.IP);
                // A socket that has no local endpoint is taken to mean the device has no IrDA
                // support.
                if (socket.LocalEndPoint == null)
                {
                    MessageBox.Show("Device Doesn't support IrDA beaming option." + "Use other beaming options to send file.", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                if (File.Exists(@"\Windows\Beam.exe"))
                {
                    Process.Start(@"\Windows\Beam.exe", Attachment);
                }
            }
            catch (Exception exp)
            {
                String error = exp.Message;
            }            
        }
    }
}
