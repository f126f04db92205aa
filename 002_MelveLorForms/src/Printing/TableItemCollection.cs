using System;
using System.Collections;
using System.Drawing;
namespace MelveLor.Forms.Printing
{
	/// <summary>
	/// Raeprasentiert eine Liste von Elementen fuer die Printing.Table
	/// </summary>
	public class TableItemCollection : CollectionBase
	{
		Table myList;
		Hashtable myHash = new Hashtable();

		public TableItemCollection(Table list)
		{

			// Pass in a Parent instance.
			myList = list;
		}

		public void Dispose()
		{
			while (List.Count > 0)
			{
				TableItem myitem = ((TableItem)List[0]);
				if (myHash.ContainsValue(myitem.Key))
				{
					myHash.Remove(myitem.Key);
				}
				List.RemoveAt(0);
			}
			if (myHash != null)
			{
				myHash.Clear();
				myHash = null;
			}
			myList = null;
			base.Clear();
		}

		/// <summary>
		/// Prepares an item before it is stored: sets its index, attaches the table, pads its cell
		/// list with nulls to the column count and measures its height. Needs a live table, because
		/// it creates a Graphics from it.
		/// </summary>
		private void setItem(ref TableItem tableItem)
		{
			// Index is the count before adding, so after Insert it can differ from the item's real
			// position.
			tableItem.Index = List.Count;
			tableItem.m_table = myList;

			if (tableItem.Item == null)
			{
				tableItem.Item = new ArrayList();
			}

			ArrayList itemiitem = (ArrayList)tableItem.Item;
			//the items contains the list of the column strings
			//if there are not enough string for all columns fill them with null
			while (itemiitem.Count < myList.Columns.Count)
			{
				itemiitem.Add(null);
			}

			Graphics grap = this.myList.CreateGraphics();
			tableItem.CalcHeight(grap, myList.Font, myList.ItemHeight, true);
			grap.Dispose();
		}

		/// <summary>
		/// Add a new TableItem to the collection
		/// </summary>
		/// <param name="tableItem">the Itemobject</param>
		public void Add(TableItem tableItem)
		{

			setItem(ref tableItem);
			List.Add(tableItem);
		}

		/// <summary>
		/// Add a new TableItem to the collection with an specific key
		/// </summary>
		/// <param name="key">the key for the item. For as key should by clue string.</param>
		/// <param name="tableItem">the item object</param>
		public void Add(object key, TableItem tableItem)
		{
			tableItem.setKey(key);


			setItem(ref tableItem);
			int actualIndex = List.Add(tableItem);
			// Hashtable.Add throws on a duplicate key; the item is already in the list at that
			// point, so it stays there without a key entry.
			myHash.Add(key, List[actualIndex]);

		}

		/// <summary>
		/// hinzufuegen mit einem Tag Objekt
		/// </summary>
		/// <param name="tableItem"></param>
		/// <param name="tag"></param>
		public void Add(TableItem tableItem, object tag)
		{
			tableItem.Tag = tag;


			setItem(ref tableItem);
			List.Add(tableItem);
		}
		/// <summary>
		/// hinzufuegen mit einem Key und Tag Objekt
		/// </summary>
		/// <param name="key"></param>
		/// <param name="tableItem"></param>
		/// <param name="tag"></param>
		public void Add(object key, TableItem tableItem, object tag)
		{
			tableItem.setKey(key);
			tableItem.Tag = tag;

			setItem(ref tableItem);
			int actualIndex = List.Add(tableItem);
			myHash.Add(key, List[actualIndex]);
		}

		/// <summary>
		/// hinzufuegen eines gesamten arrays
		/// </summary>
		/// <param name="tableItems"></param>
		public void AddRange(TableItem[] tableItems)
		{
			TableItem myitem;
			foreach (TableItem item in tableItems)
			{
				myitem = item;
				// Add runs setItem again, so each item is prepared twice.
				setItem(ref myitem);
				Add(myitem);
			}
		}

