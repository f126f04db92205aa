using System;
using MelveLor.Alarm;

namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// Summary description for Alarm.
	/// </summary>
	internal interface IAlarmItem : IAlarmItemBase
	{
		/// <summary>
		/// 
		/// </summary>
		void Acknowledge();

		/// <summary>
		/// 
		/// </summary>
		/// <param name="dTimeStamp"></param>
		void Clear( DateTime dTimeStamp);
	}
}
