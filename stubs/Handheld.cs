// Stand-in for the handheld's own services, which this machine lacks: the mail accounts of its
// messaging program, the outbox that its mail and SMS/MMS composers and Beam.exe (stubs/Windows)
// hand messages to, and its Bluetooth radio. Settings, read from the environment:
//   HANDHELD_MAIL_ACCOUNTS  mail account names, ';' between them (unset: no account)
//   HANDHELD_BLUETOOTH      1 = radio on (unset: off)
//   HANDHELD_BT_DEVICES     Bluetooth device names in range, ';' between them
//   HANDHELD_OUTBOX         the outbox folder (unset: ~/Outbox)
// Each message is a folder "<kind> <n>" in the outbox holding message.txt and its attachments.
using System;
using System.IO;

namespace Handheld
{
    public static class Device
    {
        public static string[] Setting(string name)
        {
            return (Environment.GetEnvironmentVariable(name) ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static bool BluetoothOn
        {
            get { return Environment.GetEnvironmentVariable("HANDHELD_BLUETOOTH") == "1"; }
        }

        public static string Outbox
        {
            get { return Environment.GetEnvironmentVariable("HANDHELD_OUTBOX") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Outbox"); }
        }

        /// <summary>
        /// Puts a message with copies of its attachments in a new outbox folder and returns it.
        /// </summary>
        public static string Post(string kind, string text, params string[] attachments)
        {
            int n = 1;
            while (Directory.Exists(Path.Combine(Outbox, kind + " " + n)))
                n++;
            string dir = Directory.CreateDirectory(Path.Combine(Outbox, kind + " " + n)).FullName;
            foreach (string file in attachments)
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
                text += "\nAttachment: " + Path.GetFileName(file);
            }
            File.WriteAllText(Path.Combine(dir, "message.txt"), text + "\n");
            return dir;
        }
    }
}
