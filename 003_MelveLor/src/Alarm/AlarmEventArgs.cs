/*
 * Carries one alarm item to alarm event handlers; only internal code can create it, and handlers
 * read the item back through the Alarm property. The file also defines the ExtAlarmParamType
 * codes.
 */
namespace MelveLor.Alarm
{
	using System;
	public enum ExtAlarmParamType
	{
		None = 0,
		Long = 1,
		Double = 2,
		Text = 3,
		File = 4,
		Image = 5,
	}
	/// <summary>
	/// Description of AlarmEventArgs.
	/// </summary>
	public class AlarmEventArgs : EventArgs
	{
		AlarmItem	m_itm;

		internal	AlarmEventArgs( AlarmItem itm)
		{
			m_itm = itm;
		}

		public MelveLor.Alarm.AlarmItem Alarm
		{
			get
			{
				return m_itm;
			}
		}
	}
}
