/*
 * Represents one logbook record and converts it between live logging calls and the HistoricalEntry
 * form of an alarm. One constructor builds the entry from a category, an event and parameters, and
 * formats its text in the current language. Another maps a historical alarm onto category, event,
 * timestamp and a numbered parameter list. ToHistoricalAlarm rebuilds a HistoricalEntry from those
 * parameters and regenerates the message text when the language has changed. Category and event
 * are kept both as names and as resolved definitions, and the name setters resolve definitions
 * only for Logbook entries.
 */
using System;
using MelveLor.Alarm;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Internals.UserManagement;
using MelveLor.Logbook;
using MelveLor.Internals.XML;

namespace MelveLor.Internals.Logbook {
    internal class InternalLogEntry {

        DateTime            m_dtTime;
        LoggingEntryTypes   m_et;
        int                 m_lcid;
        string              m_strUser;

        /// <summary>
        /// CatDef CatDef.Name shows the categoryname. If  CatDef == null, you can get it from m_strCat
        /// </summary>
        string              m_strCat = "";
        string              m_strStoredCatText = "";

        string              m_strFormattedLogText;
        LogCatDef           m_cat;

        /// <summary>
        /// EvtDef is the eventdefinition. EvtDef.Name shows the eventname. If EvtDef == null, you find it in m_strEvtName
        /// </summary>
        string              m_strStoredEvtText = "";
        string              m_strEvtName = "";
        LogEventDef         m_evt;
        LoggingParameter[]  m_params;

        /// <summary>
        /// Starts an empty Logbook entry with no definitions, so ToString reports it as invalid
        /// until CatDef and EvtDef are set.
        /// </summary>
        public InternalLogEntry() {
            TimeStamp = DateTime.MinValue;
            m_strUser = "";
            m_strFormattedLogText = "";
            m_params = null;
            m_evt = null;
            m_cat = null;
            m_lcid = 0;
            m_et = LoggingEntryTypes.Logbook;
        }

        public override string ToString() {
            // basically, something goes totally wrong, but that should be noticed if we simply return something not starting with 20
            if (m_evt != null && m_cat != null)
                return XMLTools.DTToAttributeString(TimeStamp) + " | " + m_cat.Name + " | " + m_evt.Name + " | " + m_strFormattedLogText;
            else
                return "Invalid: " + m_strFormattedLogText;
        }

