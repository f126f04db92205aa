namespace MelveLor.Internals.UserManagement
{
	using System;

	/// <summary>
	/// The former password is a structure containing two elements: a DateTime structure how long this password has been set
	/// and the password itself in numerical encoding.
	/// </summary>
	internal class FormerPassword
	{
		/// <summary>
		/// A constructor that saves the password and sets the change time to the current time.
		/// </summary>
		/// <param name="nPassword">The password to record with the current change time</param>
		internal FormerPassword(int nPassword)
		{
			m_nPassword = nPassword;
			// Only the date is kept, so two changes on the same day get the same change time and
			// ages count whole days.
			m_timeChanged = TimeTools.Now.Date; //just set date (we cannot handle hours/minutes) -> allows for better storage
		}
		/// <summary>
		/// A constructor that initializes both the password and the change time.
		/// </summary>
		/// <param name="nPassword">The password to set</param>
		/// <param name="dtChanged">The time this password was set</param>
		internal FormerPassword(int nPassword, DateTime dtChanged)
		{
			m_nPassword = nPassword;
			m_timeChanged = dtChanged;
		}
		/// <summary>
		/// Get the password as a numeral
		/// </summary>
		internal int Password { get {return m_nPassword;} }
		/// <summary>
		/// Get the time of change of this password.
		/// </summary>
		internal DateTime TimeChanged {get {return m_timeChanged;} }
		/// <summary>
		/// Get the age of this password from the change time and a given current time
		/// </summary>
		/// <param name="dtUTC">The time from that the age should be computed</param>
		internal int TimeInDays(DateTime dtUTC)
		{
			// TimeSpan.Days truncates, so 23 hours gives 0; a current time earlier than the change
			// time gives a negative age.
			return dtUTC.Subtract(m_timeChanged).Days;
		}
		/// <summary>
		/// The password as a number;
		/// </summary>
		private int m_nPassword = 0;
		/// <summary>
		/// The time this password was set
		/// </summary>
		private DateTime m_timeChanged;
	}
}
