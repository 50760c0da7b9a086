using System;
using System.Runtime.InteropServices;

namespace CyvoFen
{
	/// <summary>
	/// coredll.dll calls made by the note form.
	/// </summary>
	internal static class WindowsAPIs
	{
		[DllImport("coredll.dll")]
		public static extern int SendMessage(IntPtr hwnd, int msg, uint wParam, uint lParam);
	}
}
