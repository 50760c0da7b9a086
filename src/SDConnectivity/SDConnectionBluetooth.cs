/*
 * Starts the device's Beam.exe on a given file, but only when \Windows\Beam.exe exists; otherwise
 * nothing happens. The path is quoted so that spaces in it survive.
 */
using CyvoFen;
using SDController;

using System.Diagnostics;
using System.IO;

namespace SDConnectivity
{
    public class SDConnectionBluetooth
    {
        public SDConnectionBluetooth()
        {

        }

        public void BeamFile(string Attachment)
        {

            if (File.Exists(@"\Windows\Beam.exe"))
            {
                // Use the Process.Start method execute the subject file.
                Process.Start("Beam.exe", "\"" + Attachment + "\"");
            }
        }
    }

}
