using System.ComponentModel;
using System.Drawing;
using MelveLor.Forms.Internals;
using MelveLor.Project;

namespace MelveLor.Forms.Printing
{
	/// <summary>
	/// Column header of a print table: draws one cell per visible column plus a filler cell up to
	/// the table width, and lets columns be resized by dragging.
	/// </summary>
	public class TableHeader : Header
	{
		/// <summary>
		/// Index among visible columns whose header is drawn narrowed by Height to leave room for a
		/// sort arrow; -1 means no column is narrowed.
		/// </summary>
		int m_actSortList = -1;
		private bool _grid = true;
		private bool _repeatHeader = true;
		int _dragWidth;
		int _dragStartX;
		int _actualDragedColumnWidth;
		TableColumn _dragColumn;
		/// <summary>
		/// When set, the next StopDrag gives the dragged column all remaining table width instead
		/// of the mouse position; StopDrag always resets it.
		/// </summary>
		internal bool StopDragMax;

		internal TableHeader(Table table)
		{
			_parent = table;
			BackColor = Color.Transparent;
			Font = new Font("Tahoma", 8.25f, FontStyle.Bold);
		}

		Table Parent
		{
			get { return (Table)_parent; }
		}


		public override void Dispose()
		{
			base.Dispose();
			_parent = null;
		}



		/// <summary>
		/// Setzt oder liefert einen Wert, der angibt ob der Tabellenkopf mit Umrandung gezeichnet 
		/// oder ausgegeben werden soll.
		/// </summary>
		[Category("Behavior"), Description("Legt fest, ob der Tabellenkopf mit Rahmenlinien ausgegeben werden soll"), DefaultValue(true)]
		public bool Grid
		{
			get { return _grid; }
			set { _grid = value; }
		}


