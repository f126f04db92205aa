namespace MelveLor.Internals.Trend
{
	/// <summary>
	/// When an archive (trend or alarm) starts a new file
	/// </summary>
	internal enum PageEvents
	{
		/// <summary>
		/// never a new file
		/// </summary>
		Never,
		/// <summary>
		/// a new file each day
		/// </summary>
		ByDay,
		/// <summary>
		/// a new file each week
		/// </summary>
		ByWeek,
		/// <summary>
		/// a new file each month
		/// </summary>
		ByMonth,
		/// <summary>
		/// a new file each year
		/// </summary>
		ByYear,
		/// <summary>
		/// a new file when the trigger variable changes
		/// </summary>
		ByTrigger,
		/// <summary>
		/// a new file when the interface asks for one
		/// </summary>
		ByInterface,
		/// <summary>
		/// a new file by event
		/// </summary>
		ByEvent,
		/// <summary>
		/// a new file each second
		/// </summary>
		BySecond,
		/// <summary>
		/// a new file each minute
		/// </summary>
		ByMinute,
		/// <summary>
		/// a new file each hour
		/// </summary>
		ByHour,
		/// <summary>
		/// a new file by the X value
		/// </summary>
		ByX,
		/// <summary>
		/// a new file when the file is full
		/// </summary>
		ByFile
	}
}
