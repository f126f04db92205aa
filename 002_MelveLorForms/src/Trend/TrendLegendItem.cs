/*
 * Draws one row of the trend legend list, with one cell for each visible column, from the
 * TrendItem it holds. Each column's TrendLegendProperty picks which TrendItem value a cell shows.
 * Color and Style cells are painted as a color swatch or a sample line instead of text. CalcHeight
 * sets m_iHeight, which Draw reads for the background, the cells and the grid lines, so a new
 * height shows only after CalcHeight runs again.
 */
using System;
using System.Drawing;

namespace MelveLor.Forms.Trend
{
	internal class TrendLegendItem : MelveLor.Forms.Internals.ListViewBaseItem
	{
		/// <summary>
		/// Starts with a default TrendItem. The setter accepts null, and then Draw paints only the
		/// background while CalcHeight keeps the minimum height.
		/// </summary>
		private TrendItem m_TrendItem = new TrendItem();

        public TrendLegendItem(TrendLegend listView)
            : base(listView)
		{
		}

		public TrendItem TrendItem
		{
			get
			{
				return this.m_TrendItem;
			}
			set
			{
				this.m_TrendItem = value;
			}
		}
		

        internal override void Draw(Graphics grf, Font font, bool grid, bool autoHeight, int hScrollValue)
		{
			Rectangle r;

			Forms.Internals.ListViewColumnCollection colColl = this.m_listView.Columns;

			Color foreClr, backClr;
			// Selection takes precedence over striping. Unselected rows alternate by index parity:
			// indexes 0 and 2 use the even colors, index 1 the odd ones.
			if(this.m_bSelected)
			{
				foreClr = this.m_listView.ForeColorSelected;
				backClr = this.m_listView.BackColorSelected;
			}
				
			else if(this.Index % 2 == 0)
			{
				backClr = this.m_listView.BackColorItemEven;
				foreClr = this.m_listView.ForeColorItemEven;
			}
			else
			{
				backClr = this.m_listView.BackColorItemOdd;
				foreClr = this.m_listView.ForeColorItemOdd;
			}

			Brush backBrush = new SolidBrush(backClr);
			// The background starts at x = 1 rather than at Left and is two pixels narrower than
			// the row.
			grf.FillRectangle(backBrush, 1, this.m_iTop, this.m_iWidth - 2, this.m_iHeight);
			backBrush.Dispose();

			int iColumn = 0;	
		
			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Center;
			strFormat.LineAlignment = StringAlignment.Center;
			// Fixed-height rows cut text at whole lines and end with an ellipsis. Auto-height rows
			// wrap by word without clipping, which matches the word trimming CalcHeight measures
			// with.
			if(!autoHeight)
			{
				strFormat.FormatFlags = StringFormatFlags.LineLimit;
				strFormat.Trimming = StringTrimming.EllipsisWord;
			}
			else
			{
				strFormat.FormatFlags = StringFormatFlags.NoClip;
				strFormat.Trimming = StringTrimming.Word;
			}

			String strTextItem = "";
			bool autoTextcolor = true;

			if(this.m_TrendItem != null)
			{
				foreach(TrendLegendColumn col in colColl)
				{
					// Counted before the visibility check, so iColumn is the column's position
					// among all columns, hidden ones included.
					iColumn++;

					if(col.Visible)
					{
						strFormat.Alignment = Forms.Internals.CtrlPaint.TranslateAlignment(col.Alignment);
						// The cell is shifted left by the horizontal scroll value and inset by one
						// pixel, which keeps the grid lines visible.
						r = new Rectangle(this.Left + col.X + 1 - hScrollValue, this.m_iTop + 1, col.Width - 1, this.Height - 1);



						// Per-cell defaults: a dash drawn in the row's fore color. Any property
						// not handled below shows that dash.
						strTextItem = "-";
						autoTextcolor = true;

						switch(col.TrendLegendProperty)
						{
							case TrendLegendProperties.ArchiveText:
								strTextItem = this.m_TrendItem.ArchiveText;
								break;

							// Fills the whole cell with the curve color and clears autoTextcolor,
							// so no text is drawn over the swatch.
							case TrendLegendProperties.Color:
								strTextItem = "-";
								Color clr = this.m_TrendItem.LineColor;
								autoTextcolor = false;
								SolidBrush sb = new SolidBrush(clr);

								grf.FillRectangle(sb,r);
								sb.Dispose();
								break;

							case TrendLegendProperties.ItemText:
								strTextItem = this.m_TrendItem.ItemText;
								break;

							case TrendLegendProperties.MarkedValue:
								strTextItem = this.m_TrendItem.MarkedValueText; 
								break;

							case TrendLegendProperties.Maximum:
								strTextItem = this.m_TrendItem.Maximum.ToString();
								strTextItem = this.m_TrendItem.MaximumText;
								break;

							case TrendLegendProperties.Minimum:
								strTextItem = this.m_TrendItem.Minimum.ToString();
								strTextItem = m_TrendItem.MinimumText;
								break;

							// Draws a sample of the curve's line across the cell. The cast maps
							// CurveLineStyles onto DashStyle by numeric value.
							case TrendLegendProperties.Style:
								Pen p = new Pen(this.m_TrendItem.LineColor, (float) this.m_TrendItem.LineWidth);
								p.DashStyle = (System.Drawing.Drawing2D.DashStyle) this.m_TrendItem.LineStyle;

								strTextItem = "-";

								// Integer division: a cell with Y 20 and height 17 puts the line
								// at 20 + 8 = 28.
								int middle = r.Y + r.Height / 2;
								grf.DrawLine(p, (r.X + 2), middle, r.X + r.Width - 4, middle);
								p.Dispose();

								autoTextcolor = false;
								break;
						
							case TrendLegendProperties.TrendText:
								strTextItem = this.m_TrendItem.TrendText;
								break;
						
							case TrendLegendProperties.Unit:
								strTextItem = this.m_TrendItem.Unit;
								break;
						}

						strFormat.Alignment = Forms.Internals.CtrlPaint.TranslateAlignment(col.Alignment);

						if(autoTextcolor)
						{
							SolidBrush sb = new SolidBrush(foreClr);
							grf.DrawString(strTextItem, font, sb, r, strFormat);
							sb.Dispose();
						}

						//vertical columns
						if(grid && iColumn <= colColl.Count)
						{
							// Puts the separator on the last pixel of the column, which is the
							// column X plus its width, less the scroll value and one pixel.
							int x = this.m_iLeft + col.X + col.Width - hScrollValue - 1;
							grf.DrawLine(Pens.Black, x, this.m_iTop, x, this.m_iTop + this.m_iHeight - 1);
						}
					}
				}

				//horizontal columns
				if(grid)
				{
					// One bottom line per row on its last pixel row, so stacked rows share a
					// single separator each.
					grf.DrawLine(Pens.Black, this.m_iLeft, this.m_iTop + this.m_iHeight - 1, this.m_iWidth, this.m_iTop + this.m_iHeight - 1);
				}

			}

		}