		/// <summary>
		/// einfügen eines Items an einer bestimmten Stelle
		/// </summary>
		/// <param name="index"></param>
		/// <param name="tableItem"></param>
		public void Insert(int index, TableItem tableItem)
		{
			setItem(ref tableItem);

			// Check for out of range
			if (index >= List.Count) index = List.Count;
			if (index < 0) index = 0;
			List.Insert(index, tableItem);
		}

		/// <summary>
		/// einfügen eines Items an einer bestimmten Stelle
		/// </summary>
		/// <param name="index"></param>
		/// <param name="key"></param>
		/// <param name="tableItem"></param>
		public void Insert(int index, object key, TableItem tableItem)
		{
			tableItem.setKey(key);

			setItem(ref tableItem);

			// Check for out of range
			if (index >= List.Count) index = List.Count;
			if (index < 0) index = 0;
			List.Insert(index, tableItem);
			// After a duplicate key exception the item remains inserted in the list.
			myHash.Add(key, List[index]);
		}

		/// <summary>
		/// einfügen eines Items an einer bestimmten Stelle
		/// </summary>
		/// <param name="index"></param>
		/// <param name="tableItem"></param>
		/// <param name="tag"></param>
		public void Insert(int index, TableItem tableItem, object tag)
		{
			tableItem.Tag = tag;

			setItem(ref tableItem);

			// Check for out of range
			if (index >= List.Count) index = List.Count;
			if (index < 0) index = 0;
			List.Insert(index, tableItem);
		}

		/// <summary>
		/// einfügen eines Items an einer bestimmten Stelle
		/// </summary>
		/// <param name="index"></param>
		/// <param name="key"></param>
		/// <param name="tableItem"></param>
		/// <param name="tag"></param>
		public void Insert(int index, object key, TableItem tableItem, object tag)
		{
			tableItem.setKey(key);
			tableItem.Tag = tag;

			setItem(ref tableItem);

			// Check for out of range
			if (index >= List.Count) index = List.Count;
			if (index < 0) index = 0;
			List.Insert(index, tableItem);
			myHash.Add(key, List[index]);
		}

		/// <summary>
		/// entfernt alle Items aus der Liste
		/// </summary>
		public new void Clear()
		{
			// Key table and list are cleared together so no key points to a removed item.
			myHash.Clear();
			base.Clear();
			if (myList != null) myList.Invalidate();
		}

		/// <summary>
		/// entf. ein Item an einer bestimmten Key-Stelle
		/// </summary>
		/// <param name="key"></param>
		public void Remove(object key)
		{
			TableItem tableItem = null;

			try
			{
				// Items not found by key leave the list unchanged.
				if ((key != null) && (myHash.Count > 0) && myHash.ContainsKey(key))
				{
					tableItem = (TableItem)myHash[key];
					myHash.Remove(key);

				}
			}
			catch
			{
			}
			if (tableItem == null) return;

			if (tableItem.Selected)
			{
				List.Remove(tableItem);
			}
			else
			{
				List.Remove(tableItem);
			}
			if (myList != null) myList.Invalidate();

		}

		/// <summary>
		/// entf. ein bestimmtes Item
		/// </summary>
		/// <param name="tableItem"></param>
		public void Remove(TableItem tableItem)
		{
			try
			{
				if (tableItem.Key != null && (myHash.Count > 0) && myHash.ContainsKey(tableItem.Key))
				{
					myHash.Remove(tableItem.Key);

				}
			}
			catch
			{
			}
			if (tableItem.Selected)
			{
				List.Remove(tableItem);
			}
			else
			{
				List.Remove(tableItem);
			}
			if (myList != null) myList.Invalidate();

		}

