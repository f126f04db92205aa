using System.Collections;
using MelveLor.Alarm;

namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// Summary description for EnumerableAlarmClasses
	/// </summary>
	internal	interface	IEnumerableAlarmClasses : IEnumerable
	{
		/// <summary>
		/// 
		/// </summary>
		int				Count
		{
			// Lookup is by position or by class name.
			get;
		}
		/// <summary>
		/// 
		/// </summary>
		AlarmClass		this[int index]
		{
			get;
		}
		/// <summary>
		/// 
		/// </summary>
		AlarmClass		this[string Class]
		{
			get;
		}
	}
}
