using System;
using System.Collections.Generic;
using MelveLor.Internals.Alarm;
using MelveLor.Internals.XML;
using System.Drawing;
namespace MelveLor.Alarm
{
    /// <summary>
    /// Public representation of a historical alarm object.
    /// </summary>
    /// <remarks>
    /// A HistoricalAlarmItem is immutable, a user can not influence an existing instance.
    /// </remarks>
    public class HistoricalAlarmItem : IHistoricalAlarmItem
    {
        #region Instantiating
        /// <summary>
        /// Creates an historical alarm
        /// </summary>
        internal HistoricalAlarmItem()
        {
        }

        /// <summary>
        /// Constructor to transmit all values to the object
        /// </summary>
        /// <param name="Entry">All alarm item values in a struct</param>
        internal HistoricalAlarmItem(HistoricalEntry Entry)
        {
            // The definition is looked up by alarm ID; an ID with no definition leaves the name
            // empty instead of failing.
            AlarmDef def = AlarmManager.AlarmDefs[Entry.uiAlarmID];
            m_strName = def ==null ? "" : def.Name;
            m_strFileName = Entry.strFileName;
            m_nHistoricalID = (Int32)Entry.uiHistoricalID;
            // The entry is kept as given, so every property below reads the archived values and
            // not the current alarm system.
            m_Item = Entry;
        }

