/*
 * Event data carrying only the edit state that was reached. The internal constructor sets it once,
 * and it is read-only afterwards.
 */
using System;

namespace MelveLor.DataAccess
{
	/// <summary>
	/// Summary description for EditStateChangeEventArgs.
	/// </summary>
	public class EditStateChangeEventArgs : EventArgs
	{
		EditStates m_eState;
		internal EditStateChangeEventArgs(EditStates eState)
		{
			m_eState = eState;
		}
		public EditStates EditState
		{
			get
			{
				return m_eState;
			}
		}
	}
}
