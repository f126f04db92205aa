using System.Collections;
using MelveLor.Alarm;

namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// Summary description for EnumerableAlarmFiles
	/// </summary>
	internal	interface	IEnumerableAlarmFiles : IEnumerable
	{
		/// <summary>
		/// Lookup is by file name or by position.
		/// </summary>
		HistoricalAlarmFile this [ string FileName]
		{
			get;
		}
		HistoricalAlarmFile this [ int index]
		{
			get;
		}
		/// <summary>
		/// 
		/// </summary>
		int Count
		{
			get;
		}
	}
}
