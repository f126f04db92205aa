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
	}
}
