/*
 * Keeps the columns of a ListViewBase in step with three things: a table of used column names, a
 * running total width and each column's X position. CollectionBase hooks do this work. OnInsert
 * records a given name, and OnInsertComplete names unnamed columns, sets the localized header
 * text, adds the width and repositions the columns. The set and remove hooks adjust the width the
 * same way. Removal is refused with NotAllowException while the parent list holds items, and
 * captions are refreshed from Localization when the language changes.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using MelveLor.LanguageSwitching;
using LanguageTextType = MelveLor.LanguageSwitching.TextTypes;
using MelveLor.Forms.Alarm;
using MelveLor.Forms.UserManagement;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Define Events for From ListViewColumnCollection
	/// </summary>
	public delegate void ListViewColumnCollectionChangedHandler(object sender, Int32 iIndex);

	/// <summary>
	/// This class holds all columns of the expandable list.
	/// </summary>
	public class ListViewColumnCollection : CollectionBase
	{
		#region Event

		/// <summary>
		/// Raised with the index of the inserted, replaced or removed column, or with -1 when
		/// positions, the total width or the whole collection changed.
		/// </summary>
		[Description("Wird ausgelöst, wenn eine Spalte hinzugefügt oder gelöscht wurde")]
		public event ListViewColumnCollectionChangedHandler CollectionChanged;

		[Description("Wird ausgelöst, wenn die Sprache im Projekt umgestellt wird")]
		public event LanguageChangeHandler LanguageChange;

		#endregion

		#region Member

		/// <summary>
		/// Source of language-change notifications; the constructor subscribes to it and Dispose
		/// releases and disposes it.
		/// </summary>
		private Localization m_Localization = new Localization();
		private string m_ComponentTextType = "";

		// keep all column names in a hash
		internal Hashtable myHash = new Hashtable();

		/// <summary>
		/// Running total of column widths, adjusted by the insert, set and remove hooks and rebuilt
		/// from visible columns only by RecalcWidth.
		/// </summary>
		private Int32 m_nWidth = 0;
		// reference to parent
		private ListViewBase m_parent;

		#endregion

		#region constructor/destructor

		/// <summary>
		/// The control must be a ListViewBase or the cast below throws. The caption key segment is
		/// the control's runtime type name, except that any HistoricalAlarmList, derived types
		/// included, uses AlarmList.
		/// </summary>
		public ListViewColumnCollection(Control control)
		{
			this.m_ComponentTextType = control.GetType().Name;
			// Access indirect derived element
			if (control is HistoricalAlarmList)
			{
				this.m_ComponentTextType = "AlarmList";
			}

			this.m_parent = (ListViewBase)control;
			m_Localization.LanguageChange += new LanguageChangeHandler(this.OnLanguageChange);
		}

		/// <summary>
		/// Must be the last call on the collection: it drops the name table and the parent that the
		/// insert and remove hooks read.
		/// </summary>
		public virtual void Dispose()
		{
			m_Localization.LanguageChange -= new LanguageChangeHandler(this.OnLanguageChange);		
			m_Localization.Dispose();

			if (this.myHash != null)
			{
				this.myHash.Clear();
				this.myHash = null;
			}

			this.m_parent = null;
			this.Clear();
		}

		#endregion

		#region Public Functions - Add/ This / onInsert

		/// <summary>
		/// add a column with a certain name to the collection
		/// </summary>
		/// <param name="listViewColumn"></param>
		public virtual void Add(ListViewBaseColumn listViewColumn)
		{
			// The back reference is set before the add, so it is already in place when the insert
			// hooks run.
			listViewColumn.collection = this;
			this.List.Add(listViewColumn);
		}

		/// <summary>
		/// add an array of ListViewBaseColumns to the collection.
		/// </summary>
		/// <param name="listViewColumns"></param>
		public void AddRange(ListViewBaseColumn[] listViewColumns)
		{
			foreach (ListViewBaseColumn col in listViewColumns)
			{
				col.collection = this;
				this.Add(col);
			}
		}

		/// <summary>
		/// remove a certain ListViewBaseColumn from the collection.
		/// </summary>
		/// <param name="listViewColumn"></param>
		public virtual void Remove(ListViewBaseColumn listViewColumn)
		{
			// Columns can only be removed while the parent list has no items; otherwise
			// NotAllowException is thrown and nothing changes.
			if (this.m_parent.m_ListViewItemCollection.Count > 0)
			{
				throw new NotAllowException("Column can not be deleted - ItemCollection has members");
			}
			else
			{
				this.myHash.Remove(listViewColumn.Name);
				this.List.Remove(listViewColumn);
			}
		}

		/// <summary>
		/// Also runs for removals through RemoveAt and the List view, so the same item check and
		/// name release apply to them.
		/// </summary>
		protected override void OnRemove(int index, object value)
		{
			if (this.m_parent.m_ListViewItemCollection.Count > 0)
			{
				throw new NotAllowException("Column can not be deleted - ItemCollection has members");
			}
			else
			{
				ListViewBaseColumn bvalue = (ListViewBaseColumn)value;
				this.myHash.Remove(bvalue.Name);
				base.OnRemove(index, value);
			}
		}

		/// <summary>
		/// remove every occurrence of a certain ListViewBaseColumn from the collection.
		/// </summary>
		/// <param name="listViewColumn"></param>
		public virtual void RemoveAll(ListViewBaseColumn listViewColumn)
		{
			if (this.m_parent.m_ListViewItemCollection.Count > 0)
			{
				throw new NotAllowException("Column can not be deleted - ItemCollection has members");
			}
			else
			{
				Int32 nIndex = 0;
				// IndexOf finds one occurrence at a time, so the loop repeats until none is left;
				// each RemoveAt also passes through OnRemove.
				while ((nIndex = this.List.IndexOf(listViewColumn)) != -1)
				{
					this.List.RemoveAt(nIndex);
				}
				// Only the removed column's name leaves the name table, so names still in use
				// are not handed out again to new unnamed columns.
				this.myHash.Remove(listViewColumn.Name);
			}
		}

		/// <summary>
		/// gets or sets the specified listViewColumn at a certain index.
		/// </summary>
		public virtual ListViewBaseColumn this[Int32 index]
		{
			get { return (ListViewBaseColumn)this.List[index]; }
			set { this.List[index] = value; }
		}

		/// <summary>
		/// gets or sets the specified listViewColumn named by key (not the index!).
		/// </summary>
		public virtual ListViewBaseColumn this[string index]
		{
			get
			{
				// Returns null when no column has that name; the setter then does nothing.
				Int32 nIndex = this.IndexOf(index);
				if (nIndex > -1 && nIndex < this.List.Count)
				{
					return (ListViewBaseColumn)this.List[nIndex];
				}
				else
				{
					return null;
				}
			}
			set
			{
				Int32 nIndex = this.IndexOf(index);
				if (nIndex > -1 && nIndex < this.List.Count)
				{
					this.List[nIndex] = value;
				}
			}
		}

		/// <summary>
		/// Scans all columns and keeps the last match, so with duplicate names the highest position
		/// wins; returns -1 when none matches.
		/// </summary>
		private Int32 IndexOf(string index)
		{
			Int32 iCount = -1;
			Int32 iIndex = -1;

			foreach (ListViewBaseColumn column in this.List)
			{
				iCount++;
				if (column.Name.Equals(index))
				{
					iIndex = iCount;
				}
			}
			return iIndex;
		}

		#endregion

		#region Public Properties

		[Description("Legt die Breite für alle Spalten gemeinsam fest")]
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Int32 Width
		{
			get { return this.m_nWidth; }
		}

		#endregion

		#region Private Functions

		/// <summary>
		/// Rebuilds the total from visible columns only, so visible widths 50 and 40 plus a hidden
		/// 30 give 90. An empty collection keeps its previous total, and CollectionChanged(-1) is
		/// raised only when fireChange is true.
		/// </summary>
		internal void RecalcWidth(bool fireChange)
		{
			if (this.Count > 0)
			{
				this.m_nWidth = 0;
				foreach (ListViewBaseColumn column in this.List)
				{
					if (column.Visible)
					{
						this.m_nWidth = this.m_nWidth + column.Width;
					}
				}

				if (this.CollectionChanged != null)
				{
					if (fireChange)
					{
						this.CollectionChanged(this, -1);
					}
				}
			}
		}

		/// <summary>
		/// Lays visible columns end to end. The first column gets X 0, and each visible column
		/// starts where the nearest visible column before it ends, or at 0 if there is none. Hidden
		/// columns keep their old X. Example: A 50 visible, B 30 hidden, C 40 visible gives A at 0
		/// and C at 50.
		/// </summary>
		internal void CalculateColumnsXPos()
		{
			if (this.Count > 0)
			{
				ListViewBaseColumn columna = (ListViewBaseColumn)this.List[0];
				columna.X = 0;

				for (Int32 i = 1; i <= this.List.Count - 1; i++)
				{
					columna = (ListViewBaseColumn)this.List[i];
					ListViewBaseColumn columnb = (ListViewBaseColumn)this.List[i - 1];

					if (columna.Visible && columnb.Visible)
					{
						columna.X = columnb.X + columnb.Width;
					}
					else if (!columnb.Visible && columna.Visible)
					{
						// The previous column is hidden, so walk back from i-2 toward index 0
						// looking for a visible one.
						Int32 iStartPosB = i - 2;

						if (iStartPosB >= 0)
						{
							try
							{

								columnb = (ListViewBaseColumn)this.List[iStartPosB];
								while (!columnb.Visible && iStartPosB > 0)
								{
									iStartPosB -= 1;
									columnb = (ListViewBaseColumn)this.List[iStartPosB];
								}

								if (columnb.Visible)
								{
									columna.X = columnb.X + columnb.Width;
								}
								else
								{
									columna.X = 0;
								}
							}
							catch { }
						}
						else
						{
							columna.X = 0;
						}
					}
				}

				if (this.CollectionChanged != null)
				{
					this.CollectionChanged(this, -1);
				}
			}
		}

		/// <summary>
		/// Only visible columns get new header texts; hidden ones keep the old language until their
		/// text is set again.
		/// </summary>
		private void GetColumnCaptions()
		{
			if (this.Count > 0)
			{
				foreach (ListViewBaseColumn column in this.List)
				{
					if (column.Visible)
					{
						column.SetHeaderText(this.GetColumnCaption(column));
					}
				}
			}
		}

		/// <summary>
		/// Captions are refreshed before LanguageChange is forwarded, so listeners already see the
		/// new texts.
		/// </summary>
		private void OnLanguageChange(object sender, LanguageChangeEventArgs e)
		{
			GetColumnCaptions();

			if (this.LanguageChange != null)
			{
				this.LanguageChange(sender, e);
			}
		}

		#endregion

		#region Virtual Methods

		/// <summary>
		/// Runs after the column is in the list, and after OnInsert has recorded any given name.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			ListViewBaseColumn col = (ListViewBaseColumn)this.List[index];

			// Name assigned?
			if (col.Name == "")
			{
				// An unnamed column takes the lowest ColumnN not in the name table, so with
				// Column0 and Column1 taken it becomes Column2. Recording it stops the next
				// unnamed column from getting the same name.
				Int32 nCol = 0;
				string ColName = "Column" + nCol.ToString();
				while (this.myHash.ContainsKey(ColName))
				{
					nCol++;
					ColName = "Column" + nCol.ToString();
				}

				col.Name = ColName;

				this.myHash.Add(col.Name, col.Name);
			}

			col.SetHeaderText(this.GetColumnCaption(col));

			// The width is added whether or not the column is visible.
			this.m_nWidth = this.m_nWidth + col.Width;

			// CalculateColumnsXPos raises CollectionChanged(-1) itself, so handlers see -1 first
			// and then the insert index.
			CalculateColumnsXPos();

			if (this.CollectionChanged != null)
			{
				this.CollectionChanged(this, index);
			}
		}

		/// <summary>
		/// Picks the caption key by column type. ListViewColumn gets no caption, and
		/// UserManagementListColumn uses Dialogs.UserManagement.hdr plus the column's ToString.
		/// Every other type uses Components.&lt;text type&gt;.&lt;ToString&gt;, e.g.
		/// Components.AlarmList.&lt;column&gt; for a HistoricalAlarmList.
		/// </summary>
		private string GetColumnCaption(ListViewBaseColumn col)
		{
			if ((col as ListViewColumn) != null)
			{
				return "";
			}
			else if ((col as UserManagementListColumn) != null)
			{
				return Localization.GetText(LanguageTextType.Dialog, string.Format("Dialogs.UserManagement.hdr{0}", col.ToString()));
			}
			else if ((col as HistoricalAlarmListColumn) != null)
			{
				return Localization.GetText(LanguageTextType.Dialog, string.Format("Components.{0}.{1}", this.m_ComponentTextType, col.ToString()));
			}
			else
			{
				return Localization.GetText(LanguageTextType.Dialog, string.Format("Components.{0}.{1}", this.m_ComponentTextType, col.ToString()));
			}

		}

		/// <summary>
		/// Swaps the old column's width for the new one's in the total and recaptions the new
		/// column.
		/// </summary>
		protected override void OnSetComplete(Int32 index, object oldValue, object newValue)
		{
			ListViewBaseColumn col = (ListViewBaseColumn)this.List[index];
			col.SetHeaderText(this.GetColumnCaption(col));

			this.m_nWidth = this.m_nWidth - ((ListViewBaseColumn)oldValue).Width;
			this.m_nWidth = this.m_nWidth + col.Width;

			CalculateColumnsXPos();

			if (this.CollectionChanged != null)
			{
				this.CollectionChanged(this, index);
			}
		}

		/// <summary>
		/// Subtracts the removed column's width and closes the gap in the X positions.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			this.m_nWidth = this.m_nWidth - ((ListViewBaseColumn)value).Width;

			CalculateColumnsXPos();

			if (this.CollectionChanged != null)
			{
				this.CollectionChanged(this, index);
			}

		}

		/// <summary>
		/// Clear does not pass through the per-item remove hooks, so the total is reset here; X
		/// positions are not recalculated.
		/// </summary>
		protected override void OnClearComplete()
		{
			this.m_nWidth = 0;

			if (this.CollectionChanged != null)
			{
				this.CollectionChanged(this, -1);
			}

		}

		/// <summary>
		/// Runs before the list insert. A given name goes into the name table once, so later
		/// unnamed columns skip it; an empty name is left for OnInsertComplete.
		/// </summary>
		protected override void OnInsert(Int32 index, object value)
		{
			ListViewBaseColumn col = (ListViewBaseColumn)value;

			if (col.Name != "")
			{
				if (!this.myHash.Contains(col.Name))
				{
					this.myHash.Add(col.Name, col.Name);
				}
			}

			base.OnInsert(index, value);
		}

		#endregion

		/// <summary>
		/// Joins the columns' ToString with "; " and cuts the leading separator: columns A and B
		/// give "; A; B", then "A; B". An empty collection gives an empty string.
		/// </summary>
		public override string ToString()
		{
			string sRet = "";
			foreach (ListViewBaseColumn column in this.List)
			{
				sRet += "; " + column.ToString();
			}
			if (sRet.Length > 0)
			{
				sRet = sRet.Substring(2);//cut first ; 
			}
			return sRet;
		}
	}
}
