/*
 * A list control that shows one row per curve of its attached trend chart: archive, trend and item
 * texts, scale range, unit and the value at the chart's marker. Setting TrendChart moves the
 * curve-collection and marker subscriptions from the old chart to the new one. Curve insertion,
 * removal, clearing, curve property changes and language changes all rebuild the whole list
 * through UpdateTrendLegendList, which calls AddTrendLegendItem per curve. Marker updates only
 * rewrite marked values of existing rows, matched by position. Clicking a column flips the sort
 * direction and sorts with a nested comparer chosen by the column's TrendLegendProperty.
 * TrendLegendColumn and its converter describe the columns and let the designer serialize them.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using MelveLor.Trend;
using MelveLor.DataAccess;
using MelveLor.Forms.Internals;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// Summary description for TrendLegend.
	/// </summary>
	[Designer("MelveLor.Forms.Trend.Design.TrendLegendDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	[Description("Steuerelement das eine Legende zu einem 'TrendChart' anzeigt")]
	public class TrendLegend : ListViewBase
	{
		/// <summary>
		/// The chart whose curves are listed; while it is null no chart events are subscribed and
		/// rebuilds do nothing.
		/// </summary>
		private ITrendChart m_TrendChart = null;
		/// <summary>
		/// Copied into each row as it is built; nothing in this class changes it after
		/// construction.
		/// </summary>
		private bool m_bStateColoring = true;
		
		/// <summary>
		/// Owns the LanguageChange subscription made in the constructor; Dispose unsubscribes and
		/// disposes it.
		/// </summary>
		private readonly Localization loc = new Localization();

		public TrendLegend()
		{
			// A language change rebuilds all rows, so archive, trend and item texts are read
			// again.
			loc.LanguageChange += new LanguageChangeHandler(loc_LanguageChange);
		}

		#region Dispose

		/// <summary>
		/// Detaches from localization and from the chart's curve collection events before the base
		/// control is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			loc.LanguageChange -= new LanguageChangeHandler(loc_LanguageChange);
			loc.Dispose();

			if (m_TrendChart != null)
			{
				m_TrendChart.Curves.CurveInserted -= new TrendCurveCollection.CollectionChangedHandler(Curves_Changed);
				m_TrendChart.Curves.CurveRemoved -= new TrendCurveCollection.CollectionChangedHandler(Curves_Changed);
				m_TrendChart.Curves.CurvesCleared -= new TrendCurveCollection.CollectionClearHandler(Curves_Cleared);
			}

			base.Dispose(disposing);
		}
		#endregion Dispose

		#region Properties

		[Category("MelveLor"), Description("Legt fest, zu welchem 'TrendChart'-Steuerelement auf dem Formular die Legende dargestellt werden soll")]
		public ITrendChart TrendChart
		{
			get { return m_TrendChart; }
			set
			{
				// Only a different chart swaps subscriptions; assigning the same chart again still
				// rebuilds and repaints the list below.
				if (m_TrendChart != value)
				{
					// Handlers are removed from the old chart before the field changes; otherwise
					// the old chart would keep calling into this legend.
					if (m_TrendChart != null)
					{
						m_TrendChart.Curves.CurveInserted -= new TrendCurveCollection.CollectionChangedHandler(Curves_Changed);
						m_TrendChart.Curves.CurveRemoved -= new TrendCurveCollection.CollectionChangedHandler(Curves_Changed);
						m_TrendChart.Curves.CurvesCleared -= new TrendCurveCollection.CollectionClearHandler(Curves_Cleared);
						m_TrendChart.MarkerPointsChanged -= new TrendMarkerPointsChangedHandler(m_TrendChart_MarkerPointsChanged);
					}
					m_TrendChart = value;
					if (m_TrendChart != null)
					{
						m_TrendChart.Curves.CurveInserted += new TrendCurveCollection.CollectionChangedHandler(Curves_Changed);
						m_TrendChart.Curves.CurveRemoved += new TrendCurveCollection.CollectionChangedHandler(Curves_Changed);
						m_TrendChart.Curves.CurvesCleared += new TrendCurveCollection.CollectionClearHandler(Curves_Cleared);
						m_TrendChart.MarkerPointsChanged += new TrendMarkerPointsChangedHandler(m_TrendChart_MarkerPointsChanged);
					}
				}
				// Runs on every assignment. When the new chart is null it returns immediately, so
				// the existing rows stay in place.
				UpdateTrendLegendList();
				Invalidate();
			}
		}
		#endregion Properties

		#region private event handler

		/// <summary>
		/// Kurve eingefügt oder entfernt
		/// </summary>
		private void Curves_Changed(object sender, int index)
		{
			// The index argument is ignored; any insertion or removal rebuilds every row instead
			// of patching one.
			UpdateTrendLegendList();
			this.Invalidate();
		}

		/// <summary>
		/// Alle Kurven gelöscht
		/// </summary>
		private void Curves_Cleared()
		{
			UpdateTrendLegendList();
			this.Invalidate();
		}

		#endregion private event handler

		#region Initialize

		protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}

		protected override void OnEndInit()
		{
			// The list is built once initialization ends, so a TrendChart assigned during
			// initialization is reflected in the rows.
			base.OnEndInit();
			UpdateTrendLegendList();
		}
	
		private void UpdateTrendLegendList()
		{
			// With no chart, the existing rows are kept unchanged.
			if (m_TrendChart == null) return;
			// Both chart handlers are removed before the rebuild and added again after it. This
			// keeps a single subscription each, rather than adding one more per rebuild or per
			// TrendChart assignment.
			m_TrendChart.MarkerPointsChanged -= new TrendMarkerPointsChangedHandler(m_TrendChart_MarkerPointsChanged);
			m_TrendChart.TrendCurvePropertyChanged -= TrendChart_TrendCurvePropertyChanged;
			// Rows are recreated from scratch in the order of Curves, so each new row's position
			// matches its curve's position, which the marker handler relies on.
			ClearList();
			foreach(TrendCurve curve in m_TrendChart.Curves)
			{
				AddTrendLegendItem(curve);
			}
			m_TrendChart.MarkerPointsChanged += new TrendMarkerPointsChangedHandler(m_TrendChart_MarkerPointsChanged);
			m_TrendChart.TrendCurvePropertyChanged += TrendChart_TrendCurvePropertyChanged;
			// Only the concrete TrendChart class exposes Marker, so other ITrendChart
			// implementations skip the dirty flag and chart repaint.
			if (TrendChart is TrendChart)
			{
				((TrendChart)TrendChart).Marker.IsDirty = true;
				((TrendChart)TrendChart).Invalidate();
			}
			Invalidate();
		}
		private void AddTrendLegendItem(TrendCurve curve)
		{
			// A null curve gets no row, which shifts every later row one position away from its
			// curve's index.
			if (curve == null) return;
			// Appearance, names, range and scale texts are copied from the curve. The row is
			// therefore a snapshot that only another rebuild refreshes.
			TrendLegendItem m_TrendLegendItem = new TrendLegendItem(this);
			m_TrendLegendItem.TrendItem.LineWidth = curve.LineWidth;
			m_TrendLegendItem.TrendItem.LineColor = curve.LineColor;
			m_TrendLegendItem.TrendItem.LineStyle = curve.LineStyle;
			m_TrendLegendItem.TrendItem.ArchiveName = curve.Archive;
			m_TrendLegendItem.TrendItem.TrendName = curve.Trend;
			m_TrendLegendItem.TrendItem.Maximum = curve.MaxValue;
			m_TrendLegendItem.TrendItem.Minimum = curve.MinValue;
			m_TrendLegendItem.TrendItem.MaximumText = curve.Scale.FormattedMaxValue;
			m_TrendLegendItem.TrendItem.MinimumText = curve.Scale.FormattedMinValue;
			m_TrendLegendItem.TrendItem.Unit = curve.Scale.UnitText;

			MelveLor.Trend.Archive archive = null;
			// The archive lookup through TrendManager happens only in run mode; otherwise archive
			// stays null and the raw archive name is shown.
			if (MelveLor.Project.ProjectInfo.IsInRunMode)
			{
				archive = TrendManager.Archives[curve.Archive];
			}

			if (archive == null)
			{
				// if the archive was not found, we show the raw name
				m_TrendLegendItem.TrendItem.ArchiveText = curve.Archive;
			}
			else
			{
				m_TrendLegendItem.TrendItem.ArchiveText = archive.Text;
			}

			// When the trend's parameters carry no VWItem, the raw trend name is shown and both
			// item columns get "-".
			MelveLor.Trend.Trend trend = new MelveLor.Trend.Trend(curve.Archive, curve.Trend);
			if (trend == null || string.IsNullOrEmpty(trend.Parameters.VWItem))
			{
				m_TrendLegendItem.TrendItem.TrendText = curve.Trend;
				m_TrendLegendItem.TrendItem.ItemName = "-";
				m_TrendLegendItem.TrendItem.ItemText = "-";
			}
			else
			{
				m_TrendLegendItem.TrendItem.TrendText = trend.Text;
				m_TrendLegendItem.TrendItem.ItemName = trend.Parameters.VWItem;
				if (!string.IsNullOrEmpty(m_TrendLegendItem.TrendItem.ItemName))
				{
					// The ItemInfo is disposed as soon as its Text has been read.
					ItemInfo info = new ItemInfo(trend.Parameters.VWItem);
					m_TrendLegendItem.TrendItem.ItemText = info.Text;
					info.Dispose();
				}
				else
				{
					m_TrendLegendItem.TrendItem.ItemText = "-";
				}
			}

			m_TrendLegendItem.m_listView = this;
			// Height is computed from the control's Font, ItemHeight and ItemAutoHeight with a
			// temporary Graphics that is disposed right after.
			Graphics g = this.CreateGraphics();
			m_TrendLegendItem.CalcHeight(g, this.Font, ItemHeight, ItemAutoHeight);
			g.Dispose();
			// Index is the next free position, e.g. 0 for the first row added and 2 for the third,
			// matching the row's place in the collection.
			m_TrendLegendItem.Index = m_ListViewItemCollection.Count;
			m_TrendLegendItem.m_bStateColoring = m_bStateColoring;
			m_ListViewItemCollection.Add(m_TrendLegendItem);
		}

		#endregion Initialize

		#region Methods

		protected override void OnSelectedIndexChanged(int iSelection)
		{
			base.OnSelectedIndexChanged(iSelection);
		}

		
		[Description("Legt die angezeigten Informationen im Steuerelement fest")]
		[EditorAttribute("MelveLor.Forms.Design.TrendLegendColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Appearance")]
		public override ListViewColumnCollection Columns
		{
			get
			{
				return m_ColumnsCollection;
			}
		}

		/// <summary>
		/// Each call flips m_bSortDown first, so repeated clicks on a column alternate direction.
		/// When m_bSortDown ends up true, the comparers keep their natural sign (ascending); when
		/// false, they negate it. The flip also happens when the index is out of range and false is
		/// returned.
		/// </summary>
		protected override bool SortList(int iSelectedColumn)
		{
			if (m_bSortDown) m_bSortDown = false;
			else m_bSortDown = true;

			TrendLegendProperties eProp;
			TrendLegendColumn l;
			// The column index must lie in [0, Count); otherwise nothing is sorted.
			if (iSelectedColumn < this.Columns.Count && iSelectedColumn > -1)
			{
				// The cast expects every column of this legend to be a TrendLegendColumn; any
				// other column type throws InvalidCastException here.
				l = (TrendLegendColumn)this.Columns[iSelectedColumn];
				eProp = l.TrendLegendProperty;
			}
			else
			{
				return false;
			}
			System.Collections.IComparer comp = null;
			// A property without a case leaves the order unchanged, but base.SortList still runs
			// and true is still returned.
			switch (eProp)
			{
				case TrendLegendProperties.ArchiveText:
					comp = new TrendLegendArchiveTextCompare(m_bSortDown);
					m_ListViewItemCollection.SortableList.Sort(comp);
					break;

				case TrendLegendProperties.Color:
					comp = new TrendLegendColorCompare(m_bSortDown);
					m_ListViewItemCollection.SortableList.Sort(comp);
					break;

				case TrendLegendProperties.ItemText:
					comp = new TrendLegendItemTextCompare(m_bSortDown);
					m_ListViewItemCollection.SortableList.Sort(comp);
					break;

				case TrendLegendProperties.Maximum:
					comp = new TrendLegendMaximumCompare(m_bSortDown);
					m_ListViewItemCollection.SortableList.Sort(comp);
					break;
				
				case TrendLegendProperties.Minimum:
					comp = new TrendLegendMinimumCompare(m_bSortDown);
					m_ListViewItemCollection.SortableList.Sort(comp);
					break;
				
				case TrendLegendProperties.TrendText:
					comp = new TrendLegendTrendTextCompare(m_bSortDown);
					m_ListViewItemCollection.SortableList.Sort(comp);
					break;
				
				case TrendLegendProperties.Unit:
					comp = new TrendLegendUnitCompare(m_bSortDown);
					m_ListViewItemCollection.SortableList.Sort(comp);
					break;
			
			}

			// The base call receives 0 rather than iSelectedColumn, after the rows have already
			// been reordered here.
			base.SortList(0);
			return true;
		}

		#endregion Methods

		#region Comparing

		#region Comparing Stringcompare

		#region class TrendLegendArchiveTextCompare : IComparer

		/// <summary>
		/// Orders rows by ArchiveText with String.CompareTo, which compares culture-sensitively;
		/// ascending when m_bSortDown is true, descending otherwise.
		/// </summary>
		internal class TrendLegendArchiveTextCompare : IComparer
		{
			bool m_bSortDown;
			public TrendLegendArchiveTextCompare( bool cmp)
			{
				this.m_bSortDown = cmp;
			}
			#region IComparer Members

			int IComparer.Compare(object x, object y)
			{
				TrendLegendItem Item1 = (TrendLegendItem)x;
				TrendLegendItem Item2 = (TrendLegendItem)y;

				// A null ArchiveText on the left-hand item throws NullReferenceException.
				int iCompare = Item1.TrendItem.ArchiveText.CompareTo(Item2.TrendItem.ArchiveText);
				// Example: "A" against "B" gives -1. With m_bSortDown false this becomes 1, so "B"
				// sorts first.
				if (!this.m_bSortDown) return iCompare * -1;
				return iCompare;
			}

			#endregion IComparer Members
		}
		#endregion class TrendLegendArchiveTextCompare : IComparer

		#region class TrendLegendItemTextCompare : IComparer

		/// <summary>
		/// Same scheme on ItemText. Rows without a linked item all hold "-", so they sort together.
		/// </summary>
		internal class TrendLegendItemTextCompare : IComparer
		{
			bool m_bSortDown;
			public TrendLegendItemTextCompare( bool cmp)
			{
				this.m_bSortDown = cmp;
			}
			#region IComparer Members
			int IComparer.Compare(object x, object y)
			{
				TrendLegendItem Item1 = (TrendLegendItem)x;
				TrendLegendItem Item2 = (TrendLegendItem)y;

				int iCompare = Item1.TrendItem.ItemText.CompareTo(Item2.TrendItem.ItemText);
				if (!this.m_bSortDown) return iCompare * -1;
				return iCompare;
			}

			#endregion IComparer Members
		}
		#endregion class TrendLegendItemTextCompare : IComparer

		#region class TrendLegendTrendTextCompare : IComparer
		/// <summary>
		/// Same scheme on TrendText, which is the trend's own text or, failing that, the raw trend
		/// name.
		/// </summary>
		internal class TrendLegendTrendTextCompare : IComparer
		{
			bool m_bSortDown;
			public TrendLegendTrendTextCompare( bool cmp)
			{
				this.m_bSortDown = cmp;
			}
			#region IComparer Members

			int IComparer.Compare(object x, object y)
			{
				TrendLegendItem Item1 = (TrendLegendItem)x;
				TrendLegendItem Item2 = (TrendLegendItem)y;

				int iCompare = Item1.TrendItem.TrendText.CompareTo(Item2.TrendItem.TrendText);
				if (!this.m_bSortDown) return iCompare * -1;
				return iCompare;
			}

			#endregion IComparer Members
		}
		#endregion class TrendLegendTrendTextCompare : IComparer

		#region class TrendLegendUnitCompare : IComparer
		/// <summary>
		/// Same scheme on Unit, the unit text copied from the curve's scale.
		/// </summary>
		internal class TrendLegendUnitCompare : IComparer
		{
			bool m_bSortDown;
			public TrendLegendUnitCompare( bool cmp)
			{
				this.m_bSortDown = cmp;
			}
			#region IComparer Members

			int IComparer.Compare(object x, object y)
			{
				TrendLegendItem Item1 = (TrendLegendItem)x;
				TrendLegendItem Item2 = (TrendLegendItem)y;

				int iCompare = Item1.TrendItem.Unit.CompareTo(Item2.TrendItem.Unit);
				if (!this.m_bSortDown) return iCompare * -1;
				return iCompare;
			}

			#endregion IComparer Members
		}
		#endregion class TrendLegendUnitCompare : IComparer
		#endregion Comparing Stringcompare

		#region Comparing Values

		#region class TrendLegendMinimumCompare : IComparer

		/// <summary>
		/// Compares Minimum numerically, and equal values give 0. Example: minima 0 and 100 return
		/// -1 when m_bSortDown is true, placing 0 first, and 1 when it is false.
		/// </summary>
		internal class TrendLegendMinimumCompare : IComparer
		{
			bool m_bSortDown;
			public TrendLegendMinimumCompare( bool cmp)
			{
				this.m_bSortDown = cmp;
			}
			#region IComparer Members

			int IComparer.Compare(object x, object y)
			{
				TrendLegendItem Item1 = (TrendLegendItem)x;
				TrendLegendItem Item2 = (TrendLegendItem)y;

				if (Item1.TrendItem.Minimum < Item2.TrendItem.Minimum)
				{
					if (!this.m_bSortDown) return 1;
					return -1;
				}
				else if (Item1.TrendItem.Minimum > Item2.TrendItem.Minimum)
				{
					if (!this.m_bSortDown) return -1;
					return 1;
				}
				else
					return 0;
			}

			#endregion IComparer Members
		}

		#endregion class TrendLegendMinimumCompare : IComparer

		#region class TrendLegendMaximumCompare : IComparer

		/// <summary>
		/// Same numeric scheme as the minimum comparer, applied to Maximum.
		/// </summary>
		internal class TrendLegendMaximumCompare : IComparer
		{
			bool m_bSortDown;
			public TrendLegendMaximumCompare( bool cmp)
			{
				this.m_bSortDown = cmp;
			}
			#region IComparer Members

			int IComparer.Compare(object x, object y)
			{
				TrendLegendItem Item1 = (TrendLegendItem)x;
				TrendLegendItem Item2 = (TrendLegendItem)y;

				if (Item1.TrendItem.Maximum < Item2.TrendItem.Maximum)
				{
					if (!this.m_bSortDown) return 1;
					return -1;
				}
				else if (Item1.TrendItem.Maximum > Item2.TrendItem.Maximum)
				{
					if (!this.m_bSortDown) return -1;
					return 1;
				}
				else
					return 0;
			}

			#endregion IComparer Members
		}

		#endregion class TrendLegendMaximumCompare : IComparer

		#region class TrendLegendColorCompare : IComparer
		/// <summary>
		/// Orders rows by the HSL saturation from Color.GetSaturation, not by hue. Black and Gray
		/// (saturation 0) therefore compare equal, and pure red (saturation 1) sorts after them in
		/// ascending order.
		/// </summary>
		internal class TrendLegendColorCompare : IComparer
		{
			bool m_bSortDown;
			public TrendLegendColorCompare( bool cmp)
			{
				this.m_bSortDown = cmp;
			}
			#region IComparer Members

			int IComparer.Compare(object x, object y)
			{
				TrendLegendItem Item1 = (TrendLegendItem)x;
				TrendLegendItem Item2 = (TrendLegendItem)y;
			
				int iCompare = Item1.TrendItem.LineColor.GetSaturation().CompareTo(Item2.TrendItem.LineColor.GetSaturation());
				if (!this.m_bSortDown) return iCompare * -1;
				return iCompare ;
			}

			#endregion IComparer Members
		}
		#endregion class TrendLegendColorCompare : IComparer
		#endregion Comparing Values

		#endregion Comparing


		/// <summary>
		/// Marker points are matched to rows by position. A row is updated only when the point at
		/// the same index belongs to the same archive and trend, so rows that are out of step keep
		/// their previous marked value.
		/// </summary>
		private void m_TrendChart_MarkerPointsChanged(object sender, TrendMarkerPointsChangedEventArgs e)
		{
			// The loop stops at the shorter of the two lengths; extra points or extra rows are
			// left untouched.
			for (int i = 0; i < e.MarkerPoints.Length && i < m_ListViewItemCollection.Count; ++i)
			{
				MarkerPoint curMP = e.MarkerPoints[i];
				TrendLegendItem curItem = (TrendLegendItem)m_ListViewItemCollection[i];
				if (curMP.Curve.Archive == curItem.TrendItem.ArchiveName
					&& curMP.Curve.Trend == curItem.TrendItem.TrendName)
				{
					// An invalid point resets the row to 0 and shows "-" instead of a value.
					if (curMP.Valid == true)
					{
						curItem.TrendItem.MarkedValue = curMP.CalculatedValue;
						curItem.TrendItem.MarkedValueText = curMP.FormattedValue;
					}
					else
					{
						curItem.TrendItem.MarkedValue = 0;
						curItem.TrendItem.MarkedValueText = "-";
					}
				}
			}
			// One repaint after all rows have been updated.
			Invalidate();
		}

		/// <summary>
		/// Any property change on any curve rebuilds every row, since rows are snapshots of the
		/// curve properties.
		/// </summary>
		private void TrendChart_TrendCurvePropertyChanged(object sender, EventArgs e)
		{
			UpdateTrendLegendList();
			Invalidate();
		}

		private void loc_LanguageChange(object sender, LanguageChangeEventArgs e)
		{
			// No separate Invalidate is needed because UpdateTrendLegendList ends with one.
			UpdateTrendLegendList();
		}
	}
		
	#region class TrendLegendColumn : TrendLegendColumnCollection
	/// <summary>
	/// TrendLegendColumn repraesentiert eine Spalte der TrendLegend.
	/// Die einzelnen TrendLegendColumns bilden zusammen ein TrendLegendColumnCollection.
	/// Dabei wird jede Spalte durch ein TrendLegendColumn representiert.
	/// </summary>
	[TypeConverterAttribute(typeof(TrendLegendColumnConverter))]
	public class TrendLegendColumn : ListViewBaseColumn
	{
		/// <summary>
		/// Chooses which TrendItem value this column shows and which comparer SortList uses for it.
		/// </summary>
		TrendLegendProperties m_eProp;		// TrendLegendProperty der Spalte

		#region Header Propertys

		internal override void SetHeaderText(string text)
		{
			base.SetHeaderText(text);
		}
		#endregion Header Propertys
		#region Contructors
		/// <summary>
		/// Defaults are ArchiveText, width 100, centred, sortable, with the enum member name as
		/// header.
		/// </summary>
		public TrendLegendColumn()
		{
			m_eProp = TrendLegendProperties.ArchiveText;
			this.Width = 100;
			// The header is the enum member name, e.g. "ArchiveText".
			this.SetHeaderText(m_eProp.ToString());
			this.Alignment = HorizontalAlignment.Center;
			this.Sortable = true;
		}

		/// <summary>
		/// TrendLegendColumn
		/// </summary>
		/// <param name="property">TrendLegendProperty</param>
		public TrendLegendColumn(TrendLegendProperties property)
		{
			m_eProp = property;
			this.Width = 100;
			this.SetHeaderText(m_eProp.ToString());
			this.Alignment = HorizontalAlignment.Center;
			this.Sortable = true;
		}

		/// <summary>
		/// TrendLegendColumn
		/// </summary>
		/// <param name="property">TrendLegendProperty</param>
		/// <param name="width">Spaltenbreite</param>
		public TrendLegendColumn(TrendLegendProperties property, int width)
		{
			m_eProp = property;
			this.Width = width;
			this.SetHeaderText(m_eProp.ToString());
			this.Alignment = HorizontalAlignment.Center;
			this.Sortable = true;
		}

		/// <summary>
		/// TrendLegendColumn
		/// </summary>
		/// <param name="property">TrendLegendProperty</param>
		/// <param name="width">Spaltenbreite</param>
		/// <param name="alignment">HorizontalAlignment</param>
		public TrendLegendColumn(TrendLegendProperties property, int width, HorizontalAlignment alignment)
		{
			m_eProp = property;
			this.Width = width;
			this.Alignment = alignment;
			this.SetHeaderText(m_eProp.ToString());
			this.Sortable = true;
		}

		/// <summary>
		/// TrendLegendColumn
		/// </summary>
		/// <param name="property">TrendLegendProperty</param>
		/// <param name="header">Text, der in der Spaltenueberschrift angezeigt wird</param>
		/// <param name="width">Spaltenbreite</param>
		/// <param name="alignment">HorizontalAlignment</param>
		public TrendLegendColumn(TrendLegendProperties property, string header, int width, HorizontalAlignment alignment)
		{
			m_eProp = property;
			this.Width = width;
			this.Alignment = alignment;
			this.SetHeaderText(header);
			this.Sortable = true;
		}

		/// <summary>
		/// TrendLegendColumn
		/// </summary>
		/// <param name="property">TrendLegendProperty</param>
		/// <param name="header">Text, der in der Spaltenueberschrift angezeigt wird</param>
		/// <param name="width">Spaltenbreite</param>
		/// <param name="alignment">HorizontalAlignment</param>
		/// <param name="sortable">Kann die Liste nach dieser Spalte Sortiert werden</param>
		public TrendLegendColumn(TrendLegendProperties property, string header, int width, HorizontalAlignment alignment, bool sortable)
		{
			m_eProp = property;
			this.Width = width;
			this.Alignment = alignment;
			this.SetHeaderText(header);
			this.Sortable = sortable;
		}
		/// <summary>
		/// TrendLegendColumn
		/// </summary>
		/// <param name="property">TrendLegendProperty</param>
		/// <param name="header">Text, der in der Spaltenueberschrift angezeigt wird</param>
		/// <param name="width">Spaltenbreite</param>
		/// <param name="alignment">HorizontalAlignment</param>
		/// <param name="sortable">Kann die Liste nach dieser Spalte Sortiert werden</param>
		/// <param name="bVisible">Zeigt an ob die Spalte sichtbar ist.</param>
		public TrendLegendColumn(TrendLegendProperties property, string header, int width, HorizontalAlignment alignment, bool sortable, bool bVisible)
		{
			// Only this overload sets Visible; the other constructors leave it at the base class
			// value.
			this.Visible = bVisible;
			m_eProp = property;
			this.Width = width;
			this.Alignment = alignment;
			this.SetHeaderText(header);
			this.Sortable = sortable;
		}
		#endregion Contructors

		/// <summary>
		/// Returns the property's enum name rather than the header text, e.g. "Unit" even when the
		/// header reads differently.
		/// </summary>
		public override string ToString()
		{
			return m_eProp.ToString();
		}

		#region Public Properties

		/// <summary>
		/// Zeigt an welche Eigenschaft der TrendLegendItems in dieser Spalte angezeigt wird.
		/// </summary>
		public TrendLegendProperties TrendLegendProperty
		{
			get {return m_eProp;}
			// Changing the property after construction leaves the header text as it was.
			set {m_eProp = value;}
		}
		#endregion Public Properties
	}

	#endregion class TrendLegendColumn : TrendLegendColumnCollection

	#region class TrendLegendColumnConverter : ExpandableObjectConverter
	
	/// <summary>
	/// TrendLegendColumnConverter - Konvertiert einen Spalte der TrendLegendColumnCollection
	/// </summary>
	internal class TrendLegendColumnConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				return true;
			else
				return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value,
			Type destinationType)
		{
			// The designer gets a call to the six-argument constructor, with property, header,
			// width, alignment, sortable and visible in that order.
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is TrendLegendColumn)
			{
				TrendLegendColumn curCol = (TrendLegendColumn)value;

				// Create a ContructorInfo that contains the custom set of parameters
				System.Reflection.ConstructorInfo info = typeof(TrendLegendColumn).GetConstructor(new Type[]{ typeof(TrendLegendProperties), typeof(string), 
																											   typeof(int), typeof(HorizontalAlignment),
																											   typeof(bool), typeof(bool)});

				// If no constructor matches that signature, conversion falls back to
				// ExpandableObjectConverter.
				if (info != null)
				{
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor (info, new object[]{curCol.TrendLegendProperty, curCol.HeaderText,
																													curCol.Width, curCol.Alignment, 
																													curCol.Sortable, curCol.Visible});
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	#endregion class TrendLegendColumnConverter : ExpandableObjectConverter
}
