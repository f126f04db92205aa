/*
 * Declares Win32 keyboard message codes and User32 entry points for posting or sending messages to
 * a window handle and for finding the focused window.
 */
using System;

using System.Runtime.InteropServices;



namespace MelveLor.Forms.Internals

{

	/// <summary>

	/// Summary description for WinAPI.

	/// </summary>

	///

	internal class WinAPI

	{

		const string m_strUser32Dll = "User32.dll";



		public const uint WM_CHAR = 0x0102;

		public const uint WM_KEYDOWN = 0x0100;

		public const uint WM_KEYUP = 0x0101;



		/// <summary>
		/// PostMessage queues the message and returns at once, while SendMessage below waits until
		/// the target window has processed it.
		/// </summary>
		[DllImport( m_strUser32Dll, CharSet = CharSet.Unicode )]

		internal static extern bool PostMessage( IntPtr hWnd, uint Msg, uint wParam, int lParam );



		[DllImport( m_strUser32Dll, CharSet = CharSet.Unicode )]

		internal static extern bool SendMessage( IntPtr hWnd, uint Msg, uint wParam, int lParam );



		[DllImport( m_strUser32Dll, CharSet = CharSet.Unicode )]

		internal static extern IntPtr GetFocus();



		internal WinAPI() { }

	}

}