        #region ctor from HistoricalEntry
        /// <summary>
        /// Maps a historical alarm onto the entry: the entry type and timestamp follow the alarm
        /// state, the alarm group becomes the category and the alarm name the event. Any exception
        /// is logged, and the entry is left as far as it got.
        /// </summary>
        internal InternalLogEntry(Alarm.HistoricalEntry histAlarm) {
            try {
                m_et = HistoricalLoggingFilter.FromAlarmState(histAlarm.State);
                // Activation time for None, Active and Reactivated, acknowledgement time for the
                // two acknowledged states, deactivation time for Inactive and Cleared; the
                // combined-flag cases and any other value leave m_dtTime at its default.
                switch (histAlarm.State) {
                    case AlarmStates.None:
                    case AlarmStates.Active:
                    case AlarmStates.Reactivated:
                        m_dtTime = histAlarm.dtInTime;
                        break;
                    case AlarmStates.ActiveAck:
                    case AlarmStates.InactiveAck:
                        m_dtTime = histAlarm.dtAckTime;
                        break;
                    case AlarmStates.Inactive:
                    case AlarmStates.Cleared:
                        m_dtTime = histAlarm.dtOutTime;
                        break;
                    case AlarmStates.Active | AlarmStates.Inactive:
                    case AlarmStates.Active | AlarmStates.ActiveAck:
                    case AlarmStates.Inactive | AlarmStates.ActiveAck:
                    case AlarmStates.Active | AlarmStates.Inactive | AlarmStates.ActiveAck:
                        break;
                }
                m_strUser = UMC.SysConti.CurrentLoggingUserName;
                // m_et was set above, so the CatName setter knows whether to resolve the category;
                // CatName must come before EvtName because the EvtName setter looks the event up
                // in CatDef.
                CatName = histAlarm.strGroupName;
                EvtName = histAlarm.strAlarmName;


                // we must set this right to produce the right FormattedLogText
                LogCatDef cat = new LogCatDef(histAlarm);
                // These definitions, built from the alarm, replace whatever the two name setters
                // just looked up.
                CatDef = cat;
                LogEventDef evt = new LogEventDef(cat, histAlarm);
                EvtDef = evt;

                // Now, the FormattedLogText
                LCID = histAlarm.nLCID;
                FormattedLogText = histAlarm.strMsgText;
                Alarm.CAlarmClassDefinition alarmclassdef = Alarm.CAlarmSystem.GlobalInstance.FindClass(histAlarm.strClassName);
                // Eleven parameters are always present; one more is added when a class definition
                // is found by name, and one when the skeleton starts with "$". With both, the
                // array holds 13 entries. With only the "$" skeleton it holds 12, and AlarmTextID
                // lands in slot 11.
                int nLPCount = 11; 
                if (histAlarm.strMsgTextSkeleton.StartsWith("$")) nLPCount++;
                if (alarmclassdef != null) nLPCount++;
                Params = new LoggingParameter[nLPCount];

                // The first constructor argument is the fixed parameter number, 1 to 13; i is only
                // the array slot and counts filled entries.
                int i = 0;
                Params[i++] = new LoggingParameter(1, "State", (int)histAlarm.State);
                Params[i] = new LoggingParameter(2, "StateText", histAlarm.strStateTextID);
                Params[i].ParamType = ParamTypes.LocalizedText;
                i++;
                Params[i++] = new LoggingParameter(3, "ActivationTime", histAlarm.dtInTime);
                Params[i++] = new LoggingParameter(4, "AcknowledgeTime", histAlarm.dtAckTime);
                Params[i++] = new LoggingParameter(5, "DeactivationTime", histAlarm.dtOutTime);
                Params[i++] = new LoggingParameter(6, "Param1", histAlarm.strParam1);
                Params[i++] = new LoggingParameter(7, "Param2", histAlarm.nParam2);
                Params[i++] = new LoggingParameter(8, "Priority", histAlarm.nPriority);
                Params[i++] = new LoggingParameter(9, "ActivationCounter", histAlarm.nActivationCounter);
                Params[i] = new LoggingParameter(10, "GroupText", histAlarm.strGroupTextID);
                Params[i].ParamType = ParamTypes.LocalizedText;
                i++;
                Params[i++] = new LoggingParameter(11, "ClassName", histAlarm.strClassName);
                if (alarmclassdef != null) {
                    Params[i] = new LoggingParameter(12, "ClassText", alarmclassdef.TextID);
                    Params[i].ParamType = ParamTypes.LocalizedText;
                    i++;
                } 
                if (histAlarm.strMsgTextSkeleton.StartsWith("$")) {
                    Params[i] = new LoggingParameter(13, "AlarmTextID", histAlarm.strMsgTextSkeleton);
                }
            } catch (Exception exc) {
                Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.Exception", exc, "ctor InternalLogEntry(HistoricalEntry histAlarm)", exc.Message);
            }
        }
        #endregion

