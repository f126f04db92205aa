/*
 * Holds the rows of a ListViewBase, optionally indexed by key in a Hashtable, and adds or
 * subtracts each counted row's height in the owner's list height and vertical scroll maximum.
 * Every Add and Insert overload runs setItem first, which ties the row to the owner, pads its
 * cells to the column count, measures its height and adds it to both totals. The removal methods
 * drop the key entry, take the row out and subtract its height through ShrinkList. When the
 * removed row was selected, they also reset the owner's selection to -1 and notify it.
 * SortableList hands out the underlying ArrayList directly.
 */
using System;
using System.Collections;

namespace MelveLor.Forms.Internals
{
	public class ListViewItemCollection: CollectionBase
	{
		/// <summary>
		/// Owning list, set by the constructor, read by setItem and the removal methods, and
		/// cleared by Dispose.
		/// </summary>
		private ListViewBase myList;

		// item - collection
		private Hashtable myHash = new Hashtable();

		#region Constructor
		
		public ListViewItemCollection(ListViewBase list)
		{	
			myList = list;
		}

		/// <summary>
		/// Empties the list without adjusting the owner's heights or selection, then drops the key
		/// table and the owner, which the other methods read.
		/// </summary>
		public void Dispose()
		{
			while (this.List.Count > 0)
			{
				ListViewBaseItem lvi = (ListViewBaseItem)this.List[0];

				if (this.myHash.ContainsValue(lvi.Key))
				{
					this.myHash.Remove(lvi.Key);
				}
				this.List.RemoveAt(0);
			}
			if (this.myHash != null)
			{
				this.myHash.Clear();
				this.myHash = null;
			}
			myList = null;
			base.Clear();
		}

		#endregion

		#region set

		/// <summary>
		/// Index becomes the row count before the add, which is the item's position when appended.
		/// Cells are padded with nulls to the column count, so with 3 columns and 1 cell two nulls
		/// are appended. The height is measured with a temporary Graphics and added to both totals,
		/// and the scroll position returns to the top.
		/// </summary>
		private void setItem(ref ListViewBaseItem listViewItem)
		{			
			// set the new Items Index
			listViewItem.Index = this.List.Count;
			listViewItem.m_listView = myList;
				
			if (listViewItem.Item == null)
			{
				listViewItem.Item = new System.Collections.ArrayList();
			}

			System.Collections.ArrayList item = (System.Collections.ArrayList)listViewItem.Item;
			while (item.Count < myList.Columns.Count)
			{
				item.Add(null);
			}

			System.Drawing.Graphics g =	this.myList.CreateGraphics();
			listViewItem.CalcHeight(g, this.myList.Font, this.myList.ItemHeight, true);
			g.Dispose();
			
			this.myList.m_VScrollBar.Maximum = this.myList.m_VScrollBar.Maximum + listViewItem.Height;
			this.myList.m_nListHeight = this.myList.m_nListHeight + listViewItem.Height;

			this.myList.m_VScrollBar.Value = 0;
		}

		public void Add(ListViewBaseItem listViewItem)
		{
			setItem(ref listViewItem);
				
			// add the item
			this.List.Add(listViewItem);
		}

		/// <summary>
		/// The key goes into the table only after the row is added and counted; Hashtable.Add
		/// throws on a null or duplicate key at that point.
		/// </summary>
		public void Add(object key, ListViewBaseItem listViewItem)
		{
			listViewItem.setKey(key);
			setItem(ref listViewItem);
				
			// add the item
			Int32 nIndex = this.List.Add(listViewItem);
			this.myHash.Add(key, this.List[nIndex]);
		}

		public void Add(ListViewBaseItem listViewItem, object tag)
		{
			listViewItem.Tag = tag;
			setItem(ref listViewItem);
				
			// add the item
			this.List.Add(listViewItem);
		}

		public void Add(object key, ListViewBaseItem listViewItem, object tag)
		{
			listViewItem.setKey(key);
			listViewItem.Tag = tag;
			setItem(ref listViewItem);
				
			// add the item
			Int32 nIndex = this.List.Add(listViewItem);
			this.myHash.Add(key, this.List[nIndex]);
		}

		/// <summary>
		/// Each element goes through Add without a key or tag.
		/// </summary>
		public void AddRange(ListViewBaseItem[] listViewItems)
		{
			foreach (ListViewBaseItem lvi in listViewItems)
			{
				ListViewBaseItem item = lvi;

				Add(item);
			}
		}

		public void Insert(Int32 index, ListViewBaseItem listViewItem)
		{
			setItem(ref listViewItem);

			// Out-of-range positions are clamped: with 3 rows, 10 becomes 3 (append) and -2
			// becomes 0.
			if (index >= this.List.Count) 
			{ 
				index = this.List.Count; 
			}

			if (index < 0) 
			{ 
				index = 0; 
			}

			this.List.Insert(index, listViewItem);

		}

