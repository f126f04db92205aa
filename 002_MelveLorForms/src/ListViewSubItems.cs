/*
 * Holds the values of one list-view row and lets callers read or replace them by column position
 * or by column name. The constructor hands in the value list, the column collection and the owning
 * item. Writes go straight into that list, and when an owning item is set they invalidate its row
 * so the list view redraws it. Reads return null for a missing list, while writes throw.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MelveLor.Forms.Internals;


namespace MelveLor.Forms
{
    public class ListViewSubItems : IEnumerable
    {
        private ArrayList m_Items;
        private ListViewColumnCollection m_Columns;
        private ListViewBaseItem m_item;

        /// <summary>
        /// The list is kept by reference, so values written through the setters are seen by every
        /// other holder of the same list.
        /// </summary>
        internal ListViewSubItems(ArrayList items, ListViewColumnCollection columns, ListViewBaseItem item)
        {
            m_Items = items;
            m_Columns = columns;
            m_item = item;
        }

        public int Count
        {
            get
            {
                if (m_Items == null)
                    return 0;

                return m_Items.Count;
            }
        }

        public object this[int index]
        {
            get
            {
                if (m_Items == null)
                    return null;

                if (index < 0 || index >= m_Items.Count)
                    throw new IndexOutOfRangeException();

                return m_Items[index];
            }
            set
            {
                if (m_Items == null)
                    throw new NullReferenceException();

                if (index < 0 || index >= m_Items.Count)
                    throw new IndexOutOfRangeException();

                m_Items[index] = value;

                // Without an owning item the value still changes, but no redraw is requested.
                if (m_item != null)
                {
                    m_item.m_listView.Invalidate(m_item.Index);
                }
            }
        }

        public object this[string index]
        {
            get
            {
                // A lookup by name needs the columns, so without them a read returns null.
                if (m_Items == null || m_Columns == null)
                    return null;

                int x = IndexOf(index);
                if (x < 0 || x >= m_Items.Count)
                    throw new IndexOutOfRangeException();

               
                return m_Items[x];
            }
            set
            {
                if (m_Items == null || m_Columns == null)
                    throw new NullReferenceException();

                // An unknown name gives -1 from IndexOf and throws before anything is written.
                int x = IndexOf(index);
                if (x < 0 || x >= m_Items.Count)
                    throw new IndexOutOfRangeException();

                m_Items[x] = value;
                if (m_item != null)
                {
                    m_item.m_listView.Invalidate(m_item.Index);
                }
            }
        }

        /// <summary>
        /// Keeps the last column whose Name matches, so with duplicate names the later column wins;
        /// returns -1 when none match.
        /// </summary>
        private int IndexOf(string index)
        {
            int lvColIdx = -1;
            int idx = -1;
            foreach (ListViewBaseColumn lvc in m_Columns)
            {
                lvColIdx++;
                if (lvc.Name.Equals(index))
                {
                    idx = lvColIdx;
                }
            }
            return idx;
        }


        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            // If no items are in the collection, return an empty enumerator.
            if (m_Items == null)
                return new EmptyEnumerator();
            return m_Items.GetEnumerator();
        }

        #endregion
    }
}