        #region produce HistoricalEntry
        /// <summary>
        /// Rebuilds a HistoricalEntry: names, language and timestamp come from the entry itself and
        /// the rest from the numbered parameters. Definitions are then looked up by name, and the
        /// message text is either reused or regenerated. On any exception, including a null Params,
        /// it logs and returns null.
        /// </summary>
        internal Alarm.HistoricalEntry ToHistoricalAlarm() {
            try {
                Alarm.HistoricalEntry retHistAlarm = new Alarm.HistoricalEntry();
                retHistAlarm.dtInTime = m_dtTime;
                retHistAlarm.strGroupName = CatName;
                retHistAlarm.strAlarmName = EvtName;
                
                retHistAlarm.nLCID = LCID;
                // From Param, fill the rest
                foreach (LoggingParameter lp in Params) {
                    // Each parameter is routed by its number; unlisted numbers and ClassText are
                    // ignored, and an ActivationTime parameter overrides the timestamp set above.
                    // Each cast expects the value type the constructor stored, and a mismatch ends
                    // in the catch.
                    switch ((AlarmParamsInLogbook)lp.Index) {
                        case AlarmParamsInLogbook.State:
                            retHistAlarm.State = (AlarmStates)lp.Value;
                            break;
                        case AlarmParamsInLogbook.StateText:
                            retHistAlarm.strStateText = lp.StoredText;
                            retHistAlarm.strStateTextID   = lp.Source;
                            break;
                        case AlarmParamsInLogbook.ActivationTime:
                            retHistAlarm.dtInTime = (DateTime)
                                lp.Value;
                            break;
                        case AlarmParamsInLogbook.AcknowledgeTime:
                            retHistAlarm.dtAckTime = (DateTime)lp.Value;
                            break;
                        case AlarmParamsInLogbook.DeactivationTime:
                            retHistAlarm.dtOutTime = (DateTime)lp.Value;
                            break;
                        case AlarmParamsInLogbook.Param1:
                            retHistAlarm.strParam1 = (string)lp.Value;
                            break;
                        case AlarmParamsInLogbook.Param2:
                            retHistAlarm.nParam2 = (int)lp.Value;
                            break;
                        case AlarmParamsInLogbook.Priority:
                            retHistAlarm.nPriority = (int)lp.Value;
                            break;
                        case AlarmParamsInLogbook.ActivationCounter:
                            retHistAlarm.nActivationCounter = (int)lp.Value;
                            break;
                        case AlarmParamsInLogbook.ClassName:
                            retHistAlarm.strClassName = (string)lp.Value;
                            break;
                        case AlarmParamsInLogbook.ClassText:
                            // do nothing
                            break;
                        case AlarmParamsInLogbook.GroupText:
                            retHistAlarm.strGroupText = lp.StoredText;
                            retHistAlarm.strGroupTextID = lp.Source;
                            break;
                        case AlarmParamsInLogbook.MessageSkeleton:
                            retHistAlarm.strMsgTextSkeleton = (string)lp.Value;
                            break;
                        // we do not set strMsgText here, because we can calculate it after we have complete the definitions:
                        // so we do it after the foreach
                    }
                }
                retHistAlarm.ClassDef = Alarm.CAlarmSystem.GlobalInstance.FindClass(retHistAlarm.strClassName);
                retHistAlarm.GroupDef = Alarm.CAlarmSystem.GlobalInstance.FindGroup(retHistAlarm.strGroupName);
                Alarm.CAlarmDefinition allarmdef = Alarm.CAlarmSystem.GlobalInstance.FindAlarm(retHistAlarm.AlarmName);
                // Without a stored skeleton, the alarm definition's text ID is used, otherwise a
                // key built from the names: category Boiler and event Overheat give
                // "@Boiler.Overheat".
                if (string.IsNullOrEmpty(retHistAlarm.strMsgTextSkeleton)) {
                    if (allarmdef != null) {
                        retHistAlarm.strMsgTextSkeleton = allarmdef.TextID;
                    } 
                    else {
                        retHistAlarm.strMsgTextSkeleton = "@" + CatName + "." + EvtName;  
                    }
                }

                // maybe message is in old language, then we should produce it newly
                if (LCID == LSC.SysConti.CurrentLanguage) {  // still the same language, so we can simply return the formatted text 
                    retHistAlarm.strMsgText = FormattedLogText;
                    return retHistAlarm;
                }
                // In another language the text is regenerated: user alarms from user text, bit
                // alarms from group text, and other types by merging group and type text, where
                // TextMode decides which one holds the "@J@" placeholder the other replaces. A
                // lookup that hands back the skeleton unchanged counts as not found, and the text
                // falls back to FormattedLogText.
                if (allarmdef != null) {
                    // found the right alarmdef, so produce strMsgText from it
                    if (allarmdef.UserAlarm) {
                        retHistAlarm.strMsgText = LSC.SysConti.GetUserText(retHistAlarm.strMsgTextSkeleton, null);
                    }
                    else if (allarmdef.Type == MelveLor.Alarm.AlarmTypes.Bit) {
                        retHistAlarm.strMsgText = LSC.SysConti.GetAlarmGroupText(retHistAlarm.strMsgTextSkeleton);
                    }
                    else {
                        string strAlarmGroupText = LSC.SysConti.GetAlarmGroupText(retHistAlarm.strMsgTextSkeleton);
                        string strAlarmTypeText = LSC.SysConti.GetAlarmTypeText(allarmdef.Type, allarmdef.TypeTextID);
                        if (allarmdef.TextMode == MelveLor.Alarm.TextMode.Alarm)
                            retHistAlarm.strMsgText = strAlarmGroupText.Replace("@J@", strAlarmTypeText);
                        else
                            retHistAlarm.strMsgText = strAlarmTypeText.Replace("@J@", strAlarmGroupText);
                    }
                }
                else { // no alarmdef for the alarm found by group and name (probably different cases), so we take simply the skeleton
                    retHistAlarm.strMsgText = LSC.SysConti.GetAlarmGroupText(retHistAlarm.strMsgTextSkeleton);
                }
                // if we haven't found anything, take the formatted string
                if (retHistAlarm.strMsgText == retHistAlarm.strMsgTextSkeleton) retHistAlarm.strMsgText = FormattedLogText;
                return retHistAlarm;
            } catch (Exception exc) {
                Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.Exception", exc, "InternalLogEntry.ToHistoricalAlarm", exc.Message);
                return null;
            }
        }
        #endregion

