/*
 * Holds a table's columns, keeps their total width and horizontal positions up to date, gives each
 * a localized header, and raises CollectionChanged on changes. Every insert, replace, remove and
 * clear passes through the CollectionBase callbacks. These adjust the width, recompute X positions
 * and raise the event with the affected index, or with -1 for the whole collection. A hashtable of
 * names is used to pick free default names for unnamed columns. On a language change, the captions
 * of visible columns are re-read and the event is forwarded; Dispose unhooks this and empties the
 * collection.
 */
#region Using

using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;

using MelveLor.LanguageSwitching;
using MelveLor.Forms.Printing.Alarm;
using MelveLor.Forms.Printing.Recipe;
using MelveLor.Internals;

#endregion

namespace MelveLor.Forms.Printing
{
	/// <summary>
	/// The column collection
	/// </summary>
	public class TableColumnCollection : CollectionBase
	{

		#region private fields

		/// <summary>
		/// A running sum kept by the callbacks, which add or subtract a column's width without
		/// checking Visible. RecalcWidth rebuilds it from visible columns only.
		/// </summary>
		int m_nWidth;
		Table m_parent;
        Localization m_Localization = new Localization();
        String m_ComponentTextType = "";

		/// <summary>
		/// Names in use, each stored as both key and value. It is read only to pick free ColumnN
		/// names in OnInsertComplete.
		/// </summary>
		internal Hashtable myHash = new Hashtable();
		#endregion
		#region events
		/// <summary>
        /// Wird ausgelöst, wenn eine Spalte hinzugefügt oder gelöscht wurde   
        /// </summary>
        [Description("Wird ausgelöst, wenn eine Spalte hinzugefügt oder gelöscht wurde")]
        public event TableColumnCollectionChangedHandler CollectionChanged;
		/// <summary>
        /// Wird ausgelöst, wenn die Sprache im Projekt umgestellt wird 
        /// </summary>
        [Description("Wird ausgelöst, wenn die Sprache im Projekt umgestellt wird")]
        public event LanguageChangeHandler LanguageChange;
		#endregion
		#region public properties

		/// <summary>
		/// Class constructor
		/// </summary>
		public TableColumnCollection(System.Windows.Forms.Control control)
		{
            // The text type is the localization key prefix for plain columns: the control's type
            // name, replaced by AlarmList or RecipeList for those two tables. The control must be
            // a Table, or the cast below throws.
            m_ComponentTextType = control.GetType().Name;
            if (control is HistoricalAlarmTable)
            {
                m_ComponentTextType = "AlarmList";
            }
            if (control is RecipeTable)
            {
                m_ComponentTextType = "RecipeList";
            }
			m_parent = (Table)control;
            m_Localization.LanguageChange += new LanguageChangeHandler(this.OnLanguageChange);
		}

        /// <summary>
        /// Performes the disposing of the internal used references.
        /// Called from the parent control during its dispose method.
        /// Same behavior like own IDisponseable interface.
        /// </summary>
		public virtual void Dispose()
		{
            m_Localization.LanguageChange -= this.OnLanguageChange;
            m_Localization.Dispose();

            if(myHash != null)
			{
				myHash.Clear();
				myHash = null;
			}

			m_parent = null;
			// Clear comes last; it raises CollectionChanged with -1 through OnClearComplete, which
			// does not use the name hash.
			Clear();
		}


		/// <summary>
		/// Adds a new column to the collection
		/// </summary>
		public virtual void Add(TableColumn tableColumn)
		{
			// The back-reference is set before List.Add, which runs OnInsert and then
			// OnInsertComplete.
			tableColumn.collection = this;
			List.Add(tableColumn);
		}

		public void AddRange(TableColumn[] tableColumns)
		{
			foreach (TableColumn col in tableColumns)
			{
				col.collection = this;
				this.Add(col);
			}

		}
		/// <summary>
		/// Removes the column from the collection
		/// </summary>
		public virtual void Remove(TableColumn tableColumn)
		{
            // List.Remove also calls OnRemove, which removes the name a second time; removing a
            // missing key from a Hashtable does nothing.
            myHash.Remove(tableColumn.Name);
			List.Remove(tableColumn);
		}

