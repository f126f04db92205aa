namespace MelveLor.Forms
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Collections;
	using System.Drawing;
	using System.Drawing.Design;
	using MelveLor;
	using MelveLor.LanguageSwitching;
	using MelveLor.Forms.Internals;

		#region ListViewTextColumnConverter

		/// <summary>
		/// Lets the form designer write a text column as a single constructor call instead of
		/// setting its properties one by one.
		/// </summary>
		internal class ListViewTextColumnConverter : ExpandableObjectConverter
		{

			#region - Interface -


			#region Public Methods

			/// <summary>
			/// CanConvertTo()
			/// </summary>
			/// <param name="context">context</param>
			/// <param name="destinationType">destinationType</param>     
			/// <returns></returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// Advertising InstanceDescriptor support is what makes the designer ask ConvertTo
				// for constructor-based code.
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// ConvertTo
			/// </summary>
			/// <param name="context">context</param>
			/// <param name="culture">culture</param>
			/// <param name="value">value</param>
			/// <param name="destinationType">destinationType</param>   
			/// <returns></returns>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is ListViewTextColumn)
				{
					ListViewTextColumn stateImage = (ListViewTextColumn)value;
					// The type list must match a ListViewTextColumn constructor exactly. If that
					// constructor is changed, GetConstructor returns null and the base conversion
					// is used instead.
					System.Reflection.ConstructorInfo constructorInfo = typeof(ListViewTextColumn).GetConstructor(
						new Type[] { typeof(String), typeof(string), typeof(MelveLor.LanguageSwitching.TextTypes), typeof(String), typeof(int), typeof(System.Windows.Forms.HorizontalAlignment), typeof(ColumnTypes), typeof(bool), typeof(bool) });
					if (constructorInfo != null)
					{
						// The argument order must follow the constructor's parameter order: header
						// text, text group, text type, name, width, alignment, column type,
						// sortable, visible.
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
							constructorInfo,
							new object[] { stateImage.LocalizedHeaderText.Text, stateImage.LocalizedHeaderText.TextGroup, stateImage.LocalizedHeaderText.TextType, stateImage.Name, stateImage.Width, stateImage.Alignment, stateImage.ColumnType, stateImage.Sortable, stateImage.Visible });
					}
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}

			#endregion

			#endregion


		}
		#endregion

		#region ListViewLocalizedTextColumnConverter

		/// <summary>
		/// Does the same job as the text column converter, for localized text columns.
		/// </summary>
		internal class ListViewLocalizedTextColumnConverter : ExpandableObjectConverter
		{
			#region - Interface -


			#region Public Methods

			/// <summary>
			/// CanConvertTo
			/// </summary>
			/// <param name="context">context</param>
			/// <param name="destinationType">destinationType</param>
			/// <returns></returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// ConvertTo
			/// </summary>
			/// <param name="context">context</param>
			/// <param name="culture">culture</param>
			/// <param name="value">value</param>
			/// <param name="destinationType">destinationType</param>   
			/// <returns></returns>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is ListViewLocalizedTextColumn)
				{
					ListViewLocalizedTextColumn stateImage = (ListViewLocalizedTextColumn)value;
					// The type list must match a ListViewLocalizedTextColumn constructor exactly,
					// or the code falls back to the base conversion.
					System.Reflection.ConstructorInfo constructorInfo = typeof(ListViewLocalizedTextColumn).GetConstructor(
						new Type[] { typeof(String), typeof(string), typeof(MelveLor.LanguageSwitching.TextTypes), typeof(String), typeof(int), typeof(System.Windows.Forms.HorizontalAlignment), typeof(ColumnTypes), typeof(bool), typeof(bool) });
					if (constructorInfo != null)
					{
						// The argument order must follow the constructor's parameter order.
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
							constructorInfo,
							new object[] { stateImage.LocalizedHeaderText.Text, stateImage.LocalizedHeaderText.TextGroup, stateImage.LocalizedHeaderText.TextType, stateImage.Name, stateImage.Width, stateImage.Alignment, stateImage.ColumnType, stateImage.Sortable, stateImage.Visible });
					}
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}

			#endregion

			#endregion
		}
		#endregion

		#region ListViewNumericalColumnConverter

		/// <summary>
		/// Does the same job as the text column converter, for numerical columns.
		/// </summary>
		internal class ListViewNumericalColumnConverter : ExpandableObjectConverter
		{
			#region - Interface -


			#region Public Methods

			/// <summary>
			/// CanConvertTo
			/// </summary>
			/// <param name="context">context</param>
			/// <param name="destinationType">destinationType</param>
			/// <returns></returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// ConvertTo
			/// </summary>
			/// <param name="context">context</param>
			/// <param name="culture">culture</param>
			/// <param name="value">value</param>
			/// <param name="destinationType">destinationType</param>   
			/// <returns></returns>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is ListViewNumericalColumn)
				{
					ListViewNumericalColumn stateImage = (ListViewNumericalColumn)value;
					// The type list must match a ListViewNumericalColumn constructor exactly, or
					// the code falls back to the base conversion.
					System.Reflection.ConstructorInfo constructorInfo = typeof(ListViewNumericalColumn).GetConstructor(
						new Type[] { typeof(String), typeof(string), typeof(MelveLor.LanguageSwitching.TextTypes), typeof(String), typeof(int), typeof(System.Windows.Forms.HorizontalAlignment), typeof(ColumnTypes), typeof(bool), typeof(bool) });
					if (constructorInfo != null)
					{
						// The argument order must follow the constructor's parameter order.
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
							constructorInfo,
							new object[] { stateImage.LocalizedHeaderText.Text, stateImage.LocalizedHeaderText.TextGroup, stateImage.LocalizedHeaderText.TextType, stateImage.Name, stateImage.Width, stateImage.Alignment, stateImage.ColumnType, stateImage.Sortable, stateImage.Visible });
					}
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}

			#endregion

			#endregion
		}
		#endregion

		/*** ListView ***/

		/// <summary>
		///  Represents a Windows list view control, which displays a collection of items that can 
		///  be displayed using one of four different views.</summary>
		[Description("Steuerelement, das ein mehrspaltiges Listenfeld darstellt")]
		[Designer("MelveLor.Forms.Design.ListViewDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
		[DefaultEvent("SelectedIndexChanged")]
		public class ListView : ListViewBase
		{
			/// <summary>
			/// The item wrapper calls this after every add, insert and remove. It goes to the base
			/// SortList, not the override, so it neither toggles the sort direction nor reorders
			/// the rows.
			/// </summary>
			internal void SetColor()
			{
				base.SortList(0);
			}
			#region Overridden Members

			/// <summary>
			/// OnBeginInit()
			/// </summary>
			protected override void OnBeginInit()
			{
				base.OnBeginInit();
			}

			/// <summary>
			/// OnEndInit()
			/// </summary>
			protected override void OnEndInit()
			{
				// This guard stops base.OnEndInit from running more than once. The width and
				// position recalculation below still runs on every call.
				if (!m_bInitialized)	// nur einmal durchlaufen 
				{
					// entfernen und neu anmelden
					m_ColumnsCollection.CollectionChanged -= new ListViewColumnCollectionChangedHandler(this.ColumnsCollection_CollectionChanged);
					// Removing the handlers before adding them means they are attached once,
					// however often this block runs.
					m_ColumnsCollection.LanguageChange -= new LanguageChangeHandler(this.ColumnsCollection_LanguageChange);

					m_ColumnsCollection.CollectionChanged += new ListViewColumnCollectionChangedHandler(this.ColumnsCollection_CollectionChanged);
					m_ColumnsCollection.LanguageChange += new LanguageChangeHandler(this.ColumnsCollection_LanguageChange);

					base.OnEndInit ();
				}
			
				// Widths are recalculated before X positions, because each column's position
				// depends on the widths of the columns before it.
				m_ColumnsCollection.RecalcWidth(true);
				m_ColumnsCollection.CalculateColumnsXPos();
			}

			/// <summary>
			/// Clean up any resources being used.
			/// </summary>
			protected override void Dispose( bool disposing )
			{
				// de-register callbacks
				m_ColumnsCollection.CollectionChanged -= new ListViewColumnCollectionChangedHandler(this.ColumnsCollection_CollectionChanged);
				// Detaching the column handlers first stops column events from invalidating a
				// control that is being disposed.
				m_ColumnsCollection.LanguageChange -= new LanguageChangeHandler(this.ColumnsCollection_LanguageChange);

                foreach (ListViewBaseItem item in m_ListViewItemCollection)
                {			
					// Any item that is not a ListViewItem fails the cast. That exception, and any
					// from DetachItems, is swallowed so the remaining items are still detached.
					try
					{
						ListViewItem lvi = (ListViewItem)item;
						lvi.DetachItems ();
					}
					catch{}
				}

				base.Dispose (disposing);
			}		

			/// <summary>
			/// define a event CellChanged
			/// </summary>
			[
			Description("Wird ausgelöst, wenn sich der Inhalt des Steuerelementes durch eine Oberflächeninteraktion ändert"),
			Category("Behavior")
			]
			public event CellChangedEventHandler CellChanged;

			/// <summary>
			/// CellChanged event trigger
			/// </summary>
			/// <param name="e">CellChangedEventArgs</param>
			protected virtual void OnCellChanged(CellChangedEventArgs e) 
			{					
				if (CellChanged != null)
				{
					CellChanged(this, e);
				}
			}

			/// <summary>
			/// prepare publish data
			/// </summary>
			public void BeginUpdate()
			{
				base.BeginUpdate();
			}

			/// <summary>
			/// publish data
			/// </summary>
			public void EndUpdate()
			{
				// Painting is resumed before Invalidate, so the repaint shows all the changes made
				// during the update.
				base.EndUpdate();	// stop publish 
				this.Invalidate();	// repaint all
			}

			/// <summary>
			/// Sortiert ungeachtet des eingestellten Sortiefeldes 
			/// durch eine Zahl, die für die anzuzeigende Spalten steht.
			/// </summary>
			/// <param name="columnNumber">Die Spaltennummer</param>
			/// <param name="sortDown">Aufsteigend/absteigende Sortierung</param>
			/// <returns>Erfolg</returns>
			/// <remarks>
			///		public bool Sort(int columnNumber, bool sortDown);
			///	</remarks>
			public bool Sort(int columnNumber, bool sortDown)
			{
				// Only the upper bound is checked here. A negative number reaches SortList, which
				// rejects it there.
				if (columnNumber < m_ColumnsCollection.Count)
				{
					// The flag is set to the opposite of the request because SortList inverts it
					// first. After SortList runs, m_bSortDown equals sortDown.
					if (sortDown)
						m_bSortDown = false;
					else
						m_bSortDown = true;

					this.SortList(columnNumber);
					this.Invalidate();
				}
				else
					return false;
			
				return true;
			}

			/// <summary>
			/// Sortiert ungeachtet des eingestellten Sortiefeldes 
			/// durch einen Spaltenbezeichner, für die anzuzeigende Spalten steht.
			/// </summary>
			/// <param name="columnName">Der Name der Spalte</param>
			/// <param name="sortDown">Aufsteigend/absteigende Sortierung</param>
			/// <returns>Erfolg</returns>
			/// <remarks>
			///		public bool Sort(string columnName, bool sortDown);
			///	</remarks>
			public bool Sort(string columnName, bool sortDown)
			{
				// If no column has this name, the index stays -1. That value passes the Count
				// check below, and SortList then rejects it.
				int	lColumnNumber = -1;
				
				// An empty name skips the search, so the index stays -1.
				if (columnName != "")
				{
					int lLaufIndex = -1;
					foreach (ListViewColumn lColumn in m_ColumnsCollection)
					{
						++lLaufIndex;
									
						if (lColumn.Name == columnName)
						{
							lColumnNumber = lLaufIndex;
							break;
						}
					}
				}

				// The Count check only catches indexes that are too high. -1 still takes the sort
				// branch.
				if (lColumnNumber < m_ColumnsCollection.Count)
				{
					// The flag is inverted here for the same reason as in the numeric overload:
					// SortList flips it back.
					if (sortDown)
						m_bSortDown = false;
					else
						m_bSortDown = true;

					this.SortList(lColumnNumber);
					this.Invalidate();
				}
				else
					return false;
			
				return true;
			}
		
			/// <summary>
			/// Sort the List-ListViewItem 
			/// </summary>
			/// <param name="iSelectedColumn">Index of the active column index</param>
			/// <returns>true or false</returns>
			protected override bool SortList(int iSelectedColumn)
			{
				// is this a new column, if so, pass the option along to the
				// sort handler
				if (m_bSortDown)
					m_bSortDown = false;
				else
					m_bSortDown = true;

				// Get the item count	
				int iItemCount = m_ListViewItemCollection.Count;

				// get the column's type
				ColumnTypes selType ;
				// The direction flag has already been toggled when an out-of-range column is
				// rejected here. Each call, valid or not, reverses the next sort.
				if (iSelectedColumn < this.Columns.Count && iSelectedColumn > -1)
				{
					ListViewColumn selColumn = (ListViewColumn)this.Columns[iSelectedColumn];
					selType = selColumn.ColumnType;
				}
				else
				{
					return false;	// mistake !!
				}

				// pass the column's type and the column's Hash for the sorting
				IComparer ic = null;

				// A column type that is not listed here leaves the rows in their current order,
				// but base.SortList still runs.
				switch (selType)
				{
					case ColumnTypes.Text:
						ic = new ListViewTextCompare(m_bSortDown, iSelectedColumn);
						this.m_ListViewItemCollection.SortableList.Sort(ic);
						break; 
					case ColumnTypes.Date:
						ic = new ListViewDateCompare(m_bSortDown, iSelectedColumn);
						this.m_ListViewItemCollection.SortableList.Sort(ic);
						break; 
					case ColumnTypes.LocalizedText:
						ic = new ListViewLocalizedTextCompare(m_bSortDown, iSelectedColumn);
						this.m_ListViewItemCollection.SortableList.Sort(ic);
						break; 
					case ColumnTypes.Numerical:
						ic = new ListViewNumericalCompare(m_bSortDown, iSelectedColumn);
						this.m_ListViewItemCollection.SortableList.Sort(ic);
						break; 
					case ColumnTypes.CheckBox:
						ic = new ListViewCheckBoxCompare(m_bSortDown, iSelectedColumn);
						this.m_ListViewItemCollection.SortableList.Sort(ic);
						break; 
				}
			
				// This always passes 0, whatever column was sorted on above.
				base.SortList (0);
		
				return true;
			}


			#region class ListViewTextCompare

			/// <summary>
			/// Orders rows by the ToString value of one cell. When m_bSortDown is true the natural
			/// order is kept. When it is false the result is negated.
			/// </summary>
			internal class ListViewTextCompare : IComparer
			{
				private bool m_bSortDown;
				private int m_iSelectedColumn = -1;

				/// <summary>
				/// Constructor
				/// </summary>
				/// <param name="cmp">The sort direction.</param>
				public ListViewTextCompare(bool cmp, int iSelectedColumn)
				{
					m_bSortDown = cmp;	
					m_iSelectedColumn = iSelectedColumn;
				}
			
				/// <summary>
				/// Sorts ascending/descending based on 
				/// </summary>
				/// <param name="left">The left control.</param>
				/// <param name="right">The right control.</param>
				/// <returns>1, 0 or -1.</returns>
				int IComparer.Compare(object left, object right)
				{
					ListViewItem lvi1 = (ListViewItem)left;
					ListViewItem lvi2 = (ListViewItem)right;

					ArrayList item_1 = (ArrayList)lvi1.Item;
					ArrayList item_2 = (ArrayList)lvi2.Item;

					int	iRetValue = 0;

					// If either row has fewer cells than the column index needs, the two rows
					// compare as equal.
					if ((item_1.Count >= (m_iSelectedColumn+1)) && (item_2.Count >= (m_iSelectedColumn+1)))
					{
						// A null cell sorts before a non-null cell when the order is not reversed.
						if (item_1[m_iSelectedColumn] == null && item_2[m_iSelectedColumn] != null)
						{
							iRetValue = -1;
						}
						else if (item_1[m_iSelectedColumn] != null && item_2[m_iSelectedColumn] == null)
						{
							iRetValue = 1;
						}
						else if (item_1[m_iSelectedColumn] == null && item_2[m_iSelectedColumn] == null)
						{
							iRetValue = 0;
						}	
						else
						{
							// CompareTo on strings uses the current culture. For example, "a" and
							// "B" compare by letter rather than by character code.
							iRetValue = item_1[m_iSelectedColumn].ToString().CompareTo(item_2[m_iSelectedColumn].ToString());
						}
					}

					if (!m_bSortDown)
					{
						return iRetValue * (-1);
					}
					else
					{
						return iRetValue;
					}
				}
			}

			#endregion 

			#region class ListViewLocalizedTextCompare

			/// <summary>
			/// Orders rows by the translated text looked up from each cell's value, not by the raw
			/// cell value.
			/// </summary>
			internal class ListViewLocalizedTextCompare : IComparer
			{
				private bool m_bSortDown;
				private int m_iSelectedColumn = -1;

				/// <summary>
				/// Constructor
				/// </summary>
				/// <param name="cmp">The sort direction.</param>
				public ListViewLocalizedTextCompare(bool cmp, int iSelectedColumn)
				{
					m_bSortDown = cmp;	
					m_iSelectedColumn = iSelectedColumn;
				}
			
				/// <summary>
				/// Sorts ascending/descending based on 
				/// </summary>
				/// <param name="left">The left control.</param>
				/// <param name="right">The right control.</param>
				/// <returns>1, 0 or -1.</returns>
				int IComparer.Compare( object left, object right )
				{
					ListViewItem lvi1 = (ListViewItem)left;
					ListViewItem lvi2 = (ListViewItem)right;

					ArrayList item_1 = (ArrayList)lvi1.Item;
					ArrayList item_2 = (ArrayList)lvi2.Item;

					int	iRetValue = 0;
					string sTmp1 = "" ;
					string sTmp2 = "" ;

					// Rows too short to have this column compare as equal.
					if ((item_1.Count >= (m_iSelectedColumn+1)) && (item_2.Count >= (m_iSelectedColumn+1)))
					{
						if (item_1[m_iSelectedColumn] == null && item_2[m_iSelectedColumn] != null)
						{
							iRetValue = -1;
						}
						else if (item_1[m_iSelectedColumn] != null && item_2[m_iSelectedColumn] == null)
						{
							iRetValue = 1;
						}
						else if (item_1[m_iSelectedColumn] == null && item_2[m_iSelectedColumn] == null)
						{
							iRetValue = 0;
						}	
						else
						{
							// If the lookup fails, 0 is returned directly, skipping the direction
							// handling, so the pair is left unordered.
							try
							{
								sTmp1 = Convert.ToString(Localization.GetText(Convert.ToString(item_1[m_iSelectedColumn])));
								sTmp2 = Convert.ToString(Localization.GetText(Convert.ToString(item_2[m_iSelectedColumn])));
							}
							catch
							{
								return 0;
							}
							iRetValue = sTmp1.CompareTo(sTmp2);
						}
					}

					if (!m_bSortDown)
					{
						return iRetValue * (-1);
					}
					else
					{
						return iRetValue;
					}
				}
			}

			#endregion 
			#region class ListViewNumericalCompare

			/// <summary>
			/// Parses both cells as double and orders them numerically. For example, "10" sorts
			/// after "9", whereas the text comparer would put it before.
			/// </summary>
			internal class ListViewNumericalCompare : IComparer
			{
				private bool m_bSortDown;
				private int m_iSelectedColumn = -1;

				/// <summary>
				/// Constructor
				/// </summary>
				/// <param name="cmp">The Comparioson value.</param>
				public ListViewNumericalCompare(bool cmp, int iSelectedColumn)
				{
					m_bSortDown = cmp;	
					m_iSelectedColumn = iSelectedColumn;
				}

				/// <summary>
				/// Sorts ascending/descending based on 
				/// </summary>
				/// <param name="left">The left control.</param>
				/// <param name="right">The right control.</param>
				/// <returns>1, 0 or -1.</returns>
				int IComparer.Compare( object left, object right )
				{
					ListViewItem lvi1 = (ListViewItem)left;
					ListViewItem lvi2 = (ListViewItem)right;

					ArrayList item_1 = (ArrayList)lvi1.Item;
					ArrayList item_2 = (ArrayList)lvi2.Item;

					// These start values are always overwritten or ignored, because a parse
					// failure returns before they are used.
					double dbTmp1 = -9999 ;
					double dbTmp2 = -9999 ;
					int		iRetValue = 0;

					if ((item_1.Count >= (m_iSelectedColumn+1)) && (item_2.Count >= (m_iSelectedColumn+1)))
					{
						if (item_1[m_iSelectedColumn] == null && item_2[m_iSelectedColumn] != null)
						{
							iRetValue = -1;
						}
						else if (item_1[m_iSelectedColumn] != null && item_2[m_iSelectedColumn] == null)
						{
							iRetValue = 1;
						}
						else if (item_1[m_iSelectedColumn] == null && item_2[m_iSelectedColumn] == null)
						{
							iRetValue = 0;
						}	
						else
						{
							// A value that cannot be converted makes the pair compare as equal, in
							// either direction.
							try
							{
								dbTmp1 = Convert.ToDouble(item_1[m_iSelectedColumn]);
								dbTmp2 = Convert.ToDouble(item_2[m_iSelectedColumn]);
							}
							catch
							{
								return 0;
							}

							// For non-null cells the direction is applied here and the method
							// returns directly. Only the null and short-row cases reach the
							// negation at the end.
							if (dbTmp1 < dbTmp2)
							{
								if (!m_bSortDown)
									return 1;
								else
									return -1;
							}
							else if (dbTmp1 > dbTmp2)
							{
								if (!m_bSortDown)
									return -1;
								else
									return 1;
							}
							else
								return 0;
						}
					}

					if (!m_bSortDown)
					{
						return iRetValue * (-1);
					}
					else
					{
						return iRetValue;
					}
				}
			}
		
			#endregion 

			#region class ListViewCheckBoxCompare

			/// <summary>
			/// Orders rows by the boolean cell value. When m_bSortDown is true, false comes before
			/// true.
			/// </summary>
			internal class ListViewCheckBoxCompare : IComparer
			{
				private bool m_bSortDown;
				private int m_iSelectedColumn = -1;

				/// <summary>
				/// Constructor
				/// </summary>
				/// <param name="cmp">The Comparioson value.</param>
				public ListViewCheckBoxCompare(bool cmp, int iSelectedColumn)
				{
					m_bSortDown = cmp;	
					m_iSelectedColumn = iSelectedColumn;
				}

				/// <summary>
				/// Sorts ascending/descending based on 
				/// </summary>
				/// <param name="left">The left control.</param>
				/// <param name="right">The right control.</param>
				/// <returns>1, 0 or -1.</returns>
				int IComparer.Compare( object left, object right )
				{
					ListViewItem lvi1 = (ListViewItem)left;
					ListViewItem lvi2 = (ListViewItem)right;

					ArrayList item_1 = (ArrayList)lvi1.Item;
					ArrayList item_2 = (ArrayList)lvi2.Item;

					bool bTmp1 = false;
					bool bTmp2 = false;
					int		iRetValue = 0;

					if ((item_1.Count >= (m_iSelectedColumn+1)) && (item_2.Count >= (m_iSelectedColumn+1)))
					{
						if (item_1[m_iSelectedColumn] == null && item_2[m_iSelectedColumn] != null)
						{
							iRetValue = -1;
						}
						else if (item_1[m_iSelectedColumn] != null && item_2[m_iSelectedColumn] == null)
						{
							iRetValue = 1;
						}
						else if (item_1[m_iSelectedColumn] == null && item_2[m_iSelectedColumn] == null)
						{
							iRetValue = 0;
						}	
						else
						{
							try
							{
								bTmp1 = Convert.ToBoolean(item_1[m_iSelectedColumn]);
								bTmp2 = Convert.ToBoolean(item_2[m_iSelectedColumn]);
							}
							catch
							{
								return 0;
							}

							// Equal booleans fall through with iRetValue 0, so the pair compares
							// as equal.
							if (bTmp1 != bTmp2)
							{
								if (bTmp1)
								{
									if (!m_bSortDown)
										return 1;
									else
										return -1;
								}
								else
								{
									if (!m_bSortDown)
										return -1;
									else
										return 1;
								}
							}
						}
					}

					if (!m_bSortDown)
					{
						return iRetValue * (-1);
					}
					else
					{
						return iRetValue;
					}
				}
			}
		
			#endregion 

			#region class ListViewDateCompare

			/// <summary>
			/// Orders rows by the cell value converted to DateTime.
			/// </summary>
			internal class ListViewDateCompare : IComparer
			{
				private bool m_bSortDown;
				private int m_iSelectedColumn = -1;

				/// <summary>
				/// Constructor
				/// </summary>
				/// <param name="cmp">The Comparioson value.</param>
				public ListViewDateCompare(bool cmp, int iSelectedColumn)
				{
					m_bSortDown = cmp;	
					m_iSelectedColumn = iSelectedColumn;
				}

				/// <summary>
				///	Compare()
				/// </summary>
				/// <param name="left">left</param>
				/// <param name="right">right</param>
				/// <returns></returns>
				int IComparer.Compare( object left, object right )
				{
					ListViewItem lvi1 = (ListViewItem)left;
					ListViewItem lvi2 = (ListViewItem)right;

					ArrayList item_1 = (ArrayList)lvi1.Item;
					ArrayList item_2 = (ArrayList)lvi2.Item;

					// DateTime.Now is only a placeholder. Both values are overwritten before use,
					// or the method returns 0.
					DateTime dbTmp1 = DateTime.Now;
					DateTime dbTmp2 = DateTime.Now;
					int		iRetValue = 0;
					
					if ((item_1.Count >= (m_iSelectedColumn+1)) && (item_2.Count >= (m_iSelectedColumn+1)))
					{
						if (item_1[m_iSelectedColumn] == null && item_2[m_iSelectedColumn] != null)
						{
							iRetValue = -1;
						}
						else if (item_1[m_iSelectedColumn] != null && item_2[m_iSelectedColumn] == null)
						{
							iRetValue = 1;
						}
						else if (item_1[m_iSelectedColumn] == null && item_2[m_iSelectedColumn] == null)
						{
							iRetValue = 0;
						}	
						else
						{
							try
							{
								// Conversion of strings depends on the current culture, and values
								// that fail to convert make the pair compare as equal.
								dbTmp1 = Convert.ToDateTime(item_1[m_iSelectedColumn]);
								dbTmp2 = Convert.ToDateTime(item_2[m_iSelectedColumn]);
							}
							catch
							{
								return 0;
							}
						
							iRetValue = dbTmp1.CompareTo(dbTmp2);
						}
					}

					if (!m_bSortDown)
					{
						return iRetValue * (-1);
					}
					else
					{
						return iRetValue;
					}
				}
			}
		
			#endregion 

			#endregion

			#region public properties

		
			/// <summary>
			/// Liste der Spalten.
			/// </summary>
			[Description("Definiert die anzuzeigenden Spalten")]
			[Category("Appearance")]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
			[Editor("MelveLor.Forms.Design.ListViewColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
			public override Internals.ListViewColumnCollection Columns 
			{
				get { 
					return m_ColumnsCollection;
				}			
			}
			#endregion

			#region private methods

			/// <summary>
			/// get the Selection 
			/// </summary>
			/// <param name="pt">Point</param>
			/// <returns>true or false</returns>
			private int GetSelection(Point pt)
			{
				int index = -1;

				// Hit testing only runs when the scrollbar has a range, the point is inside the
				// list area, and the point is above the bottom of the drawn rows. Otherwise the
				// method returns -1.
				if (this.m_VScrollBar.Maximum > 0 && m_nTopIndex >= 0 && m_rcList.Contains(pt.X, pt.Y) && pt.Y <= m_rcList.Top + m_nCurrentListHeight)
				{
					ListViewBaseItem lvi = null;
				
					for (int i = 0; i < m_ListViewItemCollection.Count; i ++)
					{
						lvi = m_ListViewItemCollection[i];

						// Rows above the top index are scrolled out of view, so they are never
						// hit.
						if (i >= m_nTopIndex && lvi.HitTest(pt))
						{
							index = i;
							break;
						}
					}	
				}
				
				return index;
			}

			/// <summary>
			/// change CheckBox value
			/// </summary>
			/// <param name="index">Index</param>
			/// <param name="pt">Point</param>
			/// <param name="doubleClick">True, if doubleClick mouse event</param>
			/// <returns>true or false</returns>
			private bool ChangeCheckBoxValue(int index, Point pt, bool doubleClick)
			{
				// The cast throws if the entry is not a ListViewItem, and the indexer throws if
				// the index is out of range.
				ListViewItem lvi = (ListViewItem)m_ListViewItemCollection[index];
				
				if (lvi != null)
				{
					int iCount = -1;

					iCount = -1;

					// ist bearbeitungsrelevant ?
					bool bForceSubItem = doubleClick;

					// nach Spalte suchen, die sensitiv ist
					foreach (ListViewBaseColumn Column in this.Columns)
					{
						++iCount;
						// On a single click, only the column under the pointer's X position is
						// considered. On a double click or Space, every column is considered,
						// starting from the left.
						if (Column.X < pt.X && pt.X < (Column.X + Column.Width))
						{
							bForceSubItem = true;
						}

						if (bForceSubItem)
						{
							// This resets the flag after each considered column, so a single click
							// never carries over to the column that follows.
							bForceSubItem = doubleClick;

							// nur bei Bool-Wert prüfen
							if (Column is ListViewCheckBoxColumn)
							{
								ListViewCheckBoxColumn ListViewCheckBoxColumn = (ListViewCheckBoxColumn)Column;

								if (ListViewCheckBoxColumn.Editable)
								{
									// Boolean Wert ändern
									bool bVal = false;
									
									
									// Only cells that hold an actual bool are toggled. A cell
									// holding "true" as a string is left unchanged.
									if (lvi.GetValues(iCount) is bool)
									{
										bVal = Convert.ToBoolean(lvi.GetValues(iCount));
										lvi.SetValues(iCount, !bVal);
						
										//publish event
										ListViewColumn lvsi = (ListViewColumn)Column;
										// The event is raised after the value is written, so
										// handlers already see the new state.
										this.OnCellChanged(new CellChangedEventArgs(lvi, lvsi));

										this.Invalidate();

										return true;
									}
								}
							}
						}
					}	
				}
				
				return false;
			}

			#endregion

			#region eventhandling

			/// <summary>
			/// evaluate mouse double click
			/// </summary>
			/// <param name="e">EventArgs</param>
			protected override void OnDoubleClick(System.EventArgs e)
			{
				// The selection is saved before the click is evaluated, so it can be restored if
				// the double click toggled a checkbox.
				int ml_nSelectedIndexLast = this.m_nLastSelectedIndex;
				int index = -1;
				Point pt  = this.m_baseMousePosition;
									
				bool bCheckBoxValueChanged = false;

				index = GetSelection(pt);
				if (index > -1)
				{
					bCheckBoxValueChanged = this.ChangeCheckBoxValue(index, pt, true);
				}
				
				if (!bCheckBoxValueChanged)
				{
					m_nLastSelectedIndex	= ml_nSelectedIndexLast;
					m_nSelectedIndex		= index;
				}
				else
				{
					// Toggling a checkbox keeps the previous row selected.
					m_nSelectedIndex		= ml_nSelectedIndexLast;
				}

				base.OnDoubleClick (e);
			}
			
			/// <summary>
			/// evaluate mousedown event
			/// </summary>
			/// <param name="e">EventArgs</param>
			protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
			{
				int ml_nSelectedIndexLast	= m_nSelectedIndex;
				int ml_nLastSelectedIndexLast = m_nLastSelectedIndex;
				int index = -1;
				Point pt = new Point(0,0);
									
				pt.X = e.X;
				pt.Y = e.Y;

				// The position is stored here because OnDoubleClick has no coordinates of its own
				// and reuses it.
				m_baseMousePosition = pt;
					
				bool bCheckBoxValueChanged = false;

				index = GetSelection(pt);
				if (index > -1)
				{
					bCheckBoxValueChanged = this.ChangeCheckBoxValue(index, pt, false);
				}
				
				// When a checkbox was toggled, base handling is skipped, so that click does not
				// change the selection.
				if (!bCheckBoxValueChanged)
				{
					base.OnMouseDown (e);
				}
			}

			/// <summary>
			/// IsInputKey()
			/// </summary>
			/// <param name="keyData">Keys</param>
			/// <returns></returns>
			protected override bool IsInputKey(Keys keyData)
			{
				// Space returns the same result as every other key; the case adds nothing of its
				// own.
				switch (keyData)
				{
					case Keys.Space:
						return base.IsInputKey (keyData);
				}
				return base.IsInputKey (keyData);
			}

			/// <summary>
			/// evaluate Key Down
			/// </summary>
			/// <param name="e">KeyEventArgs</param>
			protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
			{
				switch (e.KeyData)
				{
					case Keys.Space:
						// Enable key press checkbox...
						if (m_nSelectedIndex > -1)
						{
							// The point (0,0) lies in no column, so only the "consider every
							// column" flag (true) picks the cell. The first editable bool checkbox
							// column in the selected row is toggled.
							if (this.ChangeCheckBoxValue(m_nSelectedIndex, new Point(0,0), true))
							{
								Invalidate();
							}
						}
						break;
				}

				base.OnKeyDown (e);
			}

			#endregion
		
			#region PublicProperties

			/// <summary>
			/// Gibt die im Steuerelement selektierte Zeile zurück
			/// </summary>
			[Description("Gibt die im Steuerelement selektierte Zeile zurück")]
			[Browsable(false)]
			public ListViewItem SelectedItem
			{
				get	
				{ 
					// Returns null rather than throwing when nothing is selected or the index is
					// stale after a removal.
					if (m_nSelectedIndex < 0 || m_nSelectedIndex >= m_ListViewItemCollection.Count)
					{
						return null;
					}
					else
					{
						return (ListViewItem)m_ListViewItemCollection[m_nSelectedIndex];
					}
				}
			}

			/// <summary>
			/// Liste der Listenzeilen eines ListView-Steuerelementes als Auflistung zurück.
			/// </summary>
			[Description("Gibt die Zeilen des Listensteuerelementes als Auflistung zurück\n")]
			[Browsable(false)]
			public ListViewItems Items 
			{
				get
				{ 
					// A new wrapper is created on every access. It shares the underlying
					// collection, so changes through any wrapper are visible in all of them.
					return new ListViewItems(m_ListViewItemCollection, this);
				}
			}

			#endregion

			#region RegisterEvents

			/// <summary>
			/// callback to register for the CollectionChanged event
			/// </summary>
			/// <param name="sender">sender</param>
			/// <param name="index">index </param>
			private void ColumnsCollection_CollectionChanged(object sender, int index)
			{
				this.Invalidate();
			}

			/// <summary>
			/// Callback routed from the LanguageChange event
			/// </summary>
			/// <param name="sender">sender</param>
			/// <param name="e">LanguageChangeEventArgs</param>
			private void ColumnsCollection_LanguageChange(object sender, LanguageChangeEventArgs e)
			{			
				this.Invalidate();
			}
			#endregion

			#region OnFontChanged
			/// <summary>
			/// OnFontChanged
			/// </summary>
			/// <param name="e">EventArgs</param>
			protected override void OnFontChanged(System.EventArgs e)
			{
				base.OnFontChanged (e);

				// Row heights depend on the font, so each row is measured again with the new one.
				if (this.Items.Count > 0)
				{
					System.Drawing.Graphics g = this.CreateGraphics();

					foreach (ListViewItem item in this.Items)
					{
						item.CalcHeight(g, this.Font, this.ItemHeight, this.ItemAutoHeight);
					}	
				}		
			}

			#endregion

		
			#region AttachDetach

			/// <summary>
			/// attach
			/// </summary>
			public override void AttachItems()
			{
				base.AttachItems();

				foreach (ListViewItem lvi in this.Items)
				{
					lvi.AttachItem();
				}
			}

			/// <summary>
			/// detach
			/// </summary>
			public override void DetachItems()
			{
				base.DetachItems();

				foreach (ListViewItem lvi in this.Items)
				{
					lvi.DetachItem();
				}
			}

			#endregion
		}

		/*****  ListViewItems *********/

		/// <summary>
		/// Gets a collection of ListViewItem objects.
		/// </summary>
		public class ListViewItems : IEnumerable
		{
			#region member variables

			/// <summary>
			/// The underlying item collection.
			/// </summary>
			private ListViewItemCollection m_ItemCollection;

			/// <summary>
			/// To the owner of this collection.
			/// </summary>
			private ListView m_ListView;
		
			#endregion

			#region ctor

			/// <summary>
			/// Initializes a new instance of the ListView.ItemCollection class.
			/// </summary>
			/// <param name="itemCollection">The underlying item collection.</param>
			/// <param name="list">The owning list view.</param>
			internal ListViewItems(ListViewItemCollection itemCollection, ListView list)
			{
				// The owner is kept so that changes made through the wrapper can trigger a repaint
				// and a SetColor call.
				this.m_ListView = list;
				this.m_ItemCollection = itemCollection;
			}
		
			#endregion

			#region properties

			/// <summary>
			/// Gets the number of list items in a collection.
			/// </summary>
			public int Count
			{
				get 
				{ 
					if (m_ItemCollection == null)
					{
						return 0;
					}
					else
					{
						return m_ItemCollection.Count;
					}
				}
			}

			/// <summary>
			/// Indexer, too much listItem in the collection.
			/// </summary>
			public ListViewItem this[int index] 
			{
				get 
				{
					if (m_ItemCollection == null)
					{
						return null;
					}
					
					// An index out of range throws instead of returning null. Null is returned
					// only when the collection is missing or the slot is empty.
					if (index < 0 || index >= m_ItemCollection.Count)
					{
						throw new IndexOutOfRangeException();
					}

					if (m_ItemCollection[index] != null)
					{
						return (ListViewItem)m_ItemCollection[index];
					}
					return null;
				}
				set 
				{
					if (m_ItemCollection == null)
					{
						throw new NullReferenceException();
					}
					if (index < 0 || index >= m_ItemCollection.Count)
					{
						throw new IndexOutOfRangeException();
					}

					// The row is written without a type check or SetColor, so only a repaint
					// follows.
					m_ItemCollection[index] = value;
					
					// Grid neu zeichnen
					m_ListView.Invalidate();
				}
			}

			/// <summary>
			/// Looks up a row by key. Null is returned when the collection is missing or the key
			/// has no entry.
			/// </summary>
			public ListViewItem this[object key] 
			{
				get 
				{
					if (m_ItemCollection == null)
					{
						return null;
					}
			
					if (m_ItemCollection[key] != null)
					{
						return (ListViewItem)m_ItemCollection[key];
					}
					return null;
				}
				set 
				{
					if (m_ItemCollection == null)
					{
						throw new NullReferenceException();
					}
					m_ItemCollection[key] = value;

					// Grid neu zeichnen
					m_ListView.Invalidate();
				}
			}	
		
			#endregion
			#region methods

			/// <summary>
			/// Adds a list view item to a list view control.
			/// </summary>
			public void Add(ListViewItem listViewItem)
			{
				// Every change to the collection is followed by SetColor on the owning list.
				m_ItemCollection.Add(listViewItem);
				m_ListView.SetColor();
			}
			
			/// <summary>
			/// Adds a list view item to a list view control.
			/// </summary>
			public void Add(object key, ListViewItem listViewItem)
			{
				m_ItemCollection.Add(key, listViewItem);
				m_ListView.SetColor();
			}
			
			/// <summary>
			/// Adds a list view item to a list view control.
			/// </summary>
			public void Add(ListViewItem listViewItem, object tag)
			{
				m_ItemCollection.Add(listViewItem, tag);
				m_ListView.SetColor();
			}
			
			/// <summary>
			/// Adds a list view item to a list view control.
			/// </summary>
			public void Add(object key, ListViewItem listViewItem, object tag)
			{
				m_ItemCollection.Add(key, listViewItem, tag);
				m_ListView.SetColor();
			}

			/// <summary>
			/// Clears all entries.
			/// </summary>
			public void Clear()
			{
                // Clearing goes through the owning list rather than the collection, so the list
                // can reset its own state.
                m_ListView.ClearList();
            }

			/// <summary>
			/// Adds a list view item to a list view control.
			/// </summary>
			public void Insert(int index, ListViewItem listViewItem)
			{
				m_ItemCollection.Insert(index, listViewItem);
				m_ListView.SetColor();
			}
			
			/// <summary>
			/// Adds a list view item to a list view control.
			/// </summary>
			public void Insert(int index, object key, ListViewItem listViewItem)
			{
				m_ItemCollection.Insert(index, key, listViewItem);
				m_ListView.SetColor();
			}
			
			/// <summary>
			/// Adds a list view item to a list view control.
			/// </summary>
			public void Insert(int index, ListViewItem listViewItem, object tag)
			{
				m_ItemCollection.Insert(index, listViewItem, tag);
				m_ListView.SetColor();
			}
			
			/// <summary>
			/// Adds a list view item to a list view control.
			/// </summary>
			public void Insert(int index, object key, ListViewItem listViewItem, object tag)
			{
				m_ItemCollection.Insert(index, key, listViewItem, tag);
				m_ListView.SetColor();
			}

			public void Remove(object key)
			{
				m_ItemCollection.Remove(key);
				m_ListView.SetColor();
			}
			
			public void Remove(ListViewItem listViewItem)
			{
				m_ItemCollection.Remove(listViewItem);
				m_ListView.SetColor();
			}

			public void RemoveAll(ListViewItem listViewItem)
			{
				m_ItemCollection.RemoveAll(listViewItem);
				m_ListView.SetColor();
			}
			
			public void RemoveAll(object obj)
			{
				m_ItemCollection.RemoveAll(obj);
				m_ListView.SetColor();
			}

			public void RemoveAt(int index)
			{
				m_ItemCollection.RemoveAt(index);
				m_ListView.SetColor();
			}

			#endregion

			#region IEnumerable Members

			/// <summary>
			/// Returns an enumerator for iterate the collection.
			/// </summary>
			public IEnumerator GetEnumerator() 
			{
				// An empty enumerator is returned when there is no collection, so foreach over
				// Items never fails on a missing collection.
				if (m_ItemCollection == null)
				{
					return new MelveLor.Forms.Internals.EmptyEnumerator();
				}
				else
					return m_ItemCollection.GetEnumerator();
			}
			
			#endregion
		}
}
