/*
 * Keeps an ordered list of BlockInfo entries that only internal code can add or remove, while
 * callers can count them, index them by position or name, and enumerate them. Lookup by name is a
 * linear scan, and Remove and FindRemove both depend on it to find their target.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MelveLor.DataAccess
{

    public class BlocksInfo :IEnumerable 
    {
        #region Internals

        /// <summary>
        /// Wraps the name and state in a new BlockInfo and appends it. There is no check for an
        /// existing name, so the name indexer returns whichever entry with that name was added
        /// first.
        /// </summary>
        internal void Add(string formName, BlockStates state)
        {
            BlockInfo formInf = new BlockInfo(formName, state);

            m_forms.Add(formInf);
        }

        internal void Add(BlockInfo f)
        {
            m_forms.Add(f);
        }

        internal void Remove(string formName)
        {
            BlockInfo fi = this[formName];
            m_forms.Remove(fi);
        }

        /// <summary>
        /// Works like Remove, but hands back the entry it looked up, which is null when no entry
        /// has that name.
        /// </summary>
        internal BlockInfo FindRemove(string formName)
        {
            BlockInfo fi = this[formName];
            m_forms.Remove(fi);
            return fi;
        }
        #endregion

        #region Public properties

        public int Count 
        { 
            get { return m_forms.Count; } 
        }
        
        public BlockInfo this[int index]
        {
            get
            {
                return m_forms[index];
            }
        }

        /// <summary>
        /// Scans in insertion order with the culture-sensitive string.CompareTo and returns the
        /// first entry that compares equal, or null.
        /// </summary>
        public BlockInfo this[string formName]
        {
            get
            {
                foreach (BlockInfo form in m_forms)
                {
                    if (form.Name.CompareTo(formName) == 0)
                        return form;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns an enumerator that can iterate through the collection.
        /// </summary>
        /// <returns>An IEnumerator that can be used to iterate through
        /// the collection.</returns>
        public IEnumerator GetEnumerator()
        {
            return m_forms.GetEnumerator();
        }

        #endregion


        List<BlockInfo> m_forms = new List<BlockInfo>();
    }
}