		/// <summary>
		/// Hiermit kann ein Item an einer definierten Stelle entfernt werden
		/// </summary>
		/// <param name="index"></param>
		public new void RemoveAt(int index)
		{
			// Invalid indexes are ignored without redraw.
			if (index < 0 || index >= List.Count) return;

			try
			{
				TableItem tableItem = (TableItem)List[index];
				try
				{
					if ((tableItem.Key != null) && (myHash.Count > 0) && myHash.ContainsKey(tableItem.Key))
					{
						myHash.Remove(tableItem.Key);
					}
				}
				catch
				{
				}

				if (tableItem.Selected)
				{
					List.RemoveAt(index);
				}
				else
				{
					List.RemoveAt(index);
				}
			}
			catch
			{
			}

			if (myList != null) myList.Invalidate();
		}

		/// <summary>
		/// Hiermit kann man alle Vorkommen eines TableItems entfernen
		/// </summary>
		/// <param name="tableItem"></param>
		public void RemoveAll(TableItem tableItem)
		{
			int index;
			// Removes every occurrence, since the same item may have been added more than once.
			while ((index = List.IndexOf(tableItem)) != -1)
			{
				try
				{
					if (tableItem.Key != null && (myHash.Count > 0) && myHash.ContainsKey(tableItem.Key))
					{
						myHash.Remove(tableItem.Key);
					}
				}
				catch
				{
				}

				List.RemoveAt(index);
			}

			if (myList != null) myList.Invalidate();
		}

		/// <summary>
		/// Hiermit kann man alle Vorkommen eines Objects entfernen
		/// </summary>
		/// <param name="obj"></param>
		public void RemoveAll(object obj)
		{
			int index;
			while ((index = List.IndexOf(obj)) != -1)
			{
				try
				{
					TableItem tableItem = (TableItem)obj;
					if (tableItem.Key != null && myHash.ContainsKey(tableItem.Key))
					{
						myHash.Remove(tableItem.Key);
					}
				}
				catch
				{
				}
				List.RemoveAt(index);
			}

			if (myList != null) myList.Invalidate();
		}

		/// <summary>
		/// setzt oder liefert ein TableItem an einer bestimmten Stelle
		/// </summary>
		public TableItem this[int index]
		{  // Indexer declaration
			get
			{
				// Out-of-range reads return null instead of throwing; writes are ignored.
				if (index >= List.Count) return null;
				if (index < 0) return null;
				return ((TableItem)List[index]);
			}
			set
			{
				// Replacing by index does not update the key table, so the old item stays
				// reachable by key.
				if (index >= List.Count) return;
				if (index < 0) return;
				List[index] = value;
			}

		}

		/// <summary>
		/// liefert ein Item der Liste über den key
		/// </summary>
		public TableItem this[object key]
		{
			get
			{
				if (key != null && myHash.Count > 0)
				{
					try
					{
						if (myHash.ContainsKey(key))
						{
							return ((TableItem)myHash[key]);
						}
					}
					catch
					{
					}
				}
				return null;
			}
			set
			{
				// Only keys already present can be set; new keys are never added this way.
				if (key != null && myHash.Count > 0)
				{
					try
					{
						if (myHash.ContainsKey(key))
						{
							int oldIndex = List.IndexOf(myHash[key]);
							if (oldIndex >= 0) List[oldIndex] = value;
							myHash[key] = value;
							if (myList != null) myList.Invalidate();
						}
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// Exposes the inner list directly so sorting reorders items without going through the
		/// collection's Insert or Remove paths.
		/// </summary>
		internal ArrayList SortableTable
		{
			get
			{
				return base.InnerList;
			}
		}
	}

	/// <summary>
	/// Enumerator that yields nothing: MoveNext is always false and Current always null.
	/// </summary>
	internal class EmptyEnumerator : IEnumerator
	{

		// Empty constructor
		internal EmptyEnumerator()
		{
		}

		// Implement the IEnumerator interface
		public bool MoveNext()
		{
			return false;
		}
		public void Reset()
		{
		}
		public object Current
		{
			get
			{
				return null;
			}
		}
	}
}
