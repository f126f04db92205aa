/*
 * Paints one alarm row of a table and works out how tall that row must be. Draw chooses the row
 * colours, fills the background and draws the grid lines. It then walks the columns, writing each
 * cell's text or, for the symbol column, the state image. CalcHeight measures the same column
 * contents and raises the row height to fit the tallest one. Draw uses the m_iHeight that
 * CalcHeight leaves, so the height should be calculated before the row is painted. In design mode,
 * both methods use fixed labels and the current time instead of alarm fields, so a layout can be
 * shown without any alarm.
 */
using System;

using MelveLor.Project;
using MelveLor.Alarm;
using MelveLor.Forms.Alarm;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms.Printing.Alarm
{
	/// <summary>
	/// One row of an AlarmTable, bound to a single alarm through the AlarmItem property. Position,
	/// size and table reference come from the TableItem base fields.
	/// </summary>
	internal class AlarmTableItem : TableItem
	{
		/// <summary>
		/// The alarm shown in this row. In run mode, a null value means only the background and the
		/// left and right borders are painted.
		/// </summary>
		private MelveLor.Alarm.AlarmItem m_hAlarmItem;

		public AlarmTableItem(AlarmTable TableView) : base(TableView)
		{
		}

		/// <summary>
		/// Only stores the reference. Draw and CalcHeight read it on their next call.
		/// </summary>
		public MelveLor.Alarm.AlarmItem AlarmItem
		{
			get
			{
				return m_hAlarmItem;
			}
			set
			{
				m_hAlarmItem = value;
			}
		}

		/// <summary>
		/// Paints the row at m_iTop with the given font. If grid is set, it adds the left, right,
		/// column and bottom lines. hScrollValue shifts every cell to the left by that many pixels.
		/// If autoHeight is set, text may wrap instead of being cut off with an ellipsis.
		/// </summary>
		internal override void Draw(System.Drawing.Graphics grf, System.Drawing.Font font, bool grid, bool autoHeight, int hScrollValue)
		{
			System.Drawing.Rectangle rcControl;
			System.Drawing.Color foreColor;
			System.Drawing.Color backColor;
			TableColumnCollection columns = this.m_table.Columns;

			// Colour priority: state colouring with a bound alarm takes the alarm state's colours.
			// State colouring in design mode takes a fixed red preview. In every other case, the
			// table's alternating even and odd colours are used.
			if (m_bStateColoring && m_hAlarmItem != null)
			{
				foreColor = m_hAlarmItem.StateInfo.ForeColor;
				backColor = m_hAlarmItem.StateInfo.BackColor;
			}
			else if (m_bStateColoring && MelveLor.Project.ProjectInfo.IsInDesignMode)
			{
                // The background is red either way, and only the text colour alternates. For
                // example, Index 4 gives white on red and Index 5 gives black on red.
                if (this.Index % 2 == 0)
                {
                    backColor = System.Drawing.Color.Red;
                    foreColor = System.Drawing.Color.White;
                }
                else
                {
                    backColor = System.Drawing.Color.Red;
                    foreColor = System.Drawing.Color.Black;
                }
            }
			else
			{
				// For example, Index 0 and 2 use the Even colours and Index 1 uses the Odd
				// colours.
				if ((this.Index % 2) == 0)
				{
					backColor = this.m_table.BackColorItemEven;
					foreColor = this.m_table.ForeColorItemEven;
				}
				else
				{
					backColor = this.m_table.BackColorItemOdd;
					foreColor = this.m_table.ForeColorItemOdd;
				}
			}

			System.Drawing.Brush backBrush = new System.Drawing.SolidBrush(backColor);

			// Outside run mode, the fill is one pixel wider. For example, Left 10 and m_iWidth 200
			// fill 190 pixels in run mode and 191 otherwise.
			if (ProjectInfo.IsInRunMode)
			{
				grf.FillRectangle(backBrush, Left, this.m_iTop, this.m_iWidth - Left, this.m_iHeight);
			}
			else
			{
				grf.FillRectangle(backBrush, Left, this.m_iTop, this.m_iWidth - Left + 1, this.m_iHeight);
			}
			// The brush holds a GDI+ handle, so it is released as soon as the fill is done.
			backBrush.Dispose();
			// Counts every column walked, including hidden ones, because it is incremented before
			// the Visible check.
			int count = 0;

			System.Drawing.StringFormat sformat = new System.Drawing.StringFormat();
			sformat.Alignment = System.Drawing.StringAlignment.Center;
			sformat.LineAlignment = System.Drawing.StringAlignment.Center;

			// At a fixed height, text is limited to whole lines and cut at a word with an
			// ellipsis. With autoHeight, the row was sized by CalcHeight, so text is allowed to
			// wrap and is not clipped.
			if (!autoHeight)
			{
				sformat.FormatFlags = System.Drawing.StringFormatFlags.LineLimit;
				sformat.Trimming = System.Drawing.StringTrimming.EllipsisWord;
			}
			else
			{
				sformat.FormatFlags = System.Drawing.StringFormatFlags.NoClip;
				sformat.Trimming = System.Drawing.StringTrimming.Word;
			}

			String strText = "";
			bool bDrawText = true;


			// The left border is drawn at Left. The right border sits at Width in design mode, and
			// at Left plus the table width otherwise.
			if (grid)
			{
				grf.DrawLine(System.Drawing.Pens.Black, this.Left, this.m_iTop, this.Left, this.m_iTop + this.m_iHeight - 1);
				if (MelveLor.Project.ProjectInfo.IsInDesignMode)
				{
					grf.DrawLine(System.Drawing.Pens.Black, this.Width, this.m_iTop, this.Width, this.m_iTop + this.m_iHeight - 1);
				}
				else
				{
					grf.DrawLine(System.Drawing.Pens.Black, this.Left + this.m_table.Width, this.m_iTop, this.Left + this.m_table.Width, this.m_iTop + this.m_iHeight - 1);
				}
			}

			// Cells and the bottom grid line are drawn only when an alarm is bound or the designer
			// is active.
			if (m_hAlarmItem != null || MelveLor.Project.ProjectInfo.IsInDesignMode)
			{
				foreach (AlarmTableColumn column in columns)
				{

					count++;
					if (column.Visible == false)
						continue;

					sformat.Alignment = CtrlPaint.TranslateAlignment(column.Alignment);

					// Each cell is inset by one pixel from the column's left edge and from the row
					// top. For example, Left 0, column.X 50 and hScrollValue 20 give x 31, with a
					// width of column.Width - 1.
					rcControl = new System.Drawing.Rectangle(Left + column.X + 1 - hScrollValue, this.m_iTop + 1, column.Width - 1, this.Height - 1);

					// Reset for each column, so that text or a drawn image from the previous cell
					// cannot carry over.
					strText = "";
					bDrawText = true;
					switch (column.AlarmProperty)
					{
						case AlarmProperties.User:
							if (MelveLor.Project.ProjectInfo.IsInDesignMode)
							{
								strText = "User";
							}
							else
							{
								strText = m_hAlarmItem.User;
							}
							break;
						case AlarmProperties.Machine:
							if (MelveLor.Project.ProjectInfo.IsInDesignMode)
							{
								strText = "Machine";
							}
							else
							{
								strText = m_hAlarmItem.Machine;
							}
							break;
						case AlarmProperties.Text:
							if (MelveLor.Project.ProjectInfo.IsInDesignMode)
							{
								strText = "Alarmtext";
							}
							else
							{
								strText = m_hAlarmItem.Text;
							}
							break;
						case AlarmProperties.ActivationTime:
							if (MelveLor.Project.ProjectInfo.IsInDesignMode)
							{
								// The current time, passed through the table's own format, lets
								// the designer show what the chosen date format looks like.
								strText = m_table.DateTimeFormat.FormatDateTime(System.DateTime.Now);
							}
							else
							{
								System.DateTime dt;
								dt = m_hAlarmItem.ActivationTime;
								// A time whose OLE Automation value is 0 is treated as never set,
								// and the cell is left blank.
								if (dt.ToOADate() == 0)
								{
									strText = "";
								}
								else
								{
									strText = m_table.DateTimeFormat.FormatDateTime(m_hAlarmItem.ActivationTime);
								}
							}
							break;
						case AlarmProperties.DeactivationTime:
							if (MelveLor.Project.ProjectInfo.IsInDesignMode)
							{
								strText = m_table.DateTimeFormat.FormatDateTime(System.DateTime.Now);
							}
							else
							{
								System.DateTime dt;
								// The same blank-when-unset rule as the activation time.
								dt = m_hAlarmItem.DeactivationTime;
								if (dt.ToOADate() == 0)
								{
									strText = "";
								}
								else
								{
									strText = m_table.DateTimeFormat.FormatDateTime(m_hAlarmItem.DeactivationTime);
								}
							}
							break;
						case AlarmProperties.AcknowledgeTime:
							if (MelveLor.Project.ProjectInfo.IsInDesignMode)
							{
								strText = m_table.DateTimeFormat.FormatDateTime(System.DateTime.Now);
							}
							else
							{
								// The same blank-when-unset rule, here read directly from the
								// property.
								if (m_hAlarmItem.AcknowledgeTime.ToOADate() == 0)
								{
									strText = "";
								}
								else
								{
									strText = m_table.DateTimeFormat.FormatDateTime(m_hAlarmItem.AcknowledgeTime);
								}
							}
							break;
						case AlarmProperties.Priority:
							if (MelveLor.Project.ProjectInfo.IsInDesignMode)
							{
								strText = "0";
							}
							else
							{
								strText = m_hAlarmItem.Priority.ToString();
							}
							break;
						case AlarmProperties.Param1:
							if (MelveLor.Project.ProjectInfo.IsInDesignMode)
							{
								strText = "Param1";
							}
							else
							{
								strText = m_hAlarmItem.Param1;
							}
							break;
						case AlarmProperties.Param2:
							if (MelveLor.Project.ProjectInfo.IsInDesignMode)
							{
								strText = "Param2";
							}
							else
							{
								strText = m_hAlarmItem.Param2.ToString();
							}
							break;
						case AlarmProperties.Group:
							if (MelveLor.Project.ProjectInfo.IsInDesignMode)
							{
								strText = "Group";
							}
							else
							{
							    strText = m_hAlarmItem.Group.Text;
							}
							break;
						case AlarmProperties.State:
							if (MelveLor.Project.ProjectInfo.IsInDesignMode)
							{
								strText = "State";
							}
							else
							{
								strText = m_hAlarmItem.StateInfo.Text;
							}
							break;
						case AlarmProperties.ActivationCounter:
							if (MelveLor.Project.ProjectInfo.IsInDesignMode)
							{
								strText = "1";
							}
							else
							{
								strText = m_hAlarmItem.ActivationCounter.ToString();
							}
							break;
						case AlarmProperties.Class:
							if (MelveLor.Project.ProjectInfo.IsInDesignMode)
							{
								strText = "Class";
							}
							else
							{
								strText = m_hAlarmItem.Class.Text;
							}
							break;
						case AlarmProperties.Symbol:
							// The symbol cell defaults to a dash. In run mode, if the alarm's
							// state has an image, the image is drawn instead and the text is
							// suppressed.
							strText = "-";
							if (!MelveLor.Project.ProjectInfo.IsInDesignMode)
							{
								System.Drawing.Image img = m_hAlarmItem.StateInfo.Image;
								if (img != null)
								{
									bDrawText = false;
									ContentAlign imageAlign = ContentAlign.MiddleCenter;
									// Maps the column's horizontal alignment to a vertically
									// centred image position. Any other value keeps MiddleCenter.
									switch (column.Alignment)
									{
										case System.Windows.Forms.HorizontalAlignment.Center:
											imageAlign = ContentAlign.MiddleCenter;
											break;
										case System.Windows.Forms.HorizontalAlignment.Left:
											imageAlign = ContentAlign.MiddleLeft;
											break;
										case System.Windows.Forms.HorizontalAlignment.Right:
											imageAlign = ContentAlign.MiddleRight;
											break;
									}
									CtrlPaint.DrawImage(grf, img, rcControl, imageAlign, false, System.Drawing.Color.Black);
								}
							}
							break;
					}
					sformat.Alignment = CtrlPaint.TranslateAlignment(column.Alignment);
					// A new brush per cell, released right after the string is drawn. It uses the
					// foreColor chosen for the whole row.
					if (bDrawText)
					{
						System.Drawing.Brush foreBrush = new System.Drawing.SolidBrush(foreColor);
						grf.DrawString(strText, font, foreBrush, rcControl, sformat);
						foreBrush.Dispose();
					}

					// Draws the separator at the right edge of the column. For example, m_iLeft 0,
					// X 50, Width 80 and hScrollValue 20 place it at x 110. Hidden columns are
					// skipped by the continue above, so they get no separator.
					if (grid && count <= columns.Count)
					{
						int pos = this.m_iLeft + column.X + column.Width - hScrollValue;
						grf.DrawLine(System.Drawing.Pens.Black, pos, m_iTop, pos, m_iTop + m_iHeight - 1);
					}

				}

				// The bottom line lies on the row's last pixel row. It reaches m_iWidth in design
				// mode, and Left plus the table width otherwise.
				if (grid)
				{
					if (MelveLor.Project.ProjectInfo.IsInDesignMode)
					{
						grf.DrawLine(System.Drawing.Pens.Black, m_iLeft, m_iTop + m_iHeight - 1, m_iWidth, m_iTop + m_iHeight - 1);
					}
					else
					{
						grf.DrawLine(System.Drawing.Pens.Black, m_iLeft, m_iTop + m_iHeight - 1, Left + m_table.Width, m_iTop + m_iHeight - 1);
					}
				}
			}
		}

		
		/// <summary>
		/// Sets m_iHeight to minHeight and, only when autoHeight is on, grows it to fit the tallest
		/// column content. The height is never made smaller than minHeight, and without autoHeight
		/// it is exactly minHeight.
		/// </summary>
		internal override void CalcHeight(System.Drawing.Graphics grf, System.Drawing.Font font, int minHeight, bool autoHeight)
		{
			this.m_iHeight = minHeight;
			
			int TextHeight;
			System.Drawing.SizeF MeasureSize = new System.Drawing.SizeF(0, 0);

			if (autoHeight)
			{
				// Only word trimming is set here. Each string is measured against column.Width -
				// 2, so the wrapping roughly follows the cell width that Draw uses.
				System.Drawing.StringFormat sformat = new System.Drawing.StringFormat();
				sformat.Trimming = System.Drawing.StringTrimming.Word;

                // Like Draw, this measures only when an alarm is bound or the designer is active.
                // Otherwise the row keeps minHeight.
                if (m_hAlarmItem != null || MelveLor.Project.ProjectInfo.IsInDesignMode)
                {
                    // Unlike Draw, this loop does not check Visible, so hidden columns can also
                    // raise the row height.
                    foreach (AlarmTableColumn column in m_table.Columns)
                    {
                        sformat.Alignment = CtrlPaint.TranslateAlignment(column.Alignment);

                        switch (column.AlarmProperty)
                        {
                            // Each case measures the same value Draw would write for that column,
                            // using fixed labels in design mode.
                            case AlarmProperties.User:
                                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                                {

                                    MeasureSize = grf.MeasureString("User", font, column.Width - 2, sformat);
                                }
                                else
                                {
                                    MeasureSize = grf.MeasureString(m_hAlarmItem.User, font, column.Width - 2, sformat);
                                }
                                break;
                            case AlarmProperties.Machine:
                                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                                {

                                    MeasureSize = grf.MeasureString("Machine", font, column.Width - 2, sformat);
                                }
                                else
                                {
                                    MeasureSize = grf.MeasureString(m_hAlarmItem.Machine, font, column.Width - 2, sformat);
                                }
                                break;
                            case AlarmProperties.Text:
                                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                                {
                                    // The design-mode label measured here is "Text", while Draw
                                    // writes "Alarmtext". A long enough width keeps both on one
                                    // line.
                                    MeasureSize = grf.MeasureString("Text", font, column.Width - 2, sformat);
                                }
                                else
                                {
                                    MeasureSize = grf.MeasureString(m_hAlarmItem.Text, font, column.Width - 2, sformat);
                                }
                                break;
                            case AlarmProperties.ActivationTime:
                                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                                {
                                    MeasureSize = grf.MeasureString(m_table.DateTimeFormat.FormatDateTime(System.DateTime.Now), font, column.Width - 2, sformat);
                                }
                                else
                                {
                                    // The formatted time is measured even when its OLE Automation
                                    // value is 0, although Draw leaves such a cell blank. An unset
                                    // time can therefore still decide the row height.
                                    MeasureSize = grf.MeasureString(m_table.DateTimeFormat.FormatDateTime(m_hAlarmItem.ActivationTime), font, column.Width - 2, sformat);
                                }
                                break;
                            case AlarmProperties.DeactivationTime:
                                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                                {
                                    MeasureSize = grf.MeasureString(m_table.DateTimeFormat.FormatDateTime(System.DateTime.Now), font, column.Width - 2, sformat);
                                }
                                else
                                {
                                    MeasureSize = grf.MeasureString(m_table.DateTimeFormat.FormatDateTime(m_hAlarmItem.DeactivationTime), font, column.Width - 2, sformat);
                                }
                                break;
                            case AlarmProperties.AcknowledgeTime:
                                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                                {
                                    MeasureSize = grf.MeasureString(m_table.DateTimeFormat.FormatDateTime(System.DateTime.Now), font, column.Width - 2, sformat);
                                }
                                else
                                {
                                    MeasureSize = grf.MeasureString(m_table.DateTimeFormat.FormatDateTime(m_hAlarmItem.AcknowledgeTime), font, column.Width - 2, sformat);
                                }
                                break;
                            case AlarmProperties.Priority:
                                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                                {
                                    MeasureSize = grf.MeasureString("0", font, column.Width - 2, sformat);
                                }
                                else
                                {
                                    MeasureSize = grf.MeasureString(m_hAlarmItem.Priority.ToString(), font, column.Width - 2, sformat);
                                }
                                break;
                            case AlarmProperties.Param1:
                                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                                {
                                    MeasureSize = grf.MeasureString("Param1", font, column.Width - 2, sformat);
                                }
                                else
                                {
                                    MeasureSize = grf.MeasureString(m_hAlarmItem.Param1, font, column.Width - 2, sformat);
                                }
                                break;
                            case AlarmProperties.Param2:
                                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                                {
                                    MeasureSize = grf.MeasureString("Param2", font, column.Width - 2, sformat);
                                }
                                else
                                {
                                    MeasureSize = grf.MeasureString(m_hAlarmItem.Param2.ToString(), font, column.Width - 2, sformat);
                                }
                                break;
                            case AlarmProperties.Group:
                                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                                {
                                    MeasureSize = grf.MeasureString("Group", font, column.Width - 2, sformat);
                                }
                                else
                                {
                                    MeasureSize = grf.MeasureString(m_hAlarmItem.Group.Text, font, column.Width - 2, sformat);
                                }
                                break;
                            case AlarmProperties.State:
                                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                                {
                                    MeasureSize = grf.MeasureString("State", font, column.Width - 2, sformat);
                                }
                                else
                                {
                                    MeasureSize = grf.MeasureString(m_hAlarmItem.StateInfo.Text, font, column.Width - 2, sformat);
                                }
                                break;
                            case AlarmProperties.ActivationCounter:
                                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                                {
                                    MeasureSize = grf.MeasureString("1", font, column.Width - 2, sformat);
                                }
                                else
                                {
                                    MeasureSize = grf.MeasureString(m_hAlarmItem.ActivationCounter.ToString(), font, column.Width - 2, sformat);
                                }
                                break;
                            case AlarmProperties.Class:
                                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                                {
                                    MeasureSize = grf.MeasureString("Class", font, column.Width - 2, sformat);
                                }
                                else
                                {
                                    MeasureSize = grf.MeasureString(m_hAlarmItem.Class.Text, font, column.Width - 2, sformat);
                                }
                                break;
                            case AlarmProperties.Symbol:
                                // In run mode, the height of a state image is its pixel size.
                                // Otherwise a dash with spaces is measured as text.
                                if (MelveLor.Project.ProjectInfo.IsInRunMode)
                                {
                                    if (m_hAlarmItem.StateInfo.Image != null)
                                    {
                                        System.Drawing.Image img = null;
                                        img = m_hAlarmItem.StateInfo.Image;
                                        if (img != null)
                                        {
                                            MeasureSize = img.Size;
                                        }
                                        else
                                        {
                                            MeasureSize = new System.Drawing.Size(15, 15);
                                        }
                                    }
                                    else
                                    {
                                        MeasureSize = grf.MeasureString(" - ", font, column.Width - 2, sformat);
                                    }
                                }
                                else
                                {
                                    MeasureSize = grf.MeasureString(" - ", font, column.Width - 2, sformat);
                                }
                                break;
                        }
                        // Three pixels are added to the measured height and the fraction is
                        // dropped. For example, a height of 17.6 gives 20, which replaces a
                        // minHeight of 18, while a height of 12 gives 15 and leaves 18 in place.
                        TextHeight = (int)(MeasureSize.Height + 3);
                        if (TextHeight > m_iHeight)
                        {
                            m_iHeight = TextHeight;
                        }
                    }
                }
            }
		}
    }
}
