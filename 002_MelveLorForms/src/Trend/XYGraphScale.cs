/*
 * Wraps a ScaleImpl as one axis of an XYGraph and exposes its settings as properties the designer
 * can edit. Each setter writes through to the ScaleImpl and then raises ViewChanged so the owner
 * can repaint. Most setters also raise PropertyChanged with the matching Properties member. The
 * constructor loads axis-specific defaults, and Initialize places the axis inside the graph
 * bounds. ValueToPosition and PositionToValue convert between axis values and absolute pixel
 * coordinates.
 */
using System;
using System.Drawing;

using System.ComponentModel;
using System.Windows.Forms;
using MelveLor.Forms.Internals;
namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// ExpandableObjectConverter lets the property grid show this object's properties as nested
	/// entries under the owning graph.
	/// </summary>
	[Description("")]
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class XYGraphScale
	{
		#region Events + Work Methods
		/// <summary>
		/// Gibt den Typ der Skala als Gerade an
		/// </summary>
		internal enum Directions{Horizontal,Vertical};

		/// <summary>
		/// The Properties argument tells the listener which setting changed, so it can react to
		/// that setting alone; ViewChanged only signals that a repaint is needed.
		/// </summary>
		internal delegate void PropertyChangedChangedHandler(object sender, Properties p);
		internal event EventHandler ViewChanged;
		internal event PropertyChangedChangedHandler PropertyChanged;
		private void FireViewChanged() 
		{
			if(ViewChanged != null) ViewChanged(this,new EventArgs());
		}
		private void FirePropertyChanged(Properties p) 
		{
			if(PropertyChanged != null) PropertyChanged(this,p);
		}

		#endregion

		#region Eigenschaften
		/// <summary>
		/// Only these settings are reported through PropertyChanged. ForeColorScale,
		/// ForeColorRuler, LineWidthMajor, LineWidthMinor, RulerType and Visible raise ViewChanged
		/// alone.
		/// </summary>
		internal enum Properties
		{
			AutoAlignment,
			OuterRect,
			DecPoint,
			EndArrow,
			EndArrowSize,
			Font,
			IsXYScale,
			Min,
			Max,
			RulerMajorAlign,
			RulerMinorAlign,
			ScaleAlign,
			SizeRatio,
			PointOfIntersection
		}

		/// <summary>
		/// Holds all axis state; every public property reads and writes through it, and this class
		/// keeps no copies.
		/// </summary>
		private ScaleImpl scale;

		/// <summary>
		/// Decides which side of OuterRect counts as Width, and which origin coordinate
		/// ValueToPosition adds.
		/// </summary>
		private Directions direction;

		/// <summary>
		/// Passed to ScaleImpl, and queried for Designmode and Loading when a min or max value is
		/// rejected.
		/// </summary>
		private XYGraph parent;


		internal ScaleImpl ScaleImpl{get{return scale;}}

		[Description("Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ScaleAutoAlignment AutoAlignment
		{
			get{return scale.AutoAlignment;}
		}

		[Description("Legt den Schnittpunkt mit der anderen Achse fest")]
		[DefaultValue(0)]
		public double PointOfIntersection
		{
			get{return scale.OtherScaleAt;}
			set
			{
				scale.OtherScaleAt = value;
				FirePropertyChanged(Properties.PointOfIntersection);
				FireViewChanged();
			}
		}

		[Description("Legt die Farbe der Skalenwerte fest")]
		[DefaultValue(typeof(Color),"Red")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",typeof(System.Drawing.Design.UITypeEditor))]
		public Color ForeColorScale
		{
			get{return scale.ForeColorScale;}
			set
			{
				scale.ForeColorScale = value;
				FireViewChanged();
			}
		}

		[Description("Legt die Farbe des Lineals und der Skalenstriche fest")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(typeof(Color), "Black")]
		public Color ForeColorRuler
		{
			get{return scale.ForeColorRuler;}
			set
			{
				scale.ForeColorRuler = value;
				FireViewChanged();
			}
		}

		[DefaultValue(100)]
		[Description("Legt den maximal anzeigbaren Wert in der Achse fest")]
		public double MaxValue
		{
			get{return scale.MaxValue;}
			set
			{
				// A SameValueException from ScaleImpl is swallowed only while the parent is in
				// design mode or loading; otherwise it is rethrown. The finally block raises both
				// events in every case, including when the exception propagates.
				try{scale.MaxValue = value;}
				catch(SameValueException)
				{
					if(!(parent.Designmode || parent.Loading)) throw;
				}
				finally{FirePropertyChanged(Properties.Max);FireViewChanged();}
			}
		}

		[DefaultValue(-100)]
		[Description("Legt den minimal anzeigbaren Wert in der Achse fest\n")]
		public double MinValue
		{
			get{return scale.MinValue;}
			set
			{
                try { scale.MinValue = value; }
                catch (SameValueException)
				{
					if(!(parent.Designmode || parent.Loading)) throw;
				}
                finally { FirePropertyChanged(Properties.Min); FireViewChanged(); }
			}
		}

		/// <summary>
		/// Sets both bounds in one ScaleImpl call, without the exception handling of the single
		/// setters. It then reports Min, then Max, followed by one ViewChanged.
		/// </summary>
		public void SetMinMaxValue(double dMinValue, double dMaxValue) 
		{
			scale.SetMinMaxValue(dMinValue,dMaxValue);
			FirePropertyChanged(Properties.Min);
			FirePropertyChanged(Properties.Max);
			FireViewChanged();
		}

		[Description("Gibt die Schrittweite der Skalenlinien des Unterrasters an")]
		public double RulerMinorAlign
		{
			get{return scale.RulerMinorAlign;}
			set
			{
				scale.RulerMinorAlign = value;
				FirePropertyChanged(Properties.RulerMinorAlign);
				FireViewChanged();
			}
		}
		/// <summary>
		/// While automatic alignment is enabled, the step widths are not written to designer code.
		/// </summary>
		private bool ShouldSerializeRulerMinorAlign()
		{return !scale.AutoAlignment.Enabled;}

		[Description("Gibt die Schrittweite der Skalenlinien des Hauptrasters an")]
		public double RulerMajorAlign
		{
			get{return scale.RulerMajorAlign;}
			set
			{
				scale.RulerMajorAlign = value;
				FirePropertyChanged(Properties.RulerMajorAlign);
				FireViewChanged();
			}
		}
		private bool ShouldSerializeRulerMajorAlign()
		{return !scale.AutoAlignment.Enabled;}

		[Description("Gibt die Schrittweite der Skalenwerte an")]
		public double ScaleAlign
		{
			get{return scale.ScaleAlign;}
			set
			{
				scale.ScaleAlign = value;
				FirePropertyChanged(Properties.ScaleAlign);
				FireViewChanged();
			}
		}
		private bool ShouldSerializeScaleAlign()
		{return !scale.AutoAlignment.Enabled;}


		[Description("Legt die Schriftart für die Skalenwerte fest")]
		public Font Font
		{
			get{return scale.Font;}
			set
			{
				scale.Font = value;
				FirePropertyChanged(Properties.Font);
				FireViewChanged();
			}
		}

		[Description("Legt fest, ob die Anzeige eines Wertes am Schnittpunkt der Skalen unterdrückt werden soll")]
		[DefaultValue(true)]
		public bool IsXYScale
		{
			get{return scale.IsXYScale;}
			set
			{
				scale.IsXYScale = value;
				FirePropertyChanged(Properties.IsXYScale);
				FireViewChanged();
			}
		}

		[Description("Legt die Anzahl der Nachkommastellen fest oder verschiebt ganzzahlige Werte um die angegebene Anzahl von Dezimalstellen")]
		[DefaultValue(0)]
		public int DecPoint
		{
			get{return scale.ItemDecPoint;}
			set
			{
				scale.ItemDecPoint = value;
				FirePropertyChanged(Properties.DecPoint);
				FireViewChanged();
			}
		}

		[DefaultValue(false)]
		[Description("Legt fest, ob eine Pfeilspitze am Ende der Skalenlinie gezeichnet wird")]
		public bool EndArrow
		{
			get{return scale.EndArrow;}
			set
			{
				scale.EndArrow = value;
				FirePropertyChanged(Properties.EndArrow);
				FireViewChanged();
			}
		}

		[Description("Legt die Größe der Pfeilspitze am Ende der Skalenlinie fest")]
		[DefaultValue(11)]
		public int EndArrowSize
		{
			get{return scale.EndArrowSize;}
			set
			{
				scale.EndArrowSize = value;
				FirePropertyChanged(Properties.EndArrowSize);
				FireViewChanged();
			}
		}

		[DefaultValue(1)]
		[Description("Legt die Stärke der Skalenstriche im Hauptraster fest")]
		public int LineWidthMajor
		{
			get{return scale.LineWidthMajor;}
			set
			{
				scale.LineWidthMajor = value;
				FireViewChanged();
			}
		}

		[Description("Legt die Stärke der Skalenstriche im Nebenraster fest\n")]
		[DefaultValue(1)]
		public int LineWidthMinor
		{
			get{return scale.LineWidthMinor;}
			set
			{
				scale.LineWidthMinor = value;
				FireViewChanged();
			}
		}

		[Description("Legt fest, welche Bestandteile der Skala gezeichnet werden")]
		public RulerType RulerType
		{
			get{return scale.RulerType;}
			set
			{
				scale.RulerType = value;
				FireViewChanged();
			}
		}
		/// <summary>
		/// RulerType uses ShouldSerialize and Reset methods instead of DefaultValue; Complete is
		/// treated as the default.
		/// </summary>
		private bool ShouldSerializeRulerType()
		{return scale.RulerType != RulerType.Complete;}
		private void ResetRulerType()
		{this.RulerType = RulerType.Complete;}


		[Description("Legt fest, ob die Skala gezeichnet werden soll")]
		[DefaultValue(true)]
		public bool Visible
		{
			get{return scale.Visible;}
			set
			{
				scale.Visible = value;
				FireViewChanged();
			}
		}

		[Description("Legt das Verhältnis zwischen Linealbreite und Skalenwertebreite fest")]
		public double SizeRatio
		{
			get{return scale.ScaleSizeRatio;}
			set
			{
				scale.ScaleSizeRatio = value;
				FirePropertyChanged(Properties.SizeRatio);
				FireViewChanged();
			}
		}


		/// <summary>
		/// Internal setter used by the Width property; it reports OuterRect so listeners can redo
		/// layout.
		/// </summary>
		internal Rectangle OuterRect
		{
			get{return scale.OuterRect;}
			set
			{
				scale.OuterRect = value;
				FirePropertyChanged(Properties.OuterRect);
				FireViewChanged();
			}
		}

		/// <summary>
		/// Read-only, hidden from the property grid; it returns the same rectangle as OuterRect.
		/// </summary>
		[Browsable(false)]
		public Rectangle Bounds
		{
			get{return scale.OuterRect;}
		}

		[Description("Legt die Breite der Skala fest")]
		public int Width
		{
			// Width is the axis thickness, measured across the axis. A horizontal axis with the
			// default rectangle (0,0,0,30) reports Width 30.
			get
			{
				if(direction == Directions.Horizontal)
					return scale.OuterRect.Height;
				else
					return scale.OuterRect.Width;
			}
			// Assigns through the OuterRect property rather than to the scale directly, so the
			// OuterRect and ViewChanged events fire.
			set
			{
				if(direction == Directions.Horizontal)
					this.OuterRect = new Rectangle(OuterRect.X,OuterRect.Y,OuterRect.Width,value);
				else
					this.OuterRect = new Rectangle(OuterRect.X,OuterRect.Y,value,OuterRect.Height);
			}
		}

		#endregion
	
		#region Konstruktor
		/// <summary>
		/// Defaults are set between BeginInit and EndInit, and no events are raised here. With min
		/// -100, max 100 and ScaleAlign 50, a horizontal axis labels -100, -50, 0, 50 and 100. A
		/// vertical axis uses a step of 20, giving eleven labels.
		/// </summary>
		internal XYGraphScale(XYGraph pXYGraph, Directions d)
		{
			this.parent = pXYGraph;
			scale = new ScaleImpl(parent);
			scale.AutoAlignment.PropertyChanged+=new System.ComponentModel.PropertyChangedEventHandler(AutoAlignment_PropertyChanged);
			this.direction = d;
			scale.BeginInit();
			scale.MaxValue			= 100;
			scale.MinValue			= -100;
			scale.IsXYScale			= true;
			scale.OtherScaleAt		= 0;
			scale.BackColor			= Color.Transparent;
			scale.TextAlign			= HorizontalAlignment.Center;

			if(direction == Directions.Horizontal)
			{
				scale.Direction			= Direction.Right;
				scale.Position			= ScalePositions.Secondary;
				scale.RulerMinorAlign	= 25;
				scale.RulerMajorAlign	= 50;
				scale.ScaleAlign		= 50;
				scale.OuterRect			= new Rectangle(0,0,0,30);
			}
			else
			{
				scale.Direction			= Direction.Up;
				scale.Position			= ScalePositions.Primary;
				scale.RulerMinorAlign	= 10;
				scale.RulerMajorAlign	= 20;
				scale.ScaleAlign		= 20;
				scale.ScaleSizeRatio	= 0.7;
				scale.OuterRect			= new Rectangle(0,0,50,0);
			}
			scale.EndInit();
		}

		#endregion

		/// <summary>
		/// Writes scale.OuterRect directly, so no events fire. A horizontal axis keeps its height
		/// and spans the bounds minus the left and right margins. For example, bounds X 10, width
		/// 400 with margins 50 and 20 give X 60, width 330. A vertical axis does the same along Y,
		/// keeping its width.
		/// </summary>
		internal void Initialize(Rectangle rectBounds, Margin margin)
		{
			if(direction == Directions.Horizontal)
				scale.OuterRect = new Rectangle(rectBounds.X+margin.Left,rectBounds.Y,rectBounds.Width-margin.Left-margin.Right,scale.OuterRect.Height);
			else
				scale.OuterRect = new Rectangle(rectBounds.X,rectBounds.Y+margin.Top,scale.OuterRect.Width,rectBounds.Height-margin.Top-margin.Bottom);
		}

		internal void Draw(Graphics g, Rectangle rect, Color c)
		{
			scale.Draw(g, rect, c);
		}


		/// <summary>
		/// ScaleImpl returns an offset inside its own area. Adding the OuterRect origin and the
		/// value padding along the axis gives an absolute pixel coordinate.
		/// </summary>
		public int ValueToPosition(double val)
		{
			int retVal = scale.ValueToPosition(val);
			if(direction == Directions.Horizontal)
				retVal += scale.OuterRect.X+scale.ValuePadding.Left;
			else if(direction == Directions.Vertical)
				retVal += scale.OuterRect.Y+scale.ValuePadding.Top;
			return retVal;
		}

		/// <summary>
		/// Linear inverse of ValueToPosition, anchored on the pixels of MinValue and MaxValue.
		/// Example: min -100 at pixel 60 and max 100 at pixel 390 give 200/330 values per pixel, so
		/// pixel 225 maps to -100 + 165 * 200/330 = 0. If the pixel range is negative, the ratio
		/// takes the same sign.
		/// </summary>
		internal double PositionToValue(double dPosition)
		{
			double dValueRatio = 0;

			double dMaxPixel = ValueToPosition(scale.MaxValue);
			double dMinPixel = ValueToPosition(scale.MinValue);
			double dPixelRange = dMaxPixel - dMinPixel;
			double dValueRange = scale.MaxValue - scale.MinValue;

			// When both bounds map to the same pixel, the ratio stays 0 and every position returns
			// MinValue.
			if(dPixelRange != 0)
				dValueRatio = dValueRange / dPixelRange;

			double dPixelPosOnScale = dPosition - dMinPixel;

			return scale.MinValue + dPixelPosOnScale * dValueRatio;
		}

		/// <summary>
		/// Subscribed in the constructor; any change inside AutoAlignment is reported as a single
		/// AutoAlignment change, followed by a repaint.
		/// </summary>
		private void AutoAlignment_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			FirePropertyChanged(Properties.AutoAlignment);
			FireViewChanged();
		}
	}
}
