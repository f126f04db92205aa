using System;
using System.Collections;

namespace MelveLor.Logbook
{
    /// <summary>
    /// Summary description for LoggingEvents.
    /// </summary>
    public class LoggingEvents : Internals.Logbook.ILoggingEvents
    {
        private string m_strCategory;
        private LoggingEvent[] m_evt = null;
        private int m_nEnumCount = 0;


        /// <summary>
        /// Konstruktor of enumeration of logging events
        /// </summary>
        internal LoggingEvents(string strCategory)
		{
		m_strCategory = strCategory;
		Refresh();
		}


		/// <summary>
		/// Enumerator of events
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			// A failed or empty GetEvents may leave m_evt null; an empty enumerator is returned
			// instead of throwing.
			return (m_evt == null) ? new EmptyEnumerator() : m_evt.GetEnumerator();
		}

		public int Count
		{
			get {return m_nEnumCount;}
		}
		
		/// <summary>
		/// Enumeriert over all logging events.
		/// </summary>
		public LoggingEvent this[int index]
		{
			get
			{
				// Bounds come from the count returned by GetEvents, not from the array length.
				if (index >= 0 && index < m_nEnumCount)
					return m_evt[index];
				else
					throw new IndexOutOfRangeException();
			}
		}

			/// <summary>
		/// Finds an event by it's name. If the event is found, it will be returned. If the event is not
		/// found, the method returns null.
		/// </summary>
		public LoggingEvent this[string eventName]
		{
			get
			{
				// Returns null for an empty list, before m_evt, which may be null, is enumerated.
				// Names are compared case-sensitively.
				if (m_nEnumCount == 0)
					return null;
				foreach(LoggingEvent evt in m_evt)
				{
					if (evt.Name == eventName)
						return evt;
				}
				return null;
			}
		}

		/// <summary>
		/// Refreshes the enumeration of logging events.
		/// </summary>
		internal void Refresh()
		{
			// The returned count and the array are replaced together on every refresh.
			m_nEnumCount = Internals.Logbook.LGC.SysConti.GetEvents(m_strCategory, out m_evt);
		}
	}
}
