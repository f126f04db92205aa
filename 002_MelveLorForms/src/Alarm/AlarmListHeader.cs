/*
 * Draws the column header row of an alarm list and applies a column resize when a drag ends. The
 * owning AlarmList is kept in the base Header's _parent field, and every operation reads that
 * list's Columns collection. Draw paints each column as a button with its header text, shifted by
 * the horizontal scroll offset. StopDrag sets the dragged column's width from the release point,
 * then refreshes column positions, total width and row heights before the base clears the drag
 * state.
 */
using MelveLor.Forms.Internals;
using System.Drawing;

namespace MelveLor.Forms.Alarm
{
	class AlarmListHeader : Header
	{
		public AlarmListHeader(AlarmList alarmList) : base()
		{
            // Storing the list in the inherited _parent also lets the base Font getter fall back
            // to the list's font when no font of its own is set.
            _parent = alarmList;
		}

		private AlarmList Parent
		{
			get { return (AlarmList)this._parent; }
		}

		public override void Dispose()
		{
            base.Dispose();

            // With _parent cleared, Parent returns null, so StopDrag and Draw do nothing after
            // disposal.
            this._parent = null;
        }

		internal override void StopDrag(int x, int y)
		{
            // A DragedColumn of -1 means no column is being dragged, so nothing is resized.
            if (DragMode && DragedColumn != -1 && Parent != null)
            {
                // Converts the mouse x into header coordinates. Example: header Left 5, x 125,
                // column Left 40 gives pos 120; since 120 > 50 the width becomes 80. A release
                // within 10 pixels of the column's left edge leaves the width unchanged.
                int pos = x - Left;
                AlarmColumn colum = (AlarmColumn)Parent.Columns[DragedColumn];

                if (pos > colum.Left + 10)
                {
                    Parent.Columns[DragedColumn].Width = pos - colum.Left;
                    // Positions are recalculated first because the Left of each later column
                    // depends on the widths before it. Row heights are refreshed last because
                    // CalcHeight in AlarmListItem measures text against column widths.
                    Parent.Columns.CalculateColumnsXPos();
                    Parent.Columns.RecalcWidth(true);
                    Parent.UpdateItemHeight();
                }
            }
            // Runs whether or not a resize happened, so the drag state is always reset.
            base.StopDrag(x, y);
		}

		public void Draw(Graphics grf, int hScrollValue)
		{
            if (Parent != null)
            {
                ContentAlign align;
                Rectangle rec;

                foreach (AlarmColumn col in Parent.Columns)
                {
                    // col.Left is relative to the header, so the header's Left is added and the
                    // scroll offset subtracted.
                    rec = new Rectangle(col.Left + this.Left - hScrollValue, this.Top, col.Width, this.Height);

                    CtrlPaint.DrawButton(grf, rec, this.BackColor, false, false);

                    align = ContentAlign.MiddleLeft;
                    // When the header alignment is enabled, it overrides every column's alignment.
                    // Otherwise only the horizontal part of the column alignment is kept, so
                    // header text is always centered vertically. For example, TopRight becomes
                    // MiddleRight.
                    if (Parent.Header.UseHeaderAlignment)
                    {
                        switch (Parent.Header.Alignment)
                        {
                            case System.Windows.Forms.HorizontalAlignment.Center:
                                align = ContentAlign.MiddleCenter;
                                break;
                            case System.Windows.Forms.HorizontalAlignment.Left:
                                align = ContentAlign.MiddleLeft;
                                break;
                            case System.Windows.Forms.HorizontalAlignment.Right:
                                align = ContentAlign.MiddleRight;
                                break;
                            default:
                                align = ContentAlign.MiddleLeft;
                                break;
                        }
                    }
                    else
                    {
                        switch (col.Alignment)
                        {
                            case ContentAlign.TopCenter:
                            case ContentAlign.MiddleCenter:
                            case ContentAlign.BottomCenter:
                                align = ContentAlign.MiddleCenter;
                                break;

                            case ContentAlign.TopLeft:
                            case ContentAlign.MiddleLeft:
                            case ContentAlign.BottomLeft:
                                align = ContentAlign.MiddleLeft;
                                break;

                            case ContentAlign.TopRight:
                            case ContentAlign.MiddleRight:
                            case ContentAlign.BottomRight:
                                align = ContentAlign.MiddleRight;
                                break;

                            default:
                                align = ContentAlign.MiddleLeft;
                                break;
                        }
                    }

                    CtrlPaint.DrawText(grf, col.HeaderText, this.Font, this.ForeColor, rec, align);
                }
            }
		}
	}
}
