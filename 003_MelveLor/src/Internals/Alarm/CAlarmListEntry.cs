/*
 * Tracks one alarm definition's current occurrence: its state, its in, out and acknowledge times,
 * how often it has been activated, and its localized message texts. Activate, Deactivate,
 * Acknowledge and Reactivate move the entry between Inactive, Active, Reactivated, ActiveAck,
 * InactiveAck and Cleared. After each change they call the definition's RefreshState and, when its
 * Save flag is set, pass the entry to the global alarm system's SaveAlarm. LanguageChanged
 * rebuilds the texts from the message skeleton, which Activate sets just before calling it. Both
 * constructors bind to the global alarm system and language-switching singletons.
 */
namespace MelveLor.Internals.Alarm
{
    using System;

    /// <summary>
    /// Summary description for CAlarmListEntry.
    /// </summary>
    internal class CAlarmListEntry		// #26761
    {
        private MelveLor.Alarm.AlarmStates m_AMState;
        private int m_ActivationCounter;
        private System.DateTime m_dtInTime;
        /// <summary>
        /// Sequence number taken from the shared static counter on each Activate and on Reactivate
        /// out of ActiveAck, so a larger value means a more recent come-in among all entries.
        /// </summary>
        private uint m_ActivationIndex = 0;
        private System.DateTime m_dtOutTime;
        private System.DateTime m_dtAckTime;
        private string m_strMsgText;
        private string m_strMsgSkeleton;
        private string m_strText;
        private string m_strParam1;
        private int m_nParam2;

        private CAlarmDefinition m_AlarmDef;
        private CAlarmSystem m_AlarmSystem;
        private MelveLor.Internals.LanguageSwitching.LanguageSwitchingManager m_LanguageSwitch;
        /// <summary>
        /// Shared by every entry; the post-increment hands out 0 to the first activation in the
        /// process, then 1, 2, and so on.
        /// </summary>
        static uint g_AlarmActivationIndex = 0;

        #region constructors, destructors
        /// <summary>
        /// A new entry starts Inactive with a zero activation counter; skeleton and message text
        /// stay null until Activate fills them.
        /// </summary>
        internal CAlarmListEntry(CAlarmDefinition AlarmDef)
        {
            m_AlarmSystem = CAlarmSystem.GlobalInstance;
            m_LanguageSwitch = MelveLor.Internals.LanguageSwitching.LSC.SysConti;

            m_AlarmDef = AlarmDef;
            m_ActivationCounter = 0;
            m_AMState = MelveLor.Alarm.AlarmStates.Inactive;

            m_strParam1 = m_AlarmDef.Param1;
            m_nParam2 = m_AlarmDef.Param2;

            m_strText = AlarmDef.Text;
        }

        /// <summary>
        /// Copies state, times, parameters and texts from the other entry but reads the singletons
        /// afresh; m_ActivationIndex is not copied and stays 0.
        /// </summary>
        internal CAlarmListEntry(CAlarmListEntry ToCopy)
        {
            m_AlarmSystem = CAlarmSystem.GlobalInstance;
            m_LanguageSwitch = MelveLor.Internals.LanguageSwitching.LSC.SysConti;

            m_AlarmDef = ToCopy.m_AlarmDef;
            m_ActivationCounter = ToCopy.m_ActivationCounter;
            m_AMState = ToCopy.m_AMState;
            m_dtInTime = ToCopy.m_dtInTime;
            m_dtAckTime = ToCopy.m_dtAckTime;
            m_dtOutTime = ToCopy.m_dtOutTime;

            m_strParam1 = ToCopy.m_strParam1;
            m_nParam2 = ToCopy.m_nParam2;

            m_strMsgSkeleton = ToCopy.m_strMsgSkeleton;
            m_strMsgText = ToCopy.m_strMsgText;
            m_strText = ToCopy.m_strText;
        }
        #endregion constructors/destructors

