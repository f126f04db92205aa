/*
 * Combines two date-time scale objects, a primary and a secondary, into one time axis for a trend
 * chart that can be edited in the designer, and keeps the two in step. Setters that affect the
 * scales write the same value to both. Getters read from the primary, and the primary's
 * auto-alignment and date-time-format change events are copied onto the secondary. Each change
 * raises the internal PropertyChanged event with its Properties value, and changes to layout also
 * raise ViewChanged. The chart calls the draw methods, ShiftTo and the time/position conversions,
 * which all measure from the primary scale's value rectangle.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using MelveLor.Forms.Internals;

namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// ExpandableObjectConverter lets the property grid expand this axis so its properties can be
	/// edited in place, and ToString supplies the text shown when it is collapsed.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class TrendTimeScale : FontClassDependentObject, System.ComponentModel.ISupportInitialize
	{
		/// <summary>
		/// Identifies which property changed when PropertyChanged is raised, so a subscriber can
		/// react to one property without comparing values.
		/// </summary>
		internal enum Properties
		{
			Font,
			ForeColor,
			From,
			MajorAlignment,
			MinorAlignment,
			Online,
			Orientation,
			PlotAreaPitch,
			Position,
			Resolution,
			To,
			AutoAlignment,
			DateTimeFormat,
			Visible
		}

		internal delegate void PropertyChangedHandler(
			object sender, Properties p);


		/// <summary>
		/// The primary scale is what getters, grids and position conversions read. The secondary
		/// mirrors it and is only drawn when Position allows it.
		/// </summary>
		ScaleDateTimeImpl _primaryScale;
		ScaleDateTimeImpl _secondaryScale;
		/// <summary>
		/// Passed into each created scale and returned from Parent.
		/// </summary>
		TrendChart _parentTrend;

		//Internal events
		internal event PropertyChangedHandler PropertyChanged;
		/// <summary>
		/// With no subscribers the event is null and nothing is raised.
		/// </summary>
		private void FirePropertyChanged(Properties p)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, p);
			}				
		}

		/// <summary>
		/// Raised for changes that alter layout (Visible, PlotAreaPitch, Position) and whenever the
		/// primary scale reports a layout change.
		/// </summary>
		internal event EventHandler ViewChanged;
		private void FireViewChanged()
		{
			if (ViewChanged != null)
				ViewChanged(this, new EventArgs());
		}

		private bool _visible = true;
		private int _plotAreaPitch = 10;
		private TrendTimeScalePositions _position;
		private TrendTimeScaleOrientations _orientation;
		/// <summary>
		/// Five minutes, which matches the DefaultValue on Resolution, so an unchanged value is not
		/// serialized.
		/// </summary>
		private TimeSpan _resolution = new TimeSpan(0, 5, 0);
		private bool _online = true;

		/// <summary>
		/// Both scales get identical defaults, but only the primary's events are subscribed, so
		/// edits made directly on the secondary are not mirrored back.
		/// </summary>
		public TrendTimeScale(TrendChart pTrend)
		{
			_parentTrend = pTrend;

			_primaryScale = CreateScale();

			_secondaryScale = CreateScale();

			// Nur für primaere Zeitachse
			_primaryScale.AutoAlignment.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(AutoAlignment_PropertyChanged);
			_primaryScale.DateTimeFormat.PropertyChanged += new EventHandler(DateTimeFormat_PropertyChanged);			
			_primaryScale.LayoutChanged += new EventHandler(_primaryScale_LayoutChanged);
		}

		/// <summary>
		/// The settings are applied between BeginInit and EndInit so the scale receives them as one
		/// batch. Direction.Right is what Orientation RightLeft maps to, which is the value
		/// ResetOrientation restores.
		/// </summary>
		private ScaleDateTimeImpl CreateScale()
		{
			ScaleDateTimeImpl scale = new ScaleDateTimeImpl(_parentTrend);
			scale.BeginInit();
			scale.BackColor = System.Drawing.Color.Transparent;
			scale.ForeColorScale = System.Drawing.Color.Black;
			scale.Display = ScaleDisplay.ScaleOnly;
			scale.Direction = Direction.Right;
			scale.LimitsVisibility = LimitsVisibilities.Never;
			scale.EndInit();

			return scale;
		}

		/// <summary>
		/// Copies the three format settings from primary to secondary so both axes label times the
		/// same way, then reports the change.
		/// </summary>
		private void DateTimeFormat_PropertyChanged(object sender, EventArgs e)
		{
			_secondaryScale.DateTimeFormat.Mode = 
				_primaryScale.DateTimeFormat.Mode;
			_secondaryScale.DateTimeFormat.FormatDate = 
				_primaryScale.DateTimeFormat.FormatDate;
			_secondaryScale.DateTimeFormat.FormatTime = 
				_primaryScale.DateTimeFormat.FormatTime;

			FirePropertyChanged(Properties.DateTimeFormat);
		}		

		//AutoAlignment-Handling
		private void AutoAlignment_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Replaces the secondary's auto-alignment with a clone of the primary's on every
			// change to the primary's settings.
			_secondaryScale.AutoAlignment = (ScaleDateTimeAutoAlignment)_primaryScale.AutoAlignment.Clone();
			FirePropertyChanged(Properties.AutoAlignment);			
		}

		private void _primaryScale_LayoutChanged(object sender, EventArgs e)
		{
			FireViewChanged();
		}

		/// <summary>
		/// Both scales are set to null after disposal. AutoAlignment then returns null and ToString
		/// checks for it, but most other members dereference the scales directly.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_primaryScale != null)
				{
					_primaryScale.Dispose();
					_primaryScale = null;
				}

				if (_secondaryScale != null)
				{
					_secondaryScale.Dispose();
					_secondaryScale = null;
				}
			}

			base.Dispose (disposing);
		}

		
		#region PublicProperties
		[Description("Legt fest, ob die Skalenwerte der Zeitachse angezeigt werden"),
		DefaultValue(true)]
		public bool Visible
		{
			get
			{
				return _visible;
			}
			set
			{
				if (value != _visible)
				{
					_visible = value;
					FirePropertyChanged(Properties.Visible);
					FireViewChanged();
				}
			}
		}

		[Description("Legt das Format der Datums-/Zeitwerte an der Zeitachse fest"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MelveLor.LanguageSwitching.DateTimeFormat DateTimeFormat
		{
			get
			{
				return _primaryScale.DateTimeFormat;
			}
		}

		[Description("Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ScaleDateTimeAutoAlignment AutoAlignment
		{
			// Returns null only after Dispose. ShouldSerializeMajorAlignment and
			// ShouldSerializeMinorAlignment dereference this result without a check.
			get
			{
				// Muss nur primaer gesetzt werden, da es von dieser Achse
				// ausgewertet und an die andere Achse weitergegeben wird
				if (_primaryScale != null)
				{
					return _primaryScale.AutoAlignment;
				}

				return null;
			}
		}

		[Description("Legt einen Abstand zwischen Zeitachsenwerten und Diagrammfläche fest"),
		DefaultValue(10)]
		public int PlotAreaPitch
		{
			get
			{
				return _plotAreaPitch;
			}
			set
			{
				if (_plotAreaPitch != value)
				{
					_plotAreaPitch = value;
					FirePropertyChanged(Properties.PlotAreaPitch);
					FireViewChanged();
				}
			}
		}

		[Description("Legt fest, wo die Zeitachse dargestellt wird")]
		public TrendTimeScalePositions Position
		{
			get
			{
				return _position;
			}
			set
			{
				if (_position != value)
				{
					_position = value;
					FirePropertyChanged(Properties.Position);
					FireViewChanged();
				}
			}
		}
		/// <summary>
		/// The designer writes Position only when it differs from Primary. ResetPosition goes
		/// through the setter so the change events still fire.
		/// </summary>
		private bool ShouldSerializePosition()
		{
			return (_position != TrendTimeScalePositions.Primary);
		}
		private void ResetPosition()
		{
			Position = TrendTimeScalePositions.Primary;
		}

		[Description("Legt die Anzeigerichtung im Steuerelement fest")]
		public TrendTimeScaleOrientations Orientation
		{
			get
			{
				return _orientation;
			}
			set
			{
				if (_orientation != value)
				{
					_orientation = value;
					// The mapping is LeftRight to Left, RightLeft to Right, TopBottom to Up and
					// BottomTop to Down, applied to both scales. Unlike Position, this setter does
					// not raise ViewChanged.
					switch (_orientation)
					{
						case TrendTimeScaleOrientations.LeftRight :
							_primaryScale.Direction = Direction.Left;
							_secondaryScale.Direction = Direction.Left;
							break;
						case TrendTimeScaleOrientations.RightLeft :
							_primaryScale.Direction = Direction.Right;
							_secondaryScale.Direction = Direction.Right;
							break;
						case TrendTimeScaleOrientations.TopBottom :
							_primaryScale.Direction = Direction.Up;
							_secondaryScale.Direction = Direction.Up;
							break;
						case TrendTimeScaleOrientations.BottomTop :
							_primaryScale.Direction = Direction.Down;
							_secondaryScale.Direction = Direction.Down;
							break;
					}
					FirePropertyChanged(Properties.Orientation);					
				}
			}
		}
		private bool ShouldSerializeOrientation()
		{
			return (_orientation != TrendTimeScaleOrientations.RightLeft);
		}
		private void ResetOrientation()
		{
			Orientation = TrendTimeScaleOrientations.RightLeft;
		}

		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Legt die Schriftfarbe für die Datums-/Zeitangabe an der Zeitsachse fest"),
		DefaultValue(typeof(System.Drawing.Color), "Black")]
		public Color ForeColor
		{
			get
			{
				return _primaryScale.ForeColorScale;
			}
			set
			{
				// Only the primary's color is compared, because the setter always keeps the
				// secondary equal to it.
				if (_primaryScale.ForeColorScale != value)
				{
					_primaryScale.ForeColorScale = value;
					_secondaryScale.ForeColorScale = value;
					FirePropertyChanged(Properties.ForeColor);
				}
			}
		}

		[DefaultValue(typeof(TimeSpan), "00:05:00"), 
		Description("Legt fest, welcher Zeitraum durch die Diagrammfläche dargestellt wird")]
		public TimeSpan Resolution
		{
			get
			{
				return _resolution;
			}
			set
			{
				// Zero or negative spans are ignored without notice. MaxValue stays fixed and
				// MinValue moves: with MaxValue 12:00 and a new resolution of 10 minutes, both
				// scales start at 11:50.
				if ((_resolution != value) && (value > TimeSpan.Zero))
				{
					_resolution = value;			
					_primaryScale.MinValue = _primaryScale.MaxValue - _resolution;
					_secondaryScale.MinValue = _primaryScale.MinValue;
					FirePropertyChanged(Properties.Resolution);
				}
			}
		}

		[Description("Bestimmt das Raster der Zeitangaben und der Hauptgitternetzlinien, die von der Zeitachse ausgehen")]
		public TimeSpan MajorAlignment
		{
			get	
			{
				// Reads the primary's major ruler unit and align count and converts them back into
				// one TimeSpan.
				return TimeSpanHelper.Convert(_primaryScale.RulerMajorUnit, _primaryScale.RulerMajorAlign);	
			}
			set
			{
				DateTimeUnit unit;
				int align;
				// The span is split into a unit and a count. The same pair sets both the major
				// ruler and the scale labels on both scales, so labels and major grid lines share
				// one raster. This setter has no equality check, so it raises PropertyChanged on
				// every assignment.
				TimeSpanHelper.Convert(value, out unit, out align);
				
				_primaryScale.RulerMajorUnit = unit;
				_primaryScale.RulerMajorAlign = align;
				_primaryScale.ScaleUnit = unit;
				_primaryScale.ScaleAlign = align;
				_secondaryScale.RulerMajorUnit = unit;
				_secondaryScale.RulerMajorAlign = align;
				_secondaryScale.ScaleUnit = unit;
				_secondaryScale.ScaleAlign = align;

				FirePropertyChanged(Properties.MajorAlignment);
			}
		}
		/// <summary>
		/// While auto-alignment is enabled the value is not serialized. Otherwise it is written
		/// only when it differs from the one-minute default that ResetMajorAlignment restores.
		/// </summary>
		private bool ShouldSerializeMajorAlignment()
		{
			return (!AutoAlignment.Enabled) && (MajorAlignment != new TimeSpan(0, 1, 0));
		}
		private void ResetMajorAlignment()
		{
			MajorAlignment = new TimeSpan(0, 1, 0);
		}

		[Description("Bestimmt das Raster der Nebengitternetzlinien, die von der Zeitachse ausgehen")]
		public TimeSpan MinorAlignment
		{
			get	
			{
				return TimeSpanHelper.Convert(_primaryScale.RulerMinorUnit, _primaryScale.RulerMinorAlign);	
			}
			set
			{
				DateTimeUnit unit;
				int align;
				TimeSpanHelper.Convert(value, out unit, out align);

				_primaryScale.RulerMinorUnit = unit;
				_primaryScale.RulerMinorAlign = align;
				_secondaryScale.RulerMinorUnit = unit;
				_secondaryScale.RulerMinorAlign = align;

				FirePropertyChanged(Properties.MinorAlignment);
			}
		}
		/// <summary>
		/// Same rule as for the major alignment, with a 30-second default.
		/// </summary>
		private bool ShouldSerializeMinorAlignment()
		{
			return (!AutoAlignment.Enabled) && (MinorAlignment != new TimeSpan(0, 0, 30));
		}
		private void ResetMinorAlignment()
		{
			MinorAlignment = new TimeSpan(0, 0, 30);
		}

		[Description("Gibt die älteste im Diagramm angezeigte  Zeit zurück"),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.DateTime From
		{
			// Read-only here, because the start follows from To or Resolution minus the span.
			get
			{
				return _primaryScale.MinValue;				
			}
		}

		[Browsable(false),
		Description("Legt die jüngste im Diagramm angezeigte  Zeit fest"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.DateTime To
		{
			get
			{
				return _primaryScale.MaxValue;
			}
			set
			{
				if (_primaryScale.MaxValue != value)
				{
					// Keeps the span constant while moving the end. For example, To = 14:00 with a
					// 5-minute resolution gives a range of 13:55 to 14:00 on both scales.
					_primaryScale.ChangeMinMaxValue(value - _resolution, value);
					_secondaryScale.ChangeMinMaxValue(value - _resolution, value);
					FirePropertyChanged(Properties.To);					
				}
			}
		}

		[Description("Legt fest, ob die aktuell einlaufenden Werte angezeigt oder ob die Ansicht auf einen früheren Zeitpunkt umgeschaltet werden soll"), 
		DefaultValue(true)]
		public bool Online
		{
			get
			{
				return _online;
			}
			set
			{
				if (_online != value)
				{
					// Switching offline only stores the flag and fires the event, leaving the
					// current range where it is. Switching online recomputes the range.
					_online = value;
					if (_online)
					{
						// Endpunkt bestimmen
						System.DateTime ende = _primaryScale.MaxValue;
						// An end that lies in the past is moved to now. An end later than now plus
						// one resolution is pulled back to that limit. For example, with a
						// resolution of 5 min, now 10:00 and MaxValue 10:20, the end becomes 10:05
						// and the start 10:00.
						if (_primaryScale.MaxValue < System.DateTime.Now)
						{
							ende = System.DateTime.Now;
						}
						else
						{
							if (_primaryScale.MaxValue > System.DateTime.Now + _resolution)
							{
								// '... + _resolution' ist noetig, da sonst beim Bearbeiten des 
								// Diagramms beim Ausloesen des Online-Wertes ein Wert eingesetzt 
								// wird, die die Zeit-Ist in der Vergangenheit liegt. In diesem
								// Fall wird der gesamte Darstellungsbereich in die Vergangenheit
								// verschoben
								ende = System.DateTime.Now + _resolution;
							}
						}
						// Outside run mode the end is pinned to noon today, so the displayed
						// window does not depend on the clock.
						if (!Project.ProjectInfo.IsInRunMode)
						{
							ende = System.DateTime.Now.Date.AddHours(12);
						}
						
						
						// The start is always one resolution before the end, so Online keeps the
						// same span as To and Resolution.
						System.DateTime start = ende - Resolution;
						_primaryScale.ChangeMinMaxValue(start, ende);
						_secondaryScale.ChangeMinMaxValue(start, ende);
					}
					FirePropertyChanged(Properties.Online);
				}
			}
		}
		#endregion

		internal ScaleDateTimeImpl PrimaryScaleImpl
		{
			get
			{
				return _primaryScale;
			}
		}

		internal ScaleDateTimeImpl SecondaryScaleImpl
		{
			get
			{
				return _secondaryScale;
			}
		}
		
		protected override System.Windows.Forms.Control Parent
		{
			get
			{
				return _parentTrend;
			}
		}

		/// <summary>
		/// For horizontal orientations each tick becomes a vertical line at its X position plus the
		/// primary's ValueRect.X, spanning the plot area's height. Vertical orientations draw
		/// horizontal lines instead. Major points and min/max points are skipped, so minor lines
		/// are not drawn over major lines or the range edges. An orientation outside the four cases
		/// draws nothing.
		/// </summary>
		internal void DrawMinorGrid(System.Drawing.Graphics g, TrendGrid grid, Rectangle rcPlotArea)
		{
			using (Pen mypen = new Pen(grid.ColorXMinor))
			{
				int primaryGridOffset;
				switch(_orientation)
				{
					case TrendTimeScaleOrientations.LeftRight:
					case TrendTimeScaleOrientations.RightLeft:
					{
						primaryGridOffset = _primaryScale.ValueRect.X;
					
						foreach(ScaleDateTimePoint point in _primaryScale.RulerPoints)
						{
							if ((!point.Major) && (!point.IsMinMaxValue))
							{
								g.DrawLine(
									mypen, 
									point.Pos + primaryGridOffset, 
									rcPlotArea.Top, 
									point.Pos + primaryGridOffset, 
									rcPlotArea.Bottom);
							}
						}
					}
						break;

					case TrendTimeScaleOrientations.TopBottom:
					case TrendTimeScaleOrientations.BottomTop:
					{
						primaryGridOffset = _primaryScale.ValueRect.Y;

						foreach(ScaleDateTimePoint point in _primaryScale.RulerPoints)
						{
							if ((!point.Major) && (!point.IsMinMaxValue))
							{
								g.DrawLine(
									mypen, 
									rcPlotArea.Left, 
									point.Pos + primaryGridOffset, 
									rcPlotArea.Right, 
									point.Pos + primaryGridOffset);
							}
						}
					}
						break;
				}
			}
		}

		/// <summary>
		/// Same geometry as DrawMinorGrid, but only major points are drawn, including major points
		/// that fall on the range limits.
		/// </summary>
		internal void DrawMajorGrid(System.Drawing.Graphics g, TrendGrid grid, Rectangle rcPlotArea)
		{
			using (Pen mypen = new Pen(grid.ColorXMajor))
			{
				int primaryGridOffset;
				switch(_orientation)
				{
					case TrendTimeScaleOrientations.LeftRight:
					case TrendTimeScaleOrientations.RightLeft:
					{
						primaryGridOffset = _primaryScale.ValueRect.X;
					
						foreach(ScaleDateTimePoint point in _primaryScale.RulerPoints)
						{
							if (point.Major)
							{
								g.DrawLine(
									mypen, 
									point.Pos + primaryGridOffset, 
									rcPlotArea.Top, 
									point.Pos + primaryGridOffset, 
									rcPlotArea.Bottom);
							}
						}
					}
						break;

					case TrendTimeScaleOrientations.TopBottom:
					case TrendTimeScaleOrientations.BottomTop:
					{
						primaryGridOffset = _primaryScale.ValueRect.Y;

						foreach(ScaleDateTimePoint point in _primaryScale.RulerPoints)
						{
							if (point.Major)
							{
								g.DrawLine(
									mypen, 
									rcPlotArea.Left, 
									point.Pos + primaryGridOffset, 
									rcPlotArea.Right, 
									point.Pos + primaryGridOffset);
							}
						}
					}
						break;
				}
			}
		}

		/// <summary>
		/// Position Primary draws only the primary scale, Secondary only the secondary, and any
		/// other value draws both, all into the plot area's outer rectangle.
		/// </summary>
		internal void DrawScale(System.Drawing.Graphics g, TrendPlotArea pPlotArea)
		{
			if (_position != TrendTimeScalePositions.Secondary)
			{
				_primaryScale.Draw(g, pPlotArea.OuterRect, pPlotArea.BackColor);
			}

			if (_position != TrendTimeScalePositions.Primary)
			{
				_secondaryScale.Draw(g, pPlotArea.OuterRect, pPlotArea.BackColor);
			}
		}

		/// <summary>
		/// Both scales are shifted, but only the primary's return value is passed back and the
		/// secondary's is discarded.
		/// </summary>
		internal int ShiftTo(System.DateTime newMaxValue)
		{
			_secondaryScale.ShiftTo(newMaxValue);
			return _primaryScale.ShiftTo(newMaxValue);						
		}

		/// <summary>
		/// Adds the left or top of the primary's value rectangle to the scale-relative position, so
		/// the result is in the same coordinates as the plot area the grid methods draw into.
		/// </summary>
		internal double TimeToPosition(System.DateTime dt)
		{		
			int xÜberschrift, yÜberschrift;
			double pos;
			xÜberschrift = _primaryScale.ValueRect.Left;
			yÜberschrift = _primaryScale.ValueRect.Top;
			
			pos = _primaryScale.ValueToAccuratePosition(dt);
			if ((_orientation == TrendTimeScaleOrientations.RightLeft) ||
				(_orientation == TrendTimeScaleOrientations.LeftRight))
			{
				pos += xÜberschrift;
			}
			else
			{
				pos += yÜberschrift;
			}
			return pos;
		}

		/// <summary>
		/// Inverts TimeToPosition by linear interpolation between the pixel positions of MinValue
		/// and MaxValue. For example, with 10:00 at position 100 and 10:05 at 400, the factor is 5
		/// minutes of ticks / 300 = one second per pixel, so position 250 gives 10:02:30. If both
		/// times map to the same position the factor stays 0, and any position returns MinValue.
		/// </summary>
		internal System.DateTime PositionToTime(int position)
		{			
			double days2timestampFactor = 0.0;

			double first = TimeToPosition(_primaryScale.MaxValue);
			double second = TimeToPosition(_primaryScale.MinValue);

			
			double range = first-second;
			TimeSpan span = _primaryScale.MaxValue-_primaryScale.MinValue;
			if (range != 0.0)
			{
				days2timestampFactor = span.Ticks/range;
			}
		
			double p = position - second;
			
			// Zeitpunkt zum Startzeitpunkt der 1.Überschrift addieren
			return new System.DateTime(this.PrimaryScaleImpl.MinValue.Ticks + (long)System.Math.Round(p * days2timestampFactor));
		}


		#region System.ComponentModel.ISupportInitialize Members

		/// <summary>
		/// Forwards to both scales, so calls must be paired with EndInit just as for each scale on
		/// its own.
		/// </summary>
		public void BeginInit()
		{
			_primaryScale.BeginInit();
			_secondaryScale.BeginInit();			
		}

		public void EndInit()
		{
			_primaryScale.EndInit();
			_secondaryScale.EndInit();			
		}

		#endregion

		/// <summary>
		/// Produces the collapsed property-grid text, for example "00:05:00, RightLeft, Primary,
		/// AutoAlignment".
		/// </summary>
		public override string ToString()
		{
			string s = string.Format("{0}, {1}, {2}", _resolution, _orientation, _position);
			if (_primaryScale != null && _primaryScale.AutoAlignment.Enabled)
			{
				s += ", AutoAlignment";
			}
			return s;
		}

		/// <summary>
		/// The base handler runs first, then the new font is pushed to both scales before the
		/// change is reported.
		/// </summary>
		protected override void OnFontChanged()
		{
			base.OnFontChanged ();

			_primaryScale.Font = Font;
			_secondaryScale.Font = Font;

			FirePropertyChanged(Properties.Font);
		}
	}
}
