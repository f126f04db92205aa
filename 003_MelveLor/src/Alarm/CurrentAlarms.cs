namespace MelveLor.Alarm
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// CurrentAlarms allow a more intuitive access to the alarm list than the methods of the
	/// <see cref="AlarmList">AlarmList</see> class to the caller. CurrentAlarms provides a
	/// simple enumerator for the contained alarms and some events for the the client development.<br/>
	/// A instance of this class keeps it's own filter setting, sorting mode and view on the actual
	/// alarm list, so the behavior of RaldeRen's alarm control is possible.
	/// </summary>
	public class CurrentAlarms : IDisposable
	{
		#region Constructor, Destructor
		/// <summary>
		/// Creates as instance of this class with the given filter setting. By default the
		/// alarms are sorted by alarm priority.
		/// </summary>
		/// <param name="NewFilter">The filter setting that is valid for this instance</param>
		public CurrentAlarms(AlarmFilter NewFilter)
		{
			// The copy owns the filtered view; every change in it reaches subscribers only through
			// OnInternalAlarmChange, so this subscription must exist before any event can be
			// raised.
			m_AlarmListCopy = new MelveLor.Internals.Alarm.CAlarmListCopy(NewFilter);
			m_AlarmListCopy.AlarmChangeChain += new MelveLor.Internals.Alarm.InternalAlarmChangeEventHandler(this.OnInternalAlarmChange);
			// Dispose checks this flag, so a second Dispose call does nothing instead of
			// unsubscribing and disposing the copy twice.
			m_bLinked = true;
		}

		/// <summary>
		/// Creates an instance of this class with no filtering. All alarms are active and will
		/// be shown till they are explicitly set to not active. By default the
		/// alarms are sorted by alarm priority.
		/// </summary>
		public CurrentAlarms()
		{
			// A null filter means no filtering: every active alarm is kept in the copy.
			m_AlarmListCopy = new MelveLor.Internals.Alarm.CAlarmListCopy(null);
			m_AlarmListCopy.AlarmChangeChain += new MelveLor.Internals.Alarm.InternalAlarmChangeEventHandler(this.OnInternalAlarmChange);
			m_bLinked = true;
		}
		
		/// <summary>
		/// Disconnect all connections to the alarm list. After calling this method the
		/// instance can not be used again.
		/// </summary>
		public void Dispose()
		{
			if (m_bLinked)
			{
				// Removing a new delegate instance works because delegates compare equal by target
				// and method, so this detaches the handler added in the constructor.
				m_AlarmListCopy.AlarmChangeChain -= new MelveLor.Internals.Alarm.InternalAlarmChangeEventHandler(this.OnInternalAlarmChange);
				m_AlarmListCopy.Dispose();
				m_bLinked = false;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Get an instance of a class that allows to enumerate all alarms in the actual alarm list
		/// that fit with the current filter setting. So you can code a foreach control structure
		/// to loop through all contained alarms.
		/// </summary>
		public EnumerableAlarms Alarms
		{
			get
			{
				// Each read creates a new enumerable over the same list copy, so separate
				// enumerations share the copy's position state.
				return new EnumerableAlarms(m_AlarmListCopy);
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Acknowledge the given alarm. Make sure, that the given alarm is actually available
		/// in the alarm list.
		/// </summary>
		/// <param name="AckAlarm">The alarm to acknowledge</param>
		public void AcknowledgeAlarm(AlarmItem AckAlarm)
		{
			// AckAlarm is dereferenced without a check, so a null argument throws here.
			MelveLor.Internals.Alarm.CAlarmSystem.GlobalInstance.AcknowledgeAlarm(AckAlarm.AlarmListEntry);
		}

		/// <summary>
		/// Acknowledge all alarm that are available in the actual alarm list that also fit to
		/// the current filter setting.
		/// </summary>
		public void AcknowledgeAll()
		{
			// The copy keeps one cursor; starting it here means a concurrent enumeration over the
			// same copy is restarted too.
			m_AlarmListCopy.StartEnum();
			MelveLor.Internals.Alarm.CAlarmListEntry Alarm;
			while ((Alarm = m_AlarmListCopy.GetNext()) != null)
			{
				MelveLor.Internals.Alarm.CAlarmSystem.GlobalInstance.AcknowledgeAlarm(Alarm);
			}
		}

		/// <summary>
		/// This property allows to get or to set the actual filter setting valid for this
		/// instance.<br/>
		/// When setting the filter setting with more restrictions than previous the alarms that
		/// don't fit in the new filter will be removed silently. Extending the filter with more
		/// alarms that will fit may lead to new alarms that have to be transfered and thus may
		/// in a certain case lead to a performance breakdown. 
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


		/// <summary>
		/// Get or set the sorting mode that should be valid for this instance of current alarms.
		/// </summary>
		/// <remarks>
		/// <para>The sorting criterium will be applied to all present alarm activations, so they may be resorted.
		/// After that the alarm list will remain sorted even when new alarms arrive.</para>
		/// <para>When setting the sorting mode to <c>AlarmSortModes.None</c> the list continues to be sorted using the
		/// previous sorting algorithm. Further arrivals will be appended at the end of the list, deactivated alarms
		/// won't be removed from the list.</para>
		/// </remarks>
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
		#endregion

		#region Events

		/// <summary>
		/// An alarm activation has arrived and it fits within the current filter.
		/// </summary>
		[Browsable(false)]
		public event AlarmHandler NewAlarm
		{
			add
			{
				m_NewAlarm += value;
			}
			remove
			{
				m_NewAlarm -= value;
			}
		}
		/// <summary>
		/// An alarm activation that was already present has changed it's state.
		/// </summary>
		[Browsable(false)]
		public event AlarmHandler ChangeAlarm
		{
			add
			{
				m_ChangeAlarm += value;
			}
			remove
			{
				m_ChangeAlarm -= value;
			}
		}

		/// <summary>
		/// An internal used method that is called for all initially (as a result of GetFirst/GetNext) found alarms.
		/// This is NOT called when changes happen.
		/// This event will NOT be declared by the public interface.
		/// </summary>
		private event AlarmHandler _InitAlarm
		{
			add
			{
				m_InitAlarm += value;
			}
			remove
			{
				m_InitAlarm -= value;
			}
		}
		/// <summary>
		/// This allows to register a handler that will be called for all initial alarms
		/// found when setting up an instance of a collection of actually active alarms. This goes on
		/// till all active alarms that fit to the filter are passed once to the handler.<br/>
		/// <i>If you add an event handler for this event, the refresh of alarms will automatically be triggered
		/// and might be time consuming. So register only, if you really need it.</i>
		/// </summary>
		[Browsable(false)]
		public event AlarmHandler InitAlarm
		{
			add
			{
				m_InitAlarm += value;
				// Adding a handler triggers a full refresh, which raises Init for every matching
				// alarm, including to handlers added earlier, and costs a pass over the whole
				// list.
				m_AlarmListCopy.Refresh();
			}
			remove
			{
				// Removing does not refresh, so only adding triggers the initial pass.
				m_InitAlarm -= value;
			}
		}
		/// <summary>
		/// An alarm that was active deleted or is no longer active by action of the alarm system.
		/// </summary>
		[Browsable(false)]
		public event AlarmHandler ClearAlarm
		{
			add
			{
				m_ClearAlarm += value;
			}
			remove
			{
				m_ClearAlarm -= value;
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// This method is called from the alarm list internal handler. The whole processing about this alarm change
		/// has to be put in a try/catch as this is the only way to assure process stability. Never should an exception
		/// in a client method lead to inconsistency of that alarm list copy.
		/// </summary>
		/// <param name="sender">Not used</param>
		/// <param name="e">describes the alarm change event</param>
		private void OnInternalAlarmChange(object sender, MelveLor.Internals.Alarm.InternalAlarmChangeEventArgs e)
		{
			// Subscriber exceptions are caught and logged here so that a failing client handler
			// never breaks processing in the alarm list copy.
			try
			{
				// Each case fires only its own handler and wraps the entry in a fresh AlarmItem,
				// so subscribers never share one item object.
				switch (e.Event)
				{
					case MelveLor.Internals.Alarm.AlarmEvent.Init:
						if (m_InitAlarm != null)
						{
							m_InitAlarm(this, new AlarmEventArgs(new AlarmItem(e.AlarmEntry)));
						}
						break;
					case MelveLor.Internals.Alarm.AlarmEvent.Change:
						if (m_ChangeAlarm != null)
						{
							m_ChangeAlarm(this, new AlarmEventArgs(new AlarmItem(e.AlarmEntry)));
						}
						break;
					case MelveLor.Internals.Alarm.AlarmEvent.New:
						if (m_NewAlarm != null)
						{
							m_NewAlarm(this, new AlarmEventArgs(new AlarmItem(e.AlarmEntry)));
						}
						break;
					case MelveLor.Internals.Alarm.AlarmEvent.Clear:
						if (m_ClearAlarm != null)
						{
							m_ClearAlarm(this, new AlarmEventArgs(new AlarmItem(e.AlarmEntry)));
						}
						break;
				}
			}
			catch (Exception Exc)
			{
				// The event arguments are formatted into the log text so the failing alarm change
				// can be traced.
				MelveLor.Tools.EventLog.ExceptionLog(MelveLor.EventSource.Alarm, MelveLor.EventCategory.Error,
					"Alarm.Exception", Exc, String.Format("CurrentAlarms.OnInternalAlarmChange : {0}", e), Exc.Message);
			}
		}
		#endregion

		#region Private Variables
		/// <summary>
		/// The copy of the alarm list owned by this instance, from where all actual alarms are get.
		/// </summary>
		private MelveLor.Internals.Alarm.CAlarmListCopy m_AlarmListCopy = null;
		/// <summary>
		/// True while this instance is connected to its alarm list copy.
		/// </summary>
		private bool m_bLinked;
		#endregion

		#region Private Events
		/// <summary>
		/// This event handler will be called when a new alarm arrives for one of the current alarm list watchers. 
		/// </summary>
		private AlarmHandler m_NewAlarm;
		/// <summary>
		/// This event handler will be called when a alarm state of an alarm an alarm activation or the alarm text had changed.
		/// </summary>
		private AlarmHandler m_ChangeAlarm;
		/// <summary>
		/// This event handler is fired as a result of GetFirst/GetNext in the refresh method.
		/// </summary>
		private AlarmHandler m_InitAlarm;
		/// <summary>
		/// This event handler will be called when a alarm activation was deleted or become inactive.
		/// </summary>
		private AlarmHandler m_ClearAlarm;
		#endregion

	}
}
