/*
 * Presents one list-view row's stored values, one per column, as display values that can only be
 * read. The constructor takes the row's value list from the parent item and the column collection
 * from the parent's list view. Both indexers first find a column position, either directly or by
 * name through IndexOf. That column's type then decides whether the stored value is returned as
 * is, translated through the localization lookup, or used as a name to find an Item whose value,
 * unit or text is shown. FormatItemValueText turns a found Item's value into text, while
 * enumeration yields only the raw stored values.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MelveLor.Forms.Internals;
using MelveLor.DataAccess;


namespace MelveLor.Forms
{
    public class ListViewItemValues : IEnumerable
    {
        /// <summary>
        /// Raw per-column values of the row; when null, Count is 0, the indexers return null and
        /// enumeration is empty.
        /// </summary>
        private ArrayList m_Items;
        private ListViewColumnCollection m_Columns;
        private ListViewBase m_ListView;
        private ListViewItem m_parentItem;

        /// <summary>
        /// The parent's Item must be an ArrayList or null, since any other type makes the cast
        /// throw; the column collection is fetched once here and kept for every later lookup.
        /// </summary>
        internal ListViewItemValues(ListViewItem parentItem)
        {
            m_parentItem = parentItem;
            m_Items = (ArrayList)m_parentItem.Item;
            m_Columns = m_parentItem.m_listView.Columns;
            m_ListView = m_parentItem.m_listView;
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

        /// <summary>
        /// Builds the display text for a found Item, and in both branches a boolean becomes "1" or
        /// "0" from State. Without unit conversion, EditableState is formatted with the column's
        /// decPoint. With conversion, EditableValue is first run through CalculateValue and the
        /// converted result is formatted with the item's own CalculatedDecPoint, so the column's
        /// decPoint is not used.
        /// </summary>
        private string FormatItemValueText(Item Item, int decPoint)
        {
            string txt = Item.Value.ToString();
            if (!Item.UnitConversion)
            {
                if (Item.DataType == DataTypes.VT_BOOL)
                {
                    if ((bool)Item.State == true)
                        txt = "1";
                    else
                        txt = "0";
                }
                else
                {
                    txt = MelveLor.Forms.Internals.NumToStringConverter.FormatValueString(Item.EditableState, Item.DataType, decPoint, Format.Number);
                }
            }
            else
            {
                if (Item.DataType == DataTypes.VT_BOOL)
                {
                    if ((bool)Item.State == true)
                        txt = "1";
                    else
                        txt = "0";
                }
                else
                {
                    object convValue = null;
                    if (Item.UnitConversion)
                        Item.CalculateValue(Item.EditableValue, out convValue);

                    txt = MelveLor.Forms.Internals.NumToStringConverter.FormatValueString(convValue, Item.DataType, Item.CalculatedDecPoint, Format.Number);
                }
            }

            return txt;
        }

        /// <summary>
        /// The index is a column position, and the column at the same position decides how the
        /// stored value is presented, so the column collection needs at least as many entries as
        /// the row has values.
        /// </summary>
        public object this[int index]
        {
            get
            {
                if (m_Items == null)
                    return null;

                // A null value list returns null before this check, so an out-of-range index on
                // such a row does not throw.
                if (index < 0 || index >= m_Items.Count)
                    throw new IndexOutOfRangeException();

                // For localized-text columns the stored value must be a string key, and its
                // translation is returned instead of the key.
                if (((ListViewColumn)m_Columns[index]).ColumnType == ColumnTypes.LocalizedText)
                {
                    string txt = "Invalid LocalizedText";
                    txt = MelveLor.LanguageSwitching.Localization.GetText((string)m_Items[index]);
                    return txt;
                }
                // For item-linked columns the stored value's text is an item name, looked up with
                // the column's RecipeMember and UnitConversion settings; when no item is found the
                // text "invalid" is returned.
                if (((ListViewColumn)m_Columns[index]).ColumnType == ColumnTypes.VWItem)
                {
                    if (((ListViewVWItemColumn)m_Columns[index]).Mode == ListViewVWItemColumnModes.ShowVWItemValue)
                    {
                        string txt = "invalid";
                        Item item = null;

                        item = m_parentItem.FindItemInList((string)m_Items[index].ToString(), ((ListViewVWItemColumn)m_Columns[index]).RecipeMember, ((ListViewVWItemColumn)m_Columns[index]).UnitConversion);
                        if (item != null)
                        {
                            // Example: a column with DecPoint 2 on an item without unit conversion
                            // passes 2 as the decimal count when EditableState is formatted.
                            txt = FormatItemValueText(item, ((ListViewVWItemColumn)m_Columns[index]).DecPoint);
                        }

                        return txt;
                    }
                    else if (((ListViewVWItemColumn)m_Columns[index]).Mode == ListViewVWItemColumnModes.ShowVWItemUnit)
                    {
                        string txt = "invalid";
                        Item item = null;

                        item = m_parentItem.FindItemInList((string)m_Items[index].ToString(), ((ListViewVWItemColumn)m_Columns[index]).RecipeMember, ((ListViewVWItemColumn)m_Columns[index]).UnitConversion);
                        if (item != null)
                        {
                            // Unit mode shows the found item's unit text rather than its value.
                            txt = item.UnitText;
                        }

                        return txt;
                    }
                    else
                    {
                        string txt = "invalid";
                        Item item = null;

                        item = m_parentItem.FindItemInList((string)m_Items[index].ToString(), ((ListViewVWItemColumn)m_Columns[index]).RecipeMember, ((ListViewVWItemColumn)m_Columns[index]).UnitConversion);
                        if (item != null)
                        {
                            // Any other mode shows the found item's Text.
                            txt = item.Text;
                        }

                        return txt;
                    }
                    
                }

                // Columns of any other type return the stored object unchanged.
                return m_Items[index];
            }
        }

        /// <summary>
        /// Follows the same presentation rules as the position indexer, with the column chosen by
        /// name; an unknown name makes IndexOf return -1, which throws IndexOutOfRangeException.
        /// </summary>
        public object this[string index]
        {
            get
            {
                if (m_Items == null)
                    return null;

                int x = IndexOf(index);
                if (x < 0 || x >= m_Items.Count)
                    throw new IndexOutOfRangeException();

                if (((ListViewColumn)m_Columns[x]).ColumnType == ColumnTypes.LocalizedText)
                {
                    string txt = "Invalid LocalizedText";
                    txt = MelveLor.LanguageSwitching.Localization.GetText((string)m_Items[x]);
                    return txt;
                }
                if (((ListViewColumn)m_Columns[x]).ColumnType == ColumnTypes.VWItem)
                {
                    if (((ListViewVWItemColumn)m_Columns[x]).Mode == ListViewVWItemColumnModes.ShowVWItemValue)
                    {
                        string txt = "invalid";
                        Item item = null;

                        item = m_parentItem.FindItemInList((string)m_Items[x].ToString(), ((ListViewVWItemColumn)m_Columns[x]).RecipeMember, ((ListViewVWItemColumn)m_Columns[x]).UnitConversion);
                        if (item != null)
                        {
                            txt = FormatItemValueText(item, ((ListViewVWItemColumn)m_Columns[index]).DecPoint);
                        }

                        return txt;
                    }

                    else if (((ListViewVWItemColumn)m_Columns[index]).Mode == ListViewVWItemColumnModes.ShowVWItemUnit)
                    {
                        string txt = "invalid";
                        Item item = null;

                        item = m_parentItem.FindItemInList((string)m_Items[x].ToString(), ((ListViewVWItemColumn)m_Columns[index]).RecipeMember, ((ListViewVWItemColumn)m_Columns[index]).UnitConversion);
                        if (item != null)
                        {
                            txt = item.UnitText;
                        }

                        return txt;
                    }
                    else
                    {
                        string txt = "invalid";
                        Item item = null;

                        item = m_parentItem.FindItemInList((string)m_Items[x].ToString(), ((ListViewVWItemColumn)m_Columns[x]).RecipeMember, ((ListViewVWItemColumn)m_Columns[x]).UnitConversion);
                        if (item != null)
                        {
                            txt = item.Text;
                        }

                        return txt;
                    }

                }

                return m_Items[x];
            }
        }

        /// <summary>
        /// Scans every column and keeps the last position whose Name equals the argument, so with
        /// duplicate names the later column wins; returns -1 when nothing matches.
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

        /// <summary>
        /// Yields the raw stored values, without the localization or item lookup that the indexers
        /// apply.
        /// </summary>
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
