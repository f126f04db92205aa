/*
 * Represents one recipe file as a row of a recipe table. It paints the row's cells, works out the
 * row height needed for wrapped text, and orders rows by the table's selected sort column. Draw
 * and CalcHeight both take their cell text from GetPropertyText, so the painted text and the
 * measured text are the same. In design mode every cell shows placeholder text, so rows can be
 * painted without a file. Column layout, colors and sort settings all come from the RecipeTable
 * passed to the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using MelveLor.Forms.Recipe;
using MelveLor.Project;
using MelveLor.Recipe;
using MelveLor;

namespace MelveLor.Forms.Printing.Recipe
{
	internal class RecipeTableFileItem : TableItem, IComparable
	{
        /// <summary>
        /// May be null. Outside design mode Draw then paints only the background and grid lines,
        /// and CalcHeight keeps the minimum height.
        /// </summary>
        private RecipeFile m_RecipeFile = null;
		private RecipeTable _table;

        public RecipeTableFileItem(RecipeTable listView, RecipeFile recipeFile)
		{
			_table = listView;
			m_RecipeFile = recipeFile;
		}

	    public RecipeFile RecipeFile
		{
			get{return m_RecipeFile;}
		}
		
		#region drawing

		internal override void Draw(System.Drawing.Graphics grf, System.Drawing.Font font, bool grid, bool autoHeight, int hScrollValue)
		{
			// add check for visibility to draw rows within 
			System.Drawing.Rectangle theRect;
			System.Drawing.Color textColor;
			System.Drawing.Color stdColor;
			TableColumnCollection cols = _table.Columns;
			
			// Rows alternate colors by Index: rows 0 and 2 use the even colors, and row 1 uses the
			// odd ones.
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

			// Outside run mode the background fill is one pixel wider.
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
		    // With a fixed height, text is cut to whole lines with an ellipsis. With auto height,
		    // lines wrap at words and are not clipped, which matches how CalcHeight measures them.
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

			// Draws the row's left edge, then its right edge. Design mode places the right edge at
			// the item's own Width; otherwise it is the left offset plus the width of m_table.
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

			if (m_RecipeFile != null || ProjectInfo.IsInDesignMode)
			{
				// iColNr also counts hidden columns, so it tracks the position in the collection,
				// not among visible columns.
				foreach(RecipeTableColumn recipeTableColumn in cols)
				{
					iColNr++;
					if(recipeTableColumn.Visible == false)
						continue;

					string_format.Alignment = Forms.Internals.CtrlPaint.TranslateAlignment(recipeTableColumn.Alignment);
					theRect = new System.Drawing.Rectangle(Left + recipeTableColumn.X + 1 - hScrollValue, m_iTop + 1, recipeTableColumn.Width - 1, Height - 1);

					theText = this.GetPropertyText(recipeTableColumn.RecipeListProperty);

					string_format.Alignment = Forms.Internals.CtrlPaint.TranslateAlignment(recipeTableColumn.Alignment);
					theRect = new System.Drawing.Rectangle(Left + recipeTableColumn.X + 1 - hScrollValue, m_iTop + 1, recipeTableColumn.Width - 1, Height - 1);

					Brush stringForegroundBrush = new SolidBrush(textColor);
					grf.DrawString(theText, font, stringForegroundBrush, (RectangleF)theRect, string_format);
					stringForegroundBrush.Dispose();

					if (grid && iColNr <= cols.Count)
					{
						// Right border of the cell is column X plus width, less the scroll offset.
						// For example, X 100, Width 80 and scroll 30 put the line at m_iLeft +
						// 150.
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
		}

		/// <summary>
		/// Starts at minHeight and grows to the tallest measured cell plus 3 pixels. For example,
		/// minHeight 18 and a cell measuring 31.6 high give (int)31.6 + 3 = 34. Every column is
		/// measured, hidden ones included, each at its width less 2.
		/// </summary>
		internal override void CalcHeight(Graphics grf, Font font, int minHeight, bool autoHeight)
		{
			m_iHeight = minHeight;
			int autoHeightValue;
			
			SizeF sizeMesure = new SizeF(0, 0);
			    
			if (autoHeight)
			{
				StringFormat stringformat = new StringFormat();
				stringformat.Trimming = StringTrimming.Word;

				// Without a file the row keeps minHeight, even in design mode where Draw shows
				// placeholders.
				if (m_RecipeFile != null)
				{
					foreach (RecipeTableColumn recipeTableColumn in _table.Columns)
					{
						stringformat.Alignment = Forms.Internals.CtrlPaint.TranslateAlignment(recipeTableColumn.Alignment);

						sizeMesure = grf.MeasureString(GetPropertyText(recipeTableColumn.RecipeListProperty), font, recipeTableColumn.Width -2 , stringformat);

						autoHeightValue = (int)sizeMesure.Height+3;
						if (autoHeightValue > m_iHeight)
						{
							m_iHeight = autoHeightValue;
						}
					}
				}
			}
		}

		#endregion

		#region helper
		/// <summary>
		/// retrieves a string representation for the desired recipe column
		/// </summary>
	    private String GetPropertyText(RecipeListProperties property)
		{
			var theText = "";
	
			// Properties without a case here yield an empty string.
			switch( property )
			{
				case RecipeListProperties.FileChangedAt :
					// Design mode shows the current time instead of the file's change date.
					if(ProjectInfo.IsInDesignMode)
						theText = System.DateTime.Now.ToString();
					else
						theText = _table.DateTimeFormat.FormatDateTime(m_RecipeFile.GetTimeOfLastChange());
					break;		

				case RecipeListProperties.FileChangedBy :
					if(ProjectInfo.IsInDesignMode)
						theText = "User";
					else
						theText = m_RecipeFile.WhoSavedRecipe();
					break;		

				case RecipeListProperties.FileChangesCount :
					if(ProjectInfo.IsInDesignMode)
						theText = "0";
					else
					{
						int temp = m_RecipeFile.Changes.Count;
						theText = temp.ToString();
					}
					break;		

				case RecipeListProperties.FileDescription :
					if(ProjectInfo.IsInDesignMode)
						theText = "FileDescription";
					else
						theText = m_RecipeFile.Description;
					break;		

				case RecipeListProperties.FileName :
					if(ProjectInfo.IsInDesignMode)
						theText = "FileName";
					else
					{
                        theText = m_RecipeFile.FileName;
					}

					break;		

				case RecipeListProperties.FileNotesCount :
					if(ProjectInfo.IsInDesignMode)
						theText = "0";
					else
					{
                        theText = m_RecipeFile.Notes.Count.ToString();
					}
					break;		
			}

			return theText ;
		}
	
		#endregion
    
		#region IComparable Members

		/// <summary>
		/// Null ranks before any item, and an argument of another type raises ArgumentException.
		/// </summary>
		public int CompareTo(object value)
		{
			if (value == null)
			{
				return 1;
			}

			if (!(value is RecipeTableFileItem))
			{
				throw new ArgumentException("Argument must be RecipeListFileItem");
			}

			RecipeTableFileItem aItem = value as RecipeTableFileItem;

			if (_table != null)
			{
				int returnValue = 0;
				RecipeTableColumn aColumn = null;

				// A negative selected column leaves the result at 0, so all rows compare equal.
				if (_table._iSelectedColumn >= 0)
				{
					aColumn = (RecipeTableColumn)_table.Columns[_table._iSelectedColumn];
				}

				if (aColumn != null)
				{
					switch (aColumn.RecipeListProperty)
					{
						case RecipeListProperties.FileChangedAt:
							returnValue = m_RecipeFile.GetTimeOfLastChange().CompareTo(aItem.m_RecipeFile.GetTimeOfLastChange());
							break;
						case RecipeListProperties.FileChangedBy:
							returnValue = String.Compare(m_RecipeFile.WhoSavedRecipe(), aItem.m_RecipeFile.WhoSavedRecipe());
							break;
						case RecipeListProperties.FileChangesCount:
							// Counts compare in reverse: fewer changes yields 1, so an ascending
							// sort lists files with the most changes first. The notes count below
							// follows the same rule.
							if (m_RecipeFile.Changes.Count < aItem.m_RecipeFile.Changes.Count)
							{
								returnValue = 1;
							}
							else if (m_RecipeFile.Changes.Count > aItem.m_RecipeFile.Changes.Count)
							{
								returnValue = -1;
							}
							else
							{
								returnValue = 0;
							}
							break;
						case RecipeListProperties.FileDescription:
                            returnValue = String.Compare(m_RecipeFile.Description, aItem.m_RecipeFile.Description);
							break;
						case RecipeListProperties.FileName:
                            returnValue = String.Compare(m_RecipeFile.FileName, aItem.m_RecipeFile.FileName);
							break;
						case RecipeListProperties.FileNotesCount:
							if (m_RecipeFile.Notes.Count < aItem.m_RecipeFile.Notes.Count)
							{
								returnValue = 1;
							}
							else if (m_RecipeFile.Notes.Count > aItem.m_RecipeFile.Notes.Count)
							{
								returnValue = -1;
							}
							else
							{
								returnValue = 0;
							}
                            break;								
						// Properties not handled here compare equal.
						default:
				
							break;
					}
				}

				// SortDown flips the sign of whatever the column comparison returned.
				if (_table.SortDown)
				{
					returnValue = returnValue * -1;
				}

				return returnValue;
			}
			else
			{
                // Without a table, rows are ordered by file name.
                return String.Compare(m_RecipeFile.FileName, aItem.m_RecipeFile.FileName);
			}
		}

		#endregion
    
	}
}
