/*
 * Sends a file over infrared by starting the device's Beam.exe with the file path, after checking
 * that the device can open an IrDA socket.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace SDConnectivity
{
    public class SDConnectionIrDA
    {
        public SDConnectionIrDA()
        {
        }

        public void BeamFile(string Attachment)
        {
            try 
            {
                // The socket is only a probe: where IrDA is not supported, creating it throws, and
                // the catch shows the unsupported message instead of trying to beam.
                Socket socket = new Socket(AddressFamily.Irda, SocketType.Stream, ProtocolType.IP);
                socket.Close();

                if (File.Exists("\\Windows\\Beam.exe"))
                {
                    // Quotes keep a path with spaces as one argument.
                    Process.Start("\\Windows\\Beam.exe", "\"" + Attachment + "\"");
                }
                else
                {
                    MessageBox.Show("Could not send the outline via IrDA", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }

            }
            catch (Exception ex)
            {
                string e = ex.Message;
                MessageBox.Show("Device Doesn't support IrDA beaming option.Use other beaming options to send file.", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
