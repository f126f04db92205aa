/*
 * Passes changes to the current alarm from a filtered alarm list copy on to subscribers as
 * ChangeAlarm, ClearAlarm or ToggleAlarm events. Each constructor creates a CAlarmListCopy,
 * passing a filter or null, and subscribes to its HighAlarmChain event. Filter, SortMode and
 * ToggleAlarms pass straight through to that copy. OnInternalHighAlarmChange wraps each
 * notification's entry in an AlarmItem, stores it as CurrentAlarm and invokes the matching backing
 * delegate. Dispose unsubscribes from the copy and disposes it, once.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MelveLor.Internals.Alarm;

namespace MelveLor.Alarm
{
    /// <summary>
    /// Anzeiger der aktuellen Alarme in einem Alarm-Anzeigemodul, call ueber einen Event-Mechanismus an die TorsaLia.
    /// Alarmbehandlung erfolgt normalerweise über eine Alarmzeilenanzeige mit dem StatusBarAlarm.
    /// </summary>
    public class StatusBarAlarm : IStatusBarAlarm, IDisposable
    {
        /// <summary>
        /// Holds the last item passed to a Change or Toggle subscriber, or null after ClearAlarm
        /// subscribers were called. It is only assigned when the matching event has subscribers, so
        /// with none attached it keeps its previous value.
        /// </summary>
        private AlarmItem   m_CurrentAlarm          = null;
        /// <summary>
        /// Backing delegates for the custom event accessors below. Each is replaced through
        /// Delegate.Combine or Delegate.Remove and invoked directly from OnInternalHighAlarmChange.
        /// </summary>
        private AlarmHandler m_ToggleAlarm          = null;
        private AlarmHandler m_ChangeAlarm          = null;
        private ClearAlarmHandler m_ClearAlarm      = null;
        private CAlarmListCopy  m_AlarmListCopy     = null;
        /// <summary>
        /// Stores the last value written to ToggleAlarms. The getter reads it only when there is no
        /// list copy.
        /// </summary>
        private bool m_bToggle                      = false;
        /// <summary>
        /// True from construction until the first Dispose, which makes later Dispose calls do
        /// nothing.
        /// </summary>
        private bool m_bLinked                      = false;

        #region Contructors
        /// <summary>
        /// Passes null as the filter to the list copy and links to its HighAlarmChain event until
        /// Dispose.
        /// </summary>
        public StatusBarAlarm()
        {
            m_AlarmListCopy = new CAlarmListCopy(null);
            m_AlarmListCopy.HighAlarmChain += new InternalAlarmChangeEventHandler(OnInternalHighAlarmChange);
            m_bLinked = true;
        }
        /// <summary>
        /// Same as the parameterless constructor, but the list copy gets NewFilter.
        /// </summary>
        public StatusBarAlarm(AlarmFilter NewFilter)
        {
            m_AlarmListCopy = new CAlarmListCopy(NewFilter);
            m_AlarmListCopy.HighAlarmChain += new InternalAlarmChangeEventHandler(OnInternalHighAlarmChange);
            m_bLinked = true;
        }
        public void Dispose()
        {
            if (m_bLinked)
            {
                // A newly created delegate for the same method on this instance compares equal to
                // the one added in the constructor, so this removes that subscription.
                m_AlarmListCopy.HighAlarmChain -= new InternalAlarmChangeEventHandler(OnInternalHighAlarmChange);
                m_AlarmListCopy.Dispose();
                m_bLinked = false;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Reads and writes the list copy's filter directly; nothing is cached in this class.
        /// </summary>
        public AlarmFilter Filter
        {
            get
            {
                return m_AlarmListCopy.Filter;
            }
            set
            {
                m_AlarmListCopy.Filter = value;
            }
        }

        public AlarmSortModes SortMode
        {
            get
            {
                return m_AlarmListCopy.SortMode;
            }
            set
            {
                m_AlarmListCopy.SortMode = value;
            }
        }

        public AlarmItem CurrentAlarm
        {
            get
            {
                return m_CurrentAlarm;
            }
        }
        /// <summary>
        /// The setter also keeps the value locally so that the getter has something to return when
        /// the list copy is null.
        /// </summary>
        public bool ToggleAlarms
        {
            get
            {
                if (m_AlarmListCopy != null) return m_AlarmListCopy.ToggleAlarms; else return m_bToggle;
            }
            set
            {
                m_bToggle = value;
                if (m_AlarmListCopy != null) m_AlarmListCopy.ToggleAlarms = value;
            }
        }
        #endregion

        #region Events
        [Browsable(false)]
        public event AlarmHandler ToggleAlarm
        {
            // Synchronized locks on the instance, so concurrent add and remove calls cannot
            // overwrite each other's replacement of the invocation list.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ToggleAlarm = (AlarmHandler)Delegate.Combine(m_ToggleAlarm, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ToggleAlarm = (AlarmHandler)Delegate.Remove(m_ToggleAlarm, value);
            }
        }
        private event AlarmHandler _ChangeAlarm
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ChangeAlarm = (AlarmHandler)Delegate.Combine(m_ChangeAlarm, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ChangeAlarm = (AlarmHandler)Delegate.Remove(m_ChangeAlarm, value);
            }
        }
        /// <summary>
        /// Event fuer die Aenderung oder das Ende der Darstellung des aktuellen Alarms, wird bei der Registierung als Anzeigealarm triggert
        /// </summary>
        [Browsable(false)]
        public event AlarmHandler ChangeAlarm
        {
            add
            {

                m_ChangeAlarm = (AlarmHandler)Delegate.Combine(m_ChangeAlarm, value);
                // Refresh on the list copy is called only after the handler has been combined in.
                // Any notification that Refresh raises at once will therefore already reach the
                // new subscriber.
                m_AlarmListCopy.Refresh();
            }
            remove
            {
                m_ChangeAlarm = (AlarmHandler)Delegate.Remove(m_ChangeAlarm, value);
            }
        }

        [Browsable(false)]
        public event ClearAlarmHandler ClearAlarm
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ClearAlarm = (ClearAlarmHandler)Delegate.Combine(m_ClearAlarm, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ClearAlarm = (ClearAlarmHandler)Delegate.Remove(m_ClearAlarm, value);
            }
        }
        #endregion

        #region AlarmEventHandler

        /// <summary>
        /// Dispatches on e.Event. A Change with an entry reports a new current alarm, and a Change
        /// without an entry raises ClearAlarm. A Toggle passes its entry through ToggleAlarm. Other
        /// event values are ignored.
        /// </summary>
        private void OnInternalHighAlarmChange(object sender, InternalAlarmChangeEventArgs e)
        {
            switch (e.Event)
            {
                case AlarmEvent.Change:
                    if (e.AlarmEntry != null)
                    {
                        // An exception from a subscriber is logged and swallowed, so it does not
                        // propagate back into the list copy that raised HighAlarmChain.
                        try
                        {
                            if (m_ChangeAlarm != null)
                            {
                                // CurrentAlarm is replaced before the call, so a handler reading
                                // it sees the same item as in its event args.
                                m_CurrentAlarm = new AlarmItem(e.AlarmEntry);
                                m_ChangeAlarm(this, new AlarmEventArgs(m_CurrentAlarm));
                            }
                        }
                        catch (Exception ex)
                        {
                            MelveLor.Tools.EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error, "Alarm.Exception", ex, "StatusBarAlarm.OnInternalHighAlarmChange : _ChangeAlarm", ex.Message);
                        }
                    }
                    else
                    {
                        try
                        {
                            if (m_ClearAlarm != null)
                            {
                                // Cleared before ClearAlarm runs, so a handler reading
                                // CurrentAlarm already gets null.
                                m_CurrentAlarm = null;
                                m_ClearAlarm(this, EventArgs.Empty);
                            }
                        }
                        catch (Exception ex)
                        {
                            MelveLor.Tools.EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error, "Alarm.Exception", ex, "StatusBarAlarm.OnInternalHighAlarmChange : ClearAlarm", ex.Message);
                        }
                    }
                    break;
                case AlarmEvent.Toggle:
                    try
                    {
                        if (m_ToggleAlarm != null)
                        {
                            m_CurrentAlarm = new AlarmItem(e.AlarmEntry);
                            m_ToggleAlarm(this, new AlarmEventArgs(m_CurrentAlarm));
                        }
                    }
                    catch (Exception ex)
                    {
                        MelveLor.Tools.EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error, "Alarm.Exception", ex, "StatusBarAlarm.OnInternalHighAlarmChange : ToggleAlarm", ex.Message);
                    }
                    break;
            }
        }
        #endregion

    } // end class StatusBarAlarm
} // end namespace MelveLor.Alarm
