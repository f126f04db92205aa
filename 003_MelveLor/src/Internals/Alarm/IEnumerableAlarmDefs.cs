using System.Collections;
using MelveLor.Alarm;

namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// Summary description for EnumerableAlarmTypes
	/// </summary>
	internal interface	IEnumerableAlarmDefs : IEnumerable
	{
		/// <summary>
		/// 
		/// </summary>
		int				Count
		{
			// Lookup is by position or by alarm name.
			get;
		}
		/// <summary>
		/// 
		/// </summary>
		AlarmDef		this[int index]
		{
			get;
		}
		/// <summary>
		/// 
		/// </summary>
		AlarmDef		this[string Alarm]
		{
			get;
		}
	}
}
