/*
 * Structures laid out in declaration order so they can be passed to native Win32 calls that read
 * or return a rectangle, scroll range and position, or scrollbar geometry.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TelvaRo
{
    #region Structures
    #region RECT
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
    #endregion

    #region SCROLLINFO
    [StructLayout(LayoutKind.Sequential)]
    public struct SCROLLINFO
    {
        public uint cbSize;
        public uint fMask;
        public int nMin;
        public int nMax;
        public uint nPage;
        public int nPos;
        public int nTrackPos;
    }
    #endregion

    #region SCROLLBARINFO
    [StructLayout(LayoutKind.Sequential)]
    public struct SCROLLBARINFO
    {
        public uint cbSize;
        public RECT rcScrollBar;
        public int dxyLineButton;
        public int xyThumbTop;
        public int xyThumbBottom;
        public int reserved;
        /// <summary>
        /// Marshalled inline as exactly six values, matching the native fixed-size array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public uint[] rgstate;
    }
    #endregion
    #endregion
}
