/*
 * Represents one row of an alarm list. It holds the displayed AlarmItem, the row bounds, a
 * selection flag and a back-reference to the owning AlarmList, which supplies the columns, colors,
 * date format and sort mode. CalcHeight sets the row height, which is the minimum or, in
 * auto-height mode, the tallest measured cell. Draw then paints the background, each column's text
 * or state image and optional grid lines within those bounds, and HitTest uses the same rectangle.
 * CompareTo defines the sort order: by activation time alone, or by priority and then time,
 * depending on the list's sort mode.
 */
using System;
using System.Drawing;
using MelveLor.Alarm;
using MelveLor.Forms.Internals;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms.Alarm
{
	class AlarmListItem : IComparable
	{
		/// <summary>
		/// Leaves the owning list unset; AlarmList must be assigned before Draw or an auto-height
		/// CalcHeight, since both read it without a null check.
		/// </summary>
		public AlarmListItem()
		{
		}

		public AlarmListItem(AlarmList alarmList)
		{
			m_AlarmList = alarmList;
		}

		public AlarmList AlarmList
		{
			get {return m_AlarmList;}
			set {m_AlarmList = value;}
		}

		/// <summary>
		/// Selection takes precedence over state coloring when the row is drawn.
		/// </summary>
		public bool Selected
		{
			get{return selected;}
			set{selected = value;}
		}

		public int Left
		{
			get{return left;}
			set{left = value;}
		}

		public int Top
		{
			get{return top;}
			set{top = value;}
		}

		public int Width
		{
			get{return width;}
			set{width = value;}
		}

		public int Height
		{
			get{return height;}
			set{height = value;}
		}

		public MelveLor.Alarm.AlarmItem AlarmItem
		{
			get{return alarmItem;}
			set{alarmItem = value;}
		}

		/// <summary>
		/// Uses the bounds last set through Left, Top, Width and Height, so it only matches what
		/// Draw painted if those are kept in step.
		/// </summary>
		public bool HitTest(Point pt)
		{
            Rectangle rec = new Rectangle(this.left, this.top, this.width, this.height);
            return rec.Contains(pt.X, pt.Y);
        }

		/// <summary>
		/// Paints the row with the colors chosen below. For each column it picks the text from the
		/// alarm property the column shows and draws it in a cell rectangle shifted by
		/// hScrollValue; with grid enabled it then adds a line after each column and one under the
		/// row.
		/// </summary>
		public void Draw(Graphics grf, Font font, bool grid, bool stateColoring, bool autoHeight, int hScrollValue)
		{
			Rectangle rec;
            Color foreColor, backColor;

            AlarmColumnCollection columns = m_AlarmList.Columns;

            // Selected colors come first. Otherwise the alarm's state colors are used when
            // stateColoring is on, and the list's plain colors when it is off.
            if (this.selected)
            {
                foreColor = m_AlarmList.ForeColorSelected;
                backColor = m_AlarmList.BackColorSelected;
            }
            else
            {
                if (stateColoring)
                {
                    foreColor = this.alarmItem.StateInfo.ForeColor;
                    backColor = this.alarmItem.StateInfo.BackColor;
                }
                else
                {
                    foreColor = m_AlarmList.ForeColor;
                    backColor = m_AlarmList.BackColor;
                }
            }

            Brush brush = new SolidBrush(backColor);
            //Hintergrund Zeile zeichnen
            grf.FillRectangle(brush, 1, this.top, this.width - 2, this.height);
            brush.Dispose();

            int columnIndex = 0;
            StringFormat sFormat = new StringFormat();
            // Without autoHeight, only whole lines that fit are drawn and overflow ends in a
            // word-bounded ellipsis. With autoHeight, clipping is turned off, since CalcHeight has
            // already grown the row to fit the wrapped text.
            if (!autoHeight)
            {
                sFormat.FormatFlags = StringFormatFlags.LineLimit;
                sFormat.Trimming = StringTrimming.EllipsisWord;
            }
            else
            {
                sFormat.FormatFlags = StringFormatFlags.NoClip;
                sFormat.Trimming = StringTrimming.Word;
            }

            //Text drucken
            string text = "";
            // The list's DateTimeFormat formats every time column, so all rows render times the
            // same way.
            DateTimeFormat format = m_AlarmList.DateTimeFormat;
            bool drawText = true;

            foreach (AlarmColumn col in columns)
            {
                // One-based position of the current column, used by the grid-line check below.
                columnIndex += 1;
                // Cell text follows the column's own alignment, not the header alignment.
                sFormat.Alignment = Internals.CtrlPaint.TranslateAlignment(col.Alignment);
                
                // The cell is inset by one pixel at the left and top and shrunk by one in each
                // size, so text does not overlap the grid lines.
                rec = new Rectangle(this.Left + col.Left + 1 - hScrollValue, this.top + 1, col.Width - 1, this.Height - 1);

                drawText = true;
                switch (col.AlarmProperty)
                {
                    case AlarmProperties.User:
                        text = this.alarmItem.User;
                        break;
                    case AlarmProperties.Machine:
                        text = this.alarmItem.Machine;
                        break;
                    case AlarmProperties.Text:
                        text = this.alarmItem.Text;
                        break;
                    case AlarmProperties.ActivationTime:
                        text = format.FormatDateTime(this.alarmItem.ActivationTime);
                        break;
                    case AlarmProperties.DeactivationTime:
                        // DateTime.MinValue and the OLE Automation zero date are both treated as
                        // "not set", and the cell is left empty instead of showing a meaningless
                        // time.
                        if (this.alarmItem.DeactivationTime == DateTime.MinValue || this.alarmItem.DeactivationTime.ToOADate() == 0)
                        {
                            text = "";
                        }
                        else
                        {
                            text = format.FormatDateTime(this.alarmItem.DeactivationTime);
                        }
                        break;
                    case AlarmProperties.AcknowledgeTime:
                      // The same "not set" rule as for the deactivation time applies to the
                      // acknowledge time.
                      if (this.alarmItem.AcknowledgeTime == DateTime.MinValue || this.alarmItem.AcknowledgeTime.ToOADate() == 0)
                      {
                        text = "";
                      }
                      else
                      { 
                        text = format.FormatDateTime(this.alarmItem.AcknowledgeTime);
                      }
                        break;

                    case AlarmProperties.Priority:
                        text = this.alarmItem.Priority.ToString();
                        break;
                    case AlarmProperties.Param1:
                        text = this.alarmItem.Param1;
                      break;
                    case AlarmProperties.Param2:
                        text = this.alarmItem.Param2.ToString();
                        break;
                    case AlarmProperties.Group:
                      text = this.alarmItem.Group.Text;
                        break;
                    case AlarmProperties.State:
                      text = this.alarmItem.StateInfo.Text;
                      break;

                    case AlarmProperties.ActivationCounter:
                        text = this.alarmItem.ActivationCounter.ToString();
                        break;
                    case AlarmProperties.Class:
                        text = this.alarmItem.Class.Text;
                        break;
                    case AlarmProperties.Count:
                        // Shows the list's ActiveAlarms count, so this column holds the same value
                        // in every row.
                        text = m_AlarmList.ActiveAlarms.ToString();
                        break;
                    // When the alarm state has an image, the image is drawn with the column
                    // alignment and the text is skipped. Without an image the cell shows "-".
                    case AlarmProperties.Symbol:
                        text = "-";
                        Image img = this.alarmItem.StateInfo.Image;
                        if (img != null)
                        {
                            drawText = false;
                            CtrlPaint.DrawImage(grf, img, rec, col.Alignment, false, Color.Black);
                        }
                        break;

                }

                if (drawText)
                {
                    brush = new SolidBrush(foreColor);
                    grf.DrawString(text, font, brush, (RectangleF)rec, sFormat);
                    brush.Dispose();
                }
                if (grid && columnIndex <= columns.Count)
                {
                    // Places the vertical line on the cell's last pixel. Example: row left 0,
                    // column Left 100, Width 80, no scroll gives x = 179.
                    int x = this.left + col.Left + col.Width - hScrollValue - 1;
                    grf.DrawLine(Pens.Black, x, this.top, x, this.top + this.height - 1);
                }
            }


            //horizontale Hilfslinie zeichnen
            if (grid)
            {
                // Draws the horizontal line on the row's bottom pixel row, from the row's left
                // edge to x equal to its width.
                grf.DrawLine(Pens.Black, this.left, this.top + this.height - 1, this.width, this.top + this.height - 1);
            }
        }

		/// <summary>
		/// Resets the height to minHeight and, only when autoHeight is set, raises it to the
		/// tallest cell. Each cell is measured with word wrapping at the column width minus 2.
		/// Without autoHeight the result is exactly minHeight.
		/// </summary>
		public void CalcHeight(Graphics grf, Font font, int minHeight, bool autoHeight)
		{
			height = minHeight;
			int h;
			SizeF size = new SizeF(0, 0);

			if(autoHeight)
			{
				StringFormat sFormat = new StringFormat();
				sFormat.Trimming = StringTrimming.Word;
				
				DateTimeFormat format = m_AlarmList.DateTimeFormat;

				// Every column is measured, so one long text in any column makes the whole row
				// taller.
				foreach (AlarmColumn col in m_AlarmList.Columns)
				{
                    sFormat.Alignment = CtrlPaint.TranslateAlignment(col.Alignment);
                    switch (col.AlarmProperty)
                    {
                        case AlarmProperties.User:
                            size = grf.MeasureString(this.alarmItem.User, font, col.Width - 2, sFormat);
                            break;
                        case AlarmProperties.Machine:
                            size = grf.MeasureString(this.alarmItem.Machine, font, col.Width - 2, sFormat);
                            break;
                        case AlarmProperties.Text:
                            size = grf.MeasureString(this.alarmItem.Text, font, col.Width - 2, sFormat);
                            break;
                        case AlarmProperties.ActivationTime:
                            size = grf.MeasureString(format.FormatDateTime(this.alarmItem.ActivationTime), font, col.Width - 2, sFormat);
                            break;
                        case AlarmProperties.DeactivationTime:
                            size = grf.MeasureString(format.FormatDateTime(this.alarmItem.DeactivationTime), font, col.Width - 2, sFormat);
                            break;
                        case AlarmProperties.AcknowledgeTime:
                            size = grf.MeasureString(format.FormatDateTime(this.alarmItem.AcknowledgeTime), font, col.Width - 2, sFormat);
                            break;
                        case AlarmProperties.Priority:
                            size = grf.MeasureString(this.alarmItem.Priority.ToString(), font, col.Width - 2, sFormat);
                            break;
                        case AlarmProperties.Param1:
                            size = grf.MeasureString(this.alarmItem.Param1, font, col.Width - 2, sFormat);
                            break;
                        case AlarmProperties.Param2:
                            size = grf.MeasureString(this.alarmItem.Param2.ToString(), font, col.Width - 2, sFormat);
                            break;
                        case AlarmProperties.Group:
                            size = grf.MeasureString(this.alarmItem.Group.Text, font, col.Width - 2, sFormat);
                            break;
                        case AlarmProperties.State:
                            size = grf.MeasureString(this.alarmItem.StateInfo.Text, font, col.Width - 2, sFormat);
                            break;
                        case AlarmProperties.ActivationCounter:
                            size = grf.MeasureString(this.alarmItem.ActivationCounter.ToString(), font, col.Width - 2, sFormat);
                            break;
                        case AlarmProperties.Class:
                            size = grf.MeasureString(this.alarmItem.Class.Text, font, col.Width - 2, sFormat);
                            break;
                        case AlarmProperties.Count:
                            // Measures a single "-", so the Count column only ever needs one line
                            // of height.
                            size = grf.MeasureString("-", font, col.Width - 2, sFormat);
                            break;
                        case AlarmProperties.Symbol:
                            Image img = this.alarmItem.StateInfo.Image;
                            if (img != null)
                            {
                                size = img.Size;
                            }
                            else
                            {
                                // Without a state image, a 15 by 15 symbol size is assumed.
                                size = new Size(15, 15);
                            }
                            break;

                    }

                    // Adds 3 pixels of padding after truncating the measured height. Example: 29.6
                    // becomes 29 + 3 = 32, which replaces the height only if it is larger.
                    h = (int)size.Height + 3;
					if (h > height)
                        height = h;
				}
			}
        }

        #region IComparable Member

        /// <summary>
        /// Provides the sort order for rows. A negative result places this row before the other in
        /// an ascending sort.
        /// </summary>
        public int CompareTo(object value)
        {
            // A null argument sorts before every row, and any non-AlarmListItem argument throws.
            if (value == null) return 1;
            if (!(value is AlarmListItem)) throw new ArgumentException("Argument must be AlarmListItem");

            long tareValue = ((AlarmListItem)value).AlarmItem.ActivationTime.Ticks;
            int result;

            // In time-only mode, or with no owning list, later activation returns -1, so newer
            // alarms come first. Example: this activated at 10:05 and the other at 10:00 gives -1.
            if (m_AlarmList == null || m_AlarmList.SortMode == AlarmSortModes.TimeOnly)
            {
                if (this.AlarmItem.ActivationTime.Ticks < tareValue)
                    return 1;
                if (this.AlarmItem.ActivationTime.Ticks > tareValue)
                    return -1;
                return 0;
            }
            else
            {
                // In priority mode, a higher Priority value returns -1 and comes first. Within
                // equal priorities, earlier activation comes first, which is the reverse of the
                // time-only order.
                result = ((AlarmListItem)value).AlarmItem.Priority;
                if (this.AlarmItem.Priority == result)
                {
                    if (this.AlarmItem.ActivationTime.Ticks > tareValue)
                        return 1;
                    else if (this.AlarmItem.ActivationTime.Ticks < tareValue)
                        return -1;
                    else
                        return 0;
                }
                else if (this.AlarmItem.Priority < result)
                    return 1;
                else if (this.AlarmItem.Priority > result)
                    return -1;
                return 0;
            }
        }

        #endregion

		/// <summary>
		/// Set by CalcHeight and never below the minHeight passed there; Draw and HitTest both use
		/// it.
		/// </summary>
		private int height;
		private int width;
		private int left;
		private int top;
        private bool selected;
        private MelveLor.Alarm.AlarmItem alarmItem;
		/// <summary>
		/// Owning list; it supplies columns, colors, date format and sort mode, and may be null
		/// only until Draw or an auto-height CalcHeight runs.
		/// </summary>
		private AlarmList m_AlarmList;
	}
}
