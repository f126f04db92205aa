namespace MelveLor.Alarm
{
	/// <summary>
	/// Summary description for AlarmSortModes.
	/// </summary>
	public enum AlarmSortModes
	{
		/// <summary>
		/// Ordering of the current alarm list.
		/// </summary>
		NewestFaultOnTop = 0,
		FirstUpFaultOnTop = 1,
		/// <summary>
		/// Names the list controls use: by time the newest alarm is on top, by priority the
		/// highest priority alarm.
		/// </summary>
		Time = NewestFaultOnTop,
		TimeOnly = NewestFaultOnTop,
		ByNewestAlarm = NewestFaultOnTop,
		Priority = FirstUpFaultOnTop,
	}
}
