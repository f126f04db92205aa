/*
 * Carries the reason a localized state text was rebuilt, given as a StateTextChangedBy value.
 */
using System;

namespace MelveLor.LanguageSwitching
{
	/// <summary>
	/// Summary description for StateTextChanged.
	/// </summary>
	public class StateTextChangeEventArgs : EventArgs
	{
		private StateTextChangedBy m_eCause;

		public StateTextChangeEventArgs(StateTextChangedBy eCause)
		{
			m_eCause = eCause;
		}

		public StateTextChangedBy Cause
		{
			get{return m_eCause;}
		}
	}
}
