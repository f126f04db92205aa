namespace MelveLor.DataAccess
{
	/// <summary>
	/// This Enumeration contains states, which are set by an analog item with alarm but idt ack. 
	/// Example: 
	/// Alarmitem equals true, but the condition has not been true for the time-base defined in the additional alarm settings of the analog item.
	/// </summary>
    /// <see cref="MelveLor.DataAccess.AnalogItem" />
	public enum BlockStates
	{

		/// <summary>
		/// No state.
		/// </summary>
		None,
		/// <summary>
		/// The alarm condition has been active,
		/// but the timer until the alarm should be acked has not been reached.
		/// </summary>
		PendingActivation,
		/// <summary>
		/// The alarm isn't active at the moment,
		/// but the condition for switching of the alarm hasn't been active for the time base defined in additional alarm settings of the item.
		/// </summary>
		PendingDeactivation,
		/// <summary>
		/// The alarm should be active at the moment, because one of the above conditions has been true.
		/// The AlarmInt value is 255.
		/// </summary>
		Active,
	}
}
