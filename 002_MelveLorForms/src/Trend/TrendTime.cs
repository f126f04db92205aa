/*
 * Drives the time axis of a linked ITrendChart through one of four display modes: five glyph
 * buttons, a single online/pause button, a horizontal scroll bar over the archived data range, or
 * a date/time entry field. The constructor creates and adds every child control once and wires
 * their events. Layout is deferred: anything that changes the look sets m_bRecalculate and
 * invalidates, and the next OnPaint positions only the children of the current mode. The buttons
 * move TimeScale.To by SmallChange or LargeChange and the pause button toggles TimeScale.Online.
 * The scroll bar maps its position to MinorAlignment steps after the earliest archive time, and
 * the entry field sets To directly. Events from the chart (online, file and time changes) feed
 * back into the scroll range, the pause glyph and the synchronized step sizes.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using MelveLor.Trend;
using MelveLor.Project;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// Composite control whose children all act on the TimeScale of the chart assigned to
	/// TrendChart; with no chart assigned, every input handler returns without effect.
	/// </summary>
	[Description("Steuerelement, dass die Steuerung der Zeitachse eines 'TrendChart' ermöglicht")]
	[Designer("MelveLor.Forms.Trend.Design.TrendTimeDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	public class TrendTime : ControlBase
	{
		#region Control Buttons

		/// <summary>
		/// Button that draws its own glyph, chosen by the number given to the constructor: 1 left,
		/// 2 double left, 3 right, 4 double right, 5 online/pause.
		/// </summary>
		internal class TrendTimeCommandButton : CommandButton
		{
			/// <summary>
			/// Glyph selector, fixed at construction; a value outside 1 to 5 draws only the base
			/// button with no glyph.
			/// </summary>
			private int iButtonType;
			/// <summary>
			/// True from mouse down until mouse up or focus loss; every Draw method then shifts its
			/// glyph one pixel right and down, which gives a pressed look.
			/// </summary>
			bool state;
			/// <summary>
			/// Read only by DrawPause: true draws two bars, false draws a triangle followed by one
			/// bar.
			/// </summary>
			private bool m_bOnline = true;

			public TrendTimeCommandButton(int iType)
			{
				iButtonType = iType;
			}

			protected override void OnBeginInit()
			{
				base.OnBeginInit();
			}

			protected override void OnEndInit()
			{
				base.OnEndInit();
			}

			/// <summary>
			/// The base button is painted first and the glyph is drawn over it, with the whole
			/// client area as the reference rectangle.
			/// </summary>
			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);
				Rectangle rectArrow;
				rectArrow = new Rectangle(0, 0, Width, Height);
				switch (this.iButtonType)
				{
					case 1:
						this.DrawLeftArrow(e.Graphics, rectArrow);
						break;
					case 2:
						this.DrawLeftLeftArrow(e.Graphics, rectArrow);
						break;
					case 3:
						this.DrawRightArrow(e.Graphics, rectArrow);
						break;
					case 4:
						this.DrawRightRightArrow(e.Graphics, rectArrow);
						break;
					case 5:
						this.DrawPause(e.Graphics, rectArrow);
						break;

				}
			}

			/// <summary>
			/// User has pressed the mouse
			/// </summary>
			protected override void OnMouseDown(MouseEventArgs e)
			{
				// The flag is set before the base handling runs, so the pressed state is already
				// current when that handling executes.
				state = true;
				base.OnMouseDown(e);
			}

			/// <summary>
			/// User has released the mouse button
			/// </summary>
			protected override void OnMouseUp(MouseEventArgs e)
			{
				state = false;
				base.OnMouseUp(e);
			}

			/// <summary>
			/// Losing focus also clears the pressed flag, so the glyph cannot stay offset if the
			/// mouse-up goes to another control.
			/// </summary>
			protected override void OnLostFocus(EventArgs e)
			{
				state = false;
				base.OnLostFocus(e);
			}

			/// <summary>
			/// Write-only; the setter invalidates so the pause glyph is redrawn as soon as the
			/// chart's online state is pushed in.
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
			/// Draws two left-pointing triangles side by side. For a 40x24 button: x=36, y=20,
			/// arrowSize=12, and the height 23 exceeds y-3=17, so it is clamped to 17 and arrowSize
			/// becomes 8. arrowCount=6 and the shift is (6-2)/2=2. The first triangle has its tip
			/// at (17,12) and its base at x=25 from y=4 to 20. The second is moved 4 px left, so
			/// its tip is at 13.
			/// </summary>
			void DrawLeftLeftArrow(Graphics g, Rectangle rectButton)
			{
				Point[] pt = new Point[3];
				Brush brushArrow;
				Color arrowColor = this.Enabled ? this.ForeColor : SystemColors.GrayText;
				brushArrow = new SolidBrush(arrowColor);
				// Total inset taken off both width and height before the glyph is sized.
				int m_small = 4;

				int stateOffset = state ? 1 : 0;
				int x = rectButton.Right - rectButton.Left - m_small;
				int y = rectButton.Bottom - rectButton.Top - m_small;
				int arrowCount = 0;
				// arrowSize starts at a third of the inner width, and arrowArreall is the full
				// triangle height of 2*arrowSize-1 pixels.
				int arrowSize = x / 3;
				int arrowArreall = arrowSize * 2 - 1;
				// The distance between the two triangles is a third of the smaller inner
				// dimension.
				arrowCount = y / 3;

				if (y > x)
				{
					arrowCount = x / 3;
				}

				// The triangle is clamped to fit into the inner height minus 3, which shrinks
				// arrowSize for wide, flat buttons.
				if (arrowArreall > y - 3)
				{
					arrowArreall = y - 3;
					arrowSize = arrowArreall / 2;
				}

				// pt[0] is the tip, centred horizontally on the triangle's width; pt[1] and pt[2]
				// form the vertical base arrowSize pixels to the right.
				pt[0].X = rectButton.Left + 1 + stateOffset + (x - arrowSize) / 2;
				pt[0].Y = rectButton.Top + 2 + stateOffset + y / 2;
				pt[1].X = pt[0].X + arrowSize;
				pt[1].Y = pt[0].Y + arrowSize;
				pt[2].X = pt[1].X;
				pt[2].Y = pt[0].Y - arrowSize;
				// The first triangle moves right by half the spacing and the second moves left by
				// the full spacing, so the pair stays roughly centred.
				pt[0].X = pt[0].X + (arrowCount - 2) / 2;
				pt[1].X = pt[1].X + (arrowCount - 2) / 2;
				pt[2].X = pt[2].X + (arrowCount - 2) / 2;
				g.FillPolygon(brushArrow, pt);
				pt[0].X = pt[0].X - (arrowCount - 2);
				pt[1].X = pt[1].X - (arrowCount - 2);
				pt[2].X = pt[2].X - (arrowCount - 2);
				g.FillPolygon(brushArrow, pt);

				brushArrow.Dispose();

			}

			/// <summary>
			/// Single left triangle with the same sizing as DrawLeftLeftArrow. For 40x24, the tip
			/// is at (15,12) and the base is at x=23 from y=4 to 20.
			/// </summary>
			void DrawLeftArrow(Graphics g, Rectangle rectButton)
			{

				Point[] pt = new Point[3];
				int m_small = 4;
				int stateOffset = state ? 1 : 0;
				int x = rectButton.Right - rectButton.Left - m_small;
				int y = rectButton.Bottom - rectButton.Top - m_small;

				int arrowSize = x / 3;
				int arrowArreall = arrowSize * 2 - 1;

				if (arrowArreall > y - 3)
				{
					arrowArreall = y - 3;
					arrowSize = arrowArreall / 2;
				}

				// Horizontal centring subtracts arrowSize from x before halving, so the triangle's
				// width, not its tip, is centred.
				pt[0].X = rectButton.Left + 1 + stateOffset + (x - arrowSize) / 2;
				pt[0].Y = rectButton.Top + 2 + stateOffset + y / 2;
				pt[1].X = pt[0].X + arrowSize;
				pt[1].Y = pt[0].Y + arrowSize;
				pt[2].X = pt[1].X;
				pt[2].Y = pt[0].Y - arrowSize;

				Brush brushArrow;
				Color arrowColor = this.Enabled ? this.ForeColor : SystemColors.GrayText;
				brushArrow = new SolidBrush(arrowColor);

				g.FillPolygon(brushArrow, pt);

				brushArrow.Dispose();

			}

			/// <summary>
			/// Mirror of DrawLeftLeftArrow: the tip lies on the right. For 40x24, the tip starts at
			/// x=3+14+8=25 with the base at 17. It then moves right by 2 for the first triangle and
			/// left by 4 for the second.
			/// </summary>
			void DrawRightRightArrow(Graphics g, Rectangle rectButton)
			{
				Brush brushArrow;
				Color arrowColor = this.Enabled ? this.ForeColor : SystemColors.GrayText;
				brushArrow = new SolidBrush(arrowColor);
				Point[] pt = new Point[3];

				int m_small = 4;

				int stateOffset = state ? 1 : 0;
				int x = rectButton.Right - rectButton.Left - m_small;
				int y = rectButton.Bottom - rectButton.Top - m_small;
				int arrowCount = 0;
				int arrowSize = x / 3;
				int arrowArreall = arrowSize * 2 - 1;
				arrowCount = y / 3;

				if (y > x)
				{
					arrowCount = x / 3;
				}

				if (arrowArreall > y - 3)
				{
					arrowArreall = y - 3;
					arrowSize = arrowArreall / 2;
				}

				// The offset of 3 instead of 1 plus the extra arrowSize puts the tip on the
				// right-hand side of the centred triangle.
				pt[0].X = rectButton.Left + 3 + stateOffset + (x - arrowSize) / 2 + arrowSize;
				pt[0].Y = rectButton.Top + 2 + stateOffset + y / 2;
				pt[1].X = pt[0].X - arrowSize;
				pt[1].Y = pt[0].Y + arrowSize;
				pt[2].Y = pt[0].Y - arrowSize;
				pt[2].X = pt[1].X;
				pt[0].X = pt[0].X + (arrowCount - 2) / 2;
				pt[1].X = pt[1].X + (arrowCount - 2) / 2;
				pt[2].X = pt[2].X + (arrowCount - 2) / 2;
				g.FillPolygon(brushArrow, pt);
				pt[0].X = pt[0].X - (arrowCount - 2);
				pt[1].X = pt[1].X - (arrowCount - 2);
				pt[2].X = pt[2].X - (arrowCount - 2);

				g.FillPolygon(brushArrow, pt);
				brushArrow.Dispose();

			}

			/// <summary>
			/// Single right triangle with the same geometry as the first triangle of
			/// DrawRightRightArrow, without the spacing shift.
			/// </summary>
			void DrawRightArrow(Graphics g, Rectangle rectButton)
			{
				Point[] pt = new Point[3];
				int m_small = 4;
				int stateOffset = state ? 1 : 0;
				int x = rectButton.Right - rectButton.Left - m_small;
				int y = rectButton.Bottom - rectButton.Top - m_small;
				int arrowSize = x / 3;
				int arrowArreall = arrowSize * 2 - 1;

				if (arrowArreall > y - 3)
				{
					arrowArreall = y - 3;
					arrowSize = arrowArreall / 2;
				}

				pt[0].X = rectButton.Left + 3 + stateOffset + (x - arrowSize) / 2 + arrowSize;
				pt[0].Y = rectButton.Top + 2 + stateOffset + y / 2;
				pt[1].X = pt[0].X - arrowSize;
				pt[1].Y = pt[0].Y + arrowSize;
				pt[2].Y = pt[0].Y - arrowSize;
				pt[2].X = pt[1].X;
				Brush brushArrow;
				Color arrowColor = this.Enabled ? this.ForeColor : SystemColors.GrayText;
				brushArrow = new SolidBrush(arrowColor);
				g.FillPolygon(brushArrow, pt);
				brushArrow.Dispose();

			}

			/// <summary>
			/// Reuses the right-arrow geometry to place bars. For 40x24: pt0=(25,12), pt1=(17,20),
			/// pt2=(17,4). The bar rectMid is 16 high and 4 wide at x=23, and all points then move
			/// 2 left, giving a tip at 23 and a base at 15.
			/// </summary>
			void DrawPause(Graphics g, Rectangle rectButton)
			{
				int m_small = 4;
				Brush brushArrow;
				Color arrowColor = this.Enabled ? this.ForeColor : SystemColors.GrayText;
				brushArrow = new SolidBrush(arrowColor);
				int stateOffset = state ? 1 : 0;
				Point[] pt = new Point[3];
				int x = rectButton.Right - rectButton.Left - m_small;
				int y = rectButton.Bottom - rectButton.Top - m_small;
				Rectangle rectMid = new Rectangle(0, 0, 0, 0);
				int arrowSize = x / 3;
				int arrowArreall = arrowSize * 2 - 1;

				if (arrowArreall > y - 3)
				{
					arrowArreall = y - 3;
					arrowSize = arrowArreall / 2;
				}

				pt[0].X = rectButton.Left + 3 + stateOffset + (x - arrowSize) / 2 + arrowSize;
				pt[0].Y = rectButton.Top + 2 + stateOffset + y / 2;
				pt[1].X = pt[0].X - arrowSize;
				pt[1].Y = pt[0].Y + arrowSize;
				pt[2].Y = pt[0].Y - arrowSize;
				pt[2].X = pt[1].X;
				// The bar height equals the triangle height and the bar width is a quarter of it,
				// so the glyph scales with the button.
				rectMid.Height = pt[1].Y - pt[2].Y;
				rectMid.Width = (pt[1].Y - pt[2].Y) / 4;
				rectMid.X = pt[0].X - rectMid.Width / 2;
				rectMid.Y = pt[2].Y;
				pt[0].X = pt[0].X - rectMid.Width / 2;
				pt[1].X = pt[1].X - rectMid.Width / 2;
				pt[2].X = pt[2].X - rectMid.Width / 2;

				// Online draws two bars at the triangle's base and tip positions. Offline draws
				// the triangle with a bar at its tip.
				if (m_bOnline)
				{
					Rectangle tempMid = rectMid;
					g.FillRectangle(brushArrow, tempMid);
					tempMid.X = pt[1].X;
					g.FillRectangle(brushArrow, tempMid);

					Rectangle m_right = rectMid;
					Rectangle m_left = rectMid;
					m_left.X = pt[1].X;
					// Half of the gap beyond 5 px between the bars. With bars at 15..19 and
					// 23..27, this gives (4-5)/2, which truncates to 0, so the bars stay as they
					// are. A wider gap makes both bars grow towards each other until about 5 px
					// remain.
					int cIntersection = ((m_right.X - (m_left.X + m_left.Width)) - 5) / 2;
					if (cIntersection > 0)
					{
						m_left.Width += cIntersection;
						m_right.X -= cIntersection;
						m_right.Width += cIntersection;
					}
					g.FillRectangle(brushArrow, m_left);
					g.FillRectangle(brushArrow, m_right);
				}
				else
				{
					g.FillPolygon(brushArrow, pt);
					g.FillRectangle(brushArrow, rectMid);
				}
				brushArrow.Dispose();
			}

		}

		#endregion

		/// <summary>
		/// Created in InitializeComponent and disposed in Dispose when disposing is true.
		/// </summary>
		System.ComponentModel.Container components = null;

		/// <summary>
		/// The constructor argument of each button selects its glyph; AddControls attaches each
		/// button to its click handler.
		/// </summary>
		TrendTimeCommandButton m_btLeft = new TrendTimeCommandButton(1);
		TrendTimeCommandButton m_btLeftLeft = new TrendTimeCommandButton(2);
		TrendTimeCommandButton m_btRight = new TrendTimeCommandButton(3);
		TrendTimeCommandButton m_btRightRight = new TrendTimeCommandButton(4);
		TrendTimeCommandButton m_btPause = new TrendTimeCommandButton(5);
		/// <summary>
		/// Layout flag: OnPaint positions the children only while it is true, and
		/// SetTrendTimeControls clears it. Any change that affects layout must set it and call
		/// Invalidate.
		/// </summary>
		bool m_bRecalculate = true;


		// Control Time
		DateTimeIn m_DateTimeIn = new DateTimeIn();

		/// <summary>
		/// Shown only in ScrollBar mode; its value counts MinorAlignment steps past minTime, as
		/// computed by InitializeScrollBarValues.
		/// </summary>
		ScrollBar m_ScrollBar = new ScrollBar();
		/// <summary>
		/// Working rectangle for the DateTimeIn layout, copied from the interior rectangle on each
		/// layout pass.
		/// </summary>
		Rectangle m_rcDateTime = new Rectangle(0, 0, 0, 0);
		Rectangle m_rcButtonRegion = new Rectangle(0, 0, 0, 0);


		/// <summary>
		/// m_iScrollMulti is the number of whole Resolution spans in the archived range, and
		/// m_small is the number of MinorAlignment steps per Resolution. Both are set in
		/// InitializeScrollBarValues.
		/// </summary>
		int m_iScrollMulti = 1;
		/// <summary>
		/// The bounds start inverted so that the first archive file always replaces them; if both
		/// are still at their start values after the scan, no data was found.
		/// </summary>
		DateTime maxTime = DateTime.MinValue;
		DateTime minTime = DateTime.MaxValue;
		int m_small = 1;

		private ITrendChart _TrendChart = null;
		private ScrollBarProperties _ScrollBarProperties = new ScrollBarProperties();
		private DateTimeInProperties _DateTimeInProperties = new DateTimeInProperties();
		private TrendTimeDisplayModes _DisplayMode = TrendTimeDisplayModes.ScrollButtons;
		private ControlBorder _Border = new ControlBorder();
		private bool _SynchronizeScrollChange = false;
		/// <summary>
		/// Defaults of one minute and one hour; DoSynchronizeScrollChange overwrites both when
		/// SynchronizeScrollChange is on.
		/// </summary>
		private TimeSpan _SmallChange = new TimeSpan(0, 0, 1, 0, 0);
		private TimeSpan _LargeChange = new TimeSpan(0, 1, 0, 0, 0);

		/// <summary>
		/// Diese Methode initializiert die Anzeige
		/// </summary>
		public TrendTime()
		{
			// User-drawn, double-buffered, redrawn on resize, and able to show a transparent
			// background colour.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw,true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			// Border
			this._Border.ViewChanged += new System.EventHandler(this.Border_ViewChanged);

			// Add command buttons
			AddControls();

			// Add scroll bar
			InitScrollBar();

			// Add date time in
			InitDateTimeIn();

			// Ensures the first paint lays out the children of the default mode.
			m_bRecalculate = true;
		}

		/// <summary>
		/// Prepares the scroll bar while it is hidden. The range 0..100 holds until
		/// InitializeScrollBarValues computes one from the archives. Assigning m_ScrollBar lets the
		/// ScrollBarProperties object apply its settings to this shared scroll bar.
		/// </summary>
		internal void InitScrollBar()
		{
			m_ScrollBar.EndInit();

			this._ScrollBarProperties.m_ScrollBar = m_ScrollBar;
			m_ScrollBar.Location = new Point(_Border.CalculatedWidth, _Border.CalculatedWidth);
			m_ScrollBar.Size = new Size(Width - 2 * _Border.CalculatedWidth, Height - 2 * _Border.CalculatedWidth);
			m_ScrollBar.Maximum = 100;
			m_ScrollBar.Minimum = 0;
			m_ScrollBar.Type = ScrollBarTypes.HScrollBar;
			m_ScrollBar.Value = 0;
			m_ScrollBar.Enabled = true;
			m_ScrollBar.Visible = false;
			this._ScrollBarProperties.ShowEndButtons = true;
			this._ScrollBarProperties.ShowPageButtons = true;

			m_ScrollBar.Scroll += new ScrollEventHandler(this.m_ScrollBar_Scroll);


			this._ScrollBarProperties.ScrollBarPropertyChanged += new System.EventHandler(this.m_ScrollBarProperties_ScrollBarPropertyChanged);
		}

		/// <summary>
		/// Prepares the hidden date/time field with the current time; its Change event becomes a
		/// direct TimeScale.To assignment in DateTimeIn_Change.
		/// </summary>
		internal void InitDateTimeIn()
		{

			this._DateTimeInProperties.m_DateTimeIn = m_DateTimeIn;
			m_DateTimeIn.Value = System.DateTime.Now;
			m_DateTimeIn.BackColor = System.Drawing.SystemColors.Window;
			m_DateTimeIn.Visible = false;
			m_DateTimeIn.ShowEnter = false;
			m_DateTimeIn.ShowLeftRight = false;
			m_DateTimeIn.ShowUpDown = true;
			m_DateTimeIn.Enabled = true;
			m_DateTimeIn.EditControl = true;
			m_DateTimeIn.EndInit();

			m_DateTimeIn.Border.Style = BorderStyle.None;
			m_DateTimeIn.Change += new MelveLor.Forms.DateTimeInChangeEventHandler(this.DateTimeIn_Change);

			this._DateTimeInProperties.DateTimeInPropertyChanged += new System.EventHandler(this.m_DateTimeInProperties_DateTimeInPropertyChanged);
		}

		/// <summary>
		/// All seven children are added once; the layout only toggles their visibility and bounds.
		/// </summary>
		private void AddControls()
		{
			Controls.Add(m_btLeft);
			Controls.Add(m_btLeftLeft);
			Controls.Add(m_btRight);
			Controls.Add(m_btRightRight);
			Controls.Add(m_btPause);
			Controls.Add(m_DateTimeIn);
			Controls.Add(m_ScrollBar);

			m_btPause.Click += new System.EventHandler(this.btPause_Click);
			m_btLeft.Click += new EventHandler(this.btLeft_Click);
			m_btLeftLeft.Click += new EventHandler(this.btLeftLeft_Click);
			m_btRight.Click += new EventHandler(this.btRight_Click);
			m_btRightRight.Click += new EventHandler(this.btRightRight_Click);
		}

		/// <summary>
		/// Detaches every handler attached by the constructor, InitScrollBar, InitDateTimeIn and
		/// the TrendChart setter, including the three chart events when a chart is set.
		/// </summary>
		private void RemoveControls()
		{
			m_btPause.Click -= new System.EventHandler(this.btPause_Click);
			m_btLeft.Click -= new EventHandler(this.btLeft_Click);
			m_btLeftLeft.Click -= new EventHandler(this.btLeftLeft_Click);
			m_btRight.Click -= new EventHandler(this.btRight_Click);
			m_btRightRight.Click -= new EventHandler(this.btRightRight_Click);

			m_ScrollBar.Scroll -= new ScrollEventHandler(this.m_ScrollBar_Scroll);
			this._ScrollBarProperties.ScrollBarPropertyChanged -= new System.EventHandler(this.m_ScrollBarProperties_ScrollBarPropertyChanged);


			m_DateTimeIn.Change -= new MelveLor.Forms.DateTimeInChangeEventHandler(this.DateTimeIn_Change);
			this._DateTimeInProperties.DateTimeInPropertyChanged -= new System.EventHandler(this.m_DateTimeInProperties_DateTimeInPropertyChanged);
			this._Border.ViewChanged -= new System.EventHandler(this.Border_ViewChanged);

			if (_TrendChart != null)
			{
				_TrendChart.OnlineChanged -= new System.EventHandler(this.m_TrendChart_OnlineChanged);
				_TrendChart.FileChanged -= new System.EventHandler(this.m_TrendChart_FileChanged);
				_TrendChart.TimeChanged -= new System.EventHandler(this.m_TrendChart_TimeChanged);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Handlers are detached before the disposing check, so this happens on both dispose
			// paths.
			RemoveControls();

			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		#endregion

		#region Events Ovveride

		protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}

		/// <summary>
		/// After designer-driven initialization in run mode, a control that is not loading and has
		/// no chart is disabled. The step sizes are then synchronized with the chart's scale.
		/// </summary>
		protected override void OnEndInit()
		{
			base.OnEndInit();

			if (ProjectInfo.IsInRunMode && !m_bLoading && _TrendChart == null)
			{
				this.Enabled = false;
			}

			DoSynchronizeScrollChange();
		}

		/// <summary>
		/// DrawBorder takes rcBounds by reference and leaves the interior rectangle in it, which is
		/// then filled with BackColor and used for the layout.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;
			Rectangle rcBounds = new Rectangle(0, 0, Width, Height);
			_Border.DrawBorder(g, ref rcBounds);

			SolidBrush whiteBrush = new SolidBrush(this.BackColor);
			g.FillRectangle(whiteBrush, rcBounds);
			whiteBrush.Dispose();

			if (m_bRecalculate)
			{
				SetTrendTimeControls(g, rcBounds);
			}
		}

		/// <summary>
		/// Every child is hidden first so that only the current mode's controls remain visible
		/// after the layout.
		/// </summary>
		private void SetAllMemberControlsInvisible()
		{
			m_btLeft.Visible = false;
			m_btLeftLeft.Visible = false;
			m_btRight.Visible = false;
			m_btRightRight.Visible = false;
			m_btPause.Visible = false;
			m_DateTimeIn.Visible = false;
			m_ScrollBar.Visible = false;
		}

		/// <summary>
		/// Modify all member control sizes
		/// </summary>
		private void SetTrendTimeControls(Graphics g, Rectangle rcBounds)
		{
			m_rcDateTime = rcBounds;
			SetAllMemberControlsInvisible();

			switch (_DisplayMode)
			{
				case TrendTimeDisplayModes.DateTimeIn:
					m_rcDateTime.Width = rcBounds.Width;
					m_DateTimeIn.Location = new Point(m_rcDateTime.X, m_rcDateTime.Y);
					m_DateTimeIn.Width = m_rcDateTime.Width;
					m_DateTimeIn.Height = m_rcDateTime.Height;
					m_DateTimeIn.Visible = true;
					break;
				case TrendTimeDisplayModes.OnlineButton:
					m_btPause.Location = new Point(rcBounds.X, rcBounds.Y);
					m_btPause.Height = rcBounds.Height;
					m_btPause.Width = rcBounds.Width;
					m_btPause.Visible = true;
					if (_TrendChart != null)
					{
						m_btPause.Online = _TrendChart.TimeScale.Online;
					}
					break;
				case TrendTimeDisplayModes.ScrollBar:
					m_ScrollBar.Type = ScrollBarTypes.HScrollBar;
					m_ScrollBar.Location = new Point(_Border.CalculatedWidth, _Border.CalculatedWidth);
					m_ScrollBar.Size = new Size(Width - 2 * _Border.CalculatedWidth, Height - 2 * _Border.CalculatedWidth);
					if (_TrendChart != null)
					{
						bool foundFile = false;
						foreach (TrendCurve curve in _TrendChart.Curves)
						{
							// A curve with a non-empty FileName counts as archived data; the loop
							// stops at the first one found.
							if (curve.FileName != "")
							{
								foundFile = true;
								break;
							}
						}
						if (!foundFile && !this.DesignMode)
						{
							m_ScrollBar.Enabled = false;
						}
						else
						{
							m_ScrollBar.Enabled = true;
							if (_TrendChart.Curves.Count > 0)
							{
								// The range is computed only when the chart has curves and at
								// least one has a file, or when in the designer.
								InitializeScrollBarValues();
							}
						}
					}
					m_ScrollBar.Visible = true;
					m_ScrollBar.BringToFront();
					break;
				case TrendTimeDisplayModes.ScrollButtons:
					m_rcButtonRegion = rcBounds;
					SetButtons(g, m_rcButtonRegion);
					break;
			}

			m_bRecalculate = false;
		}

		/// <summary>
		/// Computes the scroll range from the union of MinTime/MaxTime over the archive files of
		/// all curves. It returns early in the designer, without a chart, or without data. When the
		/// chart is online, the bar is disabled. Otherwise To is moved to the start of the data and
		/// the range is set.
		/// </summary>
		private void InitializeScrollBarValues()
		{
			if (ProjectInfo.IsInDesignMode)
			{
				return;
			}

			if (_TrendChart == null)
			{
				return;
			}

			m_ScrollBar.Minimum = 0;

			maxTime = DateTime.MinValue;
			minTime = DateTime.MaxValue;

			foreach (TrendCurve curve in _TrendChart.Curves)
			{
				if (curve.FileName != "")
				{
					Archive archive = null;

					if (curve.Archive != "")
					{
						// The archive is looked up by name; a curve with an empty archive name
						// keeps null and is skipped.
						archive = TrendManager.Archives[curve.Archive];
					}

					if (archive != null && archive.Files[curve.FileName] != null)
					{
						DateTime tempMax = archive.Files[curve.FileName].MaxTime;
						DateTime tempMin = archive.Files[curve.FileName].MinTime;

						if (maxTime < tempMax)
						{
							maxTime = tempMax;
						}
						if (minTime > tempMin)
						{
							minTime = tempMin;
						}
						// Each archive object is disposed once its file's time bounds have been
						// read.
						archive.Dispose();
					}
				}
			}


			if (maxTime == DateTime.MinValue && minTime == DateTime.MaxValue)
			{
				return;
			}

			if (_TrendChart.TimeScale.Online)
			{
				m_ScrollBar.Enabled = false;
				return;
			}

			m_ScrollBar.Enabled = true;

			// Sets the initial end of the axis to minTime + Resolution - 2 * MinorAlignment. For a
			// 1 h resolution and 10 min alignment, this is minTime + 40 min.
			_TrendChart.TimeScale.To = minTime + _TrendChart.TimeScale.Resolution - (_TrendChart.TimeScale.MinorAlignment + _TrendChart.TimeScale.MinorAlignment);

			TimeSpan m_timeSpan = maxTime.Subtract(minTime);

			// If the data spans less than one Resolution, the range collapses to zero so the bar
			// cannot move.
			if (m_timeSpan.Ticks < _TrendChart.TimeScale.Resolution.Ticks)
			{
				m_ScrollBar.Maximum = 0;
				m_ScrollBar.Minimum = 0;
				m_ScrollBar.LargeChange = 0;
				m_ScrollBar.SmallChange = 0;
				return;
			}

			// Integer division truncates. A 5 h 30 min range with a 1 h resolution gives 5, and 1
			// h / 10 min gives m_small=6. LargeChange is then 6 and the range is -1..36.
			m_iScrollMulti = (int)(m_timeSpan.Ticks / _TrendChart.TimeScale.Resolution.Ticks);
			m_small = (int)(_TrendChart.TimeScale.Resolution.Ticks / _TrendChart.TimeScale.MinorAlignment.Ticks);

			m_ScrollBar.LargeChange = m_small;
			m_ScrollBar.SmallChange = 1;
			m_ScrollBar.Maximum = m_iScrollMulti * m_small + m_small;
			m_ScrollBar.Minimum = -1;
		}

		/// <summary>
		/// Maps a scroll position to the chart's end time: To = minTime + Resolution + val *
		/// MinorAlignment. For example, val 30 with a 1 h resolution and 10 min alignment gives
		/// minTime + 6 h. Exceptions from setting To are caught and ignored.
		/// </summary>
		private void ScrollTrendChart(int val)
		{

			if (ProjectInfo.IsInDesignMode)
			{
				return;
			}

			if (_TrendChart == null)
			{
				return;
			}

			if (_TrendChart.TimeScale.Online)
			{
				return;
			}


			try
			{
				_TrendChart.TimeScale.To = minTime + _TrendChart.TimeScale.Resolution + new TimeSpan(_TrendChart.TimeScale.MinorAlignment.Ticks * val);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Modify all member control sizes
		/// </summary>
		private void SetButtons(Graphics g, Rectangle rcBounds)
		{
			int x = rcBounds.Width / 5;

			m_btLeftLeft.Location = new Point(rcBounds.X, rcBounds.Y);
			m_btLeftLeft.Height = rcBounds.Height;
			m_btLeftLeft.Width = x;
			m_btLeftLeft.Visible = true;
			m_btLeft.Location = new Point(m_btLeftLeft.Right + 1, rcBounds.Y);
			m_btLeft.Height = rcBounds.Height;
			m_btLeft.Width = x;
			m_btLeft.Visible = true;

			m_btRight.Location = new Point(m_btLeft.Right + 1, rcBounds.Y);
			m_btRight.Height = rcBounds.Height;
			m_btRight.Width = x;
			m_btRight.Visible = true;

			m_btRightRight.Location = new Point(m_btRight.Right + 1, rcBounds.Y);
			m_btRightRight.Height = rcBounds.Height;
			m_btRightRight.Width = x;
			m_btRightRight.Visible = true;

			// Pause button
			m_btPause.Location = new Point(m_btRightRight.Right + 1, rcBounds.Y);
			m_btPause.Height = rcBounds.Height;
			m_btPause.Width = x;

			int intDiff;
			int intMultiWith;

			if (m_btPause.Width + m_btPause.Location.X < rcBounds.Right)
			{
				intDiff = (rcBounds.Right - (m_btPause.Width + m_btPause.Location.X));
				m_btPause.Width += intDiff;
			}
			else if (m_btPause.Width + m_btPause.Location.X > rcBounds.Right)
			{
				intMultiWith = (m_btPause.Width + m_btPause.Location.X) - rcBounds.Right;
				m_btPause.Width -= intMultiWith;
			}

			// Determine online or offline
			if (ProjectInfo.IsInRunMode)
			{
				if (_TrendChart != null)
				{
					m_btPause.Online = _TrendChart.TimeScale.Online;
				}
			}
			else
			{
				m_btPause.Online = false;
			}

			m_btPause.Visible = true;
		}

		#endregion

		#region New Controls

		[Category("Appearance")]
		[Description("Legt das Erscheinungsbild der Bildlaufleiste fest, wenn 'DisplayMode' auf 'ScrollBar' eingestellt ist")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ScrollBarProperties ScrollBarProperties
		{
			get
			{
				return this._ScrollBarProperties;
			}
			// Moves the change handler from the old properties object to the new one and points
			// the new object at the shared scroll bar; null is accepted and skips the wiring.
			set
			{
				if (this._ScrollBarProperties != null)
				{
					this._ScrollBarProperties.ScrollBarPropertyChanged -= new System.EventHandler(this.m_ScrollBarProperties_ScrollBarPropertyChanged);
				}
				this._ScrollBarProperties = value;
				if (this._ScrollBarProperties != null)
				{
					this._ScrollBarProperties.ScrollBarPropertyChanged += new System.EventHandler(this.m_ScrollBarProperties_ScrollBarPropertyChanged);
					this._ScrollBarProperties.m_ScrollBar = m_ScrollBar;
				}
				m_bRecalculate = true;
				Invalidate();
			}
		}

		/// <summary>
		/// Serialized only when the object differs from a fresh instance, according to
		/// ScrollBarProperties.Equals.
		/// </summary>
		private bool ShouldSerializeScrollBarProperties()
		{
			return !this._ScrollBarProperties.Equals(new ScrollBarProperties());
		}

		#endregion

		#region Properties

		[Category("Appearance")]
		[Description("Legt das Datums-/Zeitformatformat fest, wenn 'DisplayMode' auf 'DateTimeIn' eingestellt ist")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DateTimeInProperties DateTimeInProperties
		{
			get
			{
				return this._DateTimeInProperties;
			}
			// Replacing the object forces a layout pass on the next paint.
			set
			{
				this._DateTimeInProperties = value;
				this.m_bRecalculate = true;
				Invalidate();
			}
		}

		[Category("Appearance")]
		[Description("Legt die Darstellung der Bedienoberfläche fest\n")]
		public TrendTimeDisplayModes DisplayMode
		{
			get
			{
				return this._DisplayMode;
			}
			// An unchanged value returns early, so no relayout is triggered.
			set
			{
				if (this._DisplayMode == value)
				{
					return;
				}
				this._DisplayMode = value;
				this.m_bRecalculate = true;
				Invalidate();
			}
		}

		/// <summary>
		/// ScrollButtons is the default, matching the field initializer, so it is not serialized.
		/// </summary>
		private bool ShouldSerializeDisplayMode()
		{
			return !(this._DisplayMode == TrendTimeDisplayModes.ScrollButtons);
		}

		private void ResetDisplayMode()
		{
			this.DisplayMode = TrendTimeDisplayModes.ScrollButtons;
		}

		[Category("MelveLor")]
		[Description("Legt das 'TrendChart'-Steuerelement fest, dessen Zeitachse gesteuert werden soll")]
		public ITrendChart TrendChart
		{
			get
			{
				return this._TrendChart;
			}
			// A different chart takes over the three event subscriptions from the previous one. In
			// run mode, and when not loading, a null chart disables the control; any other case
			// enables it. Layout then reruns.
			set
			{
				if (this._TrendChart != value)
				{
					if (this._TrendChart != null)
					{
						this._TrendChart.OnlineChanged -= new System.EventHandler(this.m_TrendChart_OnlineChanged);
						this._TrendChart.FileChanged -= new System.EventHandler(this.m_TrendChart_FileChanged);
						this._TrendChart.TimeChanged -= new System.EventHandler(this.m_TrendChart_TimeChanged);
					}
					this._TrendChart = value;
					if (this._TrendChart != null)
					{
						this._TrendChart.OnlineChanged += new System.EventHandler(this.m_TrendChart_OnlineChanged);
						this._TrendChart.FileChanged += new System.EventHandler(this.m_TrendChart_FileChanged);
						this._TrendChart.TimeChanged += new System.EventHandler(this.m_TrendChart_TimeChanged);
					}

					if (ProjectInfo.IsInRunMode && !m_bLoading && _TrendChart == null)
					{
						this.Enabled = false;
					}
					else
					{
						this.Enabled = true;
					}

					m_bRecalculate = true;
					Invalidate();
				}
			}
		}

 		[Category("Appearance")]
		[Description("Umrandung des Steuerelementes")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ControlBorder Border
		{
			get
			{
				return this._Border;
			}
		}

		/// <summary>
		/// Compares five border properties with those of a fresh ControlBorder; when all match,
		/// nothing is written by the designer.
		/// </summary>
		private bool ShouldSerializeBorder()
		{
			ControlBorder f = new ControlBorder();
			if (_Border.Color1 == f.Color1 &&
				_Border.Color2 == f.Color2 &&
				_Border.Color3 == f.Color3 &&
				_Border.Style == f.Style &&
				_Border.Width == f.Width)
			{
				return false;
			}
			return true;
		}

		[Category("Behavior")]
		[Description("Legt das Intervall für den normalen Vor-/Rücklauf fest")]
		public TimeSpan SmallChange
		{
			get
			{
				return this._SmallChange;
			}
			set
			{
				this._SmallChange = value;
			}
		}

		/// <summary>
		/// Not serialized while synchronization is on, because DoSynchronizeScrollChange overwrites
		/// the value from the chart.
		/// </summary>
		private bool ShouldSerializeSmallChange()
		{
			return !this._SynchronizeScrollChange;
		}

		[Category("Behavior")]
		[Description("Legt das Intervall für den schnellen Vor-/Rücklauf fest")]
		public TimeSpan LargeChange
		{
			get
			{
				return this._LargeChange;
			}
			set
			{
				this._LargeChange = value;
			}
		}

		private bool ShouldSerializeLargeChange()
		{
			return !this._SynchronizeScrollChange;
		}

		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Synchronisiert das Scrollen (Eigenschaften LargeChange und SmallChange) mit der Zeitskala des TrendCharts")]
		public bool SynchronizeScrollChange
		{
			get
			{
				return this._SynchronizeScrollChange;
			}
			// Turning the flag on recomputes both step sizes immediately from the chart's current
			// scale.
			set
			{
				this._SynchronizeScrollChange = value;
				this.DoSynchronizeScrollChange();
			}
		}

		#endregion

		#region Event Handling

		/// <summary>
		///  Border view changed event
		/// </summary>
		private void Border_ViewChanged(object sender, System.EventArgs e)
		{
			m_bRecalculate = true;
			Invalidate();
		}

		/// <summary>
		/// Toggles the chart between online and offline.
		/// </summary>
		private void btPause_Click(object sender, System.EventArgs e)
		{
			if (_TrendChart == null)
			{
				return;
			}

			if (_TrendChart.TimeScale.Online)
			{
				_TrendChart.TimeScale.Online = false;
				return;
			}

			_TrendChart.TimeScale.Online = true;
		}

		/// <summary>
		/// Switches the chart offline if needed, then moves the end time back by SmallChange.
		/// </summary>
		private void btLeft_Click(object sender, System.EventArgs e)
		{
			if (_TrendChart == null)
			{
				return;
			}
			if (_TrendChart.TimeScale.Online)
			{
				_TrendChart.TimeScale.Online = false;
			}

			_TrendChart.TimeScale.To -= this._SmallChange;
		}

		/// <summary>
		/// Same pattern as btLeft_Click, but moves back by LargeChange.
		/// </summary>
		private void btLeftLeft_Click(object sender, System.EventArgs e)
		{
			if (_TrendChart == null)
			{
				return;
			}
			if (_TrendChart.TimeScale.Online)
			{
				_TrendChart.TimeScale.Online = false;
			}

			_TrendChart.TimeScale.To -= this._LargeChange;
		}

		/// <summary>
		/// Same pattern, moving the end time forward by SmallChange.
		/// </summary>
		private void btRight_Click(object sender, System.EventArgs e)
		{
			if (_TrendChart == null)
			{
				return;
			}
			if (_TrendChart.TimeScale.Online)
			{
				_TrendChart.TimeScale.Online = false;
			}

			_TrendChart.TimeScale.To += this._SmallChange;
		}

		/// <summary>
		/// Same pattern, moving the end time forward by LargeChange.
		/// </summary>
		private void btRightRight_Click(object sender, System.EventArgs e)
		{
			if (_TrendChart == null)
			{
				return;
			}
			if (_TrendChart.TimeScale.Online)
			{
				_TrendChart.TimeScale.Online = false;
			}

			_TrendChart.TimeScale.To += this._LargeChange;
		}

		/// <summary>
		/// Each entered value switches the chart offline and becomes the axis end time.
		/// </summary>
		private void DateTimeIn_Change(object sender, MelveLor.Forms.DateTimeInChangeEventArgs e)
		{
			if (_TrendChart == null)
			{
				return;
			}

			_TrendChart.TimeScale.Online = false;
			_TrendChart.TimeScale.To = e.Value;
		}

		/// <summary>
		/// Ignored in the designer, while loading, or without a chart; otherwise switches the chart
		/// offline and maps the new scroll position to an end time.
		/// </summary>
		private void m_ScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			if (ProjectInfo.IsInDesignMode)
			{
				return;
			}

			if (m_bLoading)
			{
				return;
			}

			if (_TrendChart == null)
			{
				return;
			}

			_TrendChart.TimeScale.Online = false;
			ScrollTrendChart(e.NewValue);
		}

		/// <summary>
		/// Runs a layout with a small fixed rectangle straight away, then marks the control dirty
		/// so the next paint lays it out with the actual interior rectangle.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);

			// Need this to recalculate CalculatedWidth
			using (Graphics g = CreateGraphics())
			{
				SetTrendTimeControls(g, new System.Drawing.Rectangle(2, 2, 10, 10));
			}

			m_bRecalculate = true;
			Invalidate();
		}

		private void m_DateTimeInProperties_DateTimeInPropertyChanged(object sender, System.EventArgs e)
		{
			Invalidate();
		}

		private void m_ScrollBarProperties_ScrollBarPropertyChanged(object sender, System.EventArgs e)
		{
			Invalidate();
		}


		/// <summary>
		/// ScrollBar mode recomputes the scroll range directly. The button modes only repaint,
		/// since m_bRecalculate is not set here. DateTimeIn needs nothing.
		/// </summary>
		private void Reinitialize()
		{
			switch (_DisplayMode)
			{
				case TrendTimeDisplayModes.OnlineButton:
					Invalidate();
					break;
				case TrendTimeDisplayModes.ScrollBar:
					InitializeScrollBarValues();
					break;
				case TrendTimeDisplayModes.ScrollButtons:
					Invalidate();
					break;
				case TrendTimeDisplayModes.DateTimeIn:
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// The pause glyph follows the chart's online state in every mode before the mode-specific
		/// refresh runs.
		/// </summary>
		private void m_TrendChart_OnlineChanged(object sender, System.EventArgs e)
		{
			if (_TrendChart != null)
			{
				m_btPause.Online = _TrendChart.TimeScale.Online;
			}

			Reinitialize();
		}

		/// <summary>
		/// A changed archive file can alter the data range, so the scroll range is recomputed in
		/// ScrollBar mode.
		/// </summary>
		private void m_TrendChart_FileChanged(object sender, System.EventArgs e)
		{
			Reinitialize();
		}

		private void SetScrollBarValue()
		{
		}

		/// <summary>
		/// Each time-axis change resynchronizes the step sizes when SynchronizeScrollChange is on.
		/// </summary>
		private void m_TrendChart_TimeChanged(object sender, System.EventArgs e)
		{
			if (_TrendChart == null)
			{
				return;
			}

			if (_DisplayMode == TrendTimeDisplayModes.ScrollBar && !_TrendChart.TimeScale.Online)
			{
				SetScrollBarValue();
			}
			
			DoSynchronizeScrollChange();
		}

		/// <summary>
		/// Runs only in ScrollButtons mode with synchronization on. SmallChange becomes
		/// MajorAlignment, and LargeChange becomes the span from the first to the last major scale
		/// point; majors at 10:00, 11:00 and 12:00 give 2 h. Each scale point is cast to
		/// ScaleDateTimePoint.
		/// </summary>
		private void DoSynchronizeScrollChange()
		{
			if (_TrendChart != null && _DisplayMode == TrendTimeDisplayModes.ScrollButtons && _SynchronizeScrollChange)
			{
				_SmallChange = _TrendChart.TimeScale.MajorAlignment;

				ScaleDateTimePoint dateTimePointBegin = new ScaleDateTimePoint();
				int iMajorOffset;
				for (iMajorOffset = 0; iMajorOffset < _TrendChart.TimeScale.PrimaryScaleImpl.ScalePoints.Count; iMajorOffset++)
				{
					ScaleDateTimePoint dateTimePoint = (ScaleDateTimePoint)_TrendChart.TimeScale.PrimaryScaleImpl.ScalePoints[iMajorOffset];
					if (dateTimePoint.Major)
					{
						dateTimePointBegin = dateTimePoint;
						break;
					}
				}

				ScaleDateTimePoint dateTimePointEnd = new ScaleDateTimePoint();
				for (iMajorOffset = _TrendChart.TimeScale.PrimaryScaleImpl.ScalePoints.Count - 1; iMajorOffset >= 0; iMajorOffset--)
				{
					ScaleDateTimePoint dateTimePoint = (ScaleDateTimePoint)_TrendChart.TimeScale.PrimaryScaleImpl.ScalePoints[iMajorOffset];
					if (dateTimePoint.Major)
					{
						dateTimePointEnd = dateTimePoint;
						break;
					}
				}

				_LargeChange = dateTimePointEnd.Value - dateTimePointBegin.Value;
			}
		}

		#endregion

		#region EventAgent

		/// <summary>
		/// The only supported event agent is InputControlEventAgent.
		/// </summary>
		public override Type[] GetSupportedEventAgents()
		{
			Type[] supportedEventAgents = new Type[1];

			supportedEventAgents[0] = typeof(InputControlEventAgent);

			return supportedEventAgents;
		}

		#endregion

		#region IRaldeRenControl Members

		/// <summary>
		/// Click is reported as the default event.
		/// </summary>
		public override string GetDefaultEvent()
		{
			return "Click";
		}

		#endregion
	}
}
