/*
 * Draws the column header of a ListViewBase and resizes a column when a header drag ends. Draw
 * lays each visible column out as a button at its X minus the horizontal scroll offset and writes
 * the header text. On the remembered sort column it also reserves a square on the right for a sort
 * arrow. StopDrag sets the dragged column's width, then has the column collection and the list
 * recompute positions, total width, item heights and layout. EmptyEnumerator is an enumerator that
 * yields nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// MoveNext returns false and Current is null, so a foreach over it runs zero times.
	/// </summary>
	internal class EmptyEnumerator : System.Collections.IEnumerator
	{
		internal EmptyEnumerator()
		{}
		public bool MoveNext()
		{return false;}
		public void Reset()
		{}
		public object Current
		{get { return null;}}

	}


	internal class ListViewHeader : Header
	{
		#region Member
		
		/// <summary>
		/// Position among visible columns of the column that shows the sort arrow; it is -1 until
		/// Draw first matches a selected column and is kept between Draw calls.
		/// </summary>
		private Int32 m_actSortList = -1;
		
		#endregion Member

		#region Constructor
		
		public ListViewHeader(ListViewBase listView)
		{
			this._parent = listView;
		}
		
		#endregion
		
		#region Destructor
		public override void Dispose()
		{
			base.Dispose();
			this._parent = null;
		}
		#endregion
			
		#region public funcs

		/// <summary>
		/// Null after Dispose; Draw and StopDrag check it before using the list.
		/// </summary>
		private ListViewBase Parent
		{
			get
			{
				return (ListViewBase)_parent;
			}
		}

		internal override void StopDrag(Int32 x, Int32 y)
		{
			if (this.DragMode && (this.DragedColumn != -1) && (this.Parent != null))
			{
				// Release point relative to the header. The width only changes when this point
				// lies more than 10 pixels right of the column's start: with X 100, a release at
				// 105 is ignored and one at 150 gives width 50.
				Int32 nStoppedPos = x - this.Left;
				ListViewBaseColumn dragedCol = this.Parent.Columns[this.DragedColumn];

				if (nStoppedPos > dragedCol.X + 10)
				{
					this.Parent.Columns[this.DragedColumn].Width = nStoppedPos - dragedCol.X;

					// Positions first, then the total width with a change event, then item heights
					// and the list's layout.
					this.Parent.Columns.CalculateColumnsXPos();
					this.Parent.Columns.RecalcWidth(true);
					this.Parent.UpdateItemHeight();

					this.Parent.Resizing();
				}
			}
			base.StopDrag(x,y);
		}

		private void DrawUpArrow(Graphics g, Rectangle rectButton)
		{
			Point[] ss = new Point[3];
			Int32 iMargin = 4;
			Int32 nGap = 0;
			Int32 nW = rectButton.Right - rectButton.Left - iMargin;
			Int32 nH = rectButton.Bottom - rectButton.Top - iMargin;
			// The arrow half-width is a third of the inner height, reduced when the base would not
			// fit the inner width. Example: a 20x20 button is 16 by 16 inside, giving size 5, the
			// apex at Top+6 and the base at Top+12 spanning 5 pixels either side.
			Int32 nSize = (nH/3);
			Int32 nSize2 = (nSize * 2) - 1;
			if (nSize2 > nW - 3) 
			{ 
				nSize2 = nW - 3; 
				nSize = (nSize2 / 2);
			}
		
			ss[0].Y = rectButton.Top + 1 + nGap + ((nH - nSize) / 2);
			ss[0].X = rectButton.Left + 2 + nGap+ (nW / 2);
			ss[1].X = ss[0].X + nSize;
			ss[1].Y = ss[0].Y + (nSize + 1);
			ss[2].X = ss[0].X - nSize;
			ss[2].Y = ss[1].Y;

			Brush brush = new SolidBrush(this.ForeColor);
			g.FillPolygon(brush, ss);
			brush.Dispose();
		}

		private void DrawDownArrow(Graphics g, Rectangle rectButton)
		{
			Point[] ss = new Point[3];
			Int32 iMargin = 4;
			Int32 nGap = 0;
			Int32 nW = rectButton.Right - rectButton.Left - iMargin;
			Int32 nH = rectButton.Bottom - rectButton.Top - iMargin;
			Int32 nSize = (nH/3);
			Int32 nSize2 = (nSize * 2) - 1;
			if (nSize2 > nW - 3) 
			{ 
				nSize2 = nW - 3; 
				nSize = (nSize2 / 2);
			}
		
			// Same sizing as DrawUpArrow, but the point is at the bottom. For a 20x20 button the
			// apex is at Top+13 and the base at Top+8, with the left corner one pixel closer in.
			ss[0].Y = rectButton.Top + 3 + nGap + ((nH - nSize) / 2) + nSize;
			ss[0].X = rectButton.Left + 2 + nGap + (nW / 2);
			ss[1].X = ss[0].X + nSize;
			ss[1].Y = ss[0].Y - nSize;
			ss[2].X = ss[0].X - (nSize - 1);
			ss[2].Y = ss[1].Y;

			Brush brush = new SolidBrush(this.ForeColor);
			g.FillPolygon(brush, ss);
			brush.Dispose();
		}
		
		public void Draw(Graphics grf, Int32 hScrollValue, bool bPressed, Int32 iSelectedColum, bool bSortDown)
		{
			if (this.Parent != null)
			{
				Int32 iColPos = 0;
				// iColPos counts only visible columns, so iSelectedColum and m_actSortList index
				// visible columns.
				foreach (ListViewBaseColumn column in this.Parent.Columns)
				{
					if (column.Visible)
					{
						Rectangle rectangle = new Rectangle(column.X + this.Left  - hScrollValue, this.Top, column.Width, this.Height);
					
						if (iColPos == iSelectedColum)
						{
							// Remembered across calls; a selection that matches no visible column
							// keeps the previous sort column.
							this.m_actSortList = iSelectedColum;
							
							if (column.Sortable)
							{
								CtrlPaint.DrawButton(grf, rectangle, this.BackColor, bPressed, false);
							}
							else
							{
								CtrlPaint.DrawButton(grf, rectangle, this.BackColor, false, false);
							}
						}
						else
						{
							CtrlPaint.DrawButton(grf, rectangle, this.BackColor, false, false);
						}
						
						// Sortable Column
						if ((iColPos == this.m_actSortList) && (column.Sortable))
						{
							// The text area gives up a square as wide as the header is high, for
							// the arrow button.
							rectangle.Width = rectangle.Width - this.Height;

							if (this.UseHeaderAlignment)
							{
								CtrlPaint.DrawText(grf,  column.HeaderText, this.Font, this.ForeColor, 
									rectangle, this.Alignment);
								
							}
							else
							{
								CtrlPaint.DrawText(grf, column.HeaderText, this.Font, this.ForeColor, 
									rectangle, column.Alignment);
							}
						
							Rectangle rectButton = new Rectangle(rectangle.Right, rectangle.Y, this.Height, rectangle.Height);

							// No arrow is drawn while the header is pressed; bSortDown draws the
							// up arrow, otherwise the down arrow.
							if (!bPressed && column.Sortable)
							{
								if (bSortDown)
								{
									DrawUpArrow(grf, rectButton);
								}
								else
								{
									DrawDownArrow(grf, rectButton);
								}
							}
						}
							// not sortable column or not selected
						else 
						{
							if (this.UseHeaderAlignment)
							{
								CtrlPaint.DrawText(grf, column.HeaderText, this.Font, this.ForeColor, 
									rectangle, this.Alignment);
								
							}
							else
							{
								CtrlPaint.DrawText(grf, column.HeaderText, this.Font, this.ForeColor, 
									rectangle, column.Alignment);
							}
						}

						iColPos = iColPos + 1;
					}
				}
			}
		}

		#endregion
	}
}
