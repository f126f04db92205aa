using System;
using System.ComponentModel;

namespace MelveLor.Forms
{
	/// <summary>
	/// Passed before an edited date and time value is written, so the handler can check EditedValue
	/// and block the write.
	/// </summary>
	public class DateTimeInVerifyEditValueEventArgs : EventArgs
	{
		/// <summary>Cancels write access</summary>
		[Description("Bricht den Schreibvorgang ab")]
		public bool Cancel
		{
			get {return m_Cancel;}
			set {m_Cancel = value;}
		}

		/// <summary>Returns the user value</summary>
		[Description("Gibt den Wert zurück, der im Steuerelement eingegeben wurde")]
		public DateTime EditedValue
		{
			get {return m_EditedValue;}
			set {m_EditedValue = value;}
		}

		/// <summary>Property variable</summary>
		private DateTime m_EditedValue = new DateTime();  // optional
		/// <summary>Property variable</summary>
		private bool m_Cancel = true;                     // optional

		/// <summary>
		/// The cancel flag comes from the caller, so the field initializers only apply to nothing;
		/// a handler must set Cancel to false to allow the write if the caller passed true.
		/// </summary>
		public DateTimeInVerifyEditValueEventArgs(bool cancel, DateTime editedValue)
		{
			m_Cancel = cancel;
			m_EditedValue = editedValue;
        }
    }

	/// <summary>
	/// Carries both values after a change; both are read-only because they come from the
	/// constructor.
	/// </summary>
	public class DateTimeInChangeEventArgs : EventArgs
	{
		/// <summary>
		/// Returns the value which was stored in the date-time control
		/// before a change was done to the value
		/// </summary>
		[Description("Gibt die Datums-/Zeitangabe vor dem Bearbeiten zurück")]
		public DateTime PreviousValue
		{
			get {return m_PreviousValue;}
		}

		/// <summary>
		/// Returns the value after a change was done to the value
		/// </summary>
		[Description("Gibt die Datums-/Zeitangabe nach dem Bearbeiten zurück")]
		public DateTime Value
		{
			get {return m_Value;}
		}

		/// <summary>Property variable</summary>
		private DateTime m_Value = new DateTime();
		/// <summary>Property variable</summary>
		private DateTime m_PreviousValue = new DateTime();

		public DateTimeInChangeEventArgs(DateTime val, DateTime previousVal)
		{
			m_Value = val;
			m_PreviousValue = previousVal;
		}
    }
}
