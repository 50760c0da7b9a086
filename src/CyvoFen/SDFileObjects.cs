/*
 * Keeps four static IntPtr handles, all starting at IntPtr.Zero and shared process-wide by every
 * caller.
 */
using System;

namespace CyvoFen
{
    class SDFileObjects
    {
        public static IntPtr OutlineDB = IntPtr.Zero;
        public static IntPtr OutlineRecord = IntPtr.Zero;
        public static IntPtr CategoryDB = IntPtr.Zero;
        public static IntPtr CategoryRecord = IntPtr.Zero;
    }
}
