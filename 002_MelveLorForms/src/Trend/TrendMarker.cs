/*
 * Shows a marker line across the trend's plot area at a pixel offset, and the user can move it
 * with a slider that TrendSlider wraps. Position is measured from the plot area's left edge for
 * left-right and right-left time scales, and from its top edge otherwise. TimeStamp converts that
 * offset to and from a time through the chart's time scale. Changes to position, visibility or
 * layout set isDirty, and the next Draw then recomputes the curve values under the marker, raises
 * MarkerPointsChanged and draws the line. Marker and slider property changes are forwarded through
 * PropertyChanged, while BeginInit and EndInit hold back slider layout in between.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;

using MelveLor;

namespace MelveLor.Forms.Trend
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
	public class TrendMarker
	{
		#region Events
		/// <summary>
		/// Raised from GetMarkerPoints with the marker's time and one point per curve. It is
		/// invoked without a null check, so a handler must be attached before a visible, dirty
		/// marker is drawn.
		/// </summary>
		internal event MarkerPointsChangedHandler MarkerPointsChanged;
		#endregion //Events

		#region Private Fields
		private int position;
		private bool visible;
		/// <summary>
		/// Set whenever position, visibility or layout changes. Draw clears it after recomputing
		/// the marker points.
		/// </summary>
		private bool isDirty;
		private TrendSlider trendSlider;
		private TrendChart parentTrend;

		#endregion //Private Fields

		#region Konstruktoren und Init
		public TrendMarker(TrendChart pTrend)
		{
			parentTrend = pTrend;
			// The slider's property changes feed back into this marker, and its Scroll event moves
			// the marker's position.
			trendSlider = new TrendSlider(parentTrend, this);
			trendSlider.PropertyChanged += new TrendSlider.PropertyChangedHandler(trendSlider_PropertyChanged);

			Slider slider = trendSlider.VWSlider;
			// The inner slider starts hidden, moves one unit per mouse change and stretches its
			// image to its size.
			slider.ImageSizeMode = ImageSizeModes.StretchImage;
			slider.MouseChange = 1;
			slider.Visible = false;
			slider.Scroll += new SliderScrollEventHandler(slider_Scroll);
		}
		#endregion //Konstruktoren und Init

		#region Properties
		[
		Description("Legt die Funktion des Schiebereglers für die Markierungslinie fest"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public TrendSlider Slider
		{
			get { return trendSlider; }
		}

		[
		Description("Legt die Farbe der vertikalen Markierungslinie fest"),
		DefaultValue(typeof(Color), "Red"),
		Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))
		]
		public Color LineColor
		{
			get { return lineColor; }
			set
			{
				if (lineColor != value)
				{
					lineColor = value;
					FirePropertyChanged(Properties.LineColor);
				}
			}
		}
		private Color lineColor = Color.Red;

		[
		Description("Legt die Position der Markierungslinie im Steuerelement fest"),
		DefaultValue(0)
		]
		public int Position
		{
			get { return position; }
			set
			{
				// Moves the slider knob to match and marks the points for recomputation. Assigning
				// the current value raises nothing.
				if (position != value)
				{
					position = value;
					isDirty = true;
					trendSlider.VWSlider.MoveToValuePosition(value);
					FirePropertyChanged(Properties.Position);
				}
			}
		}

		[
		Description("Legt fest, ob die Markierungslinie sichtbar sein soll"),
		DefaultValue(false)
		]
		public bool Visible
		{
			get { return visible; }
			set
			{
				if(visible != value)
				{
					visible = value;
					isDirty = true;
					// Hiding the marker also hides its slider. Showing the marker leaves the
					// slider's visibility alone, while a slider that becomes visible switches the
					// marker on in trendSlider_PropertyChanged.
					if (value == false)
					{
						trendSlider.Visible = false;
					}
					FirePropertyChanged(Properties.Visible);
				}
			}
		}
		

		internal bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}

		/// <summary>
		/// Area reserved for the slider next to the plot area. Assigning a different rectangle
		/// repositions the slider through Initialize.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		internal Rectangle OuterRect
		{
			get { return _OuterRect; }
			set
			{
				if (_OuterRect != value)
				{
					_OuterRect = value;
					Initialize();
				}
			}
		}
		private Rectangle _OuterRect = Rectangle.Empty;

		/// <summary>
		/// The getter adds the plot area's left or top edge to position to get a control coordinate
		/// for PositionToTime; for example, left 40 and position 100 give 140. The setter reverses
		/// this with Convert.ToInt32 and assigns through Position, so the slider and listeners are
		/// updated.
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public DateTime TimeStamp
		{
			get
			{
				int posInRect = 0;
				if (parentTrend.TimeScale.Orientation == TrendTimeScaleOrientations.LeftRight ||
					parentTrend.TimeScale.Orientation == TrendTimeScaleOrientations.RightLeft)
				{
					posInRect = position + parentTrend.PlotArea.OuterRect.Left;
				}
				else
				{
					posInRect = position + parentTrend.PlotArea.OuterRect.Top;
				}
				DateTime time = parentTrend.TimeScale.PositionToTime(posInRect);
				return time;
			}
			set
			{
				int pos = Convert.ToInt32(parentTrend.TimeScale.TimeToPosition(value));
				if (parentTrend.TimeScale.Orientation == TrendTimeScaleOrientations.LeftRight ||
					parentTrend.TimeScale.Orientation == TrendTimeScaleOrientations.RightLeft)
				{
					pos = pos - parentTrend.PlotArea.OuterRect.Left;
				}
				else
				{
					pos = pos - parentTrend.PlotArea.OuterRect.Top;
				}
				Position = pos;
			}
		}

		[
		Browsable(false)
		]
		public MarkerPoint[] MarkerPoints
		{
			get { return _MarkerPoints; }
		}
		/// <summary>
		/// Empty until a visible, dirty marker is first drawn. After that it holds one entry per
		/// curve, in the chart's Curves order.
		/// </summary>
		MarkerPoint[] _MarkerPoints = new MarkerPoint[0];
		#endregion //Properties

		#region Interne Properties zur Übergabe in den Writer

		/// <summary>
		/// Tells PropertyChanged listeners which property changed. Slider stands for any change of
		/// the inner TrendSlider.
		/// </summary>
		internal enum Properties
		{
			LineColor,
			Position,
			Visible,
			Slider
		}

		#region Event-Deklarationen
		internal delegate void MarkerPointsChangedHandler(object sender, TrendMarkerPointsChangedEventArgs e);
		internal delegate void PropertyChangedHandler(object sender, Properties p);
		#endregion //Event-Deklarationen

		internal event PropertyChangedHandler PropertyChanged;

		private void FirePropertyChanged(Properties p)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, p);
			}
		}


        /// <summary>
        /// Between BeginInit and EndInit, Initialize returns at once. EndInit then lays out the
        /// slider once with the final settings.
        /// </summary>
        public void BeginInit()
        {
            _initializing = true;
            trendSlider.BeginInit();            
        }

        public void EndInit()
        {
            _initializing = false;
            trendSlider.EndInit();
            Initialize();       
        }
        private bool _initializing = false;

		//Initialisiert die Marker an der richtigen Stelle
		private void Initialize()
		{
            // Don't do update if still in init state
			if (_initializing)
                return;

			// Marked dirty even while the slider is hidden, so the next Draw recomputes the points
			// for the new geometry.
			isDirty = true;
			if (trendSlider.Visible)
			{
				TrendTimeScale timeScale = parentTrend.TimeScale;
				Slider slider = trendSlider.VWSlider;
				Rectangle plotArea = parentTrend.PlotArea.OuterRect;
				Point controlLocation;
				switch (timeScale.Orientation)
				{
					case TrendTimeScaleOrientations.LeftRight:
					case TrendTimeScaleOrientations.RightLeft:
                        // On a horizontal time axis the slider sits half its width left of the
                        // plot area, which centres the knob on offset 0. Its range is the plot
                        // width.
                        controlLocation = new Point(plotArea.Left - slider.Width / 2, _OuterRect.Top);
						// The horizontal layout takes the opposite style direction to the time
						// scale position, with Primary or Both giving Secondary. The vertical case
						// below keeps the same direction.
						if (timeScale.Position == TrendTimeScalePositions.Primary ||
                            timeScale.Position == TrendTimeScalePositions.Both)

						{
							slider.StyleDirection = StyleDirections.Secondary;
						}
						else if (timeScale.Position == TrendTimeScalePositions.Secondary)
						{
							slider.StyleDirection = StyleDirections.Primary;
						}
						slider.Direction = SliderDirections.Horizontal;
						slider.ControlLocation = controlLocation;
						slider.MaxValue.Value = plotArea.Width;
						slider.Distance = (int)slider.MaxValue.Value;
						break;
					case TrendTimeScaleOrientations.BottomTop:
					case TrendTimeScaleOrientations.TopBottom:
                        controlLocation = new Point(_OuterRect.Left, plotArea.Top - slider.Height / 2);
						if (timeScale.Position == TrendTimeScalePositions.Primary ||
							timeScale.Position == TrendTimeScalePositions.Both)
						{
							slider.StyleDirection = StyleDirections.Primary;
						}
						else if (timeScale.Position == TrendTimeScalePositions.Secondary)
						{
							slider.StyleDirection = StyleDirections.Secondary;
						}
						slider.Direction = SliderDirections.Vertical;
						slider.ControlLocation = controlLocation;
						slider.MaxValue.Value = (double)plotArea.Height;
						// Vertical travel uses a negative distance: a plot height of 300 gives
						// Distance -300, where the horizontal case uses plus the width.
						slider.Distance = -((int)slider.MaxValue.Value);
						break;
					default:
						Debug.Assert(false);
						break;
				}
				// The knob returns to the stored pixel offset, so after a resize the marker keeps
				// the same offset rather than the same time.
				slider.MinValue.Value = 0;
				slider.MoveToValuePosition(position);
			}
		}

		/// <summary>
		/// Clamps position into the plot area directly on the field, so no PropertyChanged is
		/// raised and the slider does not move; with width 500, 620 becomes 499 and -3 becomes 0.
		/// It then samples every curve at that control coordinate.
		/// </summary>
		private void GetMarkerPoints()
		{
			if (!this.visible)
				return;

			TrendTimeScale timeScale = parentTrend.TimeScale;
			Rectangle plotArea = parentTrend.PlotArea.OuterRect;

			int maxPosition = 0;
			if (timeScale.Orientation == TrendTimeScaleOrientations.LeftRight ||
                timeScale.Orientation == TrendTimeScaleOrientations.RightLeft)
			{
				maxPosition = plotArea.Width;
			}
			else
			{
				maxPosition = plotArea.Height;
			}

			if (position < 0)
			{
				position = 0;
			}
			else if (position >= maxPosition)
			{
				position = maxPosition - 1;
			}

			int posInRect = 0;
			if (timeScale.Orientation == TrendTimeScaleOrientations.LeftRight ||
				timeScale.Orientation == TrendTimeScaleOrientations.RightLeft)
			{
				posInRect = position + plotArea.Left;
			}
			else
			{
				posInRect = position + plotArea.Top;
			}
			DateTime time = parentTrend.TimeScale.PositionToTime(posInRect);

			// A new array each time, sized to the current curve count.
			_MarkerPoints = new MarkerPoint[parentTrend.Curves.Count];
			for (int i = 0; i < parentTrend.Curves.Count; i++)
			{
				_MarkerPoints[i] = parentTrend.Curves[i].GetMarkerPointAt(posInRect);
			}
			MarkerPointsChanged(this, new TrendMarkerPointsChangedEventArgs(time, _MarkerPoints));
		}

		#endregion //Interne Properties zur Übergabe in den Writer

		#region Methods
		internal void Draw(Graphics g)
		{
			// Points are recomputed here, before drawing, so listeners learn of changes only when
			// the chart repaints.
			if (isDirty)
			{
				GetMarkerPoints();
				isDirty = false;
			}

			using (Pen p = new Pen(lineColor, 1.0f))
			{
				if (visible)
				{
					Rectangle plotArea = parentTrend.PlotArea.OuterRect;
					switch (parentTrend.TimeScale.Orientation)
					{
						case TrendTimeScaleOrientations.LeftRight:
						case TrendTimeScaleOrientations.RightLeft:
							// With a horizontal time axis the line runs from the plot's bottom to
							// its top at x = left + position.
							g.DrawLine(p, plotArea.Left + position, plotArea.Bottom, plotArea.Left + position, plotArea.Top);
							break;
						case TrendTimeScaleOrientations.BottomTop:
						case TrendTimeScaleOrientations.TopBottom:
							g.DrawLine(p, plotArea.Left, plotArea.Top + position, plotArea.Right, plotArea.Top + position);
							break;
						default:
							Debug.Assert(false);
							break;
					}
				}
			}
		}
		#endregion //Methods

		#region Event-Handler
		private void slider_Scroll(object sender, SliderScrollEventArgs e)
		{
			// Writes the field directly, bypassing the Position setter so MoveToValuePosition does
			// not reposition the knob. It still marks the points dirty and notifies listeners.
			position = (int)e.newValue;
			isDirty = true;
			FirePropertyChanged(Properties.Position);
		}

		private void trendSlider_PropertyChanged(object sender, TrendSlider.Properties p)
		{
			// The only slider change that affects the marker is the slider becoming visible, which
			// switches the marker on. Every slider change is reported as Properties.Slider.
			if (p == TrendSlider.Properties.Visible && trendSlider.Visible == true)
			{
				Visible = true;
			}
			FirePropertyChanged(Properties.Slider);
		}
		#endregion //Event-Handler

		#region Private Methods
		/// <summary>
		/// Text for the collapsed property grid entry: the line color while the marker is visible,
		/// followed by the slider summary when the slider is visible. A hidden marker with a hidden
		/// slider gives an empty string.
		/// </summary>
		public override String ToString()
		{
			ColorConverter colorCon = new ColorConverter();

			string color = "";
			if (visible)
			{
				color = colorCon.ConvertToString(lineColor);
			}

			string slider = "";
			if (this.Slider.Visible == true)
			{
				slider = color + "; " + this.Slider.ToString();
			}
			else
			{
				slider = color;
			}
			return slider;
		}
		#endregion //Private Methods
	}
}
