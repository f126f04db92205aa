/*
 * Lets a user pick one curve of an attached trend chart and edit its lower and upper scale values.
 * On runtime initialization, a combo box is filled with one entry per chart curve, tagged with the
 * curve object. Selecting an entry loads the curve's MinValue and MaxValue into two numeric
 * inputs. Editing either input writes the value straight back to the tagged curve. The control is
 * disabled at runtime while no chart is attached, and it lays out the three child controls on
 * every resize. A nested button class draws arrow and pause glyphs scaled to its size.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using MelveLor;
using MelveLor.DataAccess;
using MelveLor.Internals.DataAccess;
using MelveLor.Project;
using MelveLor.Forms.Internals;


namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// TrendZoom control for zooming and scaling curves at TrendControl.
	/// </summary>
    public class TrendZoom : ControlBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Source of the curves. When null at runtime, the control is disabled and paints a notice.
		/// </summary>
		private ITrendChart _trendChart = null;
		/// <summary>
		/// Its computed width insets the child controls in OnResize. Its ViewChanged event triggers
		/// a repaint.
		/// </summary>
		private ControlBorder _border = new ControlBorder();

		/// <summary>
		/// Its items carry the TrendCurve in Tag, which the selection and input handlers cast back.
		/// </summary>
		private ComboBox _trendSelectionComboBox = new ComboBox();
		/// <summary>
		/// Shows and edits the selected curve's MinValue.
		/// </summary>
		private VarIn _minInput = new VarIn();
		/// <summary>
		/// Shows and edits the selected curve's MaxValue.
		/// </summary>
		private VarIn _maxInput = new VarIn();

		/// <summary>
		/// Layout rectangles recomputed in OnResize. The combo occupies the left half and the
		/// inputs share the right half.
		/// </summary>
		private Rectangle _comboBoxRegion = new Rectangle(0, 0, 0, 0);
		private Rectangle _varInRegion = new Rectangle(0, 0, 0, 0);
		private Rectangle _ButtonRegion = new Rectangle(0, 0, 0, 0);
		private System.Collections.Generic.List<TrendZoomData> _curveList = new System.Collections.Generic.List<TrendZoomData>();

		/// <summary>
		/// A command button whose glyph is chosen by a type code given at construction: 1 left, 2
		/// double left, 3 right, 4 double right, 5 pause.
		/// </summary>
		internal class TrendZoomCommandButton : CommandButton
		{
			private int iButtonType;
			/// <summary>
			/// True while the mouse is held down. The glyph is then drawn one pixel right and down.
			/// </summary>
			private bool state;
            private bool m_bOnline = true;

			public TrendZoomCommandButton(int iType)
			{
				this.iButtonType = iType;
			}

			protected override void OnBeginInit()
			{
				base.OnBeginInit();
			}

			/// <summary>
			/// This will be called when the EndInit-Command is delegated by the Framework.
			/// This event is fired after all associations between the RaldeRen-controls and their DataItems/Variables exists.
			/// This means you can access every property of the control or the linked variables.
			/// </summary>
			protected override void OnEndInit()
			{
				base.OnEndInit();
			}

            protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);
				Rectangle r = new Rectangle(0, 0, Width, Height);
				// Codes outside 1–5 draw no glyph, leaving only the base painting.
				switch(iButtonType)
				{
					case 1: // left
						DrawLeftArrow(e.Graphics, r);
                        break;
					case 2: // left left
						DrawLeftLeftArrow(e.Graphics, r);
                        break;
					case 3: // right
						DrawRightArrow(e.Graphics, r);
                        break;
					case 4: // right right
						DrawRightRightArrow(e.Graphics, r);
                        break;
					case 5: // pause
                        DrawPause(e.Graphics, r);
                        break;
					default:
						return;
				}
			}

            protected override void OnMouseDown(MouseEventArgs e)
			{
				state = true;
				base.OnMouseDown (e);
			}

            protected override void OnMouseUp(MouseEventArgs e)
			{
				state = false;
				base.OnMouseUp (e);
			}

            /// <summary>
            /// Clears the pressed state so the glyph does not stay offset after focus moves away.
            /// </summary>
            protected override void OnLostFocus(EventArgs e)
			{
				state = false;
				base.OnLostFocus (e);
			}

            /// <summary>
            /// Used only by the pause glyph: online shows two bars, offline shows a triangle with a
            /// bar.
            /// </summary>
            internal bool Online
            {
                set
                {
                    m_bOnline = value;
                    Invalidate();
                }
            }

			/// <summary>
			/// Draws two left-pointing triangles side by side. For a 20×20 button: mx = my = 16, ge
			/// = 5, l = 5. The first triangle is drawn with its apex at x = 7. The second is
			/// shifted left by l - 2 = 3, to apex x = 4.
			/// </summary>
			private void DrawLeftLeftArrow(Graphics g, Rectangle rectButton)
			{
				Point[] pts = new Point[3];
				Brush brush;
				Color c = Enabled ? Color.Black : SystemColors.GrayText;

				brush = new SolidBrush(c); 

				int extend = 4;
				int pushed = state ? 1 : 0;

				// Usable width and height after removing a 4-pixel margin.
				int mx = rectButton.Right - rectButton.Left - extend;
				int my = rectButton.Bottom - rectButton.Top - extend;
				
				int l;
				// The triangle's half-height is ge, so its full height is about s = 2·ge - 1.
				int ge = mx / 3;
				int s = ge * 2 - 1;

				// l is a third of the smaller usable side. It sets the spacing between the two
				// triangles.
				l = my/3;
				if(my > mx)
					l = mx/3;
				// Keeps the triangle within the height: for a 40×16 button, ge = 12 gives s = 23 >
				// 9, so s becomes 9 and ge becomes 4.
				if(s > my -3)
				{
					s = my-3;
					ge = s / 2;
				}

				// The apex is the leftmost point, vertically centered. The base is ge pixels to
				// the right, spanning ±ge around the apex's y.
				pts[0].X = rectButton.Left + 1 + pushed + (mx-ge)/2;
				pts[0].Y = rectButton.Top + 2 + pushed + my/2;

				pts[1].X = pts[0].X + ge;
				pts[1].Y = pts[0].Y + ge;
				
				pts[2].X = pts[1].X;
				pts[2].Y = pts[0].Y - ge;

				// Shift right by half the spacing so that the pair, after the second shift, sits
				// roughly centered.
				pts[0].X += (l-2) / 2;
				pts[1].X += (l-2) / 2;
				pts[2].X += (l-2) / 2;

				g.FillPolygon(brush,pts);
				pts[0].X -= l - 2;
				pts[1].X -= l - 2;
				pts[2].X -= l - 2;
				g.FillPolygon(brush,pts);

				brush.Dispose();
			}

			/// <summary>
			/// Draws one left-pointing triangle. For a 20×20 button, the apex is at (6, 10) and the
			/// base runs from (11, 5) to (11, 15).
			/// </summary>
			private void DrawLeftArrow(Graphics g, Rectangle rectButton)
			{
				Point[] pts = new Point[3];
				int extend = 4;
				int pushed = state ? 1 : 0;

				int mx = rectButton.Right - rectButton.Left - extend;
				int my = rectButton.Bottom - rectButton.Top - extend;
				
				int ge = mx / 3;
				int s = ge * 2 - 1;

				if(s > my -3)
				{
					s = my-3;
					ge = s / 2;
				}

				pts[0].X = rectButton.Left + 1 + pushed + (mx-ge)/2;
				pts[0].Y = rectButton.Top + 2 + pushed + my/2;

				pts[1].X = pts[0].X + ge;
				pts[1].Y = pts[0].Y + ge;
				
				pts[2].X = pts[1].X;
				pts[2].Y = pts[0].Y - ge;
				Brush brush;
				Color c = Enabled ? Color.Black : SystemColors.GrayText;

				brush = new SolidBrush(c); 
				g.FillPolygon(brush,pts);
				brush.Dispose();
			}

			/// <summary>
			/// Draws two right-pointing triangles, mirroring the double-left glyph. Spacing and
			/// clamping follow the same rules.
			/// </summary>
			private void DrawRightRightArrow(Graphics g, Rectangle rectButton)
			{
				Brush brush;
				Color c = Enabled ? Color.Black : SystemColors.GrayText;

				brush = new SolidBrush(c); 
				Point[] pts = new Point[3];
				int extend = 4;
				int pushed = state ? 1 : 0;

				int mx = rectButton.Right - rectButton.Left - extend;
				int my = rectButton.Bottom - rectButton.Top - extend;

				int dummy2 = 0;
				int ge = mx / 3;
				int s = ge * 2 - 1;

				dummy2 = my/3;
				if(my > mx)
					dummy2 = mx/3;
				if(s > my -3)
				{
					s = my-3;
					ge = s / 2;
				}
				// For a right-pointing triangle the apex is the rightmost point, so ge is added.
				// The base lies ge pixels to its left.
				pts[0].X = rectButton.Left + 3 + pushed + (mx-ge)/2 + ge;
				pts[0].Y = rectButton.Top + 2 + pushed + my/2;

				pts[1].X = pts[0].X - ge;
				pts[1].Y = pts[0].Y + ge;
				
				pts[2].Y = pts[0].Y - ge;
				pts[2].X = pts[1].X;

				pts[0].X += (dummy2-2)/2;
				pts[1].X += (dummy2-2)/2;
				pts[2].X += (dummy2-2)/2;

				g.FillPolygon(brush,pts);
				pts[0].X -= dummy2 - 2;
				pts[1].X -= dummy2 - 2;
				pts[2].X -= dummy2 - 2;
				g.FillPolygon(brush,pts);

				brush.Dispose();
			}

			/// <summary>
			/// Draws one right-pointing triangle. For a 20×20 button, the apex is at (13, 10) and
			/// the base runs from (8, 5) to (8, 15).
			/// </summary>
			private void DrawRightArrow(Graphics g, Rectangle rectButton)
			{
				Point[] pts = new Point[3];
				int extend = 4;
				int pushed = state ? 1 : 0;

				int mx = rectButton.Right - rectButton.Left - extend;
				int my = rectButton.Bottom - rectButton.Top - extend;
				
				int ge = mx / 3;
				int s = ge * 2 - 1;

				if(s > my -3)
				{
					s = my-3;
					ge = s / 2;
				}

				pts[0].X = rectButton.Left + 3 + pushed + (mx-ge)/2 + ge;
				pts[0].Y = rectButton.Top + 2 + pushed + my/2;

				pts[1].X = pts[0].X - ge;
				pts[1].Y = pts[0].Y + ge;
				
				pts[2].Y = pts[0].Y - ge;
				pts[2].X = pts[1].X;
				Brush brush;
				Color c = Enabled ? Color.Black : SystemColors.GrayText;

				brush = new SolidBrush(c); 
				g.FillPolygon(brush,pts);
				brush.Dispose();
			}

			/// <summary>
			/// Builds the right-arrow triangle, then a bar as tall as the triangle and a quarter of
			/// that height wide. For a 20×20 button the bar is 2×10 at x = 12, and the triangle is
			/// moved left by 1 so its apex meets the bar.
			/// </summary>
			private void DrawPause(Graphics g, Rectangle rectButton)
			{
				int extend = 4;
				Brush brush;
				Color c = Enabled ? Color.Black : SystemColors.GrayText;

                brush = new SolidBrush(c); 

				int pushed = state ? 1 : 0;
				Point[] pts = new Point[3];
				int mx = rectButton.Right - rectButton.Left - extend;
				int my = rectButton.Bottom - rectButton.Top - extend;

				Rectangle r = new Rectangle(0, 0, 0, 0);

				int q = mx / 3;
				int s = q * 2 - 1;
				
				if(s > my -3)
				{
					s = my-3;
					q = s / 2;
				}
				
				pts[0].X = rectButton.Left + 3 + pushed + (mx-q)/2 + q;
				pts[0].Y = rectButton.Top + 2 + pushed + my/2;

				pts[1].X = pts[0].X - q;
				pts[1].Y = pts[0].Y + q;
				
				pts[2].Y = pts[0].Y - q;
				pts[2].X = pts[1].X;
				
				r.Height = pts[1].Y - pts[2].Y;
				r.Width = (pts[1].Y - pts[2].Y) / 4;
				r.X = pts[0].X - r.Width / 2;
				r.Y = pts[2].Y;
				pts[0].X -= r.Width / 2;
				pts[1].X -= r.Width / 2;
				pts[2].X -= r.Width / 2;

				// Online: one bar at the apex position and one at the triangle's base. For 20×20
				// these are at x = 7 and x = 12.
				if (m_bOnline)
				{
					Rectangle rr = r;
					g.FillRectangle(brush, rr);
					rr.X = pts[1].X;
					g.FillRectangle(brush, rr);

					Rectangle rrr = r;
					Rectangle rrrr = r;
					rrrr.X = pts[1].X;
					// Half of the gap between the bars beyond 5 pixels. When positive, both bars
					// grow toward each other until about 5 pixels remain. For 20×20 it is -1, so
					// no change is made.
					int extended = (rrr.X - (rrrr.X + rrrr.Width) - 5) / 2;
					if (extended > 0)
					{
						rrrr.Width = rrrr.Width + extended;
						rrr.X -= extended;
						rrr.Width = rrr.Width + extended;
					}
					g.FillRectangle(brush, rrrr);
					g.FillRectangle(brush, rrr);
				}
				else
				{
					// Offline: a triangle followed by a bar.
					g.FillPolygon(brush,pts);
					g.FillRectangle(brush, r);
				}
				brush.Dispose();
			}
		}

		/// <summary>
		/// Double buffering with user painting keeps the border and background from flickering.
		/// ResizeRedraw repaints the whole control on size changes.
		/// </summary>
		public TrendZoom()
		{
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			
			InitializeComponent();
			
			this._border.ViewChanged += new EventHandler(this.Border_ViewChanged);

			AddControls();
		}

		/// <summary>
		/// Places the three child controls and connects their events. Constructed once, from the
		/// constructor.
		/// </summary>
		private void AddControls()
		{
			Controls.Add(this._trendSelectionComboBox);
			Controls.Add(this._minInput);
			Controls.Add(this._maxInput);

            this._minInput.Change += new ChangeHandler(_minInput_Change);
            this._maxInput.Change += new ChangeHandler(_maxInput_Change);
            this._trendSelectionComboBox.SelectedIndexChanged += new EventHandler(_trendSelectionComboBox_SelectedIndexChanged);
		}

		/// <summary>
		/// Detaches the event handlers added in the constructor and in OnEndInit, and empties the
		/// curve list. Called from Dispose whatever the disposing flag is.
		/// </summary>
		private void RemoveControls()
		{
			_border.ViewChanged -= new EventHandler(this.Border_ViewChanged);
            this._minInput.Change -= new ChangeHandler(_minInput_Change);
            this._maxInput.Change -= new ChangeHandler(_maxInput_Change);
			this._curveList.Clear();
			if(_trendChart != null)
			{
			    _trendChart.OnlineChanged -= new EventHandler(OnlineChanged);
                _trendChart.FileChanged -= new EventHandler(FileChanged);
                _trendChart.TimeChanged -= new EventHandler(TimeChanged);
			}
		}
		
		protected override void Dispose( bool disposing )
		{
			RemoveControls();
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		} 
		#endregion

		/// <summary>
		/// The inputs enter init mode before the base, so they are inside the same
		/// BeginInit/EndInit bracket as this control.
		/// </summary>
		protected override void OnBeginInit()
		{
			this._minInput.BeginInit();
			this._maxInput.BeginInit();
            base.OnBeginInit();
		}

		protected override void OnEndInit()
		{
            base.OnEndInit();
            // The guarded block runs only on the first EndInit.
            if (!m_bInitialized)
            {
                this._trendSelectionComboBox.EndInit();
                // The inputs receive a fixed variable name before their own EndInit.
                this._minInput.VWItem.Name = "__UNLINKED_R8";
                this._maxInput.VWItem.Name = "__UNLINKED_R8";
                this._minInput.EndInit();
                this._maxInput.EndInit();
                if (this._trendChart != null)
                {
                    // Removing before adding leaves each handler attached exactly once, even if it
                    // was already subscribed.
                    _trendChart.OnlineChanged -= new EventHandler(OnlineChanged);
                    _trendChart.FileChanged -= new EventHandler(FileChanged);
                    _trendChart.TimeChanged -= new EventHandler(TimeChanged);
                    _trendChart.OnlineChanged += new EventHandler(OnlineChanged);
                    _trendChart.FileChanged += new EventHandler(FileChanged);
                    _trendChart.TimeChanged += new EventHandler(TimeChanged);
                }
                this.m_bInitialized = true;            
            }
			// Same enable rule as in the TrendChart setter: disabled only at runtime, outside
			// loading, with no chart attached.
			if( !ProjectInfo.IsInDesignMode && !this.m_bLoading && _trendChart == null)
                Enabled = false;
            else
                Enabled = true;
            if (!ProjectInfo.IsInDesignMode)
                this.InitTrendSelectionComboBox();
		}

        /// <summary>
        /// Rebuilds the curve list from the chart. A curve with archive "A" and trend "T" appears
        /// as "A.T". Does nothing in design mode or without a chart.
        /// </summary>
        private void InitTrendSelectionComboBox()
        {
            if (ProjectInfo.IsInDesignMode)
                return;
            if (this._trendChart == null)
                return;
            this._trendSelectionComboBox.Items.Clear();
            string archive, trend;
            foreach (TrendCurve trendCurve in _trendChart.Curves)
            {
                archive = trendCurve.Archive;
                trend = trendCurve.Trend;

                ListItem li = new ListItem();
                li.Value = archive + "." + trend;
                li.Tag = trendCurve;
                this._trendSelectionComboBox.Items.Add(li);
            }
        }

		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;

			Rectangle rect = new Rectangle(0,0,Width,Height);
			// DrawBorder shrinks rect by ref, so the fill and the notice stay inside the border.
			this._border.DrawBorder(g, ref rect);
	
	
			if (!Enabled)
			{
				Color bc = BackColor;
				// A disabled control whose back color is the window color is filled with the
				// control color, so it looks greyed.
				if (!Enabled && bc == SystemColors.Window)
					bc = SystemColors.Control;
				SolidBrush bb = new SolidBrush(bc);
				g.FillRectangle(bb, rect);
			}

			// With no chart attached, a fixed notice is drawn centered in the inner area.
			if(this._trendChart == null)
				CtrlPaint.DrawText(g, " kein TrendChart angebunden ", this.Font, Color.White, Color.Black, rect, ContentAlign.MiddleCenter, false, false);
				
            base.OnPaint(pe);
		}

	    protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// Layout example: Width 200, Height 30, border width 2. The combo is at (2, 2), size
			// 98×28. The inputs area starts at x = 100 and is 98 wide. Min is at 100 and max at
			// 149, each 49 wide.
			this._comboBoxRegion.X = this._border.CalculatedWidth;
			this._comboBoxRegion.Y = this._border.CalculatedWidth;
			this._comboBoxRegion.Width = (this.Width / 2) - this._comboBoxRegion.X;
			this._comboBoxRegion.Height = this.Height - this._comboBoxRegion.Y;

			this._varInRegion.X = this._comboBoxRegion.X + this._comboBoxRegion.Width;
			this._varInRegion.Y = this._comboBoxRegion.Y;
			this._varInRegion.Height = this._comboBoxRegion.Height;
			// Using Y here matches X, because both were set from the border width.
			this._varInRegion.Width = (this.Width / 2) - this._varInRegion.Y;

			this._trendSelectionComboBox.Location = new Point(this._comboBoxRegion.X, this._comboBoxRegion.Y);
			this._trendSelectionComboBox.Size = new Size(this._comboBoxRegion.Width, this._comboBoxRegion.Height);
            this._trendSelectionComboBox.BringToFront();
		
			this._minInput.Location = new Point(this._varInRegion.X, this._varInRegion.Y);
			this._minInput.Size = new Size(this._varInRegion.Width / 2, this._varInRegion.Height);
			this._minInput.BringToFront();
			
			this._maxInput.Location = new Point(this._varInRegion.X + this._minInput.Width, this._varInRegion.Y);
			this._maxInput.Size = new Size(this._varInRegion.Width / 2, this._varInRegion.Height);
			this._maxInput.BringToFront();
						
			Invalidate();
		}

        /// <summary>
        /// Loads the selected curve's current scale into both inputs. Entries without a Tag are
        /// ignored.
        /// </summary>
        private void _trendSelectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(this._trendSelectionComboBox.SelectedItem != null)
            {
                if (this._trendSelectionComboBox.SelectedItem.Tag == null)
                    return;
                TrendCurve trendCurve = (TrendCurve)this._trendSelectionComboBox.SelectedItem.Tag;
                this._minInput.VWItem.Value = trendCurve.MinValue;
                this._maxInput.VWItem.Value = trendCurve.MaxValue;
            }
        }

        /// <summary>
        /// Writes the edited upper value back to the selected curve. This works only if the input's
        /// value is a boxed double, because of the unboxing cast.
        /// </summary>
        private void _maxInput_Change(object sender, ChangeEventArgs e)
        {
            if(this._trendSelectionComboBox.SelectedItem != null)
            {
                if (this._trendSelectionComboBox.SelectedItem.Tag == null)
                    return;
                TrendCurve trendCurve = (TrendCurve)this._trendSelectionComboBox.SelectedItem.Tag;
                trendCurve.MaxValue = (double)this._maxInput.VWItem.Value;
            }
        }

        /// <summary>
        /// Writes the edited lower value back to the selected curve, under the same Tag and cast
        /// conditions as the max handler.
        /// </summary>
        private void _minInput_Change(object sender, ChangeEventArgs e)
        {
            if(this._trendSelectionComboBox.SelectedItem != null)
            {
                if (this._trendSelectionComboBox.SelectedItem.Tag == null)
                    return;
                TrendCurve trendCurve = (TrendCurve)this._trendSelectionComboBox.SelectedItem.Tag;
                trendCurve.MinValue = (double)this._minInput.VWItem.Value;
            }
        }

		#region Properties

        /// <summary>
        /// Gets or sets the RaldeRen TrendChart object that allows access to the TrendCurves.
        /// </summary>
        [Category("MelveLor")]
        public ITrendChart TrendChart
        {
            set
            {
				// Chart events are not connected here. They are connected only in the first
				// OnEndInit.
				if(this._trendChart != value)
				{
					this._trendChart = value;
				}
				if( !ProjectInfo.IsInDesignMode && !this.m_bLoading && _trendChart == null)
					Enabled = false;
				else
					Enabled = true;
				// The combo is refilled only after initialization. Before that, OnEndInit fills
				// it.
				if (!ProjectInfo.IsInDesignMode && m_bInitialized)
					InitTrendSelectionComboBox();
				Invalidate();
            }
            get
            {
                return this._trendChart;
            }
        }


		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ControlBorder Border
		{
			get
			{
				return _border;
			}
		}



		/// <summary>
		/// Tells the designer to persist the border only when any of its five compared properties
		/// differs from a freshly constructed ControlBorder.
		/// </summary>
		private bool ShouldSerializeBorder()
		{
			ControlBorder o = new ControlBorder();
			if(
				_border.Color1 == o.Color1 &&
				_border.Color2 == o.Color2 &&
				_border.Color3 == o.Color3 &&
				_border.Style == o.Style &&
				_border.Width == o.Width
			)
				return false;
			return true;
		}

		#endregion

		#region Events

		/// <summary>
		/// Repaints when any border setting changes.
		/// </summary>
		private void Border_ViewChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		#endregion // Events

		#region Handling Events from MelveLor Framework

        /// <summary>
        /// OnlineChanged Event gets fired in the case of an switch between online and file/historic mode
        /// </summary>
        /// <param name="sender">sender of this event</param>
        /// <param name="e">arguments for this event</param>
        private void OnlineChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// FileChanged Event gets fired when the historic archives changes its content 
        /// </summary>
        /// <param name="sender">sender of this event</param>
        /// <param name="e">arguments for this event</param>
        private void FileChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// TimeChanged Event gets fired when the jump time of historic mode changes
        /// </summary>
        /// <param name="sender">sender of this event</param>
        /// <param name="e">arguments for this event</param>
        private void TimeChanged(object sender, EventArgs e)
        {
            if (this._trendChart == null)
                return;
        }



		#endregion // Handling Events from MelveLor Framework

        /// <summary>
        /// Declares the single event agent type this control supports.
        /// </summary>
        public override Type[] GetSupportedEventAgents()
        {
            Type[] types = new Type[]
                {
                    typeof(InputControlEventAgent)
                };
            return types;
        }
    }

    /// <summary>
    /// Data for the TrendZoom
    /// </summary>
    class TrendZoomData
    {
        /// <summary>
        /// Holds a TrendCurve passed in by the constructor.
        /// </summary>
        public Curve _curve;
        public string _archive = "";
        public string _trend = "";
        public string _name = "";
        public TrendZoomData(string archive, string trend, TrendCurve curve)
        {
            this._archive = archive;
            this._trend = trend;
            // Same "archive.trend" form as the combo entry text.
            this._name = this._archive + "." + this._trend;
            this._curve = curve;
        }
    }

}
