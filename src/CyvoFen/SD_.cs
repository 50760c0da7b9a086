/*
 * Defines an empty model class and an event-args type carrying one window message (handle, id,
 * wParam, lParam), plus a handled flag and a return value that handlers can set.
 */
using System;

namespace CyvoFen
{
    public class SDWordModel
    {
        // コンストラクタ
        public SDWordModel()
        {
        }
    }

    public class MessageEventArgs : EventArgs
    {
        private uint m_msg ;
        private uint m_wParam;
        private uint m_lParam;
        private bool m_fHandled;
        private IntPtr m_hwnd = System.IntPtr.Zero;
        /// <summary>
        /// The constructor never sets this, so ReturnValue reads 0 until a handler assigns it.
        /// </summary>
        private int m_ret;

        public MessageEventArgs(IntPtr hwnd, uint msg, uint wParam, uint lParam)
        {
            m_hwnd = hwnd;
            m_msg = msg;
            m_wParam = wParam;
            m_lParam = lParam;
            // Starts as handled, so a handler that leaves Handled untouched still reports the
            // message as handled.
            m_fHandled = true;
        }
        public IntPtr Hwnd { get { return m_hwnd; } }
        public uint Msg { get { return m_msg; } }
        public uint wParam { get { return m_wParam; } }
        public uint lParam { get { return m_lParam; } }
        public bool Handled { get { return m_fHandled; } set { m_fHandled = value; } }
        public int ReturnValue { get { return m_ret; } set { m_ret = value; } }
    }
}
