using System;
using System.Collections;

using MelveLor.DataAccess;

namespace MelveLor.Alarm
{
	using MelveLor.Internals.Alarm;
	
	/// <summary>
	/// Enumerator über eine gefilterte Kopie der Alarmliste.
	/// </summary>
	internal class AlarmEnumerator : IEnumerator
	{
		private CAlarmListCopy m_AlarmListCopy;
		private int m_Index = -1;

		internal AlarmEnumerator(CAlarmListCopy FilteredList) 
		{
			m_AlarmListCopy = FilteredList;
		}
	
		public object Current 
		{
			get 
			{
				// A new AlarmItem wrapper is created on every read, so two reads of Current give
				// two different objects.
				return new AlarmItem(m_AlarmListCopy.GetAt(m_Index));
			}
		}

		public bool MoveNext() 
		{
			// The enumeration position is kept per enumerator, so enumerators from the
			// same EnumerableAlarms do not move each other.
			m_Index++;
			return ( m_Index < m_AlarmListCopy.AlarmsInEnum() );
		}

		public void Reset() 
		{
			m_Index = -1;
		}
  
	}

	/// <summary>
	/// Enumerierbare Menge gefilterter Alarmmeldungen.
	/// </summary>
	public class EnumerableAlarms : IEnumerable 
	{
		private CAlarmListCopy m_AlarmListCopy;
	
		internal EnumerableAlarms(CAlarmListCopy FilteredList) 
		{
			m_AlarmListCopy = FilteredList;
			// The enumeration on the list copy is started once here, and Count and the indexer
			// rely on it.
			m_AlarmListCopy.StartEnum();
		}

		/// <summary>
		/// Anzahl der enumerierten Alarmmeldungen.
		/// </summary>
		public int Count
		{
			get
			{
				return m_AlarmListCopy.AlarmsInEnum();
			}
		}

		/// <summary>
		/// Default-Attribut. Gibt die Alarmmeldung zurück.
		/// </summary>
		public AlarmItem this[int index]
		{
			get
			{
				// The index is checked against the number of alarms in the enumeration, not the
				// full list.
				if(index < 0 || index >= m_AlarmListCopy.AlarmsInEnum())
					throw new System.IndexOutOfRangeException();

				return(new AlarmItem(m_AlarmListCopy.GetAt(index)));
			}
		}
	
		public IEnumerator GetEnumerator() 
		{
			return (IEnumerator)new AlarmEnumerator(m_AlarmListCopy);
		}
	}
}
