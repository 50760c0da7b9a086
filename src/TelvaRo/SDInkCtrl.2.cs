/*
 * Hosts a native window inside a managed control by subclassing it. Either constructor creates or
 * adopts the native window and swaps in WnProc as its window procedure, keeping the previous one.
 * Every message is raised as MessageReceived so subscribers can inspect it. Resizing, text and
 * focus changes on the managed control are mirrored onto the native window.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CyvoFen;

namespace TelvaRo
{
    public class SDInkCtrl : Control
    {
        public event MessageEventHandler MessageReceived;

        public SDInkCtrl(string strClassName, UInt32 wsEx, UInt32 ws)
        {
            // The child starts with zero size, and OnResize later stretches it to the client area;
            // this.Handle makes the managed control its parent.
            m_hwnd = WindowsAPIs.CreateWindowExW(wsEx,
                strClassName,
                null,
                ws | WindowsAPIs.WS_VISIBLE | WindowsAPIs.WS_CHILD,
                0, 0, 0, 0,
                this.Handle, 0, 0, 0);
            if (m_hwnd == (IntPtr)0)
            {
                throw new OutOfMemoryException();
            }
            m_delegate = new WindowsAPIs.WindowProcCallback(WnProc);
            m_wndprocReal =
                WindowsAPIs.SetWindowLong(m_hwnd,
                WindowsAPIs.GWL_WNDPROC,
                Marshal.GetFunctionPointerForDelegate(m_delegate));
        }

        public SDInkCtrl(IntPtr hwndNativeControl)
        {
            m_hwnd = hwndNativeControl;

            m_delegate = new WindowsAPIs.WindowProcCallback(WnProc);
            m_wndprocReal =
                WindowsAPIs.SetWindowLong(m_hwnd,
                WindowsAPIs.GWL_WNDPROC,
                Marshal.GetFunctionPointerForDelegate(m_delegate));
        }

        public IntPtr NativeHandle
        {
            get { return m_hwnd; }
        }

        private int WnProc(IntPtr hwnd, uint msg, uint wParam, uint lParam)
        {
            int iRet;

            MessageEventArgs meMessage =
                new MessageEventArgs(hwnd, msg, wParam, lParam);
            OnMessageReceived(meMessage);

            if (msg == WindowsAPIs.WM_DESTROY)
            {
                if (!meMessage.Handled)
                {
                    WindowsAPIs.SetWindowLong(m_hwnd,
                        WindowsAPIs.GWL_WNDPROC,
                        m_wndprocReal);
                }
            }
            if (meMessage.Handled)
            {
                iRet = WindowsAPIs.CallWindowProc(m_wndprocReal,
                    hwnd, msg, wParam, lParam);
            }
            else
            {
                iRet = meMessage.ReturnValue;
            }
            return iRet;
        }

        protected override void OnResize(EventArgs e)
        {
            WindowsAPIs.SetWindowPos(m_hwnd, 0, 0, 0,
                ClientSize.Width, ClientSize.Height, WindowsAPIs.SWP_NOZORDER);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            WindowsAPIs.SetWindowText(m_hwnd, Text);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            WindowsAPIs.SetFocus(m_hwnd);
        }

        protected void OnMessageReceived(MessageEventArgs e)
        {
            if (MessageReceived != null)
            {
                MessageReceived(this, e);
            }
        }

        private IntPtr m_hwnd;
        /// <summary>
        /// Holds the previous window procedure returned by SetWindowLong, which is used to forward
        /// messages and is put back on WM_DESTROY.
        /// </summary>
        private IntPtr m_wndprocReal;
        /// <summary>
        /// Held in a field so the delegate stays alive while native code keeps the function pointer
        /// made from it; if it were collected, the next message would call into freed code.
        /// </summary>
        private WindowsAPIs.WindowProcCallback m_delegate;
    }
}
