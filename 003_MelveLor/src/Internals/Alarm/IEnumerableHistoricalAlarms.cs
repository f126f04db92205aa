using System.Collections;
using MelveLor.Alarm;

namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// Summary description for EnumerableHistoricalAlarms.
	/// </summary>
	internal	interface	IEnumerableHistoricalAlarms : IEnumerable
	{
		/// <summary>
		/// Indexed and enumerable access to historical alarms.
		/// </summary>
		HistoricalAlarmItem this [ int index]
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
