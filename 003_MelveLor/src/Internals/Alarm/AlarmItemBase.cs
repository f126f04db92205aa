/*
 * Wraps one alarm list entry for read-only use and falls back to fixed values when no entry is
 * set: empty strings, zero, DateTime.MinValue and the Inactive state. Identity rests on the
 * entry's AlarmID, which both GetHashCode and Equals use. Internal code can swap the entry through
 * AlarmListEntry, after which every property reads the new one.
 */
namespace MelveLor.Internals.Alarm
{
	using System;
	using System.Drawing;
	using MelveLor.Alarm;
	/// <summary>
	/// Summary description for Alarm.
	/// </summary>
	public class AlarmItemBase : IAlarmItemBase
	{
		/// <summary>
		/// Null marks an empty wrapper; every accessor checks it before reading.
		/// </summary>
		internal CAlarmListEntry	m_Item;
		internal AlarmItemBase()
		{
		}

		internal	AlarmItemBase( CAlarmListEntry Item)
		{
			m_Item = Item;
		}

		public override string ToString()
		{
			if (m_Item == null)
				return "(Empty)";
			string sTime = "???";
			// The state picks which timestamp leads the text, so ActiveAck gives "<ack time>
			// <message> ActiveAck". None, or a combination of flags, matches no case and keeps
			// "???".
			switch( m_Item.State)
			{
				case AlarmStates.ActiveAck:
				case AlarmStates.InactiveAck:
					sTime = string.Format("{0}", m_Item.AcknowledgeTime.ToString());
					break;
				case AlarmStates.Active:
				case AlarmStates.Reactivated:
					sTime = string.Format("{0}", m_Item.ActivationTime.ToString());
					break;
				case AlarmStates.Inactive:
				case AlarmStates.Cleared:
					sTime = string.Format("{0}", m_Item.DeactivationTime.ToString());
					break;
			}
			return string.Format("{0} {1} {2}", sTime, m_Item.MessageText, m_Item.State);
		}
		
		public override bool Equals(System.Object obj)
		{
			// If parameter is null return false.
			try
			{
				// A null obj throws here and the catch turns that into false; an empty wrapper, or
				// an obj hashing to 0, never compares equal.
				if ((m_Item == null) || (obj.GetHashCode() == 0))
				{
					return false;
				}

				// If parameter cannot be cast to AlarmItemBase return false.
				if (obj is AlarmItemBase)
					return ((AlarmItemBase)obj).GetHashCode() == this.GetHashCode();
				else
					return false;
			}
			catch( System.Exception)
			{
				return false;
			}
		}
		/// <summary>
		/// Two wrappers over entries with the same AlarmID are equal even when the entries are
		/// different objects; an empty wrapper hashes to 0.
		/// </summary>
		public override int GetHashCode()
		{
			return (int)((m_Item == null) ? 0 : m_Item.AlarmID);
		}
		internal CAlarmListEntry AlarmListEntry
		{
			get
			{
				return m_Item;
			}
			set
			{
				m_Item = value;
			}
		}
		#region IAlarmItemBase Members

		public string Name
		{
			get
			{
				return (m_Item == null) ? "" : m_Item.Name;
			}
		}

		public string Text
		{
			get
			{
				// Turns each literal backslash-n pair in the stored message into a real line
				// break.
				return (m_Item == null || m_Item.MessageText == null) ? "" : m_Item.MessageText.Replace( "\\n", "\n");
			}
		}

		public string LocalizableText
		{
			get
			{
				return (m_Item == null) ? "(Empty)" : m_Item.MessageSkeleton;
			}
		}

		public AlarmStates State
		{
			get
			{
				return (m_Item == null) ? AlarmStates.Inactive : m_Item.State;
			}
		}

		public AlarmStateInfo StateInfo
		{
			get
			{
				if (m_Item != null && m_Item.ClsDef != null)
					return m_Item.ClsDef.GetStateInfo( m_Item.State);
				// Without an entry or a class definition, a default state info with black and
				// white colours and text ID "0" is returned.
				return new AlarmStateInfo( null, "", "0", Color.Black, Color.White, false, false);
			}
		}

		public DateTime ActivationTime
		{
			get
			{
				return (m_Item == null) ? DateTime.MinValue : m_Item.ActivationTime;
			}
		}

		public DateTime DeactivationTime
		{
			get
			{
				return (m_Item == null) ? DateTime.MinValue : m_Item.DeactivationTime;
			}
		}

		public DateTime AcknowledgeTime
		{
			get
			{
				return (m_Item == null) ? DateTime.MinValue : m_Item.AcknowledgeTime;
			}
		}

		public int ActivationCounter
		{
			get
			{
				return (m_Item == null) ? 0 : m_Item.ActivationCounter;
			}
		}

		public int Priority
		{
			get
			{
				return  (m_Item == null) ? 0 : m_Item.Priority;
			}
		}

		public string LocalizableParam1
		{
			get
			{
				return (m_Item == null) ? "" : m_Item.LocalizableParam1;
			}
		}

		public string Param1
		{
			get
			{
				return  (m_Item == null) ? "" : m_Item.Param1;
			}
		}

		public int Param2
		{
			get
			{
				return (m_Item == null) ? 0 : m_Item.Param2;
			}
		}

		public string User
		{
			get
			{
				return (m_Item == null) ? "" : m_Item.User;
			}
		}

		public string Machine
		{
			get
			{
				return (m_Item == null) ? "" : m_Item.Machine;
			}
		}

		public AlarmClass Class
		{
			get
			{
                // Builds a new wrapper on each call; with no entry it wraps a null definition.
                return new AlarmClass((m_Item == null) ? null : m_Item.ClsDef);
			}
		}

		public AlarmGroup Group
		{
			get
			{
                return new AlarmGroup((m_Item == null) ? null : m_Item.GrpDef);
			}
		}

		#endregion
	}
}
