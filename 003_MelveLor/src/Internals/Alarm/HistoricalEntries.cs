/*
 * Turns an IHistoricalAlarmFilter into checks that historical alarm entries are tested against,
 * and adds file name, creation time and size to a HistoricalInfoHeader as HistIndex.
 * HistoricalEntryFilter copies the priority, state and time bounds, splits the semicolon-separated
 * group and class lists into names, and builds hash lists of those names lazily on first use. Each
 * Check method returns true when its criterion is unset, so a filter built from null passes every
 * entry.
 */
namespace MelveLor.Internals.Alarm
{
	using System;
	using System.Collections.Generic;
	using MelveLor.Alarm;
	
	internal class HistoricalEntryFilter
	{
		#region - Internal Properties -

		internal int MinPrio { get; private set; }
		
		internal AlarmStates States { get; private set; }
		
		internal int MaxPrio { get; private set; }
		
		internal List<string> DesiredClasses { get; private set; }
		
		internal List<string> DesiredGroups { get; private set; }
		
		internal bool MultipleClassHashIDs { get; private set; }
		
		internal bool MultipleGoupHashIDs { get; private set; }
		
		internal List<int> DesiredClassesHash
		{
			get
			{
				// Built once from DesiredClasses on the first read and then cached;
				// MultipleClassHashIDs is only set by this getter.
				if (_desiredClassesHash == null)
				{
					_desiredClassesHash = new List<int>();
					MultipleClassHashIDs = false;
					int hash;
					foreach (string className in DesiredClasses)
					{
						hash = className.GetHashCode();
						// Becomes true once any hash repeats, e.g. "A;A" or two different names
						// with equal string hashes.
						if (!MultipleClassHashIDs)
							MultipleClassHashIDs = _desiredClassesHash.Contains(hash);
						_desiredClassesHash.Add(hash);
					}
				}
				return _desiredClassesHash;
			}
		}
		
		internal List<int> DesiredGoupsHash
		{
			get
			{
				// Same lazy build as DesiredClassesHash, here setting MultipleGoupHashIDs.
				if (_desiredGroupsHash == null)
				{
					_desiredGroupsHash = new List<int>();
					MultipleGoupHashIDs = false;
					int hash;
					foreach (string groupName in DesiredGroups)
					{
						hash = groupName.GetHashCode();
						if (!MultipleGoupHashIDs)
							MultipleGoupHashIDs = _desiredGroupsHash.Contains(hash);
						_desiredGroupsHash.Add(hash);
					}
				}
				return _desiredGroupsHash;
			}
		}
		
		internal DateTime MinTime { get; private set; }
		
		internal DateTime MaxTime { get; private set; }
		#endregion
		
		#region - Fields (private) -

		private List<int> _desiredClassesHash;
		private List<int> _desiredGroupsHash;
		#endregion
		
		#region - Constructors / Destructors (internal) -

		internal HistoricalEntryFilter(IHistoricalAlarmFilter filter)
		{
			DesiredGroups = new List<string>();
			DesiredClasses = new List<string>();
			if (filter != null)
			{
				MinPrio = filter.MinPriority;
				MaxPrio = filter.MaxPriority;
				States = filter.DesiredStates;
				MinTime = filter.MinTime;
				MaxTime = filter.MaxTime;				
				// Empty segments are dropped: "A;;B;" yields the groups A and B.
				string[] groups = filter.DesiredGroups.Split(';');
				foreach (string sGroup in groups)
					if (sGroup.Length != 0)
						DesiredGroups.Add(sGroup);
				string[] classes = filter.DesiredClasses.Split(';');
				foreach (string sClass in classes)
					if (sClass.Length != 0)
						DesiredClasses.Add(sClass);				
				_desiredClassesHash = null;
				_desiredGroupsHash = null;
			}
			else
			{
				// -1 priorities, AlarmStates.None and the DateTime extremes mark a criterion as
				// unset.
				MinPrio = -1;
				MaxPrio = -1;
				States = AlarmStates.None;
				MinTime = DateTime.MinValue;
				MaxTime = DateTime.MaxValue;
			}
		}
		#endregion
		
		#region - Methods (internal) -

		internal bool CheckSate(AlarmStates alarmState)
		{
			// States is a flag set; an entry passes if it shares at least one bit with it.
			if (States != AlarmStates.None && (States & alarmState) == 0)
				return false;
			return true;
		}
		
		internal bool CheckTime(DateTime time)
		{
			if (MinTime != DateTime.MinValue && time < MinTime)
				return false;
			else if (MaxTime != DateTime.MinValue && time > MaxTime)
				return false;
			return true;
		}
		
		internal bool CheckPriority(int priority)
		{
			// Only bounds above -1 apply: with MinPrio 2 and MaxPrio -1, priority 1 fails and 5
			// passes.
			if (MinPrio >-1 && priority < MinPrio)
				return false;
			else if (MaxPrio >-1 && priority > MaxPrio)
				return false;
			return true;
		}
		
		internal bool CheckGroupName(string name)
		{
			// Uses List.Contains, so names must match exactly, including case.
			if (DesiredGroups.Count != 0 && !DesiredGroups.Contains(name))
				return false;
			return true;
		}
		
		internal bool CheckClassName(string name)
		{
			if (DesiredClasses.Count != 0 && !DesiredClasses.Contains(name))
				return false;
			return true;
		}
		
		internal bool CheckGroupHash(int nameHash)
		{
			// Compares hashes only; reading DesiredGoupsHash here builds its cache on the first
			// call.
			if (DesiredGroups.Count != 0 && !DesiredGoupsHash.Contains(nameHash))
				return false;
			return true;
		}
		
		internal bool CheckClassHash(int nameHash)
		{
			if (DesiredClasses.Count != 0 && !DesiredClassesHash.Contains(nameHash))
				return false;
			return true;
		}
		#endregion
	}
	
	internal class HistIndex : HistoricalInfoHeader
	{
		#region - Internal Properties -

		internal string FileName { get; set; }
		
		internal DateTime CreationTime { get; set; }
		
		internal uint Size { get; set; }
		#endregion
		
		#region - Contructors / Destructors (internal) -

		internal HistIndex(HistoricalInfoHeader Info) : base(Info)
		{}
		#endregion
	}
}
