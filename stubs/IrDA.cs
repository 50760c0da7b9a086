// Stand-in for the Compact Framework's IrDA classes (System.Net.IrDA.dll), which the full framework
// and Mono lack. This machine has no infrared port: discovery finds no device, and connecting fails.
// SDOutlineEditServices.InfraredAndSave.cs and SDOutlineListService.Beam.cs name IrDAEndPoint with
// only System.Net.Sockets imported: the alias below resolves it.
global using IrDAEndPoint = System.Net.IrDAEndPoint;

namespace System.Net
{
    public class IrDAEndPoint
    {
        public readonly byte[] DeviceID;
        public readonly string ServiceName;

        public IrDAEndPoint(byte[] irdaDeviceID, string serviceName)
        {
            DeviceID = irdaDeviceID;
            ServiceName = serviceName;
        }
    }
}

namespace System.Net.Sockets
{
    public enum IrDACharacterSet
    {
        ASCII = 0
    }

    [Flags]
    public enum IrDAHints
    {
        None = 0
    }

    public class IrDADeviceInfo
    {
        public byte[] DeviceID;
        public string DeviceName;
        public IrDACharacterSet CharacterSet;
        public IrDAHints Hints;
    }

    public class IrDAClient
    {
        public IrDADeviceInfo[] DiscoverDevices(int maxDevices)
        {
            return new IrDADeviceInfo[0];
        }

        public void Connect(IrDAEndPoint remoteEP)
        {
            throw new SocketException((int)SocketError.AddressFamilyNotSupported);
        }

        public NetworkStream GetStream()
        {
            throw new InvalidOperationException("Not connected");
        }

        public void Close()
        {
        }
    }
}
