/*
 * Represents one row of the custom list view: its cell values are an ArrayList matched to the
 * list's columns by position, and the row paints and sizes itself from them. Draw formats each
 * visible cell according to its column type, and CalcHeight measures the same cells to grow the
 * row when auto height is on. Cells of VWItem columns are backed by data-access items that
 * FindItemInList creates on first use, attaches and caches in m_VWItemList. Their Change events
 * invalidate the list view, so the row is repainted with fresh values. AttachItem and DetachItem
 * switch that cache on and off, and DetachItems releases it.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

using MelveLor.Forms.Internals;
using MelveLor.Internals.DataAccess;
using MelveLor.DataAccess;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms
{
	public class ListViewItem : ListViewBaseItem
	{
		#region Members
		internal bool	m_bRecalcHeight = false;
		/// <summary>
		/// Cache of data-access items for VWItem cells, filled only by FindItemInList; this row
		/// holds the Change subscriptions on them.
		/// </summary>
		private ArrayList	m_VWItemList = new ArrayList();
		#endregion
		
		#region Constructors

		public ListViewItem() 
		{
			
		}
		
		public ListViewItem(params object[] list)  : base(list)
		{
		
		}
		#endregion

		#region Internal functions

		/// <summary>
		/// Only items that are currently attached are unsubscribed and detached, so a second call
		/// does not remove a handler twice; the items stay cached for AttachItem.
		/// </summary>
		internal void DetachItem()
		{
			foreach (object Element in m_VWItemList)
			{
				MelveLor.DataAccess.Item it;
				it = Element as MelveLor.DataAccess.Item;
				if (it != null)
				{
					if (it.IsAttached)
					{
						it.Change -= new ChangeHandler(this.Item_Change);
						it.Detach();
					}
				}
			}
		}
		
		/// <summary>
		/// Mirror of DetachItem: only detached items are re-subscribed and attached, so repeated
		/// calls do not add a second Change handler.
		/// </summary>
		internal void AttachItem()
		{
			foreach (object Element in m_VWItemList)
			{
				MelveLor.DataAccess.Item it;
				it = Element as MelveLor.DataAccess.Item;
				if (it != null)
				{
					if (!it.IsAttached)
					{
						it.Change += new ChangeHandler(this.Item_Change);
						it.Attach();
					}
				}
			}
		}

		/// <summary>
		/// Paints the row at m_iTop: first the background, then each visible column's cell in the
		/// column rectangle shifted left by hScrollValue, then optional grid lines. autoHeight
		/// chooses between trimming text with an ellipsis and letting it wrap unclipped.
		/// </summary>
		internal override void Draw(Graphics grf, Font font, bool grid, bool autoHeight, int hScrollValue) 
		{
			Rectangle	r;
			Color foreColor, bkColor;
			
			ListViewColumnCollection columns = m_listView.Columns;
			
			// Selected rows use the selection colors; otherwise the colors alternate by index
			// parity, so rows 0, 2 and 4 use the even colors.
			if (this.m_bSelected) 
			{
				foreColor = m_listView.ForeColorSelected;
				bkColor = m_listView.BackColorSelected;
			}
			else {
				if ((this.Index % 2) == 0) 
				{
					bkColor = m_listView.BackColorItemEven;
					foreColor = m_listView.ForeColorItemEven;
				}
				else {
					bkColor = m_listView.BackColorItemOdd;
					foreColor = m_listView.ForeColorItemOdd;
				}
			}
			Brush bkBrush = new SolidBrush(bkColor);
			grf.FillRectangle(bkBrush, 1, this.m_iTop, this.m_iWidth - 2, this.m_iHeight);
			bkBrush.Dispose();

			int					i = 0;
			
			StringFormat		sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			if (!autoHeight)
			{
				sf.FormatFlags = StringFormatFlags.LineLimit;
				sf.Trimming = StringTrimming.EllipsisWord;
			}
			else
			{
				sf.FormatFlags = StringFormatFlags.NoClip;
				sf.Trimming = StringTrimming.Word;
			}
			
			string	sText = "";			
			bool	drawAsText = true;
			// cnt is the zero-based column index that picks the cell value, and i is a one-based
			// column count used for the grid check.
			int		cnt = -1;
			ArrayList a = null;

			a = (ArrayList)this.m_Item;

			// With no value list, only the background is painted.
			if (a != null ) 
			{
				foreach (ListViewColumn c in this.m_listView.Columns) 
				{
					cnt++;
					i++;
					// A cell with no value draws a single space. A value that fails to convert
					// keeps whatever sText held when the exception was thrown, because the catch
					// below swallows it.
					sText = " ";
					drawAsText = true;
					
					if (c.Visible)
					{
						sf.Alignment = CtrlPaint.TranslateAlignment(c.Alignment);
						r = new Rectangle(this.Left + c.X + 1 - hScrollValue, this.m_iTop+1, c.Width - 1, this.Height-1);
						// Columns beyond the end of the value list skip all formatting and are
						// drawn as the blank text.
						if (cnt < a.Count)
						{
							try 
							{
								switch (c.ColumnType) 
								{
									case ColumnTypes.Text:
										sText = (string)a[cnt];
										break;

									case ColumnTypes.Date:
										sText = "";
										sText = this.m_listView.DateTimeFormat.FormatDateTime((DateTime)a[cnt]);
										break;

									case ColumnTypes.Numerical:
										sText = a[cnt].ToString();
										break;

									case ColumnTypes.LocalizedText:
										sText = "";
										sText = Localization.GetText(((string)a[cnt]));
										break;

									// The cell value is the item name. It is looked up together
									// with the column's RecipeMember and UnitConversion flags, so
									// the same name under different flags is a separate cached
									// item.
									case ColumnTypes.VWItem:
									{
										if (((ListViewVWItemColumn)c).Mode == ListViewVWItemColumnModes.ShowVWItemValue)
										{
											sText = "";
											MelveLor.DataAccess.Item item = null;
											item = FindItemInList((string)a[cnt].ToString(), ((ListViewVWItemColumn)c).RecipeMember, ((ListViewVWItemColumn)c).UnitConversion);
											if (item != null)
											{
												// Boolean items print as 1 or 0. Other values use
												// the column's DecPoint, or, with unit conversion,
												// the converted value and the item's own
												// CalculatedDecPoint.
												if (item.UnitConversion == false)
												{
													if (item.DataType == DataTypes.VT_BOOL)
													{
														if ((bool)item.State == true)
														{
															sText = "1";
														}
														else
														{
															sText = "0";
														}
													}
													else
													{
														sText = NumToStringConverter.FormatValueString(item.EditableState, item.DataType, ((ListViewVWItemColumn)c).DecPoint, Format.Number);
													}
												}
												else
												{
													if (item.DataType == DataTypes.VT_BOOL)
													{
														if ((bool)item.State == true)
														{
															sText = "1";
														}
														else
														{
															sText = "0";
														}
													}
													else
													{
														object val = null;
														if (item.UnitConversion == true)
														{
															item.CalculateValue(item.EditableValue, out val);
														}
														sText = NumToStringConverter.FormatValueString(val, item.DataType, item.CalculatedDecPoint, Format.Number);
													}
												}
											}
										}
										else if (((ListViewVWItemColumn)c).Mode == ListViewVWItemColumnModes.ShowVWItemText)
										{
											sText = "";
											MelveLor.DataAccess.Item item = null;
											item = FindItemInList((string)a[cnt].ToString(), ((ListViewVWItemColumn)c).RecipeMember, ((ListViewVWItemColumn)c).UnitConversion);
											if (item != null)
											{
												sText = item.Text;
											}
										}
										else if (((ListViewVWItemColumn)c).Mode == ListViewVWItemColumnModes.ShowVWItemUnit)
										{
											sText = "";
											MelveLor.DataAccess.Item item = null;
											item = FindItemInList((string)a[cnt].ToString(), ((ListViewVWItemColumn)c).RecipeMember, ((ListViewVWItemColumn)c).UnitConversion);
											if (item != null)
											{
												sText = item.UnitText;
											}
										}
									}
									break;

									case ColumnTypes.CheckBox: 
									{
										sText = "";
										bool b = (bool)a[cnt];
										ListViewCheckBoxColumn lvcb = (ListViewCheckBoxColumn)c;
										drawAsText = false;
										
										// The box is a square of side min(row height, column
										// width) minus 4; for example, height 20 and width 60 give
										// a 16 by 16 box.
										if (this.Height <= c.Width)
										{
											r.Width=((int)this.Height - 4);
											r.Height=((int)this.Height - 4);
										}
										else 
										{
											r.Width = (c.Width -4);
											r.Height = (c.Width -4);
										}

										//-> Anpassen der Checkbox zur Column
										int	bt;
										bt = 0;
																					
										// A nonzero CheckSize smaller than the box shrinks it and
										// centres it vertically: box 16 and CheckSize 10 give an
										// offset of (16 - 10) / 2 = 3.
										if ( lvcb.CheckSize != 0) 
										{
											if(lvcb.CheckSize < r.Height )
											{
												bt = (int)(((int)r.Height - (int)lvcb.CheckSize) /2);
												r.Height = lvcb.CheckSize;
												r.Width= lvcb.CheckSize;
												r.Y = r.Y + bt;
											}
										}
										
										// Center adds half the spare width, so column 60 and box
										// 10 shift by 25, and Right adds the whole spare width.
										// Each shift happens only when the spare exceeds 3 or 4
										// pixels, and Left stays at the column start.
										switch(c.Alignment) 
										{
											case HorizontalAlignment.Center:
												if((c.Width - r.Width)> 3) 
												{	
													r.X=r.X+((int)(c.Width - r.Width) /2 );
												}
												break;

											case HorizontalAlignment.Right:
												if ((c.Width - r.Width) > 4)
												{	
													r.X=r.X+(int)(c.Width - r.Width);
												}
												break;

											case HorizontalAlignment.Left:
												break;
										}

										if (lvcb.Editable == true) 
										{
											CtrlPaint.DrawCheckBox(grf, r, bkColor, foreColor, b, ButtonStyle.Standard, CheckBoxStyles.Check);
										}
										else 
										{
											CtrlPaint.DrawCheckBox(grf, r, SystemColors.Control, foreColor, b, ButtonStyle.Standard, CheckBoxStyles.Check);
										}
									}
										break;

									case ColumnTypes.Image:
										sText = "";
										Image img = null;
										Bitmap bmp = null;
										bool bAsBitmap = false;
										try 
										{
											// A Bitmap goes through the bitmap overload and any
											// other Image is drawn as is. Non-image values are
											// treated as a file path and loaded, and a missing
											// file leaves the cell as empty text.
											if ( a[cnt] is Image) 
											{
												if ( a[cnt] is Bitmap) 
												{
													bmp = (Bitmap)a[cnt];
													bAsBitmap = true;
												}
												img = (Image)a[cnt];
											}
											else 
											{
												string f = (string)a[cnt];
												img = System.Drawing.Image.FromFile(f);
											}
										}
										catch(System.IO.FileNotFoundException) 
										{
											break;
										}
										if (img != null) 
										{
											drawAsText = false;
											ContentAlign	align = ContentAlign.MiddleCenter;
											switch(c.Alignment)
											{
												case HorizontalAlignment.Center:
													align = ContentAlign.MiddleCenter;
													break;
												case HorizontalAlignment.Left:
													align = ContentAlign.MiddleLeft;
													break;
												case HorizontalAlignment.Right:
													align = ContentAlign.MiddleRight;
													break;
											}
											try 
											{
												if (bAsBitmap) 
												{
													CtrlPaint.DrawImage(grf, bmp, r, align, false, Color.Black);
												}
												else 
												{
													CtrlPaint.DrawImage(grf, img, r, align, false, Color.Black);
												}
											}
											catch 
											{
											}
											// Only images loaded from a file here are disposed;
											// images supplied in the value list are left to the
											// caller.
											if (!(a[cnt] is Image))
											{
												img.Dispose();
											}
										}
										break;
								}
							}
							catch 
							{
							}
							sf.Alignment = CtrlPaint.TranslateAlignment(c.Alignment);
						}
						if (drawAsText) 
						{
							Brush ftBrush = new SolidBrush(foreColor);
							grf.DrawString(sText, font, ftBrush, r, sf);
							ftBrush.Dispose();
						}
						//-> draw Grid 
						if (grid) 
						{
							// Each visible column gets a vertical line one pixel inside its right
							// edge, shifted by the scroll offset.
							if (i <= columns.Count) 
							{
								int xpos = this.m_iLeft + c.X + c.Width - hScrollValue - 1; 
								grf.DrawLine(Pens.Black, xpos, this.m_iTop, xpos, this.m_iTop + this.m_iHeight - 1);
							}
						}
					}
				}
				// One horizontal line closes the row along its bottom pixel.
				if (grid) 
				{
					grf.DrawLine(Pens.Black, this.m_iLeft, this.m_iTop + this.m_iHeight - 1, this.m_iWidth, this.m_iTop + this.m_iHeight - 1);
				}
			}
		}

		/// <summary>
		/// Sets m_iHeight. It starts at minHeight; when auto height is on, it grows to the tallest
		/// measured cell plus 3 pixels and then to at least the list's ItemHeight. The list's
		/// ItemAutoHeight overrides the autoHeight argument whenever the row belongs to a list.
		/// </summary>
		internal override void CalcHeight(Graphics grf, Font font, int minHeight, bool autoHeight) 
		{
			SizeF	size = new SizeF(0, 0);

			this.m_iHeight = minHeight;
			
			if (this.m_listView != null) 
			{
				autoHeight = this.m_listView.ItemAutoHeight;
			}
			if (autoHeight) 
			{
				StringFormat stringFormat = new StringFormat();
				stringFormat.Trimming = StringTrimming.Word;
				int cnt = -1;
				ArrayList a = null;

				a = (ArrayList)this.m_Item;
				if (a != null ) 
				{
					foreach (ListViewColumn c in this.m_listView.Columns) 
					{
						cnt++;
						
						// Null cells and cells past the end of the values add nothing. Others are
						// first measured as a single space, so a failed measurement below still
						// yields one text line.
						if (cnt < a.Count && a[cnt] != null) 
						{
							size = grf.MeasureString(" ", font, (c.Width -2), stringFormat);
							if (cnt < a.Count) 
							{
								stringFormat.Alignment = CtrlPaint.TranslateAlignment(c.Alignment);
								try 
								{
									switch (c.ColumnType) 
									{
										case ColumnTypes.Text:
											size = grf.MeasureString(a[cnt].ToString(), font, (c.Width -2), stringFormat);
											break;

										case ColumnTypes.Date:
											size = grf.MeasureString(this.m_listView.DateTimeFormat.FormatDateTime((DateTime)a[cnt]), font, (c.Width -2), stringFormat);
											break;

										case ColumnTypes.Numerical:
											size = grf.MeasureString(a[cnt].ToString(), font, (c.Width -2), stringFormat);
											break;
										
										case ColumnTypes.LocalizedText:
											size = grf.MeasureString(Localization.GetText((string)a[cnt].ToString()), font, (c.Width -2), stringFormat);
											break;

										case ColumnTypes.VWItem:
										{
											if (((ListViewVWItemColumn)c).Mode == ListViewVWItemColumnModes.ShowVWItemValue)
											{
												// VWItem cells are measured with fixed sample text
												// rather than their live values, so their height
												// does not follow data changes.
												size = grf.MeasureString("999", font, (c.Width -2), stringFormat); 
											}
											else 
											{
												size = grf.MeasureString("non impl", font, (c.Width -2), stringFormat);
											}
										}
											break;

										case ColumnTypes.CheckBox:
											// The check box is sized from the current height, so
											// it never makes the row taller: height 20 gives 16 +
											// 3 = 19.
											if (this.m_iHeight <= c.Width)
											{
												size = new SizeF(this.m_iHeight -4 , this.m_iHeight - 4) ;
											}
											else 
											{
												size = new SizeF(c.Width -4 , c.Width - 4) ;
											}
											break;

										case ColumnTypes.Image:
											Image img = null;
											try 
											{
												if ( a[cnt] is Image) 
												{
													img = (Image) a[cnt];
												}
												else 
												{
													string f = (string) a[cnt];
													img = System.Drawing.Image.FromFile(f);
												}
											}
											catch (System.IO.FileNotFoundException) 
											{
												break;
											}
											// Images count with their pixel height, and files
											// loaded only for measuring are disposed right away.
											if (img != null) 
											{
												size = img.Size;
												if (!(a[cnt] is Image))
												{
													img.Dispose();
												}
											}
											else 
											{
												size = grf.MeasureString(" - ", font, (c.Width -2), stringFormat);
											}
											break;
									}
								}
								catch 
								{
								}
								
								// The measurement is truncated to int before adding 3, so a height
								// of 15.7 becomes 18.
								int newHeight = (int)size.Height + 3;
								if (newHeight > this.m_iHeight) 
								{
									this.m_iHeight = newHeight;
								}
								if (this.m_iHeight < this.m_listView.ItemHeight && this.m_listView.ItemAutoHeight) 
								{
									this.m_iHeight = this.m_listView.ItemHeight;
								}
							}
						}
					}
				}
			}
		}
		
		#endregion

		#region Properties
		/// <summary>
		/// Each read builds a new wrapper around this row.
		/// </summary>
		public ListViewItemValues Values 
		{
			get 
			{
				return new ListViewItemValues(this);
			}
		}

		/// <summary>
		/// Each read builds a new wrapper over the value list and the list's columns, so the row
		/// must already belong to a list view.
		/// </summary>
		public ListViewSubItems SubItems 
		{
			get 
			{
				return new ListViewSubItems((ArrayList)this.Item, this.m_listView.Columns, this);
			}
		}
		#endregion

		#region Private functions

		/// <summary>
		/// Returns the cached item whose name, RecipeMember and UnitConversion all match. Otherwise
		/// it creates one, attaches it, subscribes to its Change event only if Attach reports
		/// success, and caches it, so later draws reuse it instead of attaching again.
		/// </summary>
		internal MelveLor.DataAccess.Item FindItemInList(string itemName, bool recipeMember, bool unitConversion)
		{
			foreach (MelveLor.DataAccess.Item item in this.m_VWItemList) 
			{
				if ((item.Name == itemName) && (item.RecipeMember == recipeMember) && (item.UnitConversion == unitConversion))
				{
					return item;
				}
			}
			MelveLor.DataAccess.Item it = new MelveLor.DataAccess.Item();
			it.Name = itemName;
			it.RecipeMember = recipeMember;
			it.UnitConversion = unitConversion;
			if (it.IsAttached == false)
			{
				if (it.Attach())
				{
					it.Change += new ChangeHandler(this.Item_Change);
				}
				this.m_VWItemList.Add(it);
			}
			return it;
		}

		/// <summary>
		/// Unlike DetachItem, it does not check IsAttached first, and it also disposes every cached
		/// item.
		/// </summary>
		internal void DetachItems()
		{
			foreach (MelveLor.DataAccess.Item item in this.m_VWItemList) 
			{
				item.Change -= new ChangeHandler(this.Item_Change);
				item.Detach();
				item.Dispose();
			}
		}

		/// <summary>
		/// Any change of a cached item repaints the whole list view, which is how VWItem cells pick
		/// up new values.
		/// </summary>
		private void Item_Change(object sender, ChangeEventArgs e) 
		{
			m_listView.Invalidate();
		}		
		#endregion

	}
}