        /// <summary>
        /// Starts from minHeight and raises it to the tallest cell text, measured at the column
        /// width less 2 and then padded by 3 pixels. Without autoHeight the row keeps minHeight.
        /// </summary>
        internal override void CalcHeight(Graphics grf, Font font, int minHeight, bool autoHeight)
		{
			this.m_iHeight = minHeight;

			int iHeight;
			SizeF sizef = new SizeF(0.0F, 0.0F);
			if(autoHeight)
			{
				StringFormat strFormat = new StringFormat();
				strFormat.Trimming = StringTrimming.Word;
				if(this.m_TrendItem != null)
				{
					// Every column is measured here, hidden ones included, unlike in Draw.
					foreach(TrendLegendColumn col in this.m_listView.Columns)
					{
						strFormat.Alignment = Forms.Internals.CtrlPaint.TranslateAlignment(col.Alignment);
						switch(col.TrendLegendProperty)
						{
							case TrendLegendProperties.ArchiveText:
								sizef = grf.MeasureString(this.m_TrendItem.ArchiveText, font, col.Width - 2, strFormat);
								break;
							case TrendLegendProperties.ItemText:
								sizef = grf.MeasureString(this.m_TrendItem.ItemText, font, col.Width - 2, strFormat);
								break;
							case TrendLegendProperties.MarkedValue:
								sizef = grf.MeasureString(this.m_TrendItem.MarkedValueText, font, col.Width - 2, strFormat);
								break;
							case TrendLegendProperties.Maximum:
								sizef = grf.MeasureString(this.m_TrendItem.MaximumText, font, col.Width - 2, strFormat);
								break;
							case TrendLegendProperties.Minimum:
								sizef = grf.MeasureString(this.m_TrendItem.MinimumText, font, col.Width - 2, strFormat);
								break;
							case TrendLegendProperties.TrendText:
								sizef = grf.MeasureString(this.m_TrendItem.TrendText, font, col.Width - 2, strFormat);
								break;
							case TrendLegendProperties.Unit:
								sizef = grf.MeasureString(this.m_TrendItem.Unit, font, col.Width - 2, strFormat);
								break;
							// These cells hold no text, so sizef keeps the previous column's
							// measurement (zero for the first column), and that value is compared
							// again below.
							case TrendLegendProperties.Color:
								break;
							case TrendLegendProperties.Style:
								break;
						
						}
						// For example, a measured height of 14.6 truncates to 14, plus 3 gives 17,
						// which replaces a minHeight of 16.
						iHeight = (int)sizef.Height + 3;
						if(iHeight > this.m_iHeight)
							this.m_iHeight = iHeight;
					}
				}
			}
		}
		
		
	}
}
