/*
 * Shows the touch log-on dialog in a 240x320 layout by passing that size to its base and opening
 * the matching change-password dialog.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Touch log-on dialog laid out for a 240x320 screen; see FLogOnTouch320x240.
	/// </summary>
	public class FLogOnTouch240x320 : FLogOnTouch320x240
	{
		public FLogOnTouch240x320() : base(new Size(240, 320))
		{
		}

		/// <summary>
		/// Static methods are hidden, not overridden, so this layout is used only when called
		/// through this class name.
		/// </summary>
		public static new DialogResult ShowLogOn(bool showLogOff)
		{
			return ShowLogOnDialog(new FLogOnTouch240x320(), true, showLogOff);
		}

		public static new DialogResult ShowVerify()
		{
			return ShowLogOnDialog(new FLogOnTouch240x320(), false, false);
		}

		protected override DialogResult ChangePassword(string userName)
		{
			return FChangePasswordTouch240x320.ShowDialog(userName);
		}
	}
}
