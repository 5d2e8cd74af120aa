/*
 * Declares user32 calls for showing, restoring and focusing windows and for posting messages.
 * WM_SHOWME is registered once, when the class is first used; every process registering the same
 * string gets the same message id, so it can be posted with HWND_BROADCAST to reach another
 * running copy.
 */
using System;
using System.Runtime.InteropServices;

namespace Mitano {
	internal class NativeMethods {
		public enum ShowWindowConstants : int {
			SW_HIDE = 0,
			SW_SHOWNORMAL = 1,
			SW_NORMAL = 1,
			SW_SHOWMINIMIZED = 2,
			SW_SHOWMAXIMIZED = 3,
			SW_MAXIMIZE = 3,
			SW_SHOWNOACTIVATE = 4,
			SW_SHOW = 5,
			SW_MINIMIZE = 6,
			SW_SHOWMINNOACTIVE = 7,
			SW_SHOWNA = 8,
			SW_RESTORE = 9,
			SW_SHOWDEFAULT = 10,
			SW_FORCEMINIMIZE = 11,
			SW_MAX = 11
		}

		public const int HWND_BROADCAST = 0xffff;
		/// <summary>
		/// Computed on first use of the class and stays the same for the rest of the session.
		/// </summary>
		public static readonly int WM_SHOWME = NativeMethods.RegisterWindowMessage("WM_SHOWME");

		[DllImport("user32")]
		public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

		[DllImport("user32")]
		public static extern int RegisterWindowMessage(string message);

		[DllImport("User32.dll")]
		public static extern int ShowWindowAsync(IntPtr hWnd, int swCommand);

		[DllImport("user32.dll")]
		public static extern int SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		public static extern int IsIconic(IntPtr hWnd);
	}
}