        #region ctor, when processint loggings
        /// <summary>
        /// Builds an entry from a live logging call in the current language. If the category or
        /// event is not registered, Params and FormattedLogText stay null and ToString reports the
        /// entry as invalid. A null parameter list becomes an empty array, and the caller's array
        /// is cloned shallowly, so replacing its elements later does not reach the entry.
        /// </summary>
        internal InternalLogEntry(DateTime dt, LoggingEntryTypes et, string strUser, string strCategory,
            string strEvent, LoggingParameter[] logParams) {
            try {
                m_et = et;
                m_dtTime = dt;
                User = strUser;
                LCID = LSC.SysConti.CurrentLanguage;
                // CatDef is set directly, not through CatName, so m_strCat stays empty and the
                // lookup runs whatever the entry type.
                CatDef = LGC.SysConti.Categories[strCategory] as LogCatDef;
                EvtDef = CatDef != null ? CatDef.Events[strEvent] as LogEventDef : null;
                if (CatDef != null && EvtDef != null) {
                    string strLT = LSC.SysConti.GetLogText(strCategory, strEvent);
                    if (logParams == null) Params = new LoggingParameter[0]; else Params = (LoggingParameter[])logParams.Clone();
                    FormattedLogText = LNGStringFormatter.FormatLoggingString(strLT, Params);
                }
            } catch (Exception exc) {
                Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.Exception", exc, "ctor InternalLogEntry", exc.Message);
            }
        }
        #endregion

        #region access properties

        internal DateTime TimeStamp {
            get { return m_dtTime; }
            set { m_dtTime = value; }
        }

        internal LoggingEntryTypes EntryType {
            get { return m_et; }
            set { m_et = value; }
        }

        internal int LCID {
            get { return m_lcid; }
            set { m_lcid = value; }
        }

        internal string User {
            get { return m_strUser; }
            set { m_strUser = value; }
        }

        internal string FormattedLogText {
            get { return m_strFormattedLogText; }
            set { m_strFormattedLogText = value; }
        }

        internal LogCatDef CatDef {
            get { return m_cat; }
            set { m_cat = value; }
        }

        /// <summary>
        /// Returns the resolved definition's name when there is one, else the raw stored name;
        /// setting it resolves CatDef only for Logbook entries and clears it otherwise, so
        /// EntryType must be set first.
        /// </summary>
        internal string CatName {
            get { return m_cat == null ? m_strCat : m_cat.Name; }
            set { 
                m_strCat = value; 
                if (m_et == LoggingEntryTypes.Logbook)
                    CatDef = LGC.SysConti.Categories[m_strCat] as LogCatDef;
                else
                    CatDef = null;
            }
        }

        public string StoredCatText {
            get { return m_strStoredCatText; }
            set { m_strStoredCatText = value; }
        }

        internal LogEventDef EvtDef {
            get { return m_evt; }
            set { m_evt = value; }
        }

        public string StoredEvtText {
            get { return m_strStoredEvtText; }
            set { m_strStoredEvtText = value; }
        }

        /// <summary>
        /// Same pattern as CatName, but the event is looked up inside the current CatDef, so the
        /// category must be set first; without one the definition is cleared.
        /// </summary>
        internal string EvtName {
            get { return m_evt == null ? m_strEvtName : m_evt.Name; }
            set { 
                m_strEvtName = value;
                if (m_et == LoggingEntryTypes.Logbook && CatDef != null)
                    EvtDef = CatDef.Events[m_strEvtName] as LogEventDef;
                else
                    EvtDef = null;
            }
        }

        internal LoggingParameter[] Params {
            get { return m_params; }
            set { m_params = value; }
        }

        #endregion
    }
}
