namespace MelveLor.Internals.Alarm
{
	using MelveLor.Alarm;

	/// <summary>
	/// Summary description for IAlarmFilter.
	/// </summary>
	internal interface IAlarmFilter 
	{
		/// <summary>
		/// 
		/// </summary>
		int MinPriority
		{
			// Inclusive priority bounds are expected, with the minimum not above the maximum.
			get;
			set;
		}

		/// <summary>
		/// 
		/// </summary>
		int MaxPriority
		{
			get;
			set;
		}

		/// <summary>
		/// A comma separated list of desired class names.
		/// </summary>
		string DesiredClasses
		{
			// Empty or null handling depends on the implementation.
			get;
			set;
		}


		/// <summary>
		/// A comma separated list of desired group names.
		/// </summary>
		string DesiredGroups
		{
			get;
			set;
		}

		/// <summary>
		/// A bitmask with the wanted alarm states.
		/// <example>
		/// <code>
		/// AlarmFilter.DesiredStates =  AlarmStates.Active |
		///                              AlarmStates.ActiveAck |
		///                              AlarmStates.InactiveAck;
		/// </code>
		/// </example>
		/// </summary>
		AlarmStates DesiredStates
		{
			// Alarms whose state flag is not in this mask are filtered out.
			get;
			set;
		}
	}
}
