/*
 * Represents one recipe item as a table row, showing its alias, text, unit, limits, default value
 * and current value. The constructor looks the item up by alias and reads its default value. The
 * live value comes from a data-access Item that GetRecipeItemValue creates on first use and
 * attaches; its Change event keeps the value current and repaints the table. Draw and CalcHeight
 * format cells through GetPropertyText, and CompareTo orders rows by the table's selected column.
 * DetachItems, AttachItemBlock and DetachItemBlock let the owner release or pause the live
 * connection.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using MelveLor.DataAccess;
using MelveLor.Project;
using MelveLor.Forms.Recipe;
using MelveLor.Forms.Printing.Alarm;
using MelveLor.Internals.Alarm;

namespace MelveLor.Forms.Printing.Recipe
{
	internal class RecipeTableItemItem : TableItem, IComparable
	{
		private ItemInfo m_ItemInfo = null;
		/// <summary>
		/// Starts as the value passed to the constructor and is replaced on each Change event of
		/// the live item.
		/// </summary>
		private Object m_ItemValue = null;
		private Object m_ItemDefaultValue = null;
        private String m_ItemAlias = "";

        private RecipeTable _table;

		/// <summary>
		/// Created only by GetRecipeItemValue and never replaced. The unit-converted default,
		/// minimum and maximum cells call CalculateValue on it.
		/// </summary>
		private Item _recipeItem = null;

        public RecipeTableItemItem(RecipeTable listView, String itemAlias, Object itemValue)
		{
			_table = listView;
            m_ItemAlias = itemAlias;
            // Resolved once from the alias. The limits, unit text, data type and decimal places
            // used for formatting all come from it.
            m_ItemInfo = ItemInfo.GetItemInfo(itemAlias);
			m_ItemValue = itemValue;
			m_ItemDefaultValue = m_ItemInfo.GetProperty("DefaultValue");
		}

	    public ItemInfo ItemInfo
		{
			get{return m_ItemInfo;}
		}

        public string Alias
        {
            get { return m_ItemAlias; }
        }

	    public Object Value
	    {
	        get { return m_ItemValue; }
	        set { m_ItemValue = value; }
	    }

		#region drawing

		internal override void Draw(System.Drawing.Graphics grf, System.Drawing.Font font, bool grid, bool autoHeight, int hScrollValue)
		{
			// add check for visibility to draw rows within 
			System.Drawing.Rectangle theRect;
			System.Drawing.Color textColor;
			System.Drawing.Color stdColor;

			TableColumnCollection cols = _table.Columns;
			
			// Uses the same alternating colors and grid layout as file rows: an even Index takes
			// the even colors.
			if (Index % 2 == 0)
			{	
				stdColor = _table.BackColorItemEven;
				textColor = _table.ForeColorItemEven;
			}
			else
			{
				stdColor = _table.BackColorItemOdd;
				textColor = _table.ForeColorItemOdd;
			}
			Brush aBrush = new SolidBrush(stdColor);

			if (ProjectInfo.IsInRunMode)
			{
				grf.FillRectangle(aBrush, (float)Left, (float)m_iTop, (float)(m_iWidth - Left), (float)m_iHeight);
			}
			else
			{
				grf.FillRectangle(aBrush, (float)Left, (float)m_iTop, (float)(m_iWidth - Left + 1), (float)m_iHeight);
			}

			aBrush.Dispose();			
					
			int iColNr = 0;

			// Describes text layout (such as alignment) and display manipulations 
			// (such as trimming) when a system.DrawString method of the System.Drawing.Graphics 
			// class is called.
			StringFormat string_format = new StringFormat();
			string_format.Alignment = StringAlignment.Center;
			string_format.LineAlignment = StringAlignment.Center;
			if (autoHeight == false)
			{
				string_format.FormatFlags = StringFormatFlags.LineLimit;
				string_format.Trimming = StringTrimming.EllipsisWord;
			}
			else
			{
				string_format.FormatFlags = StringFormatFlags.NoClip;
                string_format.Trimming = StringTrimming.Word;
			}

			string theText = "";

			if (grid)
			{
				grf.DrawLine(Pens.Black, Left, m_iTop, Left, m_iTop + m_iHeight - 1);
				if (ProjectInfo.IsInDesignMode)
				{
					grf.DrawLine(Pens.Black, Width, m_iTop, Width, m_iTop + m_iHeight - 1);
				}
				else
				{
					grf.DrawLine(Pens.Black, Left + m_table.Width, m_iTop, Left + m_table.Width, m_iTop + m_iHeight - 1);
				}
			}

			// Unlike file rows, cells are painted even without live data. Each column is cast to
			// RecipeTableColumn, so any other column type raises InvalidCastException here.
			foreach(TableColumn aColumn in cols)
			{
                RecipeTableColumn recipeTableColumn = (RecipeTableColumn)aColumn; 
                iColNr++;
				if(recipeTableColumn.Visible == false)
					continue;

				string_format.Alignment = Forms.Internals.CtrlPaint.TranslateAlignment(recipeTableColumn.Alignment);
				theRect = new System.Drawing.Rectangle(Left + recipeTableColumn.X + 1 - hScrollValue, m_iTop + 1, recipeTableColumn.Width - 1, Height - 1);

                // Each column's UnitConverison flag decides whether a value cell is formatted from
                // the converted value or from the raw state.
                theText = GetPropertyText(recipeTableColumn.RecipeListProperty, recipeTableColumn.UnitConverison);

				string_format.Alignment = Forms.Internals.CtrlPaint.TranslateAlignment(recipeTableColumn.Alignment);
				theRect = new System.Drawing.Rectangle(Left + recipeTableColumn.X + 1 - hScrollValue, m_iTop + 1, recipeTableColumn.Width - 1, Height - 1);

				Brush stringForegroundBrush = new SolidBrush(textColor);
				grf.DrawString(theText, font, stringForegroundBrush, (RectangleF)theRect, string_format);

				stringForegroundBrush.Dispose();

				if (grid && iColNr <= cols.Count)
				{
					int x = m_iLeft + recipeTableColumn.X + recipeTableColumn.Width - hScrollValue;
					grf.DrawLine(Pens.Black, x, m_iTop, x, m_iTop + m_iHeight - 1);
				}

				// draw the bottom line of each record
				if(grid)
				{
					if(ProjectInfo.IsInDesignMode)
					{
						grf.DrawLine(Pens.Black, m_iLeft, m_iTop + m_iHeight - 1, m_iWidth, m_iTop + m_iHeight - 1);
					}
					else
					{
						grf.DrawLine(Pens.Black, m_iLeft, m_iTop + m_iHeight - 1, Left + m_table.Width, m_iTop + m_iHeight - 1);
					}
				}
				
			}
		}

		internal override void CalcHeight(Graphics grf, Font font, int minHeight, bool autoHeight)
		{
			m_iHeight = minHeight;
			int autoHeightValue;
			
			SizeF sizeMesure = new SizeF(0, 0);
			    
			if (autoHeight)
			{
				StringFormat stringformat = new StringFormat();
				stringformat.Trimming = StringTrimming.Word;

				// Measures every column, hidden ones included, using the same text Draw paints.
				// For the value column this also creates and attaches the live item if it does not
				// exist yet.
				foreach (RecipeTableColumn recipeTableColumn in _table.Columns)
				{
					stringformat.Alignment = Forms.Internals.CtrlPaint.TranslateAlignment(recipeTableColumn.Alignment);

                    sizeMesure = grf.MeasureString(GetPropertyText(recipeTableColumn.RecipeListProperty, recipeTableColumn.UnitConverison), font, recipeTableColumn.Width -2 , stringformat);

					// For example, minHeight 18 and a cell measuring 20.4 high give 23, so the row
					// grows to 23.
					autoHeightValue = (int)sizeMesure.Height+3;
					if (autoHeightValue > m_iHeight)
					{
						m_iHeight = autoHeightValue;
					}
				}
			}
		}

		#endregion

		#region helper
		/// <summary>
		/// retrieves a string representation for the desired recipe column
		/// </summary>
	    String GetPropertyText(RecipeListProperties property, bool unitConversion)
		{
			String sTemp;

			String theText = "";
	
			// Unlisted properties give an empty string, and design mode gives a placeholder for
			// each case.
			switch( property )
			{
				case RecipeListProperties.ItemAlias :
					if(ProjectInfo.IsInDesignMode)
						theText = "ItemAlias";
					else
						theText = m_ItemAlias;
					break;		

				case RecipeListProperties.ItemDefaultValue :
					if(ProjectInfo.IsInDesignMode)
						theText = "0";
					else
					{
						// A missing default shows as empty. With unit conversion, the raw default
						// goes through the live item's CalculateValue and is formatted with the
						// item's data type and decimal places.
						if(m_ItemDefaultValue == null)
							theText = "";
						else
							if (unitConversion)
							{
								Object convertedValue = 0;
								_recipeItem.CalculateValue(m_ItemDefaultValue, out convertedValue);
                                theText = MelveLor.Forms.Internals.NumToStringConverter.FormatValueString(convertedValue,
							    m_ItemInfo.DataType, m_ItemInfo.UnitDecPoint, Format.Number);
							}
							else
								if (m_ItemDefaultValue == null)
								theText = "";
							else
								theText = m_ItemDefaultValue.ToString();
					}
					break;		

				case RecipeListProperties.ItemMaxValue :
					if(ProjectInfo.IsInDesignMode)
						theText = "100";
					else
					{
						// The limits follow the same rule as the default value: empty when unset,
						// and converted through the live item when requested.
						if(m_ItemInfo.MaxValue == null)
							theText = "";
						else
							if (unitConversion)
							{
								Object convertedValue = 0;
								_recipeItem.CalculateValue(m_ItemInfo.MaxValue, out convertedValue);
								theText = MelveLor.Forms.Internals.NumToStringConverter.FormatValueString(convertedValue,
								m_ItemInfo.DataType, m_ItemInfo.UnitDecPoint, Format.Number);
							}
							else
							if (m_ItemInfo.MaxValue == null)
								theText = "";
							else
								theText = m_ItemInfo.MaxValue.ToString();
					}
					break;		

				case RecipeListProperties.ItemMinValue :
					if(ProjectInfo.IsInDesignMode)
						theText = "0";
					else
					{
						if(m_ItemInfo.MinValue == null)
							theText = "";
						else
							if (unitConversion)
							{
								Object convertedValue = 0;
								_recipeItem.CalculateValue(m_ItemInfo.MinValue, out convertedValue);
								theText = MelveLor.Forms.Internals.NumToStringConverter.FormatValueString(convertedValue,
								m_ItemInfo.DataType, m_ItemInfo.UnitDecPoint, Format.Number);
							}
							else
							if (m_ItemInfo.MinValue == null)
								theText = "";
							else
								theText = m_ItemInfo.MinValue.ToString();
					}
					break;		

				case RecipeListProperties.ItemText :
					if(ProjectInfo.IsInDesignMode)
						theText = "ItemText";
					else
						theText = m_ItemInfo.LocalizedName;
					break;		

				case RecipeListProperties.ItemUnit :
					if(ProjectInfo.IsInDesignMode)
						theText = "ItemUnit";
					else
					{
						if(m_ItemInfo.UnitText == null)
							theText = "";
						else
							theText = m_ItemInfo.UnitText;
					}
					break;		

				case RecipeListProperties.ItemValue :
					if(ProjectInfo.IsInDesignMode)
						theText = "0";
					else
					{
                        // This call is where _recipeItem gets created and attached. The converted
                        // default and limit cells need it to be non-null.
                        sTemp = GetRecipeItemValue(m_ItemAlias);
						if(m_ItemValue == null)
						{
							theText = "";
						}
						else
						{
                            if (unitConversion)
                            {
                                // The doubled braces are escapes, so UnitDecPoint 2 gives the
                                // format {0:F2} and a value of 3.14159 prints as 3.14.
                                String format = String.Format("{{0:F{0}}}", m_ItemInfo.UnitDecPoint);

                                theText = String.Format(format, m_ItemValue);
                            }
                            else
                                theText = MelveLor.Forms.Internals.NumToStringConverter.FormatValueString(sTemp,
							m_ItemInfo.DataType, m_ItemInfo.UnitDecPoint, Format.Number);
						}
					}
					break;		
			}

			return theText;
		}

		#endregion
    
		#region IComparable Members

		/// <summary>
		/// Null ranks first, and only the alias and text columns order rows; every other column
		/// compares equal. SortDown reverses the sign.
		/// </summary>
		public int CompareTo(object value)
		{
			if (value == null)
			{
				return 1;
			}

			if (!(value is RecipeTableItemItem))
			{
				throw new ArgumentException("Argument must be RecipeListItemItem");
			}

			RecipeTableItemItem aItem = value as RecipeTableItemItem;

			if (_table != null)
			{
				int returnValue = 0;
				RecipeTableColumn aColumn = null;

				if (_table._iSelectedColumn >= 0)
				{
					aColumn = (RecipeTableColumn)_table.Columns[_table._iSelectedColumn];
				}

				if (aColumn != null)
				{
					switch (aColumn.RecipeListProperty)
					{
						case RecipeListProperties.ItemAlias:
                            // The alias column sorts by ItemInfo.Name, not by the stored alias
                            // string.
                            returnValue = String.Compare(ItemInfo.Name, aItem.ItemInfo.Name);
							break;
						case RecipeListProperties.ItemText:
							returnValue = String.Compare(ItemInfo.LocalizedName, aItem.ItemInfo.LocalizedName);
							break;
						default:
							break;
					}
				}

				if (_table.SortDown)
				{
					returnValue = returnValue * -1;
				}

				return returnValue;
			}
			else
			{
			    // Without a table, rows are ordered by item name.
			    return String.Compare(ItemInfo.Name, aItem.ItemInfo.Name);
			}
		}

		#endregion


        /// <summary>
        /// Returns "0" in design mode. Otherwise it creates the item under this name on first use,
        /// as a recipe member with unit conversion on, and returns its State as text. Whenever the
        /// item is found detached, Attach is tried; on success the Change handler is subscribed.
        /// </summary>
        internal String GetRecipeItemValue(String itemName)
		{
			String result;

			if (ProjectInfo.IsInDesignMode)
			{
				return "0";
			}
			if (_recipeItem == null)
			{
				_recipeItem = new Item();
                _recipeItem.Name = itemName;
				_recipeItem.RecipeMember = true;
				_recipeItem.UnitConversion = true;
			}
			if (_recipeItem.IsAttached == false)
			{
				if (_recipeItem.Attach())
				{
					_recipeItem.Change += new ChangeHandler(this.Item_Change);
				}
			}

			if (_recipeItem == null)
				result = "";
			else
				result = _recipeItem.State.ToString();

			return result;
		}


		// detaches and disposes the recipe item
		internal void DetachItems()
		{
	
			// Removes the handler first, then detaches and disposes the item. The field still
			// refers to the disposed item afterwards.
			if (_recipeItem != null)
			{
				_recipeItem.Change -= new ChangeHandler(this.Item_Change);
				_recipeItem.Detach();
				_recipeItem.Dispose();
			}
		}

		// OnChange event of the recipe item (refreshes the view with the unit)
		private void Item_Change(object sender, MelveLor.DataAccess.ChangeEventArgs e)
		{
			// Stores the new state, then invalidates the table so the next paint shows it in
			// unit-converted value cells.
			m_ItemValue = e.State;
			_table.Invalidate();
		}

		// attaches the recipe item
		internal void AttachItemBlock()
		{
			// Reattaches without touching the Change subscription, which stays in place while the
			// item is detached.
			if ((this._recipeItem != null) && ((this._recipeItem.IsAttached == false)))
			{
				this._recipeItem.Attach();
			}
		}

		// detaches the recipe item
		internal void DetachItemBlock()
		{
			// Detaches but keeps the item and its handler, so AttachItemBlock can resume the
			// connection.
			if ((this._recipeItem != null) && ((this._recipeItem.IsAttached)))
			{
				this._recipeItem.Detach();
			}
	

		}
	
	}
}
