// Compile placeholder (owner: Native). Deleted when the real classes land.
using System;
namespace CyvoFen
{
    public static class WindowsAPIs
    {
        public static int SendMessage(IntPtr hwnd, int msg, uint wParam, uint lParam) { return 0; }
    }
}