		public void Insert(Int32 index, object key, ListViewBaseItem listViewItem)
		{
			listViewItem.setKey(key);
			setItem(ref listViewItem);
			
			if (index >= this.List.Count) 
			{ 
				index = this.List.Count; 
			}

			if (index < 0) 
			{ 
				index = 0; 
			}

			this.List.Insert(index, listViewItem);
			// The key maps to the inserted row; a null or duplicate key throws here, after the row
			// is already inserted.
			this.myHash.Add(key, this.List[index]);

		}

		public void Insert(Int32 index, ListViewBaseItem listViewItem, object tag)
		{
			listViewItem.Tag = tag;
			setItem(ref listViewItem);
			
			if (index >= this.List.Count) 
			{ 
				index = this.List.Count; 
			}

			if (index < 0) 
			{ 
				index = 0; 
			}

			this.List.Insert(index, listViewItem);

		}

		public void Insert(Int32 index, object key, ListViewBaseItem listViewItem, object tag)
		{	
			listViewItem.setKey(key);
			listViewItem.Tag = tag;
			setItem(ref listViewItem);
			
			if (index >= this.List.Count) 
			{ 
				index = this.List.Count; 
			}
			if (index < 0) 
			{ 
				index = 0; 
			}
			
			this.List.Insert(index, listViewItem);
			this.myHash.Add(key, this.List[index]);

		}

		#endregion

		/// <summary>
		/// Takes a removed height off the list's stored height and off its scroll maximum; the
		/// maximum is only reduced while it is positive, so it does not go negative from a plain
		/// subtraction.
		/// </summary>
		private void ShrinkList(int nHeight)
		{
			if (myList.m_VScrollBar.Maximum > 0)
			{
				myList.m_VScrollBar.Maximum = myList.m_VScrollBar.Maximum - nHeight;
			}
			myList.m_nListHeight = myList.m_nListHeight - nHeight;
		}

		#region Clear
		
		/// <summary>
		/// Row heights are taken off the scroll maximum and list height here.
		/// </summary>
		public void Clear()
		{
			if (null != myList)
			{
				foreach (ListViewBaseItem lvi in this.List)
				{
					ShrinkList(lvi.Height);
				}
			}
			this.myHash.Clear();
			base.Clear();

			if (null != myList)
			{
				// The selection is reset and announced only after the rows are gone.
				myList.SelectedIndex = -1;
				myList.CallSelectedIndexChanged(-1);
				myList.Invalidate();
			}
		}

		#endregion

		#region remove

		/// <summary>
		/// remove by Key
		/// </summary>
		/// <param name="key"></param>
		public void Remove(object key)
		{
			// An unknown or null key, or any lookup failure, leaves the collection unchanged.
			ListViewBaseItem lvi=null;
			
			try
            {
                if (key != null && myHash.Count > 0 && myHash.ContainsKey(key))
                {
                    lvi = (ListViewBaseItem)myHash[key];
                    myHash.Remove(key);
                }
            }
            catch
            { }
			
			if (lvi == null)
            {
                return;
            }

			// A selected row clears the owner's selection before it is removed, and the change is
			// announced after, once the list is shorter.
			if (lvi.Selected)
			{
				myList.SelectedIndex = -1;
				this.List.Remove(lvi);
				myList.CallSelectedIndexChanged(-1);
			}
			else
			{
				this.List.Remove(lvi);
			}

			if (myList != null)
			{
				ShrinkList(lvi.Height);
				myList.Invalidate();
			}
		}

		/// <summary>
		/// remove by object
		/// </summary>
		/// <param name="listViewItem"></param>
		public void Remove(ListViewBaseItem listViewItem)
		{
			// The key entry is dropped if present, and List.Remove then takes the row itself out
			// of the list.
			try
			{
				if (listViewItem.Key != null && myHash.Count > 0 && myHash.ContainsKey(listViewItem.Key))
				{
					myHash.Remove(listViewItem.Key);
				}
			}
			catch
			{}
			if (listViewItem.Selected)
			{
				myList.SelectedIndex = -1;
				this.List.Remove(listViewItem);
				myList.CallSelectedIndexChanged(-1);
			}
			else
			{
				this.List.Remove(listViewItem);
			}

			if (myList != null)
			{
				ShrinkList(listViewItem.Height);
				myList.Invalidate();
			}
		}	