		/// <summary>
		/// Setzt oder liefert einen Wert, der angibt, ob der Tabellenkopf auf jeder Seite ausgegeben werden soll
		/// </summary>
		[Category("Behavior"), Description("Legt fest, ob der Tabellenkopf auf jeder Seite erneut ausgegeben werden soll"), DefaultValue(true)]
		public bool Repeat
		{
			get { return _repeatHeader; }
			set
			{
				_repeatHeader = value;
				FireViewChanged();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new bool Resizable
		{
			get
			{
				return base.Resizable;
			}
			set
			{
				base.Resizable = value;
			}
		}

		#region drag operation

		internal override void StartDrag(int x, int y)
		{
			_dragStartX = x;
			// Width and column are captured at drag start so the resize can be measured against
			// the width the column had then.
			if (DragedColumn != -1)
			{
				if (Parent != null)
				{
					_actualDragedColumnWidth = Parent.Columns[DragedColumn].Width;
					_dragColumn = Parent.Columns[DragedColumn];
				}
			}

			base.StartDrag(x, y);
		}

		/// <summary>
		/// Predicts the total header width if the drag ended now: sum of all columns, minus the
		/// dragged column's current width, plus the pending drag width. Example: columns 50, 80, 70
		/// dragging the 80 one to 120 gives 200 - 80 + 120 = 240.
		/// </summary>
		internal int GetTotalHeaderWidthAfterDragStop()
		{
			int retval = 0;
			if (DragMode)
			{
				if (DragedColumn != -1)
				{
					if (Parent != null)
					{
						foreach (TableColumn column in Parent.Columns)
						{
							retval += column.Width;
						}
						retval -= Parent.Columns[DragedColumn].Width;
					}
				}
			}
			// Outside drag mode or without a dragged column the result is only the last drag
			// width.
			retval += _dragWidth;
			return retval;
		}

		internal int GetTotalHeaderWidth()
		{
			int retval = 0;
			foreach (TableColumn column in Parent.Columns)
			{
				retval += column.Width;
			}
			return retval;
		}

		/// <summary>
		/// Drag width is the column's current width plus the mouse travel since StartDrag; moving
		/// left gives a smaller and possibly negative value.
		/// </summary>
		internal void SetColumnDragWidth(int newXPosition)
		{
			_dragWidth = Parent.Columns[DragedColumn].Width + (newXPosition - _dragStartX);
		}

		internal override void StopDrag(int x, int y)
		{
			if (DragMode)
			{
				if (DragedColumn != -1)
				{
					if (Parent != null)
					{
						// Mouse x relative to the header's left edge.
						int new_width = x - Left;

						TableColumn column = Parent.Columns[DragedColumn];
						// Drops resizes that would make the column 10 pixels wide or less; the
						// column then keeps its width but drag state is still cleared below.
						if (new_width > column.X + 10)
						{

                            if (StopDragMax)
                            {
                                // Fills the table exactly: width left over by all columns, plus
                                // the dragged column's own width. Example: table 400, columns
                                // total 300, dragged column 80 gives 180.
                                int newWidth = Parent.Width - GetTotalHeaderWidth() + Parent.Columns[DragedColumn].Width;
                                Parent.Columns[DragedColumn].Width = newWidth;
                            }
                            else
                            {
                                Parent.Columns[DragedColumn].Width = new_width - column.X;
                            }

							// Order matters: X positions first, then total width, then item
							// heights that depend on column widths, then table layout.
							Parent.Columns.CalculateColumnsXPos();
							Parent.Columns.RecalcWidth(true);
							Parent.UpdateItemHeight();
							Parent.Resizing();
						}
					}
				}
			}
			StopDragMax = false;
			base.StopDrag(x, y);
		}


		#endregion drag operation

		/// <summary>
		/// Arrow size follows the button height with a slope of about 1/3 and shrinks to Width - 3
		/// when the button is too narrow.
		/// </summary>
		private void DrawUpArrow(Graphics g, Rectangle rectButton)
		{
			Point[] points = new Point[3];
			int margin = 4;
			int padding = 0;
			int Width = rectButton.Right - rectButton.Left - margin;
			int triHei = rectButton.Bottom - rectButton.Top - margin;
			// The largest triangle slope is about 1/3
			int triHalfWid = triHei / 3;
			// The minimum arrow width should be about three pixels.
			int minArrowWid = triHalfWid * 2 - 1;
			if (minArrowWid > Width - 3)
			{
				// Resize the arrow for small buttons.
				minArrowWid = Width - 3;
				triHalfWid = minArrowWid / 2;
			}
			// Center in the button
			points[0].Y = rectButton.Top + 1 + padding + (triHei - triHalfWid) / 2;
			points[0].X = rectButton.Left + 2 + padding + (Width) / 2;
			points[1].X = points[0].X + triHalfWid;
			points[1].Y = points[0].Y + (triHalfWid + 1);
			points[2].X = points[0].X - triHalfWid;
			points[2].Y = points[1].Y;


	

			System.Drawing.Brush brush_ = new System.Drawing.SolidBrush(ForeColor);
			g.FillPolygon(brush_, points);
			brush_.Dispose();

		}

		private void DrawDownArrow(Graphics g, Rectangle rectButton)
		{
			Point[] points = new Point[3];

			int margin = 4;
			int padding = 0;
			int Width = rectButton.Right - rectButton.Left - margin;
			int triHei = rectButton.Bottom - rectButton.Top - margin;
			// The largest triangle slope is about 1/3
			int triHalfWid = triHei / 3;
			// The minimum arrow width should be about three pixels.
			int minArrowWid = triHalfWid * 2 - 1;
			if (minArrowWid > Width - 3)
			{
				// Resize the arrow for small buttons.
				minArrowWid = Width - 3;
				triHalfWid = minArrowWid / 2;
			}
			// Center in the button
            points[0].Y = rectButton.Top + 3 + padding + (triHei - triHalfWid) / 2 + triHalfWid;
			points[0].X = rectButton.Left + 2 + padding + (Width) / 2;
			points[1].X = points[0].X + triHalfWid;
			points[1].Y = points[0].Y - triHalfWid;
			points[2].X = points[0].X - (triHalfWid - 1);
			points[2].Y = points[1].Y;

			System.Drawing.Brush brush_ = new System.Drawing.SolidBrush(ForeColor);
			g.FillPolygon(brush_, points);
			brush_.Dispose();
		}


		/// <summary>
		/// Only visible columns are drawn and counted, so m_actSortList refers to the position
		/// among visible columns, not in Parent.Columns.
		/// </summary>
		public void Draw(Graphics grf, int hScrollValue, bool bPressed, int iSelectedColum, bool bSortDown)
		{
		
			int iID = 0;

			if (Parent != null)
			{
				Rectangle rect = Parent._headerRect;
				//draw headerrow columnwise
				int colpos = 0;
				foreach (TableColumn col in Parent.Columns)
				{
					//if the columns are invisible dont draw anything
					if (col.Visible)
					{
						// Cells are shifted left by the horizontal scroll offset.
						rect = new Rectangle(col.X + Left - hScrollValue, Top, col.Width, Height);
						
						
						SolidBrush b = new SolidBrush(BackColor);
						grf.FillRectangle(b, rect);
						b.Dispose();
						// draw rectangle around the items
						if (_grid)
						{
							Pen p = new Pen(Color.Black);
							grf.DrawRectangle(p, rect);
							p.Dispose();
						}

						//check selectedcolumn with aID
						if (iID == m_actSortList)
						{
							// Narrowing by Height reserves a square area on the right for a sort
							// arrow so the caption does not run into it.
							rect.Width = rect.Width - Height;
							if (this.UseHeaderAlignment)
							{
								CtrlPaint.DrawText(grf, col.HeaderText, this.Font, this.ForeColor, rect, this.Alignment);
							}
							else
							{
								CtrlPaint.DrawText(grf, col.HeaderText, this.Font, this.ForeColor, rect, col.Alignment);
							}

						}
						else
						{
							if (this.UseHeaderAlignment)
							{
								CtrlPaint.DrawText(grf, col.HeaderText, this.Font, this.ForeColor, rect, this.Alignment);
							}
							else
							{
								CtrlPaint.DrawText(grf, col.HeaderText, this.Font, this.ForeColor, rect, col.Alignment);
							}
						}

						colpos += col.Width;

						iID++;
					}
				}

				//this is required to draw the empty part of the header if the colum width is smaller than the actual width
				if (Parent.Width > colpos)
				{


					// use the size of the list (not the headerbar)
					// in runmode: continue from the righthand edge of the last drawn column
					// in designmode: continue at the total width of the columns
					if (ProjectInfo.IsInRunMode) rect.X = rect.X + rect.Width;
					else rect.X = colpos;
					// A filler rectangle paints the header from the last column to the table width
					// so no gap shows.
					rect.Width = Parent.Width - colpos;

					// Only reached when Parent.Width exceeds colpos, so this guard does not
					// trigger here.
					if (rect.Width < 0) rect.Width = 1;

					SolidBrush b = new SolidBrush(BackColor);
					grf.FillRectangle(b, rect);
					b.Dispose();
					if (_grid)
					{
						Pen p = new Pen(Color.Black);
						grf.DrawRectangle(p, rect);
						if (ProjectInfo.IsInDesignMode)
							grf.DrawLine(Pens.Black, Parent.Width - 1, rect.Y, Parent.Width - 1, rect.Height);
						p.Dispose();
					}
				}
			}
		}

	}
}
