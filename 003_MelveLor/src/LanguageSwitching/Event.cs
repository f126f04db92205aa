using System;
using MelveLor;

namespace MelveLor.LanguageSwitching
{
	#region StateTextChange

	/// <summary>The EventArgs class LanguageBox raises on a state text change notification needed.</summary>
	public class StateTextChangeEventArgs : EventArgs
		{
		private StateTextChangedBy m_eCause;

		/// <summary>
		/// Created only inside the assembly; listeners receive the cause and never build one
		/// themselves.
		/// </summary>
		internal StateTextChangeEventArgs(StateTextChangedBy cause)
			{
			m_eCause = cause;
			}
      
		/// <summary>Cause of the change</summary>
		public StateTextChangedBy Cause 
		{get {return m_eCause;} }
		}
	#endregion

	#region LanguageChange

	/// <summary>The EventArgs class LanguageBox raises on a LanguageChange notification needed.</summary>
	public class LanguageChangeEventArgs : EventArgs
	{
		private int m_nLanguage;

		/// <summary>
		/// The value is a Windows locale identifier (LCID) for the language being switched to.
		/// </summary>
		internal LanguageChangeEventArgs(int	nLanguage)
		{
			m_nLanguage = nLanguage;
		}
      
		/// <summary>The new LCID</summary>
		public int NewLCID 
			{get {return m_nLanguage;} }
	}
	#endregion
        
	#region TextChange

	/// <summary>The EventArgs class Language Switching Box raises on a text change notification was required.</summary>
	public class TextChangeEventArgs : EventArgs
	{
		private TextChangedBy m_eCause;

		internal TextChangeEventArgs(TextChangedBy cause)
		{
			m_eCause = cause;
		}
      
		/// <summary>Cause of the change</summary>
		public TextChangedBy Cause {get {return m_eCause;} }
	}
	#endregion
}