        #region internal methods
        /// <summary>
        /// Refuses with false and changes nothing while the entry is Active or ActiveAck.
        /// </summary>
        internal bool Activate(System.DateTime dtTimeStamp)
        {
            if (m_AMState == MelveLor.Alarm.AlarmStates.Active ||
                     m_AMState == MelveLor.Alarm.AlarmStates.ActiveAck)
                return false;

            m_ActivationIndex = g_AlarmActivationIndex++;
            // The counter decides the come-in state: at 0 the entry becomes Active and the counter
            // goes to 1; a later Activate finds 1 and gives Reactivated, counter 2.
            if (m_ActivationCounter == 0)
                m_AMState = MelveLor.Alarm.AlarmStates.Active;
            else
                m_AMState = MelveLor.Alarm.AlarmStates.Reactivated;
            m_dtInTime = dtTimeStamp;

            // MinValue marks that the new cycle has no acknowledge or out time yet.
            m_dtAckTime = System.DateTime.MinValue;
            m_dtOutTime = System.DateTime.MinValue;
            m_ActivationCounter++;

            // The skeleton must be set before LanguageChanged, which reads it to build the message
            // text.
            m_strMsgSkeleton = m_AlarmDef.TextID;
            LanguageChanged();
            m_AlarmDef.RefreshState();

            if (m_AlarmDef.Save)
                m_AlarmSystem.SaveAlarm(this);
            m_AlarmDef.RefreshHighestPriority(true);
            return true;
        }

