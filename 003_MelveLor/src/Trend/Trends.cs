using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MelveLor.Internals.Trend;

namespace MelveLor.Trend
{
    /// <summary>
    /// Holds a collection of various trends related to a specific archive file. 
    /// Enables access to the trend definitions by application developers.
    /// </summary>
    public class Trends : IEnumerable
    {
        private  CArchiveDefinition m_InternalArchive = null; // hold a reference to the internal archive access object
        private Trend[] m_trends = null;

        /// <summary>
        /// Resolves the archive by name through the global trend system; if the lookup yields null,
        /// the collection behaves as empty.
        /// </summary>
        internal Trends(string strArchive)
        {
            m_InternalArchive = CTrendSystem.GlobalInstance.FindArchive(strArchive);
        }

        internal Trends(CArchiveDefinition InternalArchive)
        {
            m_InternalArchive = InternalArchive;
        }

        /// <summary>
        /// Initializes the internal collection of trends
        /// </summary>
        private int GetTrends()
        {
            // No archive means no trends; m_trends stays null so a later call will try again.
            if (m_InternalArchive == null)
                return 0;

            CTrendDefinition[] aTrends;
            // The returned count drives the loop below, while the array is sized from
            // aTrends.Length; the loop assumes the count never exceeds the array length.
            int cTrends = m_InternalArchive.GetTrends(out aTrends);
            // An empty archive leaves m_trends null, so Count and GetEnumerator query the archive
            // again on every call.
            if (cTrends == 0 || aTrends == null)
                return 0;

            m_trends = new MelveLor.Trend.Trend[aTrends.Length];
            for (int i = 0; i < cTrends; ++i)
            {
                // Each wrapper keeps the archive reference so the trend can reach its archive
                // later.
                m_trends[i] = new Trend(m_InternalArchive, aTrends[i]);
            }

            return cTrends;
        }

        /// <summary>
        /// Returns the count of trends containd in this archive
        /// </summary>
        [Browsable(false)]
        public int Count
        {
            get
            {
                // Loads the list on first access; Count returns the loaded count without rereading
                // the archive.
                if (null == m_trends)
                    return GetTrends();

                return m_trends.GetLength(0);
            }
      }

      /// <summary>
      /// Implementation of enumerable interface. Returns an enumerator for all trend known to this archive
      /// </summary>
      public IEnumerator GetEnumerator()
      {
         if (null == m_trends)
            GetTrends();

         // GetTrends may leave m_trends null for a missing or empty archive, so enumeration falls
         // back to an empty enumerator.
         if (null == m_trends)
            return new EmptyEnumerator();

         return m_trends.GetEnumerator();
      }

      /// <summary>
      /// Overload array operator [] for index based access to the list of trends
      /// </summary>
      /// <param name="index">Zero based index</param>
      /// <returns>A trend object</returns>
      /// <exception cref="System.IndexOutOfRangeException">Argument exception</exception>
      public Trend this[int index]
      {
         [MethodImpl(MethodImplOptions.Synchronized)]
         get
         {
            // Count also triggers loading, so this check ensures m_trends is filled before
            // indexing.
            if (index < 0 || index >= Count)
               throw new IndexOutOfRangeException();

            return m_trends[index];
         }
      }

      /// <summary>
      /// Overload array operator [] for named based access to the list of trends
      /// </summary>
      /// <param name="name">Name of the trend</param>
      /// <returns>A trend object</returns>
      public Trend this[string name]
      {
         [MethodImpl(MethodImplOptions.Synchronized)]
         get
         {
            // Name lookup does not search the cached list; it creates a new Trend on every call,
            // so two reads of the same name give different objects.
            return new Trend(m_InternalArchive, name);
         }
      }
    }
}
