/*
 * Keeps a list of historical categories in which names are unique and compared case-sensitively
 * with string.CompareTo. Add and AddRange store the given objects, while the Copy variants store
 * new HistoricalCategory objects built from them. The add, remove and lookup members catch
 * exceptions and answer false or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace MelveLor.Logbook
{
    public class EnumerableHistoricalCategories : IEnumerable
    {
        List<HistoricalCategory> m_cats = new List<HistoricalCategory>();

        internal EnumerableHistoricalCategories()
        {
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return m_cats.GetEnumerator();
        }

        public int Count
        {
            get
            {
                return m_cats.Count;
            }
        }

        /// <summary>
        /// Returns false when a category with the same name is already present. It also returns
        /// false when category is null, because the null dereference inside the try is caught.
        /// </summary>
        public bool Add(HistoricalCategory category)
        {
            try
            {
                HistoricalCategory cat = this[category.Name];
                if (cat != null)
                    return false;
                m_cats.Add(category);
                return true;
            }
            catch
            {
                return false;
            }
        }

        internal bool AddCopy(HistoricalCategory category)
        {
            try
            {
                HistoricalCategory cat = this[category.Name];
                if (cat != null)
                    return false;
                m_cats.Add(new HistoricalCategory(category));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true if at least one category was added; duplicates are skipped and a null array
        /// gives false. Example: adding A, B and A to a list that holds B adds only the first A and
        /// returns true.
        /// </summary>
        public bool AddRange(HistoricalCategory[] categories)
        {
            try
            {
                bool bRV = false;
                foreach (HistoricalCategory cat in categories)
                {
                    if (Add(cat))
                        bRV = true;
                }
                return bRV;
            }
            catch
            {
                return false;
            }
        }

        internal bool AddRangeCopy(HistoricalCategory[] categories)
        {
            try
            {
                bool bRV = false;
                foreach (HistoricalCategory cat in categories)
                {
                    if (AddCopy(cat))
                        bRV = true;
                }
                return bRV;
            }
            catch
            {
                return false;
            }
        }

        public bool Remove(string name)
        {
            try
            {
                HistoricalCategory cat = this[name];
                if (cat == null)
                    return false;
                m_cats.Remove(cat);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void Clear()
        {
            m_cats.Clear();
        }

        public HistoricalCategory this[string name]
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(name))
                        return null;

                    // Null or empty names never match, and a stored category whose Name is null
                    // makes the whole lookup return null.
                    foreach (HistoricalCategory cat in m_cats)
                    {
                        if (cat.Name.CompareTo(name)==0)
                            return cat;
                    }
                    return null;
                }
                catch
                {
                    return null;
                }
            }
        }

        public HistoricalCategory this[int index]
        {
            get
            {
                try
                {
                    // An index out of range gives null instead of an exception.
                    return m_cats[index];
                }
                catch
                {
                    return null;
                }
            }
        }

        internal HistoricalCategory[] CatsArray
        {
            get
            {
                // Returns a snapshot array, so callers can iterate over it while this list
                // changes.
                return m_cats.ToArray();
            }
        }
        #endregion
    }
}
