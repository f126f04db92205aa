using MelveLor.Alarm;

namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// Summary description for Alarm.
	/// </summary>
	internal interface ICurrentAlarms
	{
		#region Alarm Event Definition

		/// <summary>
		/// 
		/// </summary>
		event	MelveLor.Alarm.AlarmHandler	NewAlarm;
		/// <summary>
		/// 
		/// </summary>
		event	MelveLor.Alarm.AlarmHandler	ChangeAlarm;
		/// <summary>
		/// 
		/// </summary>
		event	MelveLor.Alarm.AlarmHandler	InitAlarm;
		/// <summary>
		/// 
		/// </summary>
		event	MelveLor.Alarm.AlarmHandler	ClearAlarm;
		#endregion

		/// <summary>
		/// Acknowledges the given current alarm.
		/// </summary>
		void AcknowledgeAlarm( MelveLor.Alarm.AlarmItem alarm);

		/// <summary>
		/// Replacing the filter changes which alarms the events report.
		/// </summary>
		MelveLor.Alarm.AlarmFilter Filter
		{
			get;
			set;
		}
	}
}