        /// <summary>
        /// ToString overridden
        /// </summary>
        public override string ToString()
        {
            // An item built without an entry prints as an empty string.
            if (m_Item == null)
                return "";
            // "???" stays when the state is none of the six listed below.
            String strAckTime = "???";
            // The time shown depends on the state: acknowledged states show the acknowledge time,
            // active ones the activation time, inactive or cleared ones the deactivation time.
            switch (m_Item.State)
            {
                case (AlarmStates.ActiveAck):
                case (AlarmStates.InactiveAck):
                    strAckTime = string.Format("{0}", m_Item.dtAckTime.ToString());
                    break;
                case (AlarmStates.Active):
                case (AlarmStates.Reactivated):
                    strAckTime = string.Format("{0}", m_Item.dtInTime.ToString());
                    break;
                case (AlarmStates.Inactive):
                case (AlarmStates.Cleared):
                    strAckTime = string.Format("{0}", m_Item.dtOutTime.ToString());
                    break;
            }
            return string.Format("{0} {1} {2}", strAckTime, m_Item.strMsgText,
                    m_Item.State);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Checks if the given object is a any kind of alarm object. And if it is one of them, compares it with this alarm item.
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>True, if both alarms are equal.</returns>
        public override bool Equals(object obj)
        {
            try
            {
                // An object whose hash is 0 never matches, and a null argument throws here and
                // ends up in the catch, which returns false.
                if (m_Item == null || obj.GetHashCode() == 0)
                    return false;
                // Equality is decided by hash code alone, so two different alarms whose hashes
                // collide compare as equal.
                if (obj is HistoricalAlarmItem)
                    return ((HistoricalAlarmItem)obj).GetHashCode() == this.GetHashCode();
                if (obj is AlarmItem)
                    return ((AlarmItem)obj).GetHashCode() == this.GetHashCode();
                if (obj is HistoricalEntry)
                    return ((HistoricalEntry)obj).GetHashCode() == this.GetHashCode();
                return false;
            }
            catch (Exception)
            {
                // Any exception while comparing counts as not equal.
                return false;
            }
        }


        /// <summary>
        /// Calculates a hash code for this alarm item or returns 0 if there is no valid alarm item registered for this alarm
        /// </summary>
        /// <returns>Hash code of this alarm</returns>
        /// <remarks>
        /// The hash code combines the historical id of the alarm with the hash code of its archive file name.
        /// </remarks>
  
        public override int GetHashCode()
        {
            Int32 retVal = 0;
            if (m_Item != null)
            {
                // The historical ID alone is not unique across archive files, so the file name
                // hash is added. For example, ID 5 in a file whose name hashes to 1000 gives 1005,
                // and the Int32 sum wraps on overflow.
                if (m_strFileName != null)
                    retVal = ((Int32)m_Item.uiHistoricalID) + m_strFileName.GetHashCode();
                else
                    retVal = ((Int32)m_Item.uiHistoricalID);
            }
            // An item without an entry hashes to 0, which Equals treats as never equal.
            return retVal;
        }
        #endregion

        #region Public properties

        /// Name of the alarm
        public string Name
        {
            get { return m_strName; }
        }

        /// Plain text of the alarm
        /// <remarks>
        /// For historical alarms, this value is always the formatted text of the alarm.
        /// </remarks>
        public string Text
        {
            get 
            {
                return m_Item==null ? "" : m_Item.strMsgText; 
            }
        }

        /// <summary>
        /// Localizable text of the alarm
        /// </summary>
        /// <remarks>
        /// For historical alarms, this value is the formatting string of the alarm, which will be empty, if no formatting string was defined.
        /// </remarks>
        public string LocalizableText
        {
            get
            {
                return m_Item == null ? "" : m_Item.strMsgTextSkeleton; 
            }
        }

        /// Error state of the alarm
        public AlarmStates State
        {
            // An item without an entry reports Inactive.
            get { return m_Item==null ? AlarmStates.Inactive : m_Item.State; }
        }

        /// Name of the user, who triggered the alarm
        public string User
        {
            // Historical items carry no user, so this is always empty.
            get { return ""; }
        }

        /// Name of the machine triggering the alarm
        public string Machine
        {
            // Historical items carry no machine, so this is always empty.
            get { return ""; }
        }

        /// Get the alarm state informations for this alarm
        /// <remarks>
        /// Alarm's state informations contain any values defined for an alarm class
        /// in the given class for any alarm states. This method is dynamic
        /// in that it allways returns the informations given by the current
        /// alarm's class definitions.
        /// </remarks>
        public AlarmStateInfo StateInfo
        {
            get
            {
                if (m_Item != null)
                {
                    // The class is resolved by its stored name when the entry holds no class
                    // definition.
                    if (m_Item.ClassDef == null)
                    {
                        if (!string.IsNullOrEmpty(m_Item.strClassName))
                        {
                            CAlarmClassDefinition cd = CAlarmSystem.GlobalInstance.FindClass(m_Item.strClassName);
                            if (cd != null)
                                return cd.GetStateInfo(m_Item.State);
                        }
                        // This fallback state info (black on white) is used when the class cannot
                        // be found.
                        return new AlarmStateInfo(null, "", "0", Color.Black, Color.White, false, false);
                    }
                    else
                        return m_Item.ClassDef.GetStateInfo(m_Item.State);
                }
                else
                {
                    return new AlarmStateInfo(null, "", "0", Color.Black, Color.White, false, false);
                }
            }
        }

        /// Time of alarm's activation (IN)
        public DateTime ActivationTime
        {
            get { return m_Item==null ? DateTime.MinValue : m_Item.dtInTime; }
        }

        /// Time of alarm's deactivation (OUT)
        public DateTime DeactivationTime
        {
            get { return m_Item==null ? DateTime.MinValue : m_Item.dtOutTime; }
        }

        /// Time of alarm's acknowledgement
        public DateTime AcknowledgeTime
        {
            get { return m_Item==null ? DateTime.MinValue : m_Item.dtAckTime; }
        }

        /// <summary>
        /// Activation counter (counting the reactivations with constant acknowledge)
        /// </summary>
        /// <remarks>
        /// The value is 0 if the alarm is new (active or inactive)
        /// or 1 if the alarm has been reactivated after an acknowledge.
        /// </remarks>
        public int ActivationCounter
        {
            get { return m_Item == null ? 0 : m_Item.nActivationCounter; }
        }

        /// Alarm priority
        public int Priority
        {
            get  { return m_Item==null ? 0 : m_Item.nPriority; }
        }

        /// <summary>
        /// Localizable Parameter 1 of the alarm message
        /// </summary>
        /// <remarks>
        /// For historical alarms, this value always throws an exception as 
        /// this call will result in all parameter text values of a 
        /// historical alarm. This guarantees consistency of the returned
        /// parameter text list due to changes in the parameter text list
        /// defined in the alarm system.
        /// </remarks>
        public string LocalizableParam1
        {
            // This always throws, so callers must use Param1 for historical alarms.
            get { throw new MissingMemberException("HistoricalAlarmItem::LocalizableParam1"); }
        }

        /// <summary>
        /// Parameter 1 of the alarm message
        /// </summary>
        /// <remarks>
        /// For historical alarms, this value always returns the parameter1as
        /// it was stored in the archive. If current text values are still
        /// associated to the stored value and thus readable, they could be
        /// accessed with the LocalizableParam1 value.
        /// </remarks>
        public string Param1
        {
            get { return m_Item==null ? "" : m_Item.strParam1; }
        }

        /// Parameter 2 of the alarm message
        /// <remarks>
        /// Param2 is a general integer value.
        /// </remarks>
        public int Param2
        {
            get { return m_Item==null ? 0 : m_Item.nParam2; }
        }

        /// Get the alarm's class object.
        public AlarmClass Class
        {
            // A new wrapper is built on each call, with a null definition when there is no entry.
            get { return new AlarmClass(m_Item==null ? null : m_Item.ClassDef); }
        }
 
        /// Get the alarm's group object
        public AlarmGroup Group
        {
            get { return new AlarmGroup(m_Item==null ? null : m_Item.GroupDef); }            
        }

        /// <summary>
        /// The file name of the historical alarm archive
        /// </summary>
        public string FileName
        {
            get { return m_strFileName; }
        }

        /// <summary>
        /// An unique ID of this specific archived historical alarm
        /// upto 4294967295 different historical alarms per archive file
        /// </summary>
        public Int32 HistoricalID
        {
            get { return m_nHistoricalID; }
        }

        /// <summary>
        /// Get notes (multimedia) for user/group administration
        /// while the alarm is archived
        /// </summary>
        public HistoricalAlarmNotes Notes
        {
            // A new notes object is built on each call, keyed by historical ID and file name.
            get { return new HistoricalAlarmNotes(m_nHistoricalID, m_strFileName); }
        }
        #endregion

        #region internal properties

        /// <summary>
        /// Get the alarm's instance structure (internal use only).
        /// </summary>
        internal HistoricalEntry Entry
        {
            get { return m_Item; }
        }
        #endregion

        #region members
        /// <summary>
        /// Alarm item (alarm structure)
        /// </summary>
        private HistoricalEntry m_Item = null;
        /// <summary>
        /// locally stored information
        /// </summary>
        private string m_strName = "";
        private string m_strFileName = "";
        /// <summary>
        /// The unsigned archive ID is cast to Int32, so values above Int32.MaxValue become
        /// negative.
        /// </summary>
        private Int32 m_nHistoricalID = 0;
        
        #endregion
    }

