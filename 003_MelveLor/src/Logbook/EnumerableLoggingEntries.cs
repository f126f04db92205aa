/*
 * Wraps an array of HistoricalLoggingEntry as a read-only collection. The constructor keeps the
 * given array reference, Count and the indexer check bounds against it, and enumeration runs
 * straight over the array. A null array acts as empty, with Count 0 and an EmptyEnumerator.
 */
using System;
using System.Collections;

using MelveLor.Internals;

using MelveLor.Internals.Logbook;

using static MelveLor.Tools;

namespace MelveLor.Logbook
{
    public class EnumerableLoggingEntries : IEnumerableLoggingEntries
    {
        private HistoricalLoggingEntry[] m_LogEntries;
        
        /******************************* Methoden ***************************************/
        internal EnumerableLoggingEntries(HistoricalLoggingEntry[] LogEntries)
        {
            m_LogEntries = LogEntries;
        }

        public int Count
        {
            get { return m_LogEntries == null ? 0 : m_LogEntries.Length; }
        }

        public HistoricalLoggingEntry this[int index]
        {
            get
            {
                // set wird nicht unterstützt
                if (index < 0 || index >= Count) throw new IndexOutOfRangeException();

                return m_LogEntries[index];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_LogEntries == null ? new EmptyEnumerator() : m_LogEntries.GetEnumerator();
        }
    }
}
