/*
 * Carries the list view item and column of a changed cell to event handlers; the constructor sets
 * both, and the settable properties can replace either one later.
 */
using System;

namespace MelveLor.Forms
    {
    public class CellChangedEventArgs : EventArgs
        {
        ListViewItem m_item;
        ListViewColumn m_column;

        public CellChangedEventArgs(ListViewItem item, ListViewColumn column)
            {
            this.m_item = item;
            this.m_column = column;
            }

        public ListViewItem Item
            {
            set { m_item = value; }
            get { return m_item; }
            }

        public ListViewColumn Column
            {
            set { m_column = value; }
            get { return m_column; }
            }

        }
    }