    /// <summary>
    /// Represents a collection of historical alarms
    /// </summary>
    public class EnumerableHistoricalAlarms : IEnumerable<HistoricalAlarmItem>
    {
        List<HistoricalAlarmItem> m_HistoricalAlarms = new List<HistoricalAlarmItem>();
        #region Ctor and dtor
        /// <summary>
        /// ctor
        /// </summary>
        internal EnumerableHistoricalAlarms(System.Collections.ArrayList historicalAlarms)
        {
            // Every element must be a HistoricalAlarmItem, otherwise the cast in the foreach
            // throws.
            foreach (HistoricalAlarmItem ai in historicalAlarms)
            {
                m_HistoricalAlarms.Add(ai);
            }
        }
        #endregion
        /// <summary>
        /// Get an enumerator over all alarms
        /// </summary>
        /// <returns>An enumerator over all alarms</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return (System.Collections.IEnumerator)m_HistoricalAlarms.GetEnumerator();
        }

        /// <summary>
        /// Get indexed alarm from the collection
        /// </summary>
        public HistoricalAlarmItem this[int index]
        {
            get
            {
                if (m_HistoricalAlarms == null)
                    return null;
                // An index out of range throws ArgumentOutOfRangeException.
                return m_HistoricalAlarms[index];
            }
        }

        /// <summary>
        /// Get the number of alarms contained in the collection
        /// </summary>
        public Int32 Count
        {
            get { return m_HistoricalAlarms==null ? 0 : m_HistoricalAlarms.Count; }
        }

        #region IEnumerable<HistoricalAlarmItem> Members

        IEnumerator<HistoricalAlarmItem> IEnumerable<HistoricalAlarmItem>.GetEnumerator()
        {
            // The list enumerator is a struct, so the cast boxes it; each call returns a fresh
            // enumerator.
            return (IEnumerator<HistoricalAlarmItem>)m_HistoricalAlarms.GetEnumerator();
        }

        #endregion
    }
}
