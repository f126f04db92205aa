/*
 * Keeps a filtered, sorted view of the global alarm list for one set of clients and works out
 * which entry is the current high alarm. Changes from the alarm system and the filter arrive as
 * events; each one is passed through the filter rules and forwarded on AlarmChangeChain, and any
 * new high alarm goes out on HighAlarmChain. Refresh sends the whole filtered list as Init events,
 * while ClearClients sends Clear events for it. When toggling is on, a timer walks the filtered
 * entries in turn and reports each one on HighAlarmChain as a Toggle event. Dispose must be called
 * to unhook from the global alarm system and the filter.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using static MelveLor.Tools;
using MelveLor.Alarm;
using MelveLor.Internals.Project;

namespace MelveLor.Internals.Alarm
{
	internal class CAlarmListCopy
	{
		/// <summary>
		/// Current high alarm, or null when no entry qualifies; it is rebuilt by Refresh and
		/// updated step by step by NewHighAlarm.
		/// </summary>
		private CAlarmListEntry m_HighAlarm = null;
		private bool m_bToggleAlarms = false;
		private InternalAlarmChangeEventHandler m_AlarmChangeChain;
		private InternalAlarmChangeEventHandler m_HighAlarmChain;
		private AlarmFilter m_Filter = null;
		private AlarmSortModes m_SortMode = AlarmSortModes.NewestFaultOnTop;
		private CAlarmSystem m_AlarmSystem = null;
		/// <summary>
		/// Filled by StartEnum and read through GetNext, GetAt and AlarmsInEnum; ClearClients also
		/// rebuilds it.
		/// </summary>
		private ArrayList m_FilteredAlarmList = null;
		private ArrayList m_ToggleAlarmList = null;
		private IEnumerator m_Enum = null;
		/// <summary>
		/// Both tables map a resolved class or group definition to the name the filter gave for it;
		/// an empty table means no restriction.
		/// </summary>
		private Hashtable m_DesiredClasses = null;
		private Hashtable m_DesiredGroups = null;
		private Timer m_Timer = null;
		/// <summary>
		/// Set whenever the visible alarms may have changed, so the next timer tick rebuilds the
		/// toggle list before moving on.
		/// </summary>
		private bool m_bStartToggle = false;
		private bool m_bRefreshToggle = false;
		/// <summary>
		/// True right after the toggle starts or wraps, so the next tick is skipped and the first
		/// entry stays shown for two intervals.
		/// </summary>
		private bool m_bToggleOnTop = true;
		private IEnumerator m_ToggleEnum = null;
		private bool m_bLinked = false;

		#region Begin Constructor / Dispose
		/// <summary>
		/// A null filter is replaced by a default AlarmFilter, so m_Filter is never null after
		/// construction.
		/// </summary>
		internal CAlarmListCopy(AlarmFilter Filter)
		{
			m_FilteredAlarmList = new ArrayList();
			m_ToggleAlarmList = new ArrayList();
			m_DesiredClasses = new Hashtable();
			m_DesiredGroups = new Hashtable();

			m_AlarmSystem = CAlarmSystem.GlobalInstance;
			// This subscription keeps the instance reachable from the global alarm system until
			// Dispose removes it.
			m_AlarmSystem.AlarmChangeChain += new InternalAlarmChangeEventHandler(this.OnInternalAlarmChange);

			if(Filter == null)
				m_Filter = new AlarmFilter();
			else
				m_Filter = Filter;
			m_Filter.FilterChangeChain += new InternalAlarmFilterChangeEventHandler(this.OnInternalFilterChange);

			MakeFilterRules();

			// A Windows Forms timer raises Tick on the UI thread and starts disabled; only the
			// ToggleAlarms setter turns it on.
			m_Timer = new Timer();
			m_Timer.Interval = SC.SysConti.SystemConfig.ToggleAlarmLineCycle;
			m_Timer.Tick += new EventHandler(this.ToggleAlarmTimer);

			m_bLinked = true;
		}

		internal void Dispose()
		{
			// m_bLinked makes a second Dispose call do nothing.
			if(m_bLinked)
			{
				m_Timer.Tick -= new EventHandler(this.ToggleAlarmTimer);
				m_Timer.Enabled = false;
				m_Timer.Dispose();

				m_Filter.FilterChangeChain -= new InternalAlarmFilterChangeEventHandler(this.OnInternalFilterChange);
				m_AlarmSystem.AlarmChangeChain -= new InternalAlarmChangeEventHandler(this.OnInternalAlarmChange);
				m_bLinked = false;
			}
		}
		#endregion

		#region Interface

		#region Filterhandling
		internal AlarmFilter Filter
		{
			get
			{
				return m_Filter;
			}
			set
			{
				// The order matters: clients are cleared while the old filter still decides which
				// entries they hold, and only then is the new filter rule set built and sent out
				// as Init events.
				m_Filter.FilterChangeChain -= new InternalAlarmFilterChangeEventHandler(this.OnInternalFilterChange);
				ClearClients();
				m_Filter = value == null ? new AlarmFilter() : value;
				m_Filter.FilterChangeChain += new InternalAlarmFilterChangeEventHandler(this.OnInternalFilterChange);
				MakeFilterRules();
				Refresh();
			}
		}

		internal AlarmSortModes SortMode
		{
			get
			{
				return m_SortMode;
			}
			set
			{
				m_SortMode = value;
				ClearClients();
				MakeFilterRules();
				Refresh();
			}
		}
		#endregion

		#region HighAlarmHandling
		internal CAlarmListEntry HighAlarm
		{
			get
			{
				try
				{
					// While toggling, the entry being shown is returned instead of the real high
					// alarm; reading Current before the first MoveNext or past the end of an
					// ArrayList enumerator throws, and the catch turns that into null.
					if(m_bToggleAlarms)
					{
						if(m_ToggleEnum != null)
						{
							if(m_ToggleEnum.Current != null)
								return m_ToggleEnum.Current as CAlarmListEntry;
							return null;
						}
						return m_HighAlarm;
					}
					return m_HighAlarm;
				}
				catch
				{
					return null;
				}
			}
		}


		internal bool ToggleAlarms
		{
			get
			{
				return m_bToggleAlarms;
			}
			set
			{
				// Setting this also forces the next tick to rebuild the toggle list from scratch.
				m_bStartToggle = true;
				m_bToggleAlarms = value;
				m_Timer.Enabled = m_bToggleAlarms;
				// When toggling stops, clients get the real high alarm again as a Toggle event, so
				// they leave the entry that was shown last.
				if(! m_bToggleAlarms && m_HighAlarm != null)
					Fire_HighAlarmChain(new InternalAlarmChangeEventArgs(m_HighAlarm, AlarmEvent.Toggle));
			}
		}
		#endregion

		#region Enumeration
		/// <summary>
		/// Rebuilds the enumeration list from a fresh copy of the alarm system, using the same
		/// filter and display sort as Refresh; GetNext, GetAt, Reset and AlarmsInEnum all read this
		/// snapshot.
		/// </summary>
		internal void StartEnum()
		{	
			m_FilteredAlarmList.Clear();
			Array alarms = m_AlarmSystem.GetAlarmListCopy();
			if(alarms == null)
				return;

			foreach(CAlarmListEntry entry in alarms)
			{
				if(IsNotFiltered(entry))
					m_FilteredAlarmList.Add(entry);
			}

			switch(m_SortMode)
			{
				case AlarmSortModes.NewestFaultOnTop:
					m_FilteredAlarmList.Sort(new NewestFaultSorter());
					break;
				case AlarmSortModes.FirstUpFaultOnTop:
					m_FilteredAlarmList.Sort(new FirstUpFaultSorter());
					break;
			}			

			m_Enum = m_FilteredAlarmList.GetEnumerator();
		}

		internal CAlarmListEntry GetNext()
		{
			// Returns null both before StartEnum has run and once the end is reached, so callers
			// loop until null.
			if(m_Enum == null)
				return null;
			else
				if(m_Enum.MoveNext())
					return (CAlarmListEntry) m_Enum.Current;
				else
					return null;
		}

		internal CAlarmListEntry GetAt(int nPos)
		{
			// Valid only after StartEnum; an index outside 0 to AlarmsInEnum() - 1 throws from the
			// ArrayList.
			return (CAlarmListEntry) m_FilteredAlarmList[nPos];
		}

		internal void Reset()
		{
			if(m_Enum == null)
				return;
			m_Enum.Reset();
		}

		internal int AlarmsInEnum()
		{
			return m_FilteredAlarmList.Count;
		}
		#endregion

		#endregion
		#region Privat

		/// <summary>
		/// If the alarm system returns no list, nothing is reset or sent and the old high alarm
		/// stays.
		/// </summary>
		internal void Refresh()
		{
			ArrayList AlarmList = new ArrayList();

			Array alarms = m_AlarmSystem.GetAlarmListCopy();
			if(alarms == null)
				return;
			m_HighAlarm = null;
			foreach(CAlarmListEntry entry in alarms)
			{
				if(IsNotFiltered(entry))
					AlarmList.Add(entry);
			}
			switch(m_SortMode)
			{
				case AlarmSortModes.NewestFaultOnTop:
					AlarmList.Sort(new NewestFaultSorter());
					break;
				case AlarmSortModes.FirstUpFaultOnTop:
					AlarmList.Sort(new FirstUpFaultSorter());
					break;
			}			

			int i; 
			//EntryChange an generischen client
			if(m_AlarmChangeChain != null)
			{
				// Init events go out from the last sorted entry to the first.
				for(i = AlarmList.Count - 1; i >= 0; i--)
					Fire_AlarmChangeChain(new InternalAlarmChangeEventArgs(AlarmList[i] as CAlarmListEntry, AlarmEvent.Init));
			}


			//High Alarm setzen
			if(m_HighAlarm == null)
			{
				// In newest-first mode the display order is by time, but the high alarm is picked
				// by priority first, so the list is re-sorted with HighestFaultSorter.
				if(m_SortMode == AlarmSortModes.NewestFaultOnTop)
					AlarmList.Sort(new HighestFaultSorter());					
			
				// The first Active or Reactivated entry wins and ends the loop; otherwise the best
				// of ActiveAck, then Inactive, then InactiveAck is kept, first in sort order
				// within a state, and Cleared entries are skipped. Example: InactiveAck P5,
				// ActiveAck P3, Inactive P4 gives ActiveAck P3.
				foreach(CAlarmListEntry entry in AlarmList)
				{
					if(entry.State == AlarmStates.Active || entry.State == AlarmStates.Reactivated)
					{
						m_HighAlarm = entry;
						break;
					}
					else
					{
						switch(entry.State)
						{
							case AlarmStates.ActiveAck :
								if(m_HighAlarm == null || m_HighAlarm.State == AlarmStates.Inactive || m_HighAlarm.State == AlarmStates.InactiveAck)
									m_HighAlarm = entry;
								break;
							case AlarmStates.Inactive :
								if(m_HighAlarm == null || m_HighAlarm.State == AlarmStates.InactiveAck)
									m_HighAlarm = entry;
								break;
							case AlarmStates.InactiveAck :
								if(m_HighAlarm == null)
									m_HighAlarm = entry;
								break;
						}
					}
				}
			}

			//an generischen client melden
			Fire_HighAlarmChain(new InternalAlarmChangeEventArgs(m_HighAlarm, AlarmEvent.Change));

			if(m_bToggleAlarms) m_bStartToggle = true;
		}

		/// <summary>
		/// Returns true when m_HighAlarm was replaced or recomputed, telling the caller to send a
		/// Change event. State rank is Active/Reactivated above ActiveAck above Inactive above
		/// InactiveAck; within equal rank, higher priority wins, then a newer (newest-first) or
		/// older (first-up) activation time.
		/// </summary>
		private bool NewHighAlarm(CAlarmListEntry Entry)
		{
			try
			{
				//ist bisher noch keine High Alarmzeile definiert worden, so ist der Entry die Alarmzeile
				if(m_HighAlarm == null)
				{
					if(Entry.State != AlarmStates.Cleared)
					{
						m_HighAlarm = Entry;
						m_bStartToggle = true;
						return true;
					}
				}
				else
				{
					ArrayList AlarmList;
					Array alarms;

					// handelt es sich um die High Alarm Zeile ?
					if(m_HighAlarm.AlarmID == Entry.AlarmID && m_HighAlarm.UserAlarm == Entry.UserAlarm)
					{
						//Hier muß aus der Alarmliste die Alarmtzeile neu besorgt werden
						AlarmList = new ArrayList();

						alarms = m_AlarmSystem.GetAlarmListCopy();
						if(alarms == null)
							return false;
						m_HighAlarm = null;
						// Clearing the toggle enumerator leaves ProcessToggleList on its null
						// branch until a start rebuilds it.
						m_ToggleEnum = null;
						foreach(CAlarmListEntry alarm in alarms)
						{
							if(IsNotFiltered(alarm))
								AlarmList.Add(alarm);
						}
						if(AlarmList.Count > 0)
						{
							switch(m_SortMode)
							{
								case AlarmSortModes.NewestFaultOnTop:
									AlarmList.Sort(new HighestFaultSorter());
									break;
								case AlarmSortModes.FirstUpFaultOnTop:
									AlarmList.Sort(new FirstUpFaultSorter());
									break;
							}						

							foreach(CAlarmListEntry entry in AlarmList)
							{
								if(entry.State == AlarmStates.Active || entry.State == AlarmStates.Reactivated)
								{
									m_HighAlarm = entry;
									break;
								}
								else
								{
									switch(entry.State)
									{
										case AlarmStates.ActiveAck :
											if(m_HighAlarm == null || m_HighAlarm.State == AlarmStates.Inactive || m_HighAlarm.State == AlarmStates.InactiveAck)
												m_HighAlarm = entry;
											break;
										case AlarmStates.Inactive :
											if(m_HighAlarm == null || m_HighAlarm.State == AlarmStates.InactiveAck)
												m_HighAlarm = entry;
											break;
										case AlarmStates.InactiveAck :
											if(m_HighAlarm == null)
												m_HighAlarm = entry;
											break;
									}
								}
							}
						}
						m_bStartToggle = true;
						return true;
					}


					//neue HighAlarmzeile bestimmen
					bool bNewHighState = false;

					// Example: high alarm Active P3 activated 10:00 and entry Active P3 activated
					// 10:05; in newest-first mode the entry takes over, in first-up mode it does
					// not.
					if(Entry.State == m_HighAlarm.State)
					{
						bNewHighState = true;
					}
					else
					{
						switch(Entry.State)
						{
							case AlarmStates.Active :
							case AlarmStates.Reactivated:
								// A Cleared entry matches no case here and never takes over from
								// an existing high alarm.
								if(m_HighAlarm.State == AlarmStates.Active || m_HighAlarm.State == AlarmStates.Reactivated)
								{
									bNewHighState = true;
								}
								else
								{
									m_HighAlarm = Entry;
									m_bStartToggle = true;
									return true;
								}
								break;
							case AlarmStates.ActiveAck :
								if(m_HighAlarm.State == AlarmStates.Inactive || m_HighAlarm.State == AlarmStates.InactiveAck)
								{
									m_HighAlarm = Entry;
									m_bStartToggle = true;
									return true;
								}
								break;
							case AlarmStates.Inactive :
								if(m_HighAlarm.State == AlarmStates.InactiveAck)
								{
									m_HighAlarm = Entry;
									m_bStartToggle = true;
									return true;
								}
								break;
						}
					}
						
					if(bNewHighState)
					{
						switch(m_SortMode)
						{
							case AlarmSortModes.NewestFaultOnTop :
								if(Entry.Priority > m_HighAlarm.Priority || (Entry.Priority == m_HighAlarm.Priority && Entry.ActivationTime > m_HighAlarm.ActivationTime))
								{
									m_HighAlarm = Entry;
									m_bStartToggle = true;
									return true;
								}
								break;
							case AlarmSortModes.FirstUpFaultOnTop :
								if(Entry.Priority > m_HighAlarm.Priority || (Entry.Priority == m_HighAlarm.Priority && Entry.ActivationTime < m_HighAlarm.ActivationTime))
								{
									m_HighAlarm = Entry;
									m_bStartToggle = true;
									return true;
								}
								break;
						}
					}
				}
			}
			catch(Exception ex)
			{
				EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error, "Alarm.Exception", ex, "AlarmListCopy.NewHighAlarm", ex.Message);
				return false;
			}
			return false;
		}

		/// <summary>
		/// Orders by higher priority first, then by newer activation time first.
		/// </summary>
		private class HighestFaultSorter : IComparer
		{
			public int Compare(object EntryX, object EntryY)
			{
				//höhere Priorität bevorzugt
				if(((CAlarmListEntry) EntryX).Priority < ((CAlarmListEntry) EntryY).Priority)
					return 1;
				else
				if(((CAlarmListEntry) EntryX).Priority > ((CAlarmListEntry) EntryY).Priority)
					return -1;
				
				//bei gleicher Priorität jüngere Fehler bevorzugt
				else
				if(((CAlarmListEntry) EntryX).ActivationTime < ((CAlarmListEntry) EntryY).ActivationTime)
					return 1;
				else
				if(((CAlarmListEntry) EntryX).ActivationTime > ((CAlarmListEntry) EntryY).ActivationTime)
					return -1;
				else
					return 0;
			}
		}

		/// <summary>
		/// Orders by newer activation time first, then by higher ActivationIndex first for equal
		/// times.
		/// </summary>
		private class NewestFaultSorter : IComparer
		{
			public int Compare(object EntryX, object EntryY)
			{
				// neue Fehler zuerst

				//jüngere Fehler bevorzugt
				if(((CAlarmListEntry) EntryX).ActivationTime < ((CAlarmListEntry) EntryY).ActivationTime)
					return 1;
				else
				if(((CAlarmListEntry) EntryX).ActivationTime > ((CAlarmListEntry) EntryY).ActivationTime)
					return -1;

				//bei gleichem Zeitstempel jüngere Indices bevorzugt
				else
				if(((CAlarmListEntry) EntryX).ActivationIndex < ((CAlarmListEntry) EntryY).ActivationIndex)
					return 1;
				else
				if(((CAlarmListEntry) EntryX).ActivationIndex > ((CAlarmListEntry) EntryY).ActivationIndex)
					return -1;
				else
					return 0;
			}
		}

		/// <summary>
		/// Orders by higher priority first, then older activation time first, then higher
		/// ActivationIndex first.
		/// </summary>
		private class FirstUpFaultSorter : IComparer
		{
			public int Compare(object EntryX, object EntryY)
			{
				// alte Fehler zuerst
				if(((CAlarmListEntry) EntryX).Priority < ((CAlarmListEntry) EntryY).Priority)
					return 1;
				else
				if(((CAlarmListEntry) EntryX).Priority > ((CAlarmListEntry) EntryY).Priority)
					return -1;
				
				//bei gleicher Priorität  ältere Fehler bevorzugt
				else
				if(((CAlarmListEntry) EntryX).ActivationTime < ((CAlarmListEntry) EntryY).ActivationTime)
					return -1;
				else
					if(((CAlarmListEntry) EntryX).ActivationTime > ((CAlarmListEntry) EntryY).ActivationTime)
					return 1;

					//bei gleichem Zeitstempel jüngere Indices bevorzugt
				else
					if(((CAlarmListEntry) EntryX).ActivationIndex < ((CAlarmListEntry) EntryY).ActivationIndex)
					return 1;
				else
					if(((CAlarmListEntry) EntryX).ActivationIndex > ((CAlarmListEntry) EntryY).ActivationIndex)
					return -1;
				else
					return 0;
			}
		}

		/// <summary>
		/// Names that FindClass or FindGroup cannot resolve are dropped, so a filter whose names
		/// all fail to resolve leaves the table empty and lets every class or group through.
		/// </summary>
		private void MakeFilterRules()
		{
			m_DesiredClasses.Clear();
			m_DesiredGroups.Clear();

			if(m_Filter == null)
				return;

			string[] Split;
			string Name;
			CAlarmClassDefinition ClsDef;

			if(m_Filter.DesiredClasses != null)
			{
				if(m_Filter.DesiredClasses.Length > 0)
				{
					Split = m_Filter.DesiredClasses.Split(';');
					foreach(string s in Split)
					{
						Name = s;
						ClsDef = m_AlarmSystem.FindClass(Name);
						if(ClsDef != null)
							m_DesiredClasses.Add(ClsDef, Name);
					}
				}
			}

			string[] GrSplit;
			CAlarmGroupDefinition GrDef;

			if(m_Filter.DesiredGroups != null)
			{
				if(m_Filter.DesiredGroups.Length > 0)
				{
					GrSplit = m_Filter.DesiredGroups.Split(';');
					foreach(string g in GrSplit)
					{
						Name = g;
						GrDef = m_AlarmSystem.FindGroup(Name);
						if(GrDef != null)
							m_DesiredGroups.Add(GrDef, Name);
					}
				}
			}
		}

		/// <summary>
		/// A negative MinPriority or MaxPriority leaves that side open. Example: Min 2 and Max 5
		/// reject 1 and 6 and accept 3.
		/// </summary>
		internal bool IsInDesiredPriorityRange(int nPriority)
		{
			if(m_Filter == null)
				return true;
			else
			if(m_Filter.MinPriority >= 0 && nPriority < m_Filter.MinPriority)
				return false;
			else
			if(m_Filter.MaxPriority >= 0 && nPriority > m_Filter.MaxPriority)
				return false;

			return true;
		}

		internal bool IsInDesiredClasses(CAlarmClassDefinition Class)
		{
			if(m_DesiredClasses.Count == 0)
				return true;
			else
			{
				bool bDesired = m_DesiredClasses.Contains(Class);
				return bDesired;
			}
		}

		internal bool IsInDesiredGroups(CAlarmGroupDefinition Group)
		{
			if(m_DesiredGroups.Count == 0)
				return true;
			else
			if(m_DesiredGroups.Contains(Group))
				return true;
			else
			{ //check if parentgroup is a defined group

				string TreeString = "";
				// Prefix matching lets a desired parent group take in its children: for GroupTree
				// "Plant.Line1.Motor" the names "Plant", "Plant.Line1" and "Plant.Line1.Motor" are
				// compared with the desired group names in turn.
				string[] SplitPoints = Group.GroupTree.Split(new char[] {'.'});
			
				foreach(string subString in SplitPoints)
				{
					if(TreeString.Length != 0)
						TreeString += ".";
					TreeString += subString;

					foreach(string g in m_DesiredGroups.Values)
					{
						if(g == TreeString)
							return true;
					}
				}
				return false;
			}
		}

		internal bool IsInDesiredStates(AlarmStates State)
		{
			// AlarmStates.None in the filter means every state is wanted; Reactivated is checked
			// against the Active flag, and any state not listed is rejected.
			if(m_Filter.DesiredStates == AlarmStates.None)
				return true;
			else
				switch(State)
				{
					case AlarmStates.Cleared :
						return (m_Filter.DesiredStates & AlarmStates.Cleared) != 0;
					case AlarmStates.InactiveAck :
						return (m_Filter.DesiredStates & AlarmStates.InactiveAck) != 0;
					case AlarmStates.Inactive :
						return (m_Filter.DesiredStates & AlarmStates.Inactive) != 0;
					case AlarmStates.ActiveAck :
						return (m_Filter.DesiredStates & AlarmStates.ActiveAck) != 0;
					case AlarmStates.Active :
					case AlarmStates.Reactivated: 
						return (m_Filter.DesiredStates & AlarmStates.Active) != 0;
					default:
						return false;
				}
		}

		private void StartToggle()
		{
			m_ToggleAlarmList.Clear();
			// An empty enumerator stands in when there is nothing to toggle, so the else branch of
			// ProcessToggleList finds no entry and fires nothing.
			m_ToggleEnum = new EmptyEnumerator();
			Array alarms = m_AlarmSystem.GetAlarmListCopy();

			if(alarms != null)
			{
				foreach(CAlarmListEntry entry in alarms)
				{
					if(IsNotFiltered(entry))
						m_ToggleAlarmList.Add(entry);
				}
				if(m_ToggleAlarmList.Count == 0)
					return;
				//wenn die Toggle-Liste mit der gleichen Sortierung wie die normale Liste sortiert wird
				//dann muß der HighAlarm am Anfang der Liste liegen und der Toggle wird bis zum
				//HighAlarm durchlaufen, deshalb wird die Liste so sortiert, daß der HighAlarm am Ende steht,
				//und so nach dem High wieder am Anfang angefangen wird

				switch(m_SortMode)
				{
					case AlarmSortModes.NewestFaultOnTop:
						m_ToggleAlarmList.Sort(new HighestFaultSorter());
						break;
					case AlarmSortModes.FirstUpFaultOnTop:
						m_ToggleAlarmList.Sort(new FirstUpFaultSorter());
						break;
				}			
			}
			if(m_ToggleAlarmList.Count > 0)
				m_ToggleEnum = m_ToggleAlarmList.GetEnumerator();
		}

		/// <summary>
		/// Timer tick trace: a start rebuilds the list and fires the first entry; the next tick
		/// only clears m_bToggleOnTop; later ticks fire one entry each; at the end the list is
		/// rebuilt or rewound and the first entry is fired again, followed by one skipped tick.
		/// </summary>
		private void ProcessToggleList()
		{
			try
			{
				bool bRet = true;
				if(m_bStartToggle)
				{
					StartToggle();
					m_bStartToggle = false;
					m_bRefreshToggle = false;
					m_bToggleOnTop = true;
				}
				else
				{
					if(m_bToggleOnTop)
					{
						m_bToggleOnTop = false;
						return;
					}
				}
				if(m_ToggleEnum == null)
				{
					if(m_bRefreshToggle)
						StartToggle();
					if(m_ToggleEnum == null)
						return;
					
					m_bToggleOnTop = true;
					m_bRefreshToggle = false;
					bRet = m_ToggleEnum.MoveNext();
				}
				else
				{
					if(!m_ToggleEnum.MoveNext())
					{			
						//Hier muß die Liste aktualsiert werden, falls sich was geändert hat,
						//dann fängt der Toggle mit neuer Toggleliste ab Anfang an, andernfalls wird die
						//bestehende Liste am Anfang ausgegeben.
						if(m_bRefreshToggle)
							StartToggle();
						else
							m_ToggleEnum.Reset();

						m_bToggleOnTop = true;
						m_bRefreshToggle = false;
						bRet = m_ToggleEnum.MoveNext();
					}
					if(bRet)
						Fire_HighAlarmChain(new InternalAlarmChangeEventArgs((CAlarmListEntry) m_ToggleEnum.Current, AlarmEvent.Toggle));
				}
			}
			catch(Exception ex)
			{
				EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error,"Alarm.Exception", ex, "AlarmListCopy.ProcessToggleList",ex.Message);
			}
		}

		/// <summary>
		/// Only ProcessToggleList runs here, so its try/catch keeps a failure from leaving the
		/// timer handler.
		/// </summary>
		private void ToggleAlarmTimer(Object myObject,EventArgs myEventArgs) 
		{
			ProcessToggleList();
		}

		internal event InternalAlarmChangeEventHandler AlarmChangeChain
		{
			// Synchronized accessors lock on this instance while a handler is added or removed.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_AlarmChangeChain += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_AlarmChangeChain -= value;
			}
		}
		internal event InternalAlarmChangeEventHandler HighAlarmChain
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_HighAlarmChain += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_HighAlarmChain -= value;
			}
		}

		/// <summary>
		/// A throwing handler is logged rather than passed on, but handlers after it in the chain
		/// do not run for that event.
		/// </summary>
		internal void Fire_AlarmChangeChain(InternalAlarmChangeEventArgs e)
		{
			try
			{
				if(m_AlarmChangeChain != null)
				{
					m_AlarmChangeChain(this, e);
				}
			}
			catch(Exception ex)
			{
				EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error,"Alarm.Exception", ex, "AlarmListCopy.Fire_AlarmChangeChain",ex.Message);
			}
		}
		internal void Fire_HighAlarmChain(InternalAlarmChangeEventArgs e)
		{
			try
			{
				if(m_HighAlarmChain != null)
				{
					m_HighAlarmChain(this, e);
				}
			}
			catch(Exception ex)
			{
				EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error,"Alarm.Exception", ex, "AlarmListCopy.Fire_HighAlarmChain",ex.Message);
			}
		}


		private void OnInternalFilterChange(Object sender, FilterChangeMode e)
		{
			try
			{
				// Clients are cleared before the filter changes and refreshed after it, so the
				// old filter decides which entries they are holding.
				if(e == FilterChangeMode.PreChange)
					ClearClients();
				else
				{
					MakeFilterRules();
					Refresh();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sends a Clear for every entry the current filter lets through; it also rebuilds the
		/// StartEnum snapshot, so any enumeration a caller had running starts over.
		/// </summary>
		private void ClearClients()
		{
			if(m_AlarmChangeChain == null)
				return;

			StartEnum();
			CAlarmListEntry entry;
			while((entry = GetNext()) != null)
				m_AlarmChangeChain(this, new InternalAlarmChangeEventArgs(entry, AlarmEvent.Clear));
		}

		private void OnInternalAlarmChange(Object sender, InternalAlarmChangeEventArgs e)
		{
			try
			{
				// Priority, class and group are checked first; an alarm outside them is not
				// forwarded at all.
				if(m_Filter == null || (IsInDesiredPriorityRange(e.AlarmEntry.Priority) && IsInDesiredClasses(e.AlarmEntry.ClsDef) && IsInDesiredGroups(e.AlarmEntry.GrpDef)))
				{
					InternalAlarmChangeEventArgs evArg = e;
					// An alarm whose state the filter excludes is sent as a Clear on a copy marked
					// Cleared, so clients drop it while the entry held by the alarm system keeps
					// its state.
					if(! IsInDesiredStates(e.AlarmEntry.State))
					{
						CAlarmListEntry NewEntry = new CAlarmListEntry(e.AlarmEntry);
						NewEntry.State = AlarmStates.Cleared;
						evArg = new InternalAlarmChangeEventArgs(NewEntry, AlarmEvent.Clear);
					}

					// Any forwarded change means the toggle list may be out of date, so the next
					// tick rebuilds it.
					m_bStartToggle = true;
					Fire_AlarmChangeChain(evArg);

					// The possibly cleared copy is what NewHighAlarm ranks, so an excluded state
					// cannot become the high alarm by itself.
					if(NewHighAlarm(evArg.AlarmEntry))
						Fire_HighAlarmChain(new InternalAlarmChangeEventArgs(m_HighAlarm, AlarmEvent.Change));
					else
					{
						if(m_ToggleEnum != null)
						{
							if(m_ToggleEnum.Current != null)
							{
								CAlarmListEntry Entry = m_ToggleEnum.Current as CAlarmListEntry;
							
								// When the alarm being shown by the toggle changed but the high
								// alarm did not, the toggle moves on at once instead of waiting
								// for the next tick.
								if(Entry != null)
									if(Entry.AlarmID == e.AlarmEntry.AlarmID)
									ProcessToggleList();
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error,"Alarm.Exception", ex, "AlarmListCopy.OnInternalAlarmChange",ex.Message);
			}
		}

		/// <summary>
		/// An entry passes only if priority, class, group and state all pass; unlike
		/// OnInternalAlarmChange, the state check here removes the entry instead of turning it into
		/// a Clear.
		/// </summary>
		private bool IsNotFiltered(CAlarmListEntry entryToCheck)
		{
			if (m_Filter == null) return true;
			bool isClass = IsInDesiredPriorityRange(entryToCheck.Priority);
			bool isInClassses = IsInDesiredClasses(entryToCheck.ClsDef);
			bool isInGroups = IsInDesiredGroups(entryToCheck.GrpDef);
			bool isInState = IsInDesiredStates(entryToCheck.State);
			return isClass && isInClassses && isInGroups && isInState;
		}
		#endregion
	}
}
