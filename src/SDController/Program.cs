using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SDController
{
	/// <summary>
	/// The main entry point for the application.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Value of GetLastError when CreateMutex opens a mutex that already exists.
		/// </summary>
		public const int NATIVE_ERROR_ALREADY_EXISTS = 183;        
        
		#region System Functions
		
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern System.IntPtr CreateMutex(System.IntPtr lpMutexAttributes, bool InitialOwner, string MutexName);

		[DllImport("coredll.dll", SetLastError=true)]
		public static extern bool ReleaseMutex(System.IntPtr hMutex);

		#endregion // System Functions

		/// <summary>
		/// A second launch returns before any controller is built.
		/// </summary>
		[MTAThread]
		static void Main()
		{			
			if(IsInstanceRunning())
			{
				return;
			}			
			SDMainController MainController = new SDMainController();
		}

		#region Is Instance Running
		/// <summary>
		/// The handle is never released or closed, so the named mutex stays held for the life of
		/// the process.
		/// </summary>
		public static bool IsInstanceRunning()
        {
			// Create a mutex to guarantee a single instance of the application.

			System.IntPtr hMutex = CreateMutex(System.IntPtr.Zero, true, "SplashNotes.exe");
            
			if (hMutex == System.IntPtr.Zero)
			{
				throw new System.ApplicationException("Failure creating mutex: " + System.Runtime.InteropServices.Marshal.GetLastWin32Error().ToString("X"));
			}

			// just because we got a return value does not mean it was created new. GetLastError() will tell us if it already existed.
			if (Marshal.GetLastWin32Error() == NATIVE_ERROR_ALREADY_EXISTS)
			{
                        // The handle is still valid here, but an existing mutex means another copy
                        // holds it.
                        return true;
			}
			return false;
		}

		#endregion
	}

}
