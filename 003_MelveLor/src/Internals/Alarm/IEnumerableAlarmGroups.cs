using System.Collections;
using MelveLor.Alarm;

namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// Summary description for EnumerableAlarmGroups
	/// </summary>
	internal	interface	IEnumerableAlarmGroups : IEnumerable
	{
		/// <summary>
		/// 
		/// </summary>
		int			Count
		{
			// Lookup is by position or by group name.
			get;
		}
		/// <summary>
		/// 
		/// </summary>
		AlarmGroup	this[int index]
		{
			get;
		}
		/// <summary>
		/// 
		/// </summary>
		AlarmGroup	this[string Group]
		{
			get;
		}
	}
}
