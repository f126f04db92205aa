using System;

namespace MelveLor.Forms
{
	/// <summary>
	/// Übergabeparameter für die Ereignisse <see cref="NumericTextBoxEx.VarInLimitMin" /> und
	/// <see cref="NumericTextBoxEx.VarInLimitMax" />.
	/// </summary>
	public class VarInLimitEventArgs : EventArgs
	{
		private double m_dblValue;
		private double m_dblMin;
		private double m_dblMax;
		/// <summary>
		/// The meaning of this value is decided by the code that raises the event. It is not
		/// interpreted here.
		/// </summary>
		private int m_nDir;
		/// <summary>
		/// The formatted strings default to empty, but the constructor always overwrites them with
		/// the caller's values, which may be null.
		/// </summary>
		private string m_FormattedInputValue="";
		private string m_FormattedLimitMin="";
		private string m_FormattedLimitMax="";
		internal VarInLimitEventArgs(double inputValue, double limitMin, double limitMax, int nDir, string formattedInputValue, string formattedLimitMin, string formattedLimitMax) 
		{
			m_dblValue= inputValue;
			m_dblMin= limitMin;
			m_dblMax= limitMax;
			m_nDir= nDir;
			m_FormattedInputValue= formattedInputValue;

			m_FormattedLimitMin= formattedLimitMin;
			m_FormattedLimitMax= formattedLimitMax;

		}
		/// <summary>
		/// aktueller Wert
		/// </summary>
		public double InputValue 
		{
			get {	return m_dblValue;	}
		}
		/// <summary>
		/// Minimum
		/// </summary>
		public double LimitMin 
		{
			get {	return m_dblMin;	}
		}
		/// <summary>
		/// Maximum
		/// </summary>
		public double LimitMax 
		{
			get {	return m_dblMax;	}
		}

		/// <summary>
		/// aktueller Wert (formatiert)
		/// </summary>
		public string FormattedInputValue 
		{
			get {	return m_FormattedInputValue;	}
		}

		/// <summary>
		/// Minimum (formatiert)
		/// </summary>
		public string FormattedLimitMin 
		{
			get {	return m_FormattedLimitMin;	}
		}
		/// <summary>
		/// Maximum (formatiert)
		/// </summary>
		public string FormattedLimitMax 
		{
			get {	return m_FormattedLimitMax;	}
		}

		/// <summary>
		/// Angabe darüber, welcher Grenzwert überschritten wurde
		/// </summary>
		public int Direction 
		{
			get {	return m_nDir;	}
		}

	}
}
