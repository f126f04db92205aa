using System;
using System.Collections;
using MelveLor.Alarm;

namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// Receives the changes of the alarm list.
	/// </summary>
	internal delegate void InternalAlarmChangeEventHandler(object sender, InternalAlarmChangeEventArgs e);

	/// <summary>
	/// Receives the historical alarms (HistoricalAlarmItem) of an asynchronous request.
	/// </summary>
	internal delegate void InternalAsyncAlarmRequestEventHandler(object sender, ArrayList Alarms);

	/// <summary>
	/// Filter of historical alarms: the alarm filter and a time span.
	/// </summary>
	internal interface IHistoricalAlarmFilter : IAlarmFilter
	{
		DateTime MinTime
		{
			get;
		}

		DateTime MaxTime
		{
			get;
		}
	}

	/// <summary>
	/// An archived alarm.
	/// </summary>
	internal interface IHistoricalAlarmItem : IAlarmItemBase
	{
	}

	/// <summary>
	/// A note on an archived alarm.
	/// </summary>
	internal interface IHistoricalAlarmNote
	{
	}

	/// <summary>
	/// The notes on an archived alarm.
	/// </summary>
	internal interface IHistoricalAlarmNotes
	{
	}

	/// <summary>
	/// Access to the alarm history.
	/// </summary>
	internal interface IHistoricalAlarms
	{
	}

	/// <summary>
	/// One file of the alarm history.
	/// </summary>
	internal interface IHistoricalAlarmFile
	{
	}

	/// <summary>
	/// The alarm shown in a status bar.
	/// </summary>
	internal interface IStatusBarAlarm
	{
	}
}
