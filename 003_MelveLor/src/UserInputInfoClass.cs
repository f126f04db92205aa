/*
 * Polls for user activity by comparing the mouse cursor position, the focused window handle and
 * the caret's screen position with values kept in static fields from the previous poll. Each query
 * overwrites the stored values, so a change is reported once, and a repeated call without further
 * movement returns false.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MelveLor
{
	/// <summary>
	/// Detects changes of cursor position, input focus and caret position.
	/// </summary>
	internal class UserInputInfoClass
	{
		private static System.Drawing.Point m_ptLastCursor = new System.Drawing.Point(0, 0);
		private static System.Drawing.Point m_ptLastCaret = new System.Drawing.Point(0, 0);
		private static IntPtr m_focusLast = IntPtr.Zero;

		internal static bool UserInputChanged
		{
			get
			{
				// Both checks always run, so the caret and focus state are refreshed even when the
				// cursor has already moved.
				bool bChanged = UserInputInfoClass.CursorChanged;
				if (UserInputInfoClass.CaretChanged)
					bChanged = true;
				return bChanged;
			}
		}


		internal static bool CursorChanged
		{
			get
			{
				try
				{
					System.Drawing.Point ptCursor = new System.Drawing.Point(0, 0);
					GetCursorPos(ref ptCursor);
					if (!m_ptLastCursor.Equals(ptCursor))
					{
						m_ptLastCursor = ptCursor;
						return true;
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		internal static bool CaretChanged
		{
			get
			{
				try
				{
					bool bChanged = false;
					IntPtr hFocus = GetFocus();
					// With no focus window for the calling thread, GetFocus returns zero, and the
					// stored focus and caret stay unchanged.
					if (hFocus != IntPtr.Zero)
					{
						if (hFocus != UserInputInfoClass.m_focusLast)
						{
							bChanged = true;
							UserInputInfoClass.m_focusLast = hFocus;
						}
						System.Drawing.Point pt = new System.Drawing.Point(0, 0);
						if (GetCaretPos(ref pt))
						{
							// GetCaretPos gives client coordinates, so they are converted to
							// screen coordinates before comparison, letting carets in different
							// windows be compared.
							ClientToScreen(hFocus, ref pt);
							if (!m_ptLastCaret.Equals(pt))
							{
								m_ptLastCaret = pt;
								return true;
							}
						}
						// A change of focus without any caret movement still reports true.
						return bChanged;
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		#region ***   imports   ***
		[DllImport("user32.dll")]
		private static extern bool ClientToScreen(IntPtr hWnd, ref System.Drawing.Point lpPoint);

		[DllImport("user32.dll")]
		private static extern IntPtr GetFocus();

		[DllImport("user32.dll")]
		private static extern bool GetCaretPos(ref System.Drawing.Point lpPoint);

		#endregion



		/// <summary>
		/// Reads Cursor.Position from Windows Forms and always returns true.
		/// </summary>
		public static bool GetCursorPos(ref System.Drawing.Point pt)
		{
			pt = Cursor.Position;
			return true;
		}

	}
}
