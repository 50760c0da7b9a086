/*
 * Hosts a native window inside a Windows Forms control and subclasses its window procedure so each
 * message first passes through WnProc, which raises MessageReceived. The window is either created
 * here as a child of this control or taken from an existing handle. In both cases the previous
 * procedure is kept in m_wndprocReal for chaining and restoring, and resize, text and focus
 * changes are forwarded to the native window.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CyvoFen;

namespace TelvaRo
{
    public class SDInkCtrl :Control 
    {
        private IntPtr m_hwnd;
        private IntPtr m_wndprocReal;
        /// <summary>
        /// Held in a field so the delegate stays reachable for as long as native code holds the
        /// function pointer made from it.
        /// </summary>
        private CyvoFen.WindowsAPIs.WindowProcCallback _wndprocDel;
        public IntPtr NativeHandle
        {
            get { return m_hwnd; }
        }
        public SDInkCtrl(string strClassName, uint wsEx, uint ws)
        {
            //Window style
            ws = ws | 0x40000000 | 0x10000000;
            // Created with zero size; OnResize later fits it to this control's client area.
            m_hwnd = CyvoFen.WindowsAPIs.CreateWindowExW(wsEx, strClassName, null,
                                 ws, 0, 0, 0, 0, Handle, 0, 0, 0);

            if (m_hwnd == IntPtr.Zero)
                throw new OutOfMemoryException();
            
            _wndprocDel = new CyvoFen.WindowsAPIs.WindowProcCallback(this.WnProc);
            // Replaces the window procedure; the returned previous procedure is the one WnProc
            // chains to and restores.
            m_wndprocReal = CyvoFen.WindowsAPIs.SetWindowLong(m_hwnd, Windows.GWL.WNDPROC, 
                Marshal.GetFunctionPointerForDelegate(_wndprocDel));
        }
        public SDInkCtrl(IntPtr hwndNativeControl)
        {
            m_hwnd = hwndNativeControl;
            _wndprocDel = new CyvoFen.WindowsAPIs.WindowProcCallback(this.WnProc);
            m_wndprocReal = CyvoFen.WindowsAPIs.SetWindowLong(m_hwnd, Windows.GWL.WNDPROC,
                Marshal.GetFunctionPointerForDelegate(_wndprocDel));

        }
        int WnProc(IntPtr hwnd, uint msg, uint wParam, uint lParam)
        {
            int retval;
            MessageEventArgs msgargs = new MessageEventArgs(hwnd, msg, wParam, lParam);

            OnMessageReceived(msgargs);

            //
            // For managed applications, we need to tell the native window
            //  not to fire any events after the WM_DESTROY event has fired. 
            //  This is necessary because the CLR will not be valid at that point.
            //
            if (msg == Windows.WM.DESTROY && !msgargs.Handled)
            {
                // Puts back the original procedure so no further messages reach managed code once
                // the window is destroyed.
                CyvoFen.WindowsAPIs.SetWindowLong(m_hwnd, Windows.GWL.WNDPROC, m_wndprocReal);
            }

            // When a handler marked the message Handled, it is still passed to the original
            // procedure and that result is returned; otherwise the handler's ReturnValue is
            // returned and the original procedure is not called.
            if (msgargs.Handled) //Default handler will not do anything, causing freeze.
                retval = CyvoFen.WindowsAPIs.CallWindowProc(
                    this.m_wndprocReal,
                    hwnd,
                    msg,
                    wParam,
                    lParam);
            else retval = (int)msgargs.ReturnValue;

            return retval;
        }
        protected override void OnResize(EventArgs e)
        {
            const uint SWP_NOZORDER = 0x0004;
            CyvoFen.WindowsAPIs.SetWindowPos(m_hwnd, 0, 0, 0, ClientSize.Width, ClientSize.Height, SWP_NOZORDER);
        }
        protected override void OnTextChanged(EventArgs e)
        {
            CyvoFen.WindowsAPIs.SetWindowText(m_hwnd, Text);
        }
        protected override void OnGotFocus(EventArgs e)
        {
            CyvoFen.WindowsAPIs.SetFocus(m_hwnd);
        }
        public event MessageEventHandler MessageReceived;
        protected void OnMessageReceived(MessageEventArgs e)
        {
            if (MessageReceived != null)
                MessageReceived(this, e);
        }
        
    }
}
