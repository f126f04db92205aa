/*
 * Holds a list of named HistoricalEvent objects that all belong to the HistoricalCategory given at
 * construction. Add refuses a name already present, so names stay unique. Lookups use an exact
 * CompareTo match, and both indexers return null instead of throwing.
 */
using System;
using System.Collections;

using MelveLor.Internals.Logbook;

namespace MelveLor.Logbook
{
    public class EnumerableHistoricalEvents : IEnumerable
    {
        private System.Collections.Generic.List<HistoricalEvent> m_events;
        private HistoricalCategory m_cat = null;

        internal EnumerableHistoricalEvents (HistoricalCategory cat)
        {
            m_events = new System.Collections.Generic.List<HistoricalEvent>();
            m_cat = cat;
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator ()
        {
            return m_events.GetEnumerator();
        }

        #endregion

        public int Count
        {
            get 
            {
                return (m_events != null) ? m_events.Count : 0;
            }
        }

        public bool Add (string name)
        {
            // A name that is already present returns false, and no event is created.
            if (this[name] != null)
                return false;

            HistoricalEvent he = new HistoricalEvent(name);
            // Each event is tied to this collection's category before it is stored.
            he.SetCategory (m_cat);
            m_events.Add (he);
            return true;
        }

        /// <summary>
        /// Returns true if at least one name was added. Adding ["a", "a", "b"] to an empty list
        /// adds a and b and returns true; if every name is already present, it returns false.
        /// </summary>
        public bool AddRange (string[] names)
        {
            if (names == null || names.Length == 0)
                return false;

            bool result = false;
            foreach (string name in names)
            {
                if (Add (name))
                    result = true;
            }

            return result;
        }

        public bool Remove (string name)
        {
            try
            {
                foreach (HistoricalEvent he in m_events)
                {
                    if (he.Name.CompareTo (name) == 0)
                    {
                        // Returning right after Remove ends the foreach before it can step over
                        // the changed list.
                        m_events.Remove (he);
                        return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        public void Clear()
        {
            m_events.Clear();
        }

        public HistoricalEvent this[string name]
        {
            get
            {
                try
                {
                    foreach (HistoricalEvent he in m_events)
                    {
                        if (he.Name.CompareTo (name) == 0)
                            return he;
                    }

                    return null;
                }
                catch
                {
                    return null;
                }
            }
        }

        public HistoricalEvent this[int index]
        {
            get 
            {
                try
                {
                    // An index outside the list makes List throw, which is caught here, so the
                    // result is null.
                    return m_events[index];
                }
                catch
                {
                    return null;
                }
            }
        }

        internal string[] EventNamesArray
        {
            get
            {
                // Names come in list order, which is the order in which they were added.
                string[] sz = new string[Count];
                for (int i = 0; i < Count; i++)
                    sz[i] = m_events[i].Name;
                return sz;
            }
        }
    }
}