		/// <summary>
		/// Callback of the CollectionBase
		/// </summary>
		protected override void OnRemove(int index, object value)
		{
			TableColumn tc = (TableColumn)value;
			myHash.Remove(tc.Name);
			base.OnRemove (index, value);
		}
		/// <summary>
		/// Removes all instances of the column from the collection
		/// </summary>
		public virtual void RemoveAll(TableColumn tableColumn)
		{
			int i = 0;

			// Removes every occurrence of the same instance, then clears the whole name hash,
			// including names of columns still in the list.
			while ((i = List.IndexOf(tableColumn)) != -1)
			{
				List.RemoveAt(i);
			}
			myHash.Clear();
		}

		/// <summary>
		/// Gets/Sets a column in the collection
		/// </summary>
        [Description("Zugriff auf ein Element der Auflistung")]
        public virtual TableColumn this[int index]
		{
			get
			{
				return (TableColumn)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Gets/Sets a column in the collection
		/// </summary>
		public virtual TableColumn this[string index]
		{
			get
			{
				// Returns null when no column has that name, and the setter then does nothing.
				int pos = IndexOf(index);
				if (pos > -1 && pos < List.Count)
				{
					return (TableColumn)List[pos];
				}
				else
				{
					return null;
				}
			}
			set
			{
				int pos = IndexOf(index);
				if (pos > -1 && pos < List.Count)
				{
					List[pos] = value;
				}
			}
		}

		/// <summary>
		/// Matching is case-sensitive, and with duplicate names the last match wins: for names A,
		/// B, A, looking up A gives 2.
		/// </summary>
		private int IndexOf(string index)
		{
			int i=-1;
			int indOf=-1;
			foreach (TableColumn col in List)
			{
				i++;
				if (col.Name.Equals(index))
					indOf=i;
			}
			return indOf;
		}


		/// <summary>
		/// Width of the collection of columns
		/// </summary>
		[Description("Legt die Breite für alle Spalten gemeinsam fest")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Width
		{
			get{return m_nWidth;}
		}
		#endregion

		#region public behavier
		/// <summary>
		/// Does nothing on an empty collection, so the width keeps its old value. The event fires
		/// only when fireChange is set.
		/// </summary>
		internal void RecalcWidth(bool fireChange)
		{
			if (Count > 0)
			{
				m_nWidth = 0;
				foreach(TableColumn col in this)
				{
					if (col.Visible)
						m_nWidth += col.Width;
				}

				if (CollectionChanged != null)
				{
					if (fireChange)
						CollectionChanged(this, -1);
				}

			}
		}
		
		/// <summary>
		/// The first column sits at 0 even when hidden, and a hidden column keeps its old X. A
		/// visible column follows the nearest visible column before it: A 100 wide and visible, B
		/// 50 wide and hidden, C 80 wide and visible give A at 0 and C at 100.
		/// </summary>
		internal void CalculateColumnsXPos()
		{
			if (Count <= 0) return;
			TableColumn col = (TableColumn)List[0];
			col.X = 0;

			for (int i = 1; i <= List.Count-1; i++)
			{
				col = (TableColumn)List[i];
				TableColumn lastCol = (TableColumn)List[i - 1];
				
				if (col.Visible && lastCol.Visible)
				{
					col.X = lastCol.X + lastCol.Width;
				}
				else if (!lastCol.Visible && col.Visible)
				{
					int j = i - 2;
					if (j >= 0)
					{
						try
						{
							lastCol = (TableColumn)List[j];
							while (!lastCol.Visible && j > 0)
							{
								j--;							
								lastCol = (TableColumn)List[j];
							}
							if (lastCol.Visible)
							{
								col.X = lastCol.X + lastCol.Width;
							}
							else
							{
								col.X = 0;
							}
						}
						catch
						{
						}
					}
					else
					{
						col.X = 0;
					}
				}
			}
			// Fires even when nothing moved. Each insert, set or remove therefore raises
			// CollectionChanged twice: first with -1 here, then with its index.
			if (CollectionChanged  != null)
			{
				CollectionChanged(this, -1);
			}

		}


		#endregion

		#region private behavier

        #region Translation
        private void GetColumnCaptions()
        {
            if (Count > 0)
            {
                foreach (TableColumn col in this)
                {
                    if (col.Visible)
                    {
                        col.SetHeaderText(this.GetColumnCaption(col));
                    }
                }
            }
        }
        /// <summary>
        /// Captions are refreshed before the event is forwarded, which keeps the original sender.
        /// </summary>
        private void OnLanguageChange(object sender, LanguageChangeEventArgs e)
        {
            GetColumnCaptions();
            if (LanguageChange != null)
            {
                LanguageChange(sender, e);
            }
        }

        /// <summary>
        /// Alarm columns use the key Components.AlarmList.&lt;column text&gt; and recipe columns
        /// use Components.RecipeList.&lt;column text&gt;, whatever the control is. Other columns
        /// use the control's text type and the column Name.
        /// </summary>
        private String GetColumnCaption(TableColumn col)
        {
            if (col is MelveLor.Forms.Printing.Alarm.HistoricalAlarmTableColumn ||
                col is MelveLor.Forms.Printing.Alarm.AlarmTableColumn)
            { 
                return MelveLor.LanguageSwitching.Localization.GetText(TextTypes.Runtime,
                                                              String.Format("Components.{0}.{1}",
                                                              "AlarmList", col.ToString() ));
            }
            else if (col is MelveLor.Forms.Printing.Recipe.RecipeTableColumn)
            {
                return MelveLor.LanguageSwitching.Localization.GetText(TextTypes.Runtime,
                                                              String.Format("Components.{0}.{1}",
                                                              "RecipeList", col.ToString()));
            }
            else if (col == null)
            {
                return "";
            }
            else
            {
                return MelveLor.LanguageSwitching.Localization.GetText(TextTypes.Runtime,
                                                              String.Format("Components.{0}.{1}",
                                                              m_ComponentTextType, col.Name ));
            }
        }
        #endregion        

        #region collection events
		/// <summary>
		/// Callback of the CollectionBase
		/// </summary>
		protected override void OnInsertComplete(int index, Object value)
		{
			TableColumn col = (TableColumn)List[index];
			// An unnamed column gets the first ColumnN not already in the hash: with Column0 and
			// Column1 registered, it becomes Column2.
			if (col.Name == "")
			{
				int i = 0;
				string test = "Column" + i.ToString();
				while (myHash.ContainsKey(test))
				{
					i++;
					test = "Column" + i.ToString();
				}
				col.Name = test;
				myHash.Add(col.Name, col.Name);
			}
			col.SetHeaderText(GetColumnCaption(col));
			m_nWidth += col.Width;
			CalculateColumnsXPos();
			if (CollectionChanged != null)
			{
				CollectionChanged(this, index);
			}
		}

		/// <summary>
		/// Callback of the CollectionBase
		/// </summary>
		protected override void OnSetComplete(int index, Object oldValue, Object newValue)
		{
			TableColumn col = (TableColumn)List[index];
			col.SetHeaderText(GetColumnCaption(col));
			// Replacing a column swaps the old width for the new one; the name hash is left
			// unchanged.
			m_nWidth -= ((TableColumn)oldValue).Width;
			m_nWidth += col.Width;
			CalculateColumnsXPos();
			if (CollectionChanged != null)
			{
				CollectionChanged(this, index);
			}
		}

		/// <summary>
		/// Callback of the CollectionBase
		/// </summary>
		protected override void OnRemoveComplete(int index, Object value)
		{
			m_nWidth -= ((TableColumn)value).Width;
			CalculateColumnsXPos();
			if (CollectionChanged != null)
			{
				CollectionChanged(this, index);
			}
		}

		/// <summary>
		/// Callback of the CollectionBase
		/// </summary>
		protected override void OnClearComplete()
		{
			// The width resets to 0, and no X positions are recomputed.
			m_nWidth = 0;
			if (CollectionChanged != null)
			{
				CollectionChanged(this, -1);
			}
		}

		/// <summary>
		/// Callback of the CollectionBase
		/// </summary>
		protected override void OnInsert(int index, Object value)
		{
			TableColumn tc = (TableColumn)value;
			// A name is registered only once, even if already taken, so duplicate names can
			// coexist in the list.
			if (tc.Name !="" && !myHash.Contains(tc.Name))
			{
				myHash.Add(tc.Name, tc.Name);
			}
			base.OnInsert (index, value);
		}
		#endregion
		#endregion
    
		#region ToString-Methoden
		/// <summary>
		/// ToString
		/// </summary>
		public override String ToString()
		{	
			// Joins the column texts with "; " and strips the leading separator: columns A and B
			// give "A; B", and an empty collection gives "".
			string temp = "";
			foreach (TableColumn col in this)
			{
				temp += "; " + col.ToString();
			}
			if (temp.Length > 0)
			{
				temp = temp.Substring(2, temp.Length-2);
			}

			return temp;
		}
		#endregion


	}
}
