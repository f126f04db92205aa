/*
 * Adds acknowledge and clear actions to the read-only alarm wrapper by passing the wrapped entry
 * to the global alarm system; an empty wrapper ignores both calls.
 */
namespace MelveLor.Alarm
{
	using System;
	using MelveLor.Internals.Alarm;
	
	/// <summary>
	/// 
	/// <see cref="MelveLor.Internals.Alarm.AlarmItemBase" />
	/// <see cref="MelveLor.Internals.Alarm.IAlarmItem" />
	/// </summary>
    public class AlarmItem : AlarmItemBase, IAlarmItem
	{

		#region IAlarmItem Members
		internal	AlarmItem()
		{
		}

		internal	AlarmItem( CAlarmListEntry Item)
			: base(Item)
		{
		}

		public void Acknowledge()
		{
			if (m_Item == null)
				return;
			// A successful acknowledge detaches the entry, so the wrapper then reads as empty and
			// later calls do nothing.
			if (CAlarmSystem.GlobalInstance.AcknowledgeAlarm( m_Item))
			m_Item = null;
		}

		public void Clear( DateTime dTimeStamp)
		{
			if (m_Item != null)
				CAlarmSystem.GlobalInstance.ClearAlarm( m_Item.AlarmID, dTimeStamp);
		}

		#endregion
	
	}
}