        /// <summary> 
        /// Reactivate after ACK.
        /// </summary>
        /// <returns>True if alarm list has to be refreshed, false otherwise</returns>
        internal bool Reactivate()
        {
            // Only ActiveAck and InactiveAck are handled; any other state returns false and leaves
            // the entry untouched.
            if (m_AMState == MelveLor.Alarm.AlarmStates.ActiveAck)
            {
                // -- acked before out; new 'come-in'-state
                m_ActivationIndex = g_AlarmActivationIndex++;
                m_AMState =MelveLor.Alarm.AlarmStates.Active;
                m_dtAckTime = System.DateTime.MinValue;

                m_AlarmDef.RefreshState();
                m_AlarmDef.RefreshHighestPriority(true);
                
                return true;
            }
            else
            {
                if (m_AMState == MelveLor.Alarm.AlarmStates.InactiveAck)
                {
                    // -- normal 'out'-Ack with no special check
                    m_AMState = MelveLor.Alarm.AlarmStates.Inactive;
                    m_dtAckTime = System.DateTime.MinValue;
                    m_AlarmDef.RefreshState();

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The target state follows the acknowledge mode. AckReset and NoAck always give Cleared.
        /// AckOnce gives Inactive from Active or Reactivated and Cleared otherwise. AckTwice gives
        /// Inactive from Active or Reactivated, InactiveAck from ActiveAck, and leaves any other
        /// state as it was.
        /// </summary>
        internal bool Deactivate(System.DateTime dtTimeStamp, out bool bDeleteFromList)
        {
            MelveLor.Alarm.AlarmStates amBefore = m_AMState;
            bDeleteFromList = false;
            // acknowledge
            bool bWasActive = (m_AMState == MelveLor.Alarm.AlarmStates.Active ||
                                m_AMState == MelveLor.Alarm.AlarmStates.Reactivated);
            switch (m_AlarmDef.AcknowledgeMode)
            {
                case AcknowledgeModes.AckOnce:
                    if (bWasActive)
                        m_AMState = MelveLor.Alarm.AlarmStates.Inactive;
                    else
                        m_AMState = MelveLor.Alarm.AlarmStates.Cleared;
                    break;

                case AcknowledgeModes.AckReset:
                case AcknowledgeModes.NoAck:
                    m_AMState = MelveLor.Alarm.AlarmStates.Cleared;
                    break;

                case AcknowledgeModes.AckTwice:
                    if (bWasActive)
                        m_AMState = MelveLor.Alarm.AlarmStates.Inactive;
                    else
                    {
                        if (m_AMState == MelveLor.Alarm.AlarmStates.ActiveAck)
                            m_AMState = MelveLor.Alarm.AlarmStates.InactiveAck;
                    }
                    break;
            }

            // change state only if state is changed indeed...
            if (amBefore != m_AMState)
            {
                // Reached only on a real state change, so an AckTwice entry that is already
                // Inactive keeps its old out time, is not saved, and the method returns false.
                // Cleared is the only state that asks the caller to drop the entry.
                m_dtOutTime = dtTimeStamp;
                m_AlarmDef.RefreshState();
                if (MelveLor.Alarm.AlarmStates.Cleared == m_AMState)
                    bDeleteFromList = true;
                if (m_AlarmDef.Save)
                    m_AlarmSystem.SaveAlarm(this);

                m_AlarmDef.RefreshHighestPriority(false);
                return true;
            }
            return false;
        }

        // #40165 added out param for deleting
        internal bool Acknowledge(System.DateTime dtTimeStamp, out bool bDeleteFromList)   
        {
            // This starts as true and is turned off below for entries that are active and do not
            // take the synchronous reset path. Its value also selects the state set further down,
            // where true (the alarm leaves the list) gives InactiveAck and false gives ActiveAck.
            bDeleteFromList = true;
            // Example: an Active AckOnce alarm of a non-bit type with event item "X" gets its out
            // time stamped and ends InactiveAck. The same alarm of type Bit ends ActiveAck. An
            // entry in any other state skips this test and ends InactiveAck.
            if ((m_AMState == MelveLor.Alarm.AlarmStates.Active) || (m_AMState == MelveLor.Alarm.AlarmStates.Reactivated))
            {
                if ((m_AlarmDef.AcknowledgeMode == AcknowledgeModes.AckOnce) &&
                    (m_AlarmDef.EventItem != null) && (m_AlarmDef.EventItem.Length > 0) &&
                    ((m_AlarmDef.Type != MelveLor.Alarm.AlarmTypes.Bit) && (m_AlarmDef.Type != MelveLor.Alarm.AlarmTypes.BitBlock)))
                {
                    m_dtOutTime = dtTimeStamp;
                }
                else
                {
                    bDeleteFromList = false;
                }
            }
            // No state is rejected, so the method returns true even for an entry that was never
            // active.
            m_dtAckTime = dtTimeStamp;
            m_AMState = bDeleteFromList ? MelveLor.Alarm.AlarmStates.InactiveAck : MelveLor.Alarm.AlarmStates.ActiveAck;
            m_AlarmDef.RefreshState();
            if (m_AlarmDef.Save)
                m_AlarmSystem.SaveAlarm(this);

            // #21932: Only write out synchronous ack if no other condition
            // -> AckOnce, i.e. only for bits
            if ((m_AlarmDef.AcknowledgeMode == AcknowledgeModes.AckOnce) &&
                (m_AlarmDef.EventItem != null) && (m_AlarmDef.EventItem.Length > 0) &&
                ((m_AlarmDef.Type != MelveLor.Alarm.AlarmTypes.Bit) && (m_AlarmDef.Type != MelveLor.Alarm.AlarmTypes.BitBlock)))
            {
                // The bit write depends only on mode, event item and type, not on the prior state,
                // and it comes after the save.
                MelveLor.Internals.DataAccess.CStateItemSink SysConti = MelveLor.Internals.DataAccess.CStateItemSink.GlobalInstance;
                SysConti.SetBit(m_AlarmDef.EventItemHandle, m_AlarmDef.EventItemBit, m_AlarmDef.LowActive, MelveLor.DataAccess.ChangeSources.Alarm);
            }

            return true;
        }

        internal void LanguageChanged()
        {
            // The alarm text key is the group tree path joined to the alarm name with a dot.
            m_strText = m_LanguageSwitch.GetAlarmText(GrpDef.GroupTree + "." + Name);
            if (m_AlarmDef.UserAlarm)
            {
                m_strMsgText = m_LanguageSwitch.GetUserText(m_strMsgSkeleton, null);
            }
            else
            {
                // A Bit alarm uses the group text as is. Other types merge group and type text
                // through the "@J@" placeholder: with TextMode.Alarm, group "Motor @J@" and type
                // "overload" give "Motor overload"; otherwise the group text is inserted into the
                // type text.
                if (MelveLor.Alarm.AlarmTypes.Bit == m_AlarmDef.Type)
                    m_strMsgText = m_LanguageSwitch.GetAlarmGroupText(m_strMsgSkeleton);
                else
                {
                    string strGroup = m_LanguageSwitch.GetAlarmGroupText(m_strMsgSkeleton);
                    string strType = m_LanguageSwitch.GetAlarmTypeText(m_AlarmDef.Type, m_AlarmDef.TypeTextID);
                    if (MelveLor.Alarm.TextMode.Alarm == m_AlarmDef.TextMode)
                        m_strMsgText = strGroup.Replace("@J@", strType);
                    else
                        m_strMsgText = strType.Replace("@J@", strGroup);
                }
                // Skeletons starting with "$" are kept; others are replaced by the group text
                // parameters of the definition's TextID. The skeleton must not be null here.
                if (!m_strMsgSkeleton.StartsWith("$"))
                    m_strMsgSkeleton = m_LanguageSwitch.GetAlarmGroupTextParameters(m_AlarmDef.TextID);
            }
        }
        #endregion internal methods

        #region Properties
        internal uint AlarmID { get { return m_AlarmDef.AlarmID; } }

        internal bool UserAlarm { get { return m_AlarmDef.UserAlarm; } }

        internal string Name { get { return m_AlarmDef.Name; } }

        /// <summary>
        /// Always an empty string, as is Machine below.
        /// </summary>
        internal string User { get { return ""; } }

        internal string Machine { get { return ""; } }

        /// <summary>
        /// The setter writes the state directly, with no RefreshState call and no save.
        /// </summary>
        internal MelveLor.Alarm.AlarmStates State
        {
            get { return m_AMState; }
            set { m_AMState = value; }
        }

        internal int ActivationCounter
        {
            get { return m_ActivationCounter; }
            set { m_ActivationCounter = value; }
        }

        internal System.DateTime ActivationTime { get { return m_dtInTime; } }

        internal uint ActivationIndex { get { return m_ActivationIndex; } }    // #33576

        internal System.DateTime DeactivationTime { get { return m_dtOutTime; } }

        internal System.DateTime AcknowledgeTime { get { return m_dtAckTime; } }

        internal string MessageText { get { return m_strMsgText; } }

        internal string MessageSkeleton { get { return m_strMsgSkeleton; } }

        internal string Text { get { return m_strText; } }

        internal long EventItemHandle { get { return m_AlarmDef.EventItemHandle; } }

        internal short EventItemBit { get { return m_AlarmDef.EventItemBit; } }

        internal AcknowledgeModes AcknowledgeMode { get { return m_AlarmDef.AcknowledgeMode; } }

        internal int Priority { get { return m_AlarmDef.Priority; } }

        internal string LocalizableParam1
        {
            get { return m_strParam1; }
            set { m_strParam1 = value; }
        }

        /// <summary>
        /// Returns "" for null; a value starting with "@" is resolved through GetUserText, and
        /// anything else is returned unchanged. LocalizableParam1 always returns the raw value.
        /// </summary>
        internal string Param1
        {
            get
            {
                if (null == m_strParam1)
                    return "";
                else if (m_strParam1.StartsWith("@"))
                {
                    return m_LanguageSwitch.GetUserText(m_strParam1, null);
                }
                else
                    return m_strParam1;
            }
        }

        internal int Param2
        {
            get { return m_nParam2; }
            set { m_nParam2 = value; }
        }

        internal CAlarmClassDefinition ClsDef { get { return m_AlarmDef.ClsDef; } }

        internal CAlarmGroupDefinition GrpDef { get { return m_AlarmDef.GrpDef; } }

         internal CAlarmDefinition AlarmDef { get { return m_AlarmDef; } }
       #endregion Properties
    }

}
