/*
 * Public alarm definition enumerations AlarmTypes, ResetMode, ParamMode and TextMode, each with
 * explicit integer values counting up from 0.
 */
namespace MelveLor.Alarm
{
	using System;
	using MelveLor.Internals.Alarm;

#region PUBLIC ENUMERATIONS
	public enum AlarmTypes
	{
		Bit = 0,
		Numerical = 1,
		BitBlock = 2,
	}

	public enum ResetMode
	{
		NewValueResetsOld = 0,
		NegativeValueResets = 1,
		ZeroResetsAll = 2,
	}
	public enum ParamMode
	{
		AlarmOnly = 0,
		TypeOnly = 1,
		AddAlarmAndType = 2,
	}

	public enum TextMode
	{
		Alarm = 0,
		Type = 1,
	}
#endregion PUBLIC ENUMERATIONS
}
