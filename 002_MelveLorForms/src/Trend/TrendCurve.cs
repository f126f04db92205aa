using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using MelveLor.DataAccess;
using MelveLor.Forms.Internals;
using MelveLor.Project;
using MelveLor.Trend;

namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// Klasse, die eine Trendkurve im 'TrendChart'-Steuerelement repräsentiert. Die Kurve holt ihre
	/// Werte aus dem Archiv des Trendsystems: die aufgezeichneten Werte des angezeigten Zeitraums
	/// und, in der aktuellen Ansicht, die neu einlaufenden Werte.
	/// </summary>
	[TypeConverter(typeof(TrendCurveConverter))]
	[Description(TrendCurve_MemberDescriptions.ClassDescription)]
	public class TrendCurve : Curve, IDisposable
	{
		/// <summary>
		/// Identifies which setting changed in PropertyChanged; NewData tells that new samples
		/// arrived.
		/// </summary>
		internal enum Properties
		{
			ArchiveName,
			FileName,
			LineColor,
			LineStyle,
			LineWidth,
			MaxValue,
			MinValue,
			NewData,
			Scale,
			Style,
			TrendName,
			UnitConversion
		}

		internal delegate void PropertyChangedHandler(object sender, Properties p);

		internal event PropertyChangedHandler PropertyChanged;

		private void FirePropertyChanged(Properties p)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, p);
		}

		/// <summary>
		/// One sample of the curve with its position in the chart; the position is recomputed by
		/// CalculatePoints and moved by Shift.
		/// </summary>
		private class CurvePoint
		{
			public DateTime Time;
			public double Value;
			public PointF Pos;

			public CurvePoint(DateTime time, double value)
			{
				Time = time;
				Value = value;
			}
		}

		#region Members

		private TrendChart _parentTrend;
		private double _minValue;
		private double _maxValue = 100;
		private TrendCurveStyles _style = TrendCurveStyles.Interpolated;
		private string _fileName = "";
		private TrendScale _scale;
		private PropertyBindingCollection _propertyBindings = new PropertyBindingCollection();
		private bool _unitConversion;

		/// <summary>
		/// Archive object through which the samples are read; created at run time only.
		/// </summary>
		private Archive _archive;
		private bool _timeChanged;
		private bool _onlineChanged;

		#endregion Members

		#region Construction

		public TrendCurve()
		{
			Scale = new TrendScale();
		}

		/// <summary>
		/// Konstruktor für den Designer (siehe TrendCurveConverter)
		/// </summary>
		public TrendCurve(double minValue, double maxValue, TrendCurveStyles style, int lineWidth,
			CurveLineStyles lineStyle, Color lineColor, string archive, string trend, string fileName,
			TrendScale scale, PropertyBindingCollection bindings, bool unitConversion)
		{
			_minValue = minValue;
			_maxValue = maxValue;
			_style = style;
			_LineWidth = lineWidth;
			_LineStyle = lineStyle;
			_LineColor = lineColor;
			_archiveName = archive;
			_trendName = trend;
			_fileName = fileName;
			_unitConversion = unitConversion;
			if (bindings != null)
			{
				_propertyBindings = bindings;
			}
			Scale = (scale != null) ? scale : new TrendScale();
		}

		public void Dispose()
		{
			DetachArchive();

			if (_propertyBindings != null)
			{
				_propertyBindings.Dispose();
			}

			if (_scale != null)
			{
				_scale.Dispose();
			}
		}
		#endregion Construction

		#region Properties

		[Category("MelveLor")]
		[Description(TrendCurve_MemberDescriptions.Archive)]
		[DefaultValue("")]
		public string Archive
		{
			get
			{
				return _archiveName;
			}
			set
			{
				if (value == null)
					value = "";
				if (_archiveName != value)
				{
					_archiveName = value;
					_archiveNameChanged = true;
					OnSourceChanged();
					FirePropertyChanged(Properties.ArchiveName);
				}
			}
		}

		[Category("MelveLor")]
		[Description(TrendCurve_MemberDescriptions.Trend)]
		[DefaultValue("")]
		public string Trend
		{
			get
			{
				return _trendName;
			}
			set
			{
				if (value == null)
					value = "";
				if (_trendName != value)
				{
					_trendName = value;
					_trendNameChanged = true;
					OnSourceChanged();
					FirePropertyChanged(Properties.TrendName);
				}
			}
		}

		[Category("MelveLor")]
		[Description(TrendCurve_MemberDescriptions.FileName)]
		[DefaultValue("")]
		public string FileName
		{
			get
			{
				return _fileName;
			}
			set
			{
				if (value == null)
					value = "";
				if (_fileName != value)
				{
					_fileName = value;
					// The samples are read again from the new file on the next paint.
					_timeChanged = true;
					FirePropertyChanged(Properties.FileName);
				}
			}
		}

		[Description(TrendCurve_MemberDescriptions.MinValue)]
		[DefaultValue(0.0)]
		public double MinValue
		{
			get
			{
				return _minValue;
			}
			set
			{
				if (_minValue != value)
				{
					_minValue = value;
					OnRangeChanged();
					FirePropertyChanged(Properties.MinValue);
				}
			}
		}

		[Description(TrendCurve_MemberDescriptions.MaxValue)]
		[DefaultValue(100.0)]
		public double MaxValue
		{
			get
			{
				return _maxValue;
			}
			set
			{
				if (_maxValue != value)
				{
					_maxValue = value;
					OnRangeChanged();
					FirePropertyChanged(Properties.MaxValue);
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description(TrendCurve_MemberDescriptions.CalculatedMinValue)]
		public double CalculatedMinValue
		{
			get
			{
				return CalculateValue(_minValue);
			}
			set
			{
				MinValue = ReverseCalculateValue(value);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description(TrendCurve_MemberDescriptions.CalculatedMaxValue)]
		public double CalculatedMaxValue
		{
			get
			{
				return CalculateValue(_maxValue);
			}
			set
			{
				MaxValue = ReverseCalculateValue(value);
			}
		}

		[Description(TrendCurve_MemberDescriptions.Style)]
		[DefaultValue(TrendCurveStyles.Interpolated)]
		public TrendCurveStyles Style
		{
			get
			{
				return _style;
			}
			set
			{
				if (_style != value)
				{
					_style = value;
					FirePropertyChanged(Properties.Style);
				}
			}
		}

		[Description(TrendCurve_MemberDescriptions.Scale)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TrendScale Scale
		{
			get
			{
				return _scale;
			}
			set
			{
				if (value == null || object.ReferenceEquals(_scale, value))
					return;
				if (_scale != null)
				{
					_scale.ViewChanged -= new EventHandler(_scale_ViewChanged);
					_scale.PropertyChanged -= new TrendScale.PropertyChangedHandler(_scale_PropertyChanged);
				}
				_scale = value;
				_scale.ViewChanged += new EventHandler(_scale_ViewChanged);
				_scale.PropertyChanged += new TrendScale.PropertyChangedHandler(_scale_PropertyChanged);
				if (_parentTrend != null)
				{
					_scale.SetReference(_parentTrend, this);
					FireViewChanged();
				}
				FirePropertyChanged(Properties.Scale);
			}
		}

		[Category("MelveLor")]
		[Description(TrendCurve_MemberDescriptions.PropertyBindings)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PropertyBindingCollection PropertyBindings
		{
			get
			{
				return _propertyBindings;
			}
		}

		private bool ShouldSerializePropertyBindings()
		{
			return _propertyBindings.Count > 0;
		}

		[Description(TrendCurve_MemberDescriptions.UnitConversion)]
		[DefaultValue(false)]
		public bool UnitConversion
		{
			get
			{
				return _unitConversion;
			}
			set
			{
				if (_unitConversion != value)
				{
					_unitConversion = value;
					if (_parentTrend != null)
					{
						_scale.CalculateUnitClass();
						_scale.Initialize();
						FireViewChanged();
					}
					FirePropertyChanged(Properties.UnitConversion);
				}
			}
		}

		[Description(TrendCurve_MemberDescriptions.LineColor)]
		public override Color LineColor
		{
			get
			{
				return base.LineColor;
			}
			set
			{
				if (base.LineColor != value)
				{
					base.LineColor = value;
					FirePropertyChanged(Properties.LineColor);
				}
			}
		}

		public override int LineWidth
		{
			get
			{
				return base.LineWidth;
			}
			set
			{
				int oldWidth = base.LineWidth;
				base.LineWidth = value;
				if (base.LineWidth != oldWidth)
				{
					FirePropertyChanged(Properties.LineWidth);
				}
			}
		}

		public override CurveLineStyles LineStyle
		{
			get
			{
				return base.LineStyle;
			}
			set
			{
				if (base.LineStyle != value)
				{
					base.LineStyle = value;
					FirePropertyChanged(Properties.LineStyle);
				}
			}
		}

		/// <summary>
		/// Set by the chart when the shown period changed; the samples are read again on the next
		/// paint.
		/// </summary>
		internal bool TimeChanged
		{
			get { return _timeChanged; }
			set { _timeChanged = value; }
		}

		/// <summary>
		/// Set by the chart when it switched between current and recorded view.
		/// </summary>
		internal bool OnlineChanged
		{
			get { return _onlineChanged; }
			set { _onlineChanged = value; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Sets both limits of the value range with one layout pass.
		/// </summary>
		public void SetMinMaxValue(double minValue, double maxValue)
		{
			if (_minValue == minValue && _maxValue == maxValue)
				return;
			_minValue = minValue;
			_maxValue = maxValue;
			OnRangeChanged();
			FirePropertyChanged(Properties.MinValue);
			FirePropertyChanged(Properties.MaxValue);
		}

		public override string ToString()
		{
			return _archiveName + "." + _trendName;
		}

		/// <summary>
		/// Called by the collection when the curve is inserted into a chart.
		/// </summary>
		internal void SetReference(TrendChart pTrend)
		{
			_parentTrend = pTrend;
			_scale.SetReference(pTrend, this);

			if (ProjectInfo.IsInRunMode)
			{
				try
				{
					if (_propertyBindings.Count > 0)
					{
						_propertyBindings.UnInitialize(this);
					}
				}
				catch
				{
				}

				try
				{
					_propertyBindings.Initialize(this);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Called by the chart once its layout is final: the scale takes the value range and the
		/// samples get their positions.
		/// </summary>
		internal void Initialize()
		{
			if (_parentTrend == null)
				return;
			_scale.Initialize();
			CalculatePoints();
		}

		/// <summary>
		/// The time scale moved by the given number of pixels; the samples move back by as much.
		/// </summary>
		internal void Shift(int pixels)
		{
			bool horizontal = IsTimeHorizontal();
			foreach (CurvePoint point in _pointsArrL)
			{
				if (horizontal)
					point.Pos.X -= pixels;
				else
					point.Pos.Y -= pixels;
			}
		}

		/// <summary>
		/// Value of the curve at a position on the time axis (control coordinates).
		/// </summary>
		internal MarkerPoint GetMarkerPointAt(int position)
		{
			if (_parentTrend == null || _pointsArrL.Count == 0)
				return new MarkerPoint(this);

			DateTime time = _parentTrend.TimeScale.PositionToTime(position);
			CurvePoint first = (CurvePoint)_pointsArrL[0];
			CurvePoint last = (CurvePoint)_pointsArrL[_pointsArrL.Count - 1];
			if (time < first.Time || time > last.Time)
				return new MarkerPoint(this);

			double rawValue = last.Value;
			for (int i = 0; i < _pointsArrL.Count - 1; i++)
			{
				CurvePoint p1 = (CurvePoint)_pointsArrL[i];
				CurvePoint p2 = (CurvePoint)_pointsArrL[i + 1];
				if (time >= p1.Time && time < p2.Time)
				{
					rawValue = p1.Value;
					if (_style == TrendCurveStyles.Interpolated && p2.Time > p1.Time)
					{
						double ratio = (double)(time - p1.Time).Ticks / (p2.Time - p1.Time).Ticks;
						rawValue = p1.Value + (p2.Value - p1.Value) * ratio;
					}
					break;
				}
			}

			double calculatedValue = CalculateValue(rawValue);
			string formattedValue = NumToStringConverter.FormatValueString(calculatedValue, DataTypes.VT_R8,
				_scale.ScaleImpl.CalculatedDecPoint, _scale.Format);
			return new MarkerPoint(this, rawValue, rawValue, calculatedValue, formattedValue);
		}

		/// <summary>
		/// Zeichnet die Kurve
		/// </summary>
		internal void Draw(Graphics g)
		{
			UpdateDataSource();

			if (_pointsArrL.Count <= 1)
				return;

			bool horizontal = IsTimeHorizontal();
			PointF[] line;
			if (_style == TrendCurveStyles.Step)
			{
				// Each value holds until the next sample, then the line jumps to the new value.
				line = new PointF[2 * _pointsArrL.Count - 1];
				for (int i = 0; i < _pointsArrL.Count; i++)
				{
					PointF pos = ((CurvePoint)_pointsArrL[i]).Pos;
					if (i > 0)
					{
						PointF prev = line[2 * i - 2];
						line[2 * i - 1] = horizontal ? new PointF(pos.X, prev.Y) : new PointF(prev.X, pos.Y);
					}
					line[2 * i] = pos;
				}
			}
			else
			{
				line = new PointF[_pointsArrL.Count];
				for (int i = 0; i < _pointsArrL.Count; i++)
				{
					line[i] = ((CurvePoint)_pointsArrL[i]).Pos;
				}
			}

			using (Pen linePen = new Pen(_LineColor, _LineWidth))
			{
				// CurveLineStyles values match the DashStyle values one to one.
				linePen.DashStyle = (DashStyle)_LineStyle;
				g.DrawLines(linePen, line);
			}
		}

		#endregion Methods

		#region Internals

		private bool IsTimeHorizontal()
		{
			return _parentTrend.TimeScale.Orientation == TrendTimeScaleOrientations.LeftRight
				|| _parentTrend.TimeScale.Orientation == TrendTimeScaleOrientations.RightLeft;
		}

		private double CalculateValue(double value)
		{
			UnitClass unitClass = (_scale != null && _unitConversion) ? _scale.UnitClass : null;
			return (unitClass != null) ? unitClass.CalculateValue(value) : value;
		}

		private double ReverseCalculateValue(double value)
		{
			UnitClass unitClass = (_scale != null && _unitConversion) ? _scale.UnitClass : null;
			return (unitClass != null) ? unitClass.ReverseCalculateValue(value) : value;
		}

		private void OnRangeChanged()
		{
			if (_parentTrend != null)
			{
				_scale.Initialize();
				FireViewChanged();
			}
		}

		private void OnSourceChanged()
		{
			if (_parentTrend != null)
			{
				_scale.CalculateUnitClass();
				FireViewChanged();
			}
		}

		/// <summary>
		/// Computes the position of every sample from the time scale and the curve's scale.
		/// </summary>
		private void CalculatePoints()
		{
			foreach (CurvePoint point in _pointsArrL)
			{
				CalculatePoint(point);
			}
		}

		private void CalculatePoint(CurvePoint point)
		{
			float timePos = (float)_parentTrend.TimeScale.TimeToPosition(point.Time);
			float valuePos = (float)_scale.ValueToPosition(point.Value);
			point.Pos = IsTimeHorizontal() ? new PointF(timePos, valuePos) : new PointF(valuePos, timePos);
		}

		/// <summary>
		/// At run time: connects the curve to its archive and asks for the samples of the shown
		/// period whenever the source, the period or the view mode changed.
		/// </summary>
		private void UpdateDataSource()
		{
			if (_parentTrend == null || !ProjectInfo.IsInRunMode)
				return;

			bool requestData = false;
			if (_archive == null || _archiveNameChanged || _trendNameChanged)
			{
				DetachArchive();
				_archiveNameChanged = false;
				_trendNameChanged = false;
				_archive = new Archive(_archiveName);
				_archive.NewTrendData += new NewTrendDataHandler(_archive_NewTrendData);
				_archive.RequestedTrendData += new RequestedTrendDataHandler(_archive_RequestedTrendData);
				_archive.TrendOnline(_trendName, _parentTrend.TimeScale.Online);
				requestData = true;
			}
			else if (_onlineChanged)
			{
				_archive.TrendOnline(_trendName, _parentTrend.TimeScale.Online);
				requestData = _parentTrend.TimeScale.Online;
			}

			if (_timeChanged)
			{
				requestData = true;
			}
			_timeChanged = false;
			_onlineChanged = false;

			if (requestData)
			{
				_archive.AsyncGetTrendData(_trendName, _parentTrend.TimeScale.From, _parentTrend.TimeScale.To, _fileName);
			}
		}

		private void DetachArchive()
		{
			if (_archive == null)
				return;
			_archive.NewTrendData -= new NewTrendDataHandler(_archive_NewTrendData);
			_archive.RequestedTrendData -= new RequestedTrendDataHandler(_archive_RequestedTrendData);
			_archive.TrendOnline(_trendName, false);
			_archive.Dispose();
			_archive = null;
		}

		/// <summary>
		/// The samples of the requested period replace the old ones; samples that arrived online
		/// after the period stay.
		/// </summary>
		private void _archive_RequestedTrendData(object sender, RequestedTrendDataEventArgs e)
		{
			if (e.Trend != _trendName)
				return;

			System.Collections.ArrayList points = new System.Collections.ArrayList();
			if (e.Data != null)
			{
				foreach (TrendSample sample in e.Data)
				{
					if (sample.Time != DateTime.MinValue)
					{
						points.Add(new CurvePoint(sample.Time, sample.Value));
					}
				}
			}
			DateTime lastTime = (points.Count > 0) ? ((CurvePoint)points[points.Count - 1]).Time : DateTime.MinValue;
			foreach (CurvePoint point in _pointsArrL)
			{
				if (point.Time > lastTime)
				{
					points.Add(point);
				}
			}
			_pointsArrL = points;

			CalculatePoints();
			FirePropertyChanged(Properties.NewData);
		}

		/// <summary>
		/// New samples are appended; in the current view the time scale follows the newest one.
		/// </summary>
		private void _archive_NewTrendData(object sender, NewTrendDataEventArgs e)
		{
			if (e.Trend != _trendName || e.Data == null)
				return;

			DateTime newest = DateTime.MinValue;
			foreach (TrendSample sample in e.Data)
			{
				if (sample.Time == DateTime.MinValue)
					continue;
				_pointsArrL.Add(new CurvePoint(sample.Time, sample.Value));
				if (sample.Time > newest)
					newest = sample.Time;
			}

			if (newest == DateTime.MinValue || _parentTrend.SuspendUpdate)
				return;

			TrendTimeScale timeScale = _parentTrend.TimeScale;
			if (timeScale.Online && newest > timeScale.To)
			{
				_parentTrend.ShiftTo(newest);
			}

			// Samples left of the shown period are dropped; the last one before it stays so that
			// the line still reaches the edge.
			while (_pointsArrL.Count > 1 && ((CurvePoint)_pointsArrL[1]).Time < timeScale.From)
			{
				_pointsArrL.RemoveAt(0);
			}

			CalculatePoints();
			FirePropertyChanged(Properties.NewData);
		}

		private void _scale_ViewChanged(object sender, EventArgs e)
		{
			FireViewChanged();
		}

		private void _scale_PropertyChanged(object sender, TrendScale.Properties p)
		{
			FirePropertyChanged(Properties.Scale);
		}

		#endregion Internals
	}
}