		/// <summary>
		/// remove by index as Int32
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt(Int32 index)
		{
			// Positions outside 0..Count-1 are ignored. The height is read before removal and
			// failures inside are swallowed, so ShrinkList still runs with whatever height was
			// read.
			if (index >= 0 && index < this.List.Count) 
			{
				Int32 iHeight = 0;

				try
				{
					ListViewBaseItem lvi = (ListViewBaseItem)this.List[index];
					if (lvi != null)
					{
						iHeight = lvi.Height;
					}
					
					try
					{
						if (lvi.Key != null && myHash.Count > 0 && myHash.ContainsKey(lvi.Key))
						{
							myHash.Remove(lvi.Key);
						}
					}
					catch
					{}

					if (lvi.Selected)
					{
						myList.SelectedIndex = -1;
						this.List.RemoveAt(index);
						myList.CallSelectedIndexChanged(-1);
					}
					else
					{
						this.List.RemoveAt(index);
					}
				}
				catch
				{
				}

				if (myList != null)
				{
					ShrinkList(iHeight);
					myList.Invalidate();
				}
			}

		}	
	
		/// <summary>
		/// remove all from specified object
		/// </summary>
		/// <param name="listViewItem"></param>
		public void RemoveAll(ListViewBaseItem listViewItem)
		{
			// Removes every occurrence and adds the item's height once per occurrence, so an
			// 18-pixel row listed twice shrinks the totals by 36. The selection is reset once,
			// after the loop.
			Int32 nIndex = 0;
			bool bSelected = false;
			Int32 iHeight = 0;
			while ((nIndex = this.List.IndexOf(listViewItem)) != -1)
			{
				try
				{
					if (listViewItem.Key != null && myHash.Count > 0 && myHash.ContainsKey(listViewItem.Key))
					{
						myHash.Remove(listViewItem.Key);
					}
				}
				catch
				{}
	
				if (listViewItem.Selected)
				{
					bSelected = true;
				}
				iHeight = iHeight + listViewItem.Height;
				this.List.RemoveAt(nIndex);
			}
			
			if (bSelected)
			{
				myList.SelectedIndex = -1;
				myList.CallSelectedIndexChanged(-1);
			}

			if (myList != null)
			{
				ShrinkList(iHeight);
				myList.Invalidate();
			}
		}

		/// <summary>
		/// Like the overload taking a ListViewBaseItem, but the cast is inside the try. An object
		/// that is not a row is still removed from the list without adding to the height.
		/// </summary>
		public void RemoveAll(object obj)
		{
			Int32 nIndex = 0;
			bool bSelected = false;
			Int32 iHeight = 0;
			while ((nIndex = this.List.IndexOf(obj)) != -1)
			{
				try
				{
					ListViewBaseItem lvi = (ListViewBaseItem)obj;
					iHeight = iHeight + lvi.Height;
					if (lvi.Key != null && this.myHash.ContainsKey(lvi.Key))
					{
						this.myHash.Remove(lvi.Key);
					}
					if (lvi.Selected)
					{
						bSelected = true;
					}
				}
				catch
				{}
				this.List.RemoveAt(nIndex);
			}

			if (bSelected)
			{
				myList.SelectedIndex = -1;
				myList.CallSelectedIndexChanged(-1);
			}

			if (myList != null)
			{
				ShrinkList(iHeight);
				myList.Invalidate();
			}
		}

		#endregion remove

		#region get/set

		/// <summary>
		/// Out-of-range positions read as null, and writes to them are ignored. A write replaces
		/// the row without setItem, so the new row is not measured and the height totals stay as
		/// they were.
		/// </summary>
		public ListViewBaseItem this[Int32 index]
		{
			get
			{
				if (index >= this.List.Count) 
				{ 
					return null;
				}

				if (index < 0) 
				{ 
					return null;
				}
				
				return (ListViewBaseItem)this.List[index];
			}
			set
			{
				if (index >= this.List.Count) 
				{ 
					return; 
				}
				
				if (index < 0) 
				{ 
					return; 
				}
				
				List[index] = value;
			}
		}
		
		/// <summary>
		/// Returns null for a null key, an empty table or a key that is not present.
		/// </summary>
		public ListViewBaseItem this[object key]
		{
			get
			{
				if (key != null && myHash.Count > 0)
				{
					try
					{
						if (this.myHash.ContainsKey(key))
						{
							return (ListViewBaseItem)this.myHash[key];
						}
					}
					catch
					{}
				}

				return null;
			}
			// Replaces the row in the key table and in the list.
			set
			{
				// Only existing keys are replaced; an unknown key is ignored rather than added.
				if (key != null && myHash.Count > 0)
				{
					try
					{
						if (this.myHash.ContainsKey(key))
						{
							Int32 nIndex = this.List.IndexOf(this.myHash[key]);
							if (nIndex != -1)
							{
								// The new row is prepared and counted like any inserted row.
								this.RemoveAt(nIndex);
								this.Insert(nIndex, key, value);
							}
							this.myHash[key] = value;
						}
					}
					catch
					{}
				}
			}
		}

        /// <summary>
        /// Exposes the inner ArrayList itself. Changes made through it skip the CollectionBase
        /// hooks and the key table, and item Index values are not renumbered.
        /// </summary>
        internal ArrayList SortableList
        {
            get
            {
                return this.InnerList;
            }
        }

		#endregion
	}
}
