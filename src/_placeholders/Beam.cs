// Compile placeholder (owner: Beam). Deleted when the real classes land.
global using IrDAEndPoint = System.Net.IrDAEndPoint;
using System;
using System.Collections.Generic;
namespace CyvoFen
{
    public class SDUtilityModel
    {
        public int BluetoothStatus() { return 0; }
        public bool DispColorDlg(int color) { return false; }
        public byte DisplayBColor() { return 0; }
        public byte DisplayGColor() { return 0; }
        public byte DisplayRColor() { return 0; }
        public int FileTransfer(string remoteDeviceName, string fileName, string filePath) { return -1; }
        public int GetCount() { return 0; }
        public IntPtr GetItem(int i) { return IntPtr.Zero; }
        public bool InitBluetooth() { return false; }
        public int MMSCompose(string attachment) { return -1; }
        public uint PrintDlg(IntPtr hwnd) { return 2; }
        public void SearchBluetoothDevices() { }
    }
}
namespace Microsoft.WindowsMobile { class Placeholder { } }
namespace Microsoft.WindowsMobile.PocketOutlook.MessageInterception { class Placeholder { } }
namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class EmailAccount { }
    public class Attachment { public Attachment(string path) { } }
    public class EmailMessage { public List<Attachment> Attachments = new List<Attachment>(); }
    public class OutlookSession { public List<EmailAccount> EmailAccounts = new List<EmailAccount>(); }
    public static class MessagingApplication { public static void DisplayComposeForm(EmailAccount a, EmailMessage m) { } }
}
namespace System.Net
{
    public class IrDAEndPoint : EndPoint { public IrDAEndPoint(byte[] id, string service) { } }
}
namespace System.Net.Sockets
{
    public enum IrDACharacterSet { ASCII = 0 }
    public enum IrDAHints { None = 0 }
    public class IrDADeviceInfo { public byte[] DeviceID = new byte[4]; public string DeviceName = ""; public IrDACharacterSet CharacterSet; public IrDAHints Hints; }
    public class IrDAClient
    {
        public IrDADeviceInfo[] DiscoverDevices(int max) { return new IrDADeviceInfo[0]; }
        public void Connect(System.Net.IrDAEndPoint ep) { throw new SocketException(10047); }
        public NetworkStream GetStream() { return null; }
        public void Close() { }
    }
}
