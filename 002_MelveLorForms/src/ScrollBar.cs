/*
 * Draws and runs a scroll bar control with its own painted arrow buttons, optional page and
 * jump-to-end buttons, large-change track areas and a draggable thumb, in vertical or horizontal
 * layout. CalcRects turns the range, LargeChange, the button options and the control size into
 * button rectangles, a thumb length and a value-per-pixel factor. OnPaint then places the thumb
 * from the current value and sizes the track areas around it, so mouse hit tests use rectangles
 * from the last layout and paint. OnMouseDown changes the value and arms a timer that repeats
 * steps while a button is held, OnMouseMove turns thumb drags back into a value, and OnMouseUp
 * clears every pressed flag. The highest value that can be reached is maximum - thumbVal.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms
{
	[Description("Bildlaufleiste mit vergrößerbaren Bedienelementen ")]
	[DefaultEvent("ValueChanged")]
	[Designer("MelveLor.Forms.Design.ScrollBarDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	[DefaultProperty("Value")]
	public class ScrollBar : MelveLor.Forms.Internals.ControlBase
	{
		/// <summary>
		/// Step markers for the shared timer: the first tick after a press runs the start-delay
		/// step, and every later tick runs the repeating scroll step.
		/// </summary>
		private const int SID_STARTDELAY = 42;
		private const int SID_SCROLL = 43;
		/// <summary>
		/// Delay in milliseconds before a held button starts repeating; after that the timer runs
		/// at AutoScrollRate.
		/// </summary>
		private const int AUTOSCROLL_STARTDELAY = 250;


		private ScrollBarTypes scrollBarType = ScrollBarTypes.VScrollBar;
		private ScrollBarStyles scrollBarStyle;
		private int minimum;
		private int maximum = 100;
		private int largeChange = 10;
		private int smallChange = 1;
		private int autoScrollRate = 50;
		/// <summary>
		/// Current position; the mouse handlers and the Value setter keep it between minimum and
		/// maximum - thumbVal.
		/// </summary>
		private int scValue;
		/// <summary>
		/// Length of each button along the scroll axis; 0 makes CalcRects use the bar's thickness,
		/// which gives square buttons.
		/// </summary>
		private int arrowButtonSize;
		private bool thumbActive = true;

		/// <summary>
		/// When true, an arrow button is drawn pushed while the value sits at that button's limit.
		/// </summary>
		private bool downWhenDisabled;
		private bool btnDecPressed, btnIncPressed, btnThumbPressed;
		private bool largeChangeDecPressed, largeChangeIncPressed;
		/// <summary>
		/// Set while a large-change press is held and the pointer is still inside the pressed track
		/// area; OnPaint fills that area black only then.
		/// </summary>
		private bool mouseInRectLargeChange;

		/// <summary>
		/// Hit and paint rectangles rebuilt by CalcRects; the two large-change areas get their
		/// length along the axis only in OnPaint.
		/// </summary>
		private Rectangle rectButtonInc, rectButtonDec, rectLChangeInc, rectLChangeDec, rectThumb;
		/// <summary>
		/// btnHeight is each button's length along the axis in both orientations. thumbSpace is the
		/// track length left after the buttons, and relThumbSpace is the distance the thumb can
		/// travel. corr is the offset of the grip point inside the thumb, and thumbVal is the part
		/// of the range the thumb covers.
		/// </summary>
		private int btnHeight, thumbSpace, relThumbSpace, corr, thumbVal;
		/// <summary>
		/// Value units per pixel of thumb travel, or 0 when there is no range or no room to move.
		/// </summary>
		private double valuePerPixel;

		private System.Windows.Forms.Timer timer;
		/// <summary>
		/// Which timer step runs on the next tick, either SID_STARTDELAY or SID_SCROLL.
		/// </summary>
		private int currentStep;
		/// <summary>
		/// Set by OnMouseMove when a drag reaches or leaves an end value; OnPaint resets it.
		/// </summary>
		private bool endPos;

		/// <summary>
		/// Pointer position at the thumb press; a drag that strays far outside the control snaps
		/// the thumb back to it.
		/// </summary>
		private Point ptOld;
		/// <summary>
		/// Value before the current mouse or timer action, compared afterwards to decide whether a
		/// repaint and events follow.
		/// </summary>
		private int scValueOld;

		internal bool listViewBaseMember;
		/// <summary>
		/// Makes OnEndInit remove the Selectable style.
		/// </summary>
		internal bool listview;

		/// <summary>
		/// Optional page and jump-to-end button rectangles; they stay zero-sized while their option
		/// is off.
		/// </summary>
		private Rectangle m_rectButtonPageInc, m_rectButtonPageDec, m_rectButtonSetTop, m_rectButtonSetBottom;
		private bool m_ButtonIncDecPage;
		private bool m_ButtonTopBottom;
		/// <summary>
		/// Buttons counted for layout: 2 arrow buttons, plus 2 for end buttons, plus 2 for page
		/// buttons, so 2, 4 or 6, with half of them at each end.
		/// </summary>
		private int m_iButtonCount = 2;

		/// <summary>
		/// Arrow variants for the line-drawn XP-style arrows: one chevron, two stacked chevrons, or
		/// one chevron with an end bar.
		/// </summary>
		internal enum XPStyleArrowType
		{
			Single,
			Double,
			SingleEnd
		}

		/// <summary>
		/// Type reported in Scroll events; the last mouse down chooses it and a left-button release
		/// sets it to EndScroll.
		/// </summary>
		private ScrollEventType scrollEventType;
		/// <summary>
		/// Delegate instances bound to OnValueChanged and OnScroll, created once in the
		/// constructor.
		/// </summary>
		private AsyncDelegateOnValueChanged asyncDelegateOnValueChanged;
		private AsyncDelegateOnScroll asyncDelegateOnScroll;

		public ScrollBar() : base()
		{
			// Styles setzen
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			// Komponente initialisieren
			InitializeComponent();

			// Standardeinstellungen vornehmen
			BackColor = SystemColors.ScrollBar;

			// All layout rectangles start empty; CalcRects gives them real positions in OnEndInit,
			// on resize and when a layout property changes.
			rectButtonInc = Rectangle.Empty;
			rectButtonDec = Rectangle.Empty;
			rectThumb = Rectangle.Empty;
			rectLChangeInc = Rectangle.Empty;
			rectLChangeDec = Rectangle.Empty;
			m_rectButtonPageInc = Rectangle.Empty;
			m_rectButtonPageDec = Rectangle.Empty;
			m_rectButtonSetTop = Rectangle.Empty;
			m_rectButtonSetBottom = Rectangle.Empty;

			// One timer serves every held button, and its Tick handler picks the step from
			// currentStep.
			timer = new System.Windows.Forms.Timer();
			timer.Tick += new EventHandler(this.OnTimerTick);

			asyncDelegateOnValueChanged = new AsyncDelegateOnValueChanged(this.OnValueChanged);
			asyncDelegateOnScroll = new AsyncDelegateOnScroll(this.OnScroll);
		}

		#region "Grundfunktionalität"
		protected override void OnBeginInit()
		{
			base.OnBeginInit (); // let the base class handle this
		}

		protected override void OnEndInit()
		{			
			// The base flag guard means layout and selectability are set up once only, and
			// CalcRects runs before the base class finishes initialisation.
			if (!this.m_bInitialized)
			{
				if (listview)
				{
					// A scroll bar that belongs to a list view can't take focus.
					SetStyle(ControlStyles.Selectable, false);
				}

				this.CalcRects();

				base.OnEndInit (); // let the base class handle this
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The timer is stopped and unhooked before disposal so that no Tick reaches a disposed
			// control.
			timer.Enabled = false;
			timer.Tick -= new EventHandler(this.OnTimerTick);
			timer.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Legt fest, ob die Pfeiltasten sichtbar sein sollen, die über
		/// 'LargeChange' gesteuert den Bildlaufbereiches nach oben oder unten steuern 
		/// </summary>
		[Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(false)]
		[Description("Legt fest, ob die Pfeiltasten sichtbar sein sollen, die über 'LargeChange' gesteuert den Bildlaufbereiches nach oben oder unten steuern\n")]
		public bool ShowPageButtons
		{
			get
			{
				return m_ButtonIncDecPage;
			}
			set
			{
				// The layout is rebuilt only on a real change, because page buttons take two more
				// button lengths from the track.
				if (m_ButtonIncDecPage != value)
				{
					m_ButtonIncDecPage = value;
					CalcRects();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Legt fest, ob die Pfeiltasten sichtbar sein sollen, die zum Anfang, bzw. zum Ende des Bildlaufbereiches steuern
		/// </summary>
		[Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(false)]
		[Description("Legt fest, ob die Pfeiltasten sichtbar sein sollen, die zum Anfang, bzw. zum Ende des Bildlaufbereiches steuern")]
		public bool ShowEndButtons
		{
			get
			{
				return m_ButtonTopBottom;
			}
			set
			{
				// Turning the end buttons on or off changes m_iButtonCount by two and so the track
				// length, which is why CalcRects runs.
				if (m_ButtonTopBottom != value)
				{
					m_ButtonTopBottom = value;
					CalcRects();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Legt die Hintergrundfarbe der Pfeiltasten an den Enden der
		/// Bildlaufleiste fest 
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), Category("Appearance"), 
			DefaultValue(typeof(Color), "Control"), Description("Legt die Hintergrundfarbe der Pfeiltasten an den Enden der Bildlaufleiste fest")]
		public Color BackColorButton
		{
			get
			{
				return m_ButtonBackColor;
			}
			set
			{
				// Color changes only repaint; the layout stays as it is.
				m_ButtonBackColor = value;
				Invalidate();
			}
		}
		private Color m_ButtonBackColor		= SystemColors.Control;

		/// <summary>
		/// Legt die Farbe der Pfeilsymbole auf den Pfeiltasten an den Enden
		/// der Bildlaufleiste fest 
		/// </summary>
		[Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), 
			DefaultValue(typeof(Color), "ControlText"), Description("Legt die Farbe der Pfeilsymbole auf den Pfeiltasten an den Enden der Bildlaufleiste fest")]
		public Color ForeColorButton
		{
			get
			{
				return m_ButtonForeColor;
			}
			set
			{
				m_ButtonForeColor = value;
				Invalidate();
			}
		}
		private Color m_ButtonForeColor		= SystemColors.ControlText;

		/// <summary>
		/// Legt die Farbe der Pfeilsymbole auf den Pfeiltasten an den Enden
		/// der Bildlaufleiste fest wenn die Bildlaufleiste nicht aktiv ist 
		/// </summary>
		[Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), 
			DefaultValue(typeof(Color), "GrayText"), Description("Legt die Farbe der Pfeilsymbole auf den Pfeiltasten an den Enden der Bildlaufleiste fest, wenn die Bildlaufleiste nicht aktiv ist")]
		public Color ForeColorButtonDisabled
		{
			get
			{
				return m_ButtonForeColorDisabled;
			}
			set
			{
				m_ButtonForeColorDisabled = value;
				Invalidate();
			}
		}
		private Color m_ButtonForeColorDisabled = SystemColors.GrayText;

		/// <summary>
		/// Legt die Hintergrundfarbe des Positionierungszeiger (Thumb) an den
		/// Enden der Bildlaufleiste fest 
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), Category("Appearance"), 
			DefaultValue(typeof(Color), "Control"), Description("Legt die Hintergrundfarbe des Positionierungszeiger (Thumb) an den Enden der Bildlaufleiste fest\n")]
		public Color BackColorThumb
		{
			get
			{
				return m_ThumbButtonColor;
			}
			set
			{
				m_ThumbButtonColor = value;
				Invalidate();
			}
		}
		private Color m_ThumbButtonColor = SystemColors.Control;


		[DefaultValue(typeof(Color), "Control"), Description("Legt die Hintergrundfarbe der Positionierungsleiste fest")]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}

		[Category("Behavior"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(1), Description("Legt das Raster für die normale Bewegung fest")]
		public int SmallChange
		{
			get
			{
				return smallChange;
			}
			set
			{
				// Negative or unchanged values are ignored. Once loading is over, a small change
				// larger than LargeChange is cut to it, so LargeChange 10 and SmallChange 15 leave
				// 10. While loading, the value is kept as given and no layout runs.
				if (smallChange != value && value >= 0)
				{
					smallChange = value;
					if (!m_bLoading)
					{
						if (value > largeChange)
							smallChange = largeChange;
						CalcRects();
						Invalidate();
					}
				}
			}
		}

		[Category("Behavior"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(10), Description("Legt das Raster für die beschleunigte Bewegung fest")]
		public int LargeChange
		{
			get
			{
				return this.largeChange;
			}
			set
			{
				// Negative values are ignored. Once loading is over, SmallChange is pulled down so
				// it never exceeds LargeChange, and CalcRects recomputes thumbVal, which is
				// LargeChange - 1 when the range is wide enough.
				if (largeChange != value && value >= 0)
				{
					largeChange = value;
					if (!m_bLoading)
					{
						if (value < smallChange)
							smallChange = largeChange;
						CalcRects();
						Invalidate();
					}
				}

			}
		}

		[Category("Behavior"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(100), Description("Legt den Wert der Maximalposition fest")]
		public int Maximum
		{
			get
			{
				return maximum;
			}
			set
			{
				// Lowering Maximum below Minimum pulls Minimum down with it, and the value is
				// pulled to at most the new maximum. The tighter limit maximum - thumbVal is
				// applied again only by later moves or by the Value setter.
				if (maximum != value)
				{
					maximum = value;
					if (!m_bLoading)
					{
						if (value < minimum)
							minimum = value;
						if (scValue > value)
							scValue = value;
						CalcRects();
						Invalidate();
					}
				}
			}
		}

		[Category("Behavior"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(0), Description("Legt den Wert der Value-Eigenschaft fest, bei dem der Positionierungszeiger auf der Minimalposition steht")]
		public int Minimum
		{
			get
			{
				return minimum;
			}
			set
			{
				if (minimum != value)
				{
					// Raising Minimum above Maximum lifts Maximum too, and a value below the new
					// minimum is raised to it.
					minimum = value;
					if (!m_bLoading)
					{
						if (value > maximum)
							maximum = value;
						if (scValue < value)
							scValue = value;
						CalcRects();
						Invalidate();
					}
				}
			}
		}

		[Description("Gibt den aktuellen Positionswert zurück oder legt ihn fest"), Category("Behavior"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int Value
		{
			get
			{
				return scValue;
			}
			set
			{
				scValue = value;

				// The value is clamped to the reachable range: with Maximum 100 and LargeChange
				// 10, thumbVal is 9, so 120 becomes 91. The lower bound is checked last, so it
				// wins when maximum - thumbVal falls below minimum.
				if (scValue >= maximum - thumbVal)
					scValue = maximum - thumbVal;
				if (scValue < minimum)
					scValue = minimum;

				// ValueChanged fires on every assignment, even when the clamped value equals the
				// old one; Scroll is not raised here.
				Invalidate();

				OnValueChanged( EventArgs.Empty );
			}
		}

		[Category("Behavior"), DefaultValue(50), Description("Legt die Verzögerung bei der Bedienung durch eine gehaltene Maustaste fest")]
		public int AutoScrollRate
		{
			get
			{
				return autoScrollRate;
			}
			set
			{
				// Values outside 0 to 10000 milliseconds are ignored. A rate of 0 turns repeat
				// off, because mouse downs start the timer only when the rate is above zero.
				if (value >= 0 && value <= 10000)
					autoScrollRate = value;
			}
		}

		[Description("Legt die Abmessungen der Pfeiltasten fest"), DefaultValue(0), Category("Behavior")]
		public int ArrowButtonSize
		{
			get
			{
				return arrowButtonSize;
			}
			set
			{
				// Negative sizes are ignored; 0 selects buttons as long as the bar is thick.
				if (arrowButtonSize != value && value >= 0)
				{
					arrowButtonSize = value;
					if (!m_bLoading)
					{
						CalcRects();
						Invalidate();
					}
				}
			}
		}

		[Category("Behavior"), Description("Legt fest, ob die Bedienung über Positionsleiste oder Positionierungszeiger erlaubt sind"), DefaultValue(true)]
		public bool ThumbActive
		{
			get
			{
				return thumbActive;
			}
			set
			{
				// When false, clicks on the thumb are ignored and DrawThumb paints it as a flat
				// box.
				thumbActive = value;
				if (!m_bLoading)
				{
					CalcRects();
					Invalidate();
				}
			}
		}

		[Category("Behavior"), Description("Legt die Ausrichtung des Steuerelementes fest")]
		public ScrollBarTypes Type
		{
			get
			{
				return scrollBarType;
			}
			set
			{
				// A change of orientation needs a full relayout, because every rectangle changes
				// its axis.
				scrollBarType = value;
				if (!m_bLoading)
				{
					CalcRects();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Designer pair: Type is written to code only when it differs from VScrollBar, and the
		/// reset restores VScrollBar.
		/// </summary>
		private bool ShouldSerializeType()
		{
			return scrollBarType != ScrollBarTypes.VScrollBar;
		}

		private void ResetType()
		{
			Type = ScrollBarTypes.VScrollBar;
		}

		[Category("Behavior"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(ScrollBarStyles.Touch), Description("Bestimmt das Aussehen der Bildlaufleiste")]
		public ScrollBarStyles Style
		{
			get
			{
				return scrollBarStyle;
			}
			set
			{
				// Only the Touch style is handled by the paint helpers below; for other styles the
				// thumb and the two arrow buttons are not painted.
				scrollBarStyle = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Tritt auf wenn der Inhalt der <see cref="Value"/>-Eigenschaft
		/// geändert hat
		/// </summary>
		[Description("Wird ausgelöst, wenn sich der Wert der Value-Eigenschaft geändert hat")]
		[Category("Action")]
		public event EventHandler ValueChanged;

		private delegate void AsyncDelegateOnValueChanged( EventArgs e );

		/// <summary>
		/// Raises ValueChanged with this control as sender, if there are subscribers.
		/// </summary>
		private void OnValueChanged(EventArgs e)
		{
			if (this.ValueChanged != null)
				this.ValueChanged(this, e);
		}

		private delegate void AsyncDelegateOnScroll(ScrollEventArgs e);
		/// <summary>
		/// Tritt auf, wenn der Positionierungszeiger (Thumb) der Bildlaufleiste bewegt wird
		/// </summary>
		[Description("Wird ausgelöst, wenn der Positionierungszeiger bewegt wurde")]
		[Category("Action")]
		public event ScrollEventHandler Scroll;

		/// <summary>
		/// Raises Scroll with this control as sender, if there are subscribers.
		/// </summary>
		private void OnScroll(ScrollEventArgs e)
		{
			if (this.Scroll != null)
				this.Scroll(this, e);
		}

		[Description("Wird ausgelöst, bevor die Anzeige der Laufleiste um den in der Eigenschaft 'SmallChange' angegebenen Wert vergrößert wird"), Category("Action")]
		public event EventHandler BeforeSmallIncrement;

		/// <summary>
		/// Raised from OnMouseDown before the step is applied, so handlers still see the old Value.
		/// </summary>
		private void OnBeforeSmallIncrement()
		{
			if (this.BeforeSmallIncrement != null)
				this.BeforeSmallIncrement(this, new EventArgs());
		}

		[Category("Action")]
		[Description("Wird ausgelöst, bevor die Anzeige der Laufleiste um den in der Eigenschaft 'SmallChange' angegebenen Wert verringert wird")]
		public event EventHandler BeforeSmallDecrement;

		private void OnBeforeSmallDecrement()
		{
			if (this.BeforeSmallDecrement != null)
				this.BeforeSmallDecrement(this, new EventArgs());
		}

		public override string ToString()
		{
			// Adds the range and the current value to the base description.
			return base.ToString() + ", Minimum: " + Minimum + ", Maximum: " + Maximum + ", Value: " + Value;
		}

		public override System.Type[] GetSupportedEventAgents()
		{
			// Tells the base class which event agent types this control supports;
			// InputControlEventAgent is the only one listed.
			return new System.Type[] { typeof(InputControlEventAgent) };
		}

		public override string GetDefaultEvent()
		{
			// Gives Click as the default event name through the base class method.
			return "Click";
		}

		#endregion

		#region "Eventhandling"
		/// <summary>
		/// Press flags for the end and page buttons. OnMouseDown sets them, OnMouseUp clears them,
		/// and the painting code reads them only for the pushed look.
		/// </summary>
		bool m_btnSetTopPressed		= false;
		bool m_btnSetBottomPressed	= false;
		bool m_btnPageIncPressed	= false;
		bool m_btnPageDecPressed	= false;

		/// <summary>
		/// Each tick first records the value, so only a real change leads to a repaint and events.
		/// The start-delay step only switches the interval from 250 ms to AutoScrollRate. The
		/// scroll step repeats the held action only while the pointer is still over the pressed
		/// area, so moving off a button pauses repeating without ending the press.
		/// </summary>
		private void OnTimerTick(object sender, EventArgs e)
		{
			bool bSendEvent = true;
			scValueOld = scValue;

			switch (currentStep)
			{
				case SID_STARTDELAY:
					timer.Enabled = false;
					currentStep = SID_SCROLL;
					timer.Interval = autoScrollRate;
					timer.Enabled = true;
					break;

				case SID_SCROLL:
					// The pointer position is read live, because a Tick carries no mouse data.
					Point pt = PointToClient(Control.MousePosition);
					if (btnIncPressed && rectButtonInc.Contains(pt.X, pt.Y))
					{
						// At the upper limit no event follows, even though the step and clamp
						// below still run.
						if (scValue == (maximum - thumbVal))
						{
							// der Wert hat sich nicht geändert, ScrollEvent unterbinden
							bSendEvent = false;
						}
						// The value steps by SmallChange and is then clamped: value 88, limit 91
						// and SmallChange 5 give 93, which ends at 91.
						if (scValue < (maximum - thumbVal))
							scValue += smallChange;
						if (scValue > (maximum - thumbVal))
							scValue = maximum - thumbVal;
					}

					if (btnDecPressed && rectButtonDec.Contains(pt.X, pt.Y))
					{
						if (scValue == minimum)
						{
							// der Wert hat sich nicht geändert, ScrollEvent unterbinden
							bSendEvent = false;
						}
						if (scValue > minimum)
							scValue -= smallChange;
						if (scValue < minimum)
							scValue = minimum;
					}

					// A large-change repeat needs the pointer inside the track area. Leaving it
					// clears mouseInRectLargeChange, which removes the black highlight, and
					// suppresses events for this tick.
					if (largeChangeIncPressed)
					{
						if (rectLChangeInc.Contains(pt.X, pt.Y))
						{
							if (scValue == (maximum - thumbVal))
							{
								// der Wert hat sich nicht geändert, ScrollEvent unterbinden
								bSendEvent = false;
							}
							// The test is against maximum itself, and the clamp that follows keeps
							// the result in range: value 85 plus 10 gives 95, which is clamped to
							// 91.
							if (scValue < maximum)
								scValue += largeChange;
							if (scValue > (maximum - thumbVal))
								scValue = maximum - thumbVal;
							
							mouseInRectLargeChange = true;
							
						}
						else
						{
							mouseInRectLargeChange = false;
							bSendEvent = false;
						}
					}

					if (largeChangeDecPressed)
					{
						if (rectLChangeDec.Contains(pt.X, pt.Y))
						{
							if (scValue == minimum)
							{
								// der Wert hat sich nicht geändert, ScrollEvent unterbinden
								bSendEvent = false;
							}
							if (scValue > minimum)
								scValue -= largeChange;
							if (scValue < minimum)
								scValue = minimum;

							mouseInRectLargeChange = true;
						}
						else
						{
							mouseInRectLargeChange = false;
							bSendEvent = false;
						}
					}

					// A repaint and events happen only when the tick actually moved the value.
					if (scValue != scValueOld)
					{
						Invalidate();
						if (bSendEvent)
						{
							OnScroll(new ScrollEventArgs(scrollEventType, scValue));
							OnValueChanged( EventArgs.Empty );
						}
					}
					break;
			}
		}

		/// <summary>
		/// Only the left button is handled, and the base handler is called only in that case. Each
		/// hit area is tested on its own; a hit sets its pressed flag and scrollEventType, applies
		/// its change at once, and arms the timer with the 250 ms start delay. After all tests the
		/// value is compared with its value on entry, and Scroll and ValueChanged are raised once
		/// if it moved.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			bool bSendEvent = true;
			scValueOld = scValue;

			if (e.Button == MouseButtons.Left)
			{
				Point pt = new Point(e.X, e.Y);

				//
				// Auf Pan-Button (oben links) geklickt?
				//
				if (m_rectButtonSetTop.Contains(pt.X, pt.Y))
				{
					m_btnSetTopPressed = true;
					scrollEventType = ScrollEventType.First;
					// The jump buttons set the value straight to an end. The timer is armed as for
					// the other buttons, but OnTimerTick acts only on the arrow and track-area
					// flags, so holding these buttons does not repeat.
					scValue = minimum;
					// AutoScroll einschalten
					if (autoScrollRate > 0)
					{
						currentStep = SID_STARTDELAY;
						timer.Interval = AUTOSCROLL_STARTDELAY;
						timer.Enabled = true;
					}
				}

				//
				// Auf Pan-Button (unten rechts) geklickt?
				//
				if (m_rectButtonSetBottom.Contains(pt.X, pt.Y))
				{
					m_btnSetBottomPressed = true;
					scrollEventType = ScrollEventType.Last;
					scValue = maximum - thumbVal;
					// AutoScroll einschalten
					if (autoScrollRate > 0)
					{
						currentStep = SID_STARTDELAY;
						timer.Interval = AUTOSCROLL_STARTDELAY;
						timer.Enabled = true;
					}
				}

				//
				// Auf Pfeiltaste nach rechts (unten links) geklickt?
				//
				if (rectButtonDec.Contains(pt.X, pt.Y))
				{
					// Handlers run before the change is applied.
					OnBeforeSmallDecrement();
					btnDecPressed = true;
					scrollEventType = ScrollEventType.SmallDecrement;
					// The value is reduced only while above minimum and is then clamped: value 3,
					// SmallChange 5 and minimum 0 give -2, which ends at 0.
					if (scValue > minimum)
						scValue -= smallChange;
					if (scValue < minimum)
						scValue = minimum;

					// AutoScroll einschalten
					if (autoScrollRate > 0)
					{
						currentStep = SID_STARTDELAY;
						timer.Interval = AUTOSCROLL_STARTDELAY;
						timer.Enabled = true;
					}
				}

				//
				// Auf Pfeiltaste nach links (oben rechts) geklickt?
				//
				if (rectButtonInc.Contains(pt.X, pt.Y))
				{
					OnBeforeSmallIncrement();
					btnIncPressed = true;
					scrollEventType = ScrollEventType.SmallIncrement;
					if (scValue < (maximum - thumbVal))
						scValue += smallChange;
					if (scValue >= (maximum - thumbVal))
						scValue = maximum - thumbVal;

					// AutoScroll einschalten
					if (autoScrollRate > 0)
					{
						currentStep = SID_STARTDELAY;
						timer.Interval = AUTOSCROLL_STARTDELAY;
						timer.Enabled = true;
					}
				}

				//
				// Auf Rechteck links vom Positionierungszeiger geklickt?
				//
				if (rectLChangeDec.Contains(pt.X, pt.Y) || m_rectButtonPageDec.Contains(pt.X, pt.Y))
				{
					// The page button shares the large-decrement step but sets its own flag. Only
					// the track area gets the black press highlight in OnPaint and repeats in
					// OnTimerTick.
					if (rectLChangeDec.Contains(pt.X, pt.Y))
					{
						largeChangeDecPressed = true;
						mouseInRectLargeChange = true;
					}
					else
					{
						m_btnPageDecPressed = true;
					}
					scrollEventType = ScrollEventType.LargeDecrement;
					if (scValue > minimum)
						scValue -= largeChange;
					if (scValue < minimum)
						scValue = minimum;

					// AutoScroll einschalten
					if (autoScrollRate > 0)
					{
						currentStep = SID_STARTDELAY;
						timer.Interval = AUTOSCROLL_STARTDELAY;
						timer.Enabled = true;
					}
				}

				//
				// Auf Rechteck rechts vom Positionierungszeiger geklickt?
				//
				if (rectLChangeInc.Contains(pt.X, pt.Y) || m_rectButtonPageInc.Contains(pt.X, pt.Y))
				{
					if (rectLChangeInc.Contains(pt.X, pt.Y))
					{
						largeChangeIncPressed = true;
						mouseInRectLargeChange = true;
					}
					else
					{
						m_btnPageIncPressed = true;
					}


					scrollEventType = ScrollEventType.LargeIncrement;
					if (scValue < maximum)
						scValue += largeChange;
					if (scValue > (maximum - thumbVal))
						scValue = maximum - thumbVal;

					// AutoScroll einschalten
					if (autoScrollRate > 0)
					{
						currentStep = SID_STARTDELAY;
						timer.Interval = AUTOSCROLL_STARTDELAY;
						timer.Enabled = true;
					}
				}

				//
				// Auf Positionierungszeiger geklickt?
				//
				if (rectThumb.Contains(pt.X, pt.Y) && thumbActive)
				{
					// corr stores how far into the thumb the press landed, so the thumb follows
					// the pointer without jumping: a press at Y 110 on a thumb at Y 100 gives corr
					// 10.
					btnThumbPressed = true;
					ptOld = pt;
					scrollEventType = ScrollEventType.ThumbTrack;
					if (scrollBarType == ScrollBarTypes.VScrollBar)
						corr = pt.Y - rectThumb.Y;
					else
						corr = pt.X - rectThumb.X;

					// A thumb press raises ThumbTrack and ValueChanged at once, even though the
					// value has not moved.
					OnScroll( new ScrollEventArgs( scrollEventType, scValue ) );
					OnValueChanged( EventArgs.Empty );
				}
				

				if (scValue != scValueOld)
				{
					Invalidate();
					if (bSendEvent)
					{
						OnScroll(new ScrollEventArgs(scrollEventType, scValue));
						OnValueChanged( EventArgs.Empty );
					}
				}

				base.OnMouseDown (e);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// linke Maustaste?
			if (e.Button == MouseButtons.Left)
			{
				// Every press flag is cleared and the timer stopped, whichever area was pressed,
				// and an EndScroll event is sent on each left-button release.
				scrollEventType = ScrollEventType.EndScroll;
				btnIncPressed = false;
				btnDecPressed = false;
				btnThumbPressed = false;
				largeChangeDecPressed = false;
				largeChangeIncPressed = false;
				m_btnPageDecPressed		= false;
				m_btnPageIncPressed		= false;
				m_btnSetBottomPressed	= false;
				m_btnSetTopPressed		= false; 
				timer.Enabled = false;
				OnScroll(new ScrollEventArgs(scrollEventType, scValue));
				Invalidate();
			}
			// Here the base handler runs for every button, not just the left one.
			base.OnMouseUp (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Drags are handled only while the thumb press from OnMouseDown is active.
			if (e.Button == MouseButtons.Left && btnThumbPressed)
			{
				Point pt = new Point(e.X, e.Y);
				if (scrollBarType == ScrollBarTypes.VScrollBar)
				{
					// The thumb is placed at the pointer position minus the grip offset, then kept
					// between the end of the decrement button and the start of the increment
					// button.
					rectThumb.Y = pt.Y - corr;
					if (rectThumb.Y > (rectButtonInc.Y - rectThumb.Height))
						rectThumb.Y = rectButtonInc.Y - rectThumb.Height;
					if (rectThumb.Y < (rectButtonDec.Y + rectButtonDec.Height))
						rectThumb.Y = rectButtonDec.Y + rectButtonDec.Height;
					// A pointer more than 40 pixels past either end, or more than 200 pixels to
					// the side, puts the thumb back where the press began.
					if (pt.Y < -40 || pt.Y > (Height + 40) || pt.X < -200 || pt.X > (Width + 200))
					{
						// außerhalb des Steuerelementes?
						// Scrollen gestoppt
						rectThumb.Y = ptOld.Y - corr;
					}
					// Thumb position becomes a value: (m_iButtonCount / 2) * btnHeight is the
					// length of the buttons before the track. With one 20 px button per end and
					// valuePerPixel 91/146, thumb Y 100 gives round(80 * 0.623) = 50.
					scValue= minimum + (int) Math.Round((rectThumb.Y - (m_iButtonCount / 2) * btnHeight) * valuePerPixel);
				}
				else
				{
					rectThumb.X = pt.X - corr;
					if (rectThumb.X > (rectButtonInc.X - rectThumb.Width))
						rectThumb.X = rectButtonInc.X - rectThumb.Width;
					if (rectThumb.X < (rectButtonDec.X + rectButtonDec.Width))
						rectThumb.X = rectButtonDec.X + rectButtonDec.Width;
					if (pt.X < -40 || pt.X > (Width + 40) || pt.Y < -200|| pt.Y > (Height + 200))
					{
						// außerhalb des Steuerelementes?
						// Scrollen gestoppt
						rectThumb.X = ptOld.X - corr;
					}
					scValue = minimum + (int) Math.Round((rectThumb.X - ((m_iButtonCount / 2) * btnHeight)) * valuePerPixel);
				}
				 
				// The value is clamped to the range, and endPos is set when this move reaches an
				// end from elsewhere; the check after these also sets it when the value leaves an
				// end.
				if (scValue <= minimum)
				{
					scValue = minimum;
					if (scValueOld == minimum)
						endPos = false;
					else
						endPos = true;
				}

				if (scValue >= maximum - thumbVal)
				{
					scValue = maximum - thumbVal;
					if (scValueOld == maximum - thumbVal)
						endPos = false;
					else
						endPos = true;
				}

				if (scValue != scValueOld)
				{
					if (scValueOld == minimum || scValueOld == maximum - thumbVal)
						endPos = true;
				}
				
				// scValueOld moves on only when the value changes, so each drag step is compared
				// with the last value sent.
				if (scValue != scValueOld)
				{
					OnScroll(new ScrollEventArgs(scrollEventType, scValue));
					OnValueChanged( EventArgs.Empty );
					scValueOld = scValue;

				}

				// Refresh paints at once instead of waiting for a later paint message, which keeps
				// the thumb under the pointer.
				Refresh();
				base.OnMouseMove (e);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// The layout depends on Width and Height, so it is rebuilt on each resize once loading
			// is over.
			if (!m_bLoading)
			{
				CalcRects();
				Refresh();
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground (e);
		}

		/// <summary>
		/// The arrow buttons are painted first. Then the thumb is placed from the value, unless it
		/// is being dragged, and the large-change areas are sized to the gaps on either side of it.
		/// OnMouseDown hit-tests these areas, so their sizes are valid only after a paint.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			
			Graphics grf = e.Graphics;
			// The live pointer position decides whether a held button still looks pushed.
			Point ptMousePosition = PointToClient(Control.MousePosition);

			DrawArrowButtons(grf, ptMousePosition);

			if (endPos)
			{
				//
				// Ein Minimal- oder Maximalwert wurde erreicht
				//
				endPos = false;
			}

			switch (scrollBarType)
			{
				case ScrollBarTypes.VScrollBar:
					
					// More than 10 pixels of track gives a movable thumb; otherwise the thumb
					// fills the track and the large-change areas collapse.
					if (thumbSpace > 10)
					{
						if (!btnThumbPressed)
						{
							// Value to pixels, the inverse of OnMouseMove: value 50 with
							// valuePerPixel 91/146 and a 20 px decrement button gives round(80.2 +
							// 20) = 100.
							double rectTopDiff = scValue - minimum;
							if (rectTopDiff > 0 && valuePerPixel > 0)
							{
								rectThumb.Y = (int) Math.Round(rectTopDiff / valuePerPixel + rectButtonDec.Y + rectButtonDec.Height);
							}
							else
							{
								// Zero is only a placeholder; the clamps below move it to just
								// after the decrement button.
								rectThumb.Y = 0;
							}
							
							if (scValue <= minimum)
							{
								rectThumb.Y = rectButtonDec.Y + rectButtonDec.Height;
							}
							
							if (scValue >= maximum - thumbVal)
								rectThumb.Y = rectButtonInc.Y - rectThumb.Height;

							// Positions up to btnHeight are moved to the end of the decrement
							// button.
							if (rectThumb.Y <= btnHeight)
								rectThumb.Y = rectButtonDec.Y + rectButtonDec.Height;
							
							if (rectThumb.Y >= (rectButtonInc.Y - rectThumb.Height))
								rectThumb.Y = rectButtonInc.Y - rectThumb.Height;

						}

						DrawThumb(grf);


						// The track areas run from the leading buttons to the thumb and from the
						// thumb to the trailing buttons. With 20 px buttons, Height 200 and a 14
						// px thumb at Y 100, the decrement area spans Y 20 to 100 and the
						// increment area Y 114 to 180.
						rectLChangeDec.Height = rectThumb.Y - (m_iButtonCount / 2) * btnHeight;
						rectLChangeInc.Y = rectThumb.Y + rectThumb.Height;
						rectLChangeInc.Height = Height - ((m_iButtonCount / 2) * btnHeight) - rectLChangeInc.Y;

						// Both areas are cleared to BackColor so that an old thumb position leaves
						// no trace.
						Brush brInvalidate = new SolidBrush(BackColor);
						grf.FillRectangle(brInvalidate, rectLChangeInc);
						grf.FillRectangle(brInvalidate, rectLChangeDec);
						brInvalidate.Dispose();

						// The pressed track area is shown solid black while the pointer stays
						// inside it.
						if ((largeChangeIncPressed || largeChangeDecPressed) && mouseInRectLargeChange)
						{
							Brush brush = new SolidBrush(Color.Black);
							if (largeChangeIncPressed)
							{
								grf.FillRectangle(brush, rectLChangeInc);
							}
							else
							{
								grf.FillRectangle(brush, rectLChangeDec);
							}
							brush.Dispose();
						}
					}
					else
					{
						// With 10 pixels or less of track, the thumb spans the whole track for
						// drawing, then its height is set to 0 so it can't be hit or dragged. At
						// exactly 10, DrawThumb still draws it as a button; below 10, DrawThumb
						// paints it in BackColor.
						rectThumb.Y = rectButtonDec.Y + rectButtonDec.Height;
						rectThumb.Height = rectButtonInc.Y - rectThumb.Y;

						DrawThumb(grf);

						rectLChangeDec.Height = 0;
						rectLChangeInc.Y = rectThumb.Y + rectThumb.Height;
						rectLChangeInc.Height = 0;
						rectThumb.Height = 0;
					}
					
					if (largeChangeIncPressed || largeChangeDecPressed)
					{
						// When a large-change press and a thumb press are both flagged and the
						// pointer is over the thumb, all press state is dropped and repeating
						// stops.
						if (rectThumb.Contains(ptMousePosition.X, ptMousePosition.Y) && btnThumbPressed)
						{
							btnIncPressed = false;
							btnDecPressed = false;
							btnThumbPressed = false;
							largeChangeDecPressed = false;
							largeChangeIncPressed = false;
							timer.Enabled = false;
						}
					}
					break;
				case ScrollBarTypes.HScrollBar:
					if (thumbSpace > 10)
					{
						if (!btnThumbPressed)
						{
							double rectLeftDiff = scValue - minimum;
							// Horizontal placement mirrors the vertical one, except that a zero
							// valuePerPixel leaves X unchanged before the end clamps.
							if (valuePerPixel > 0)
							{
								rectThumb.X = (int) Math.Round(rectLeftDiff / valuePerPixel + rectButtonDec.X + rectButtonDec.Width);
							}
							
							if (scValue <= minimum)
								rectThumb.X = rectButtonDec.X + rectButtonDec.Width;

							if (scValue >= maximum - thumbVal)
								rectThumb.X = rectButtonInc.X - rectThumb.Width;
						}
						DrawThumb(grf);

						rectLChangeDec.Width = rectThumb.X - (m_iButtonCount / 2) * btnHeight;
						rectLChangeInc.X = rectThumb.X + rectThumb.Width;
						rectLChangeInc.Width = Width - ((m_iButtonCount / 2) * btnHeight) - rectLChangeInc.X;

						Brush brInvalidate = new SolidBrush(BackColor);
						grf.FillRectangle(brInvalidate, rectLChangeInc);
						grf.FillRectangle(brInvalidate, rectLChangeDec);
						brInvalidate.Dispose();

						if ((largeChangeIncPressed || largeChangeDecPressed) && mouseInRectLargeChange)
						{
							Brush brush = new SolidBrush(Color.Black);
							if (largeChangeIncPressed)
							{
								grf.FillRectangle(brush, rectLChangeInc);
							}
							else
							{
								grf.FillRectangle(brush, rectLChangeDec);
							}
							brush.Dispose();
						}
					}
					else
					{
						// On a short horizontal track the thumb is not drawn and gets zero width.
						rectLChangeDec.Width = 0;
						rectLChangeInc.X = rectThumb.X + rectThumb.Width;
						rectLChangeInc.Width = 0;
						rectThumb.Width = 0;
					}
					
					if (largeChangeIncPressed || largeChangeDecPressed)
					{
						if (rectThumb.Contains(ptMousePosition.X, ptMousePosition.Y) && btnThumbPressed)
						{
							btnIncPressed = false;
							btnDecPressed = false;
							btnThumbPressed = false;
							largeChangeDecPressed = false;
							largeChangeIncPressed = false;
							timer.Enabled = false;
						}
					}
					break;
			}
			
		}

		/// <summary>
		/// Draws two stacked triangles pointing toward the start. The geometry uses the button
		/// inset by iCorr, 4 pixels; iSmall, a third of the inset height, is half the triangle's
		/// base and shrinks if twice it would not fit the width. A pushed button shifts the symbol
		/// one pixel right and down.
		/// </summary>
		private void DrawPageDecArrow(Graphics grf, ButtonState state)
		{
			Point[] pts = new Point[3];
			int iCorr = 4;
			int iBtnStatePressed = state == ButtonState.Pushed ? 1 : 0;
			int iWidth = m_rectButtonPageDec.Right - m_rectButtonPageDec.Left - iCorr;
			int iHeight = m_rectButtonPageDec.Bottom - m_rectButtonPageDec.Top - iCorr;
			int iThickness = 0;

			switch (scrollBarType)
			{
				case ScrollBarTypes.VScrollBar:
					int iSmall = iHeight / 3;
					iThickness = iSmall;
					int iLarge = iSmall * 2 - 1;
					if (iLarge > iWidth - 3)
					{
						iLarge = iWidth - 3;
						iSmall = iLarge / 2;
					}
					// For a 20 x 20 button at the origin: the inset is 16 and iSmall is 5, so the
					// apex is at (10, 6) and the base corners at (15, 12) and (5, 12).
					pts[0].Y = m_rectButtonPageDec.Top + 1 + iBtnStatePressed + (iHeight - iSmall) / 2;
					pts[0].X = m_rectButtonPageDec.Left + 2 + iBtnStatePressed + iWidth / 2;

					pts[1].X = pts[0].X + iSmall;
					pts[1].Y = pts[0].Y + (iSmall + 1);

					pts[2].X = pts[0].X - iSmall;
					pts[2].Y = pts[1].Y;

					break;
				case ScrollBarTypes.HScrollBar:
					int iSmall2 = iWidth / 3;
					int iLarge2 = iSmall2 * 2 - 1;

					iThickness = iHeight / 3;
					// On a button taller than it is wide, the spacing is taken from the width
					// instead.
					if (iHeight > iWidth)
					{
						iThickness = iWidth / 3;
					}


					if (iLarge2 > iHeight - 3)
					{
						iLarge2 = iHeight - 3;
						iSmall2 = iLarge2 / 2;
					}

					pts[0].X = m_rectButtonPageDec.Left + 1 + iBtnStatePressed + (iWidth - iSmall2) / 2;
					pts[0].Y = m_rectButtonPageDec.Top + 2 + iBtnStatePressed + iHeight / 2;

					pts[1].X = pts[0].X + iSmall2;
					pts[1].Y = pts[0].Y + iSmall2;

					pts[2].X = pts[1].X;
					pts[2].Y = pts[0].Y - iSmall2;

					break;
			}

			Brush brush;
			// The arrow is grey at the start of the range or when the control is disabled, and in
			// the normal color otherwise.
			if (scValue <= minimum)
			{
				brush = new SolidBrush(this.m_ButtonForeColorDisabled);
			}
			else
			{
				brush = new SolidBrush(this.m_ButtonForeColor);
			}

			if (!this.Enabled)
			{
				brush = new SolidBrush(this.m_ButtonForeColorDisabled);
			}

			// The first triangle moves half a step forward and the second a full step back: with
			// iThickness 5 the shifts are +1 and -3, which leaves the two copies 3 pixels apart.
			if (scrollBarType == ScrollBarTypes.VScrollBar)
			{
				pts[0].Y += (iThickness - 2) / 2;
				pts[1].Y += (iThickness - 2) / 2;
				pts[2].Y += (iThickness - 2) / 2;
			}
			else
			{
				pts[0].X += (iThickness - 2) / 2;
				pts[1].X += (iThickness - 2) / 2;
				pts[2].X += (iThickness - 2) / 2;
				
			}
			grf.FillPolygon( brush, pts );

			if (scrollBarType == ScrollBarTypes.VScrollBar)
			{
				pts[0].Y -= (iThickness - 2);
				pts[1].Y -= (iThickness - 2);
				pts[2].Y -= (iThickness - 2);
			} 
			else
			{
				pts[0].X -= (iThickness - 2);
				pts[1].X -= (iThickness - 2);
				pts[2].X -= (iThickness - 2);
			}

			grf.FillPolygon( brush, pts );
			brush.Dispose();
		}

		/// <summary>
		/// Mirrors DrawPageDecArrow for the end of the range: the triangles point the other way and
		/// turn grey at maximum - thumbVal.
		/// </summary>
		private void DrawPageIncArrow(Graphics grf, ButtonState state)
		{
			Point[] pts = new Point[3];
			int iCorr = 4;
			int iBtnStatePressed = state == ButtonState.Pushed ? 1 : 0;
			int iWidth = m_rectButtonPageInc.Right - m_rectButtonPageInc.Left - iCorr;
			int iHeight = m_rectButtonPageInc.Bottom - m_rectButtonPageInc.Top - iCorr;
			Rectangle rect = new Rectangle(0, 0, 0, 0);
			int iThickness = 0;

			switch (scrollBarType)
			{
				case ScrollBarTypes.VScrollBar:
					int iSmall = iHeight / 3;
					iThickness = iSmall;
					int iLarge = iSmall * 2 - 1;
					if (iLarge > iWidth - 3)
					{
						iLarge = iWidth - 3;
						iSmall = iLarge / 2;
					}

					pts[0].Y = m_rectButtonPageInc.Top + 3 + iBtnStatePressed + (iHeight - iSmall) / 2 + iSmall;
					pts[0].X = m_rectButtonPageInc.Left + 2 + iBtnStatePressed + iWidth / 2;

					pts[1].X = pts[0].X + iSmall;
					pts[1].Y = pts[0].Y - iSmall;

					pts[2].X = pts[0].X - (iSmall - 1);
					pts[2].Y = pts[1].Y;

					rect.X = pts[2].X;
					rect.Y = pts[0].Y;
					rect.Width = pts[1].X;
					rect.Height = 7;
					break;
				case ScrollBarTypes.HScrollBar:
					int iSmall2 = iWidth / 3;
					int iLarge2 = iSmall2 * 2 - 1;
					iThickness = iHeight / 3;

					if (iHeight > iWidth)
					{
						iThickness = iWidth / 3;
					}
				
					if (iLarge2 > iHeight - 3)
					{
						iLarge2 = iHeight - 3;
						iSmall2 = iLarge2 / 2;
					}

					pts[0].X = m_rectButtonPageInc.Left + 3 + iBtnStatePressed + (iWidth - iSmall2) / 2 + iSmall2;
					pts[0].Y = m_rectButtonPageInc.Top + 2 + iBtnStatePressed + iHeight / 2;

					pts[1].X = pts[0].X - iSmall2;
					pts[1].Y = pts[0].Y + iSmall2;

					pts[2].Y = pts[0].Y - iSmall2;
					pts[2].X = pts[1].X;

					break;
			}

			Brush brush;
			if (scValue >= maximum - thumbVal)
			{
				brush = new SolidBrush(this.m_ButtonForeColorDisabled);
			}
			else
			{
				brush = new SolidBrush(this.m_ButtonForeColor);
			}

			if (!this.Enabled)
			{
				brush = new SolidBrush(this.m_ButtonForeColorDisabled);
			}

			// Vertical copies shift up and then down, horizontal ones right and then left, so the
			// pair straddles the computed triangle.
			if (scrollBarType == ScrollBarTypes.VScrollBar)
			{
				pts[0].Y -= (iThickness - 2) / 2;
				pts[1].Y -= (iThickness - 2) / 2;
				pts[2].Y -= (iThickness - 2) / 2;
			} 
			else
			{
				pts[0].X += (iThickness - 2) / 2;
				pts[1].X += (iThickness - 2) / 2;
				pts[2].X += (iThickness - 2) / 2;
			}
			
			grf.FillPolygon( brush, pts );

			if (scrollBarType == ScrollBarTypes.VScrollBar)
			{
				pts[0].Y += iThickness - 2;
				pts[1].Y += iThickness - 2;
				pts[2].Y += iThickness - 2;
			} 
			else
			{
				pts[0].X -= iThickness - 2;
				pts[1].X -= iThickness - 2;
				pts[2].X -= iThickness - 2;
			}

			grf.FillPolygon( brush, pts );
			brush.Dispose();


		}

		/// <summary>
		/// Draws a triangle toward the start with a bar at its tip, for the jump-to-start button.
		/// </summary>
		private void DrawJumpTopArrow(Graphics grf, ButtonState state)
		{
			Point[] pts = new Point[3];
			int iCorr = 4;
			int iBtnStatePressed = state == ButtonState.Pushed ? 1 : 0;
			int iWidth = m_rectButtonSetTop.Right - m_rectButtonSetTop.Left - iCorr;
			int iHeight = m_rectButtonSetTop.Bottom - m_rectButtonSetTop.Top - iCorr;
			Rectangle rectAdditional = new Rectangle(0, 0, 0, 0);

			switch (scrollBarType)
			{
				case ScrollBarTypes.VScrollBar:
					int iSmall = iHeight / 3;
					int iLarge = iSmall * 2 - 1;
					if (iLarge > iWidth - 3)
					{
						iLarge = iWidth - 3;
						iSmall = iLarge / 2;
					}
					pts[0].Y = m_rectButtonSetTop.Top + 1 + iBtnStatePressed + (iHeight - iSmall) / 2;
					pts[0].X = m_rectButtonSetTop.Left + 2 + iBtnStatePressed + iWidth / 2;

					pts[1].X = pts[0].X + iSmall;
					pts[1].Y = pts[0].Y + (iSmall + 1);

					pts[2].X = pts[0].X - iSmall;
					pts[2].Y = pts[1].Y;

					// The bar is as wide as the triangle's base and a quarter of it thick, and the
					// triangle moves half the bar's thickness away so the two share the tip: a
					// base of 10 gives a 2 pixel bar and a 1 pixel shift.
					rectAdditional.Height = (pts[1].X - pts[2].X) / 4;
					rectAdditional.X = pts[2].X;
					rectAdditional.Y = pts[0].Y - rectAdditional.Height / 2;
					rectAdditional.Width = pts[1].X - pts[2].X;

					pts[0].Y += rectAdditional.Height / 2;
					pts[1].Y += rectAdditional.Height / 2;
					pts[2].Y += rectAdditional.Height / 2;
					break;
				case ScrollBarTypes.HScrollBar:
					int iSmall2 = iWidth / 3;
					int iLarge2 = iSmall2 * 2 - 1;

					if (iLarge2 > iHeight - 3)
					{
						iLarge2 = iHeight - 3;
						iSmall2 = iLarge2 / 2;
					}

					pts[0].X = m_rectButtonSetTop.Left + 1 + iBtnStatePressed + (iWidth - iSmall2) / 2;
					pts[0].Y = m_rectButtonSetTop.Top + 2 + iBtnStatePressed + iHeight / 2;

					pts[1].X = pts[0].X + iSmall2;
					pts[1].Y = pts[0].Y + iSmall2;

					pts[2].X = pts[1].X;
					pts[2].Y = pts[0].Y - iSmall2;

					// Horizontal variant: the bar stands upright at the apex and is a quarter of
					// the triangle's height wide.
					rectAdditional.Width = (pts[1].Y - pts[2].Y)/4;
					rectAdditional.X = pts[0].X - rectAdditional.Width/2;
					rectAdditional.Y = pts[2].Y;
					rectAdditional.Height = pts[1].Y - pts[2].Y;

					
					pts[0].X += rectAdditional.Width/2;
					pts[1].X += rectAdditional.Width/2;
					pts[2].X += rectAdditional.Width/2;

					break;
			}

			Brush brush;
			if (scValue <= minimum)
			{
				brush = new SolidBrush(this.m_ButtonForeColorDisabled);
			}
			else
			{
				brush = new SolidBrush(this.m_ButtonForeColor);
			}

			if (!this.Enabled)
			{
				brush = new SolidBrush(this.m_ButtonForeColorDisabled);
			}
			grf.FillPolygon( brush, pts );
			grf.FillRectangle(brush, rectAdditional);
			brush.Dispose();
		}

		/// <summary>
		/// Jump-to-end counterpart of DrawJumpTopArrow; it turns grey once the value is at maximum
		/// - thumbVal.
		/// </summary>
		private void DrawJumpBottomArrow(Graphics grf, ButtonState state)
		{
			Point[] pts = new Point[3];
			int iCorr = 4;
			int iBtnStatePressed = state == ButtonState.Pushed ? 1 : 0;
			int iWidth = m_rectButtonSetBottom.Right - m_rectButtonSetBottom.Left - iCorr;
			int iHeight = m_rectButtonSetBottom.Bottom - m_rectButtonSetBottom.Top - iCorr;
			Rectangle rectAdditional = new Rectangle(0, 0, 0, 0);

			switch (scrollBarType)
			{
				case ScrollBarTypes.VScrollBar:
					int iSmall = iHeight / 3;
					int iLarge = iSmall * 2 - 1;
					if (iLarge > iWidth - 3)
					{
						iLarge = iWidth - 3;
						iSmall = iLarge / 2;
					}
					pts[0].Y = m_rectButtonSetBottom.Top + 3 + iBtnStatePressed + (iHeight - iSmall) / 2 + iSmall;
					pts[0].X = m_rectButtonSetBottom.Left + 2 + iBtnStatePressed + iWidth / 2;

					pts[1].X = pts[0].X + iSmall;
					pts[1].Y = pts[0].Y - iSmall;

					pts[2].X = pts[0].X - (iSmall - 1);
					pts[2].Y = pts[1].Y;

					rectAdditional.Width = pts[1].X - pts[2].X;
					rectAdditional.Height = rectAdditional.Width / 4;
					rectAdditional.X = pts[2].X;
					rectAdditional.Y = pts[0].Y - rectAdditional.Height / 2;

					pts[0].Y -= rectAdditional.Height / 2;
					pts[1].Y -= rectAdditional.Height / 2;
					pts[2].Y -= rectAdditional.Height / 2;


					break;
				case ScrollBarTypes.HScrollBar:
					int iSmall2 = iWidth / 3;
					int iLarge2 = iSmall2 * 2 - 1;

					if (iLarge2 > iHeight - 3)
					{
						iLarge2 = iHeight - 3;
						iSmall2 = iLarge2 / 2;
					}

					pts[0].X = m_rectButtonSetBottom.Left + 3 + iBtnStatePressed + (iWidth - iSmall2) / 2 + iSmall2;
					pts[0].Y = m_rectButtonSetBottom.Top + 2 + iBtnStatePressed + iHeight / 2;

					pts[1].X = pts[0].X - iSmall2;
					pts[1].Y = pts[0].Y + iSmall2;

					pts[2].Y = pts[0].Y - iSmall2;
					pts[2].X = pts[1].X;

					rectAdditional.Height = pts[1].Y - pts[2].Y;
					rectAdditional.Width = (pts[1].Y - pts[2].Y) / 4;
					rectAdditional.X = pts[0].X - rectAdditional.Width / 2;
					rectAdditional.Y = pts[2].Y;

					pts[0].X -= rectAdditional.Width / 2;
					pts[1].X -= rectAdditional.Width / 2;
					pts[2].X -= rectAdditional.Width / 2;

					break;
			}

			Brush brush;
			if (scValue >= maximum - thumbVal)
			{
				brush = new SolidBrush(this.m_ButtonForeColorDisabled);
			}
			else
			{
				brush = new SolidBrush(this.m_ButtonForeColor);
			}

			if (!this.Enabled)
			{
				brush = new SolidBrush(this.m_ButtonForeColorDisabled);
			}
			grf.FillPolygon( brush, pts );
			grf.FillRectangle(brush, rectAdditional);
			brush.Dispose();


		}

		/// <summary>
		/// Draws a single triangle pointing up or left for the small decrement button, with the
		/// same geometry as the page arrow but no second copy.
		/// </summary>
		private void DrawDecArrow(Graphics grf, ButtonState state)
		{
			Point[] pts = new Point[3];
			int iCorr = 4;
			int iBtnStatePressed = state == ButtonState.Pushed ? 1 : 0;
			int iWidth = rectButtonDec.Right - rectButtonDec.Left - iCorr;
			int iHeight = rectButtonDec.Bottom - rectButtonDec.Top - iCorr;

			switch (scrollBarType)
			{
				case ScrollBarTypes.VScrollBar:
					int iSmall = iHeight / 3;
					int iLarge = iSmall * 2 - 1;
					if (iLarge > iWidth - 3)
					{
						iLarge = iWidth - 3;
						iSmall = iLarge / 2;
					}
					pts[0].Y = rectButtonDec.Top + 1 + iBtnStatePressed + (iHeight - iSmall) / 2;
					pts[0].X = rectButtonDec.Left + 2 + iBtnStatePressed + iWidth / 2;

					pts[1].X = pts[0].X + iSmall;
					pts[1].Y = pts[0].Y + (iSmall + 1);

					pts[2].X = pts[0].X - iSmall;
					pts[2].Y = pts[1].Y;

					break;
				case ScrollBarTypes.HScrollBar:
					int iSmall2 = iWidth / 3;
					int iLarge2 = iSmall2 * 2 - 1;

					if (iLarge2 > iHeight - 3)
					{
						iLarge2 = iHeight - 3;
						iSmall2 = iLarge2 / 2;
					}

					// The apex sits on the left and the base corners iSmall2 to its right, above
					// and below, so the arrow points left.
					pts[0].X = rectButtonDec.Left + 1 + iBtnStatePressed + (iWidth - iSmall2) / 2;
					pts[0].Y = rectButtonDec.Top + 2 + iBtnStatePressed + iHeight / 2;

					pts[1].X = pts[0].X + iSmall2;
					pts[1].Y = pts[0].Y + iSmall2;

					pts[2].X = pts[1].X;
					pts[2].Y = pts[0].Y - iSmall2;

					break;
			}

			Brush brush;
			if (scValue <= minimum)
			{
				brush = new SolidBrush(this.m_ButtonForeColorDisabled);
			}
			else
			{
				brush = new SolidBrush(this.m_ButtonForeColor);
			}

			if (!this.Enabled)
			{
				brush = new SolidBrush(this.m_ButtonForeColorDisabled);
			}
			grf.FillPolygon( brush, pts );
			brush.Dispose();
		}

		/// <summary>
		/// Draws a single triangle pointing down or right for the small increment button; it is
		/// grey at maximum - thumbVal or when the control is disabled.
		/// </summary>
		private void DrawIncArrow(Graphics grf, ButtonState state)
		{
			Point[] pts = new Point[3];
			int iCorr = 4;
			int iBtnStatePressed = state == ButtonState.Pushed ? 1 : 0;
			int iWidth = rectButtonInc.Right - rectButtonInc.Left - iCorr;
			int iHeight = rectButtonInc.Bottom - rectButtonInc.Top - iCorr;

			switch (scrollBarType)
			{
				case ScrollBarTypes.VScrollBar:
					int iSmall = iHeight / 3;
					int iLarge = iSmall * 2 - 1;
					if (iLarge > iWidth - 3)
					{
						iLarge = iWidth - 3;
						iSmall = iLarge / 2;
					}

					// The apex is placed at the bottom of the symbol box: for a 20 px button at Y
					// 140, an inset of 16 and iSmall 5 put it at 140 + 3 + 5 + 5 = 153, with the
					// base at 148.
					pts[0].Y = rectButtonInc.Top + 3 + iBtnStatePressed + (iHeight - iSmall) / 2 + iSmall;
					pts[0].X = rectButtonInc.Left + 2 + iBtnStatePressed + iWidth / 2;

					pts[1].X = pts[0].X + iSmall;
					pts[1].Y = pts[0].Y - iSmall;

					pts[2].X = pts[0].X - (iSmall - 1);
					pts[2].Y = pts[1].Y;

					break;
				case ScrollBarTypes.HScrollBar:
					int iSmall2 = iWidth / 3;
					int iLarge2 = iSmall2 * 2 - 1;

					if (iLarge2 > iHeight - 3)
					{
						iLarge2 = iHeight - 3;
						iSmall2 = iLarge2 / 2;
					}

					pts[0].X = rectButtonInc.Left + 3 + iBtnStatePressed + (iWidth - iSmall2) / 2 + iSmall2;
					pts[0].Y = rectButtonInc.Top + 2 + iBtnStatePressed + iHeight / 2;

					pts[1].X = pts[0].X - iSmall2;
					pts[1].Y = pts[0].Y + iSmall2;

					pts[2].Y = pts[0].Y - iSmall2;
					pts[2].X = pts[1].X;

					break;
			}

			Brush brush;
			if (scValue >= maximum - thumbVal)
			{
				brush = new SolidBrush(this.m_ButtonForeColorDisabled);
			}
			else
			{
				brush = new SolidBrush(this.m_ButtonForeColor);
			}

			if (!this.Enabled)
			{
				brush = new SolidBrush(this.m_ButtonForeColorDisabled);
			}
			grf.FillPolygon( brush, pts );
			brush.Dispose();
		}

		/// <summary>
		/// Paints the thumb rectangle in one of three ways: hidden in BackColor on a short vertical
		/// track, as a raised button when ThumbActive is set, or as a flat filled box with a dark
		/// outline when it is not.
		/// </summary>
		private void DrawThumb(Graphics grf)
		{
			//
			// ScrollBar-Thumb (wird nicht angezeigt, da zu klein oder nicht aktiv)
			//
			if (thumbSpace < 10 && scrollBarType == ScrollBarTypes.VScrollBar)
			{
				Brush brushHide = new SolidBrush(BackColor);
				grf.FillRectangle(brushHide, rectThumb.X, rectThumb.Y, rectThumb.Width, rectThumb.Height);
				brushHide.Dispose();
			}
			else
			{
				//
				// ScrollBar-Thumb (im aktiven Zustand)
				//
				if (thumbActive)
				{
					switch (scrollBarStyle)
					{
						case ScrollBarStyles.Touch:

							CtrlPaint.DrawButton(grf, rectThumb, m_ThumbButtonColor, false, false);
							break;
					}
				}
					//
					// ScrollBar-Thumb (im inaktiven Zustand)
					//
				else
				{
					switch (scrollBarStyle)
					{
						case ScrollBarStyles.Touch:

							SolidBrush brushHide = new SolidBrush(BackColor);
							grf.FillRectangle(brushHide, rectThumb.X, rectThumb.Y, rectThumb.Width, rectThumb.Height);
							brushHide.Dispose();

							Pen pen = new Pen(SystemColors.ControlDark);

							SolidBrush brush = new SolidBrush(m_ThumbButtonColor);
							if (scrollBarType == ScrollBarTypes.VScrollBar)
							{
								// The inactive box is inset one pixel and shortened across the
								// bar, which leaves a margin to the background.
								grf.FillRectangle(brush, rectThumb.X + 1, rectThumb.Y + 1, rectThumb.Width - 3, rectThumb.Height - 2);
								grf.DrawRectangle(pen, rectThumb.X + 1, rectThumb.Y + 1, rectThumb.Width - 3, rectThumb.Height - 2);
							}
							else
							{
								grf.FillRectangle(brush, rectThumb.X + 1, rectThumb.Y + 1, rectThumb.Width - 2, rectThumb.Height - 3);
								grf.DrawRectangle(pen, rectThumb.X + 1, rectThumb.Y + 1, rectThumb.Width - 2, rectThumb.Height - 3);
							}
							brush.Dispose();
							pen.Dispose();
							break;
					}
				}
			}
		}

		/// <summary>
		/// Page and end buttons are drawn whenever they are shown, and pushed only while their flag
		/// is set and the pointer is inside. A pressed arrow button looks pushed only while the
		/// pointer is over it. With no arrow pressed, or during a large-change press, each arrow is
		/// drawn normally, or pushed at its limit when downWhenDisabled is set.
		/// </summary>
		private void DrawArrowButtons(Graphics grf, Point pt)
		{
			// Zusatztasten (Seite vor und zurück)
			if (m_ButtonIncDecPage)
			{
				if (m_btnPageIncPressed && m_rectButtonPageInc.Contains(pt.X, pt.Y))
				{
					CtrlPaint.DrawButton(grf, m_rectButtonPageInc, m_ButtonBackColor, true, false);
					DrawPageIncArrow(grf, ButtonState.Pushed);
				}
				else
				{
					CtrlPaint.DrawButton(grf, m_rectButtonPageInc, m_ButtonBackColor, false, false);
					DrawPageIncArrow(grf, ButtonState.Normal);
				}

				if (m_btnPageDecPressed && m_rectButtonPageDec.Contains(pt.X, pt.Y))
				{
					CtrlPaint.DrawButton(grf, m_rectButtonPageDec, m_ButtonBackColor, true, false);
					DrawPageDecArrow(grf, ButtonState.Pushed);
				}
				else
				{
					CtrlPaint.DrawButton(grf, m_rectButtonPageDec, m_ButtonBackColor, false, false);
					DrawPageDecArrow(grf, ButtonState.Normal);
				}
			}

			// Zusatztasten (Anfang und Ende)
			if (m_ButtonTopBottom)
			{
				if (m_btnSetTopPressed && m_rectButtonSetTop.Contains(pt.X, pt.Y))
				{
					CtrlPaint.DrawButton(grf, m_rectButtonSetTop, m_ButtonBackColor, true, false);
					DrawJumpTopArrow(grf, ButtonState.Pushed);
				}
				else
				{
					CtrlPaint.DrawButton(grf, m_rectButtonSetTop, m_ButtonBackColor, false, false);
					DrawJumpTopArrow(grf, ButtonState.Normal);
				}

				if (m_btnSetBottomPressed && m_rectButtonSetBottom.Contains(pt.X, pt.Y))
				{
					CtrlPaint.DrawButton(grf, m_rectButtonSetBottom, m_ButtonBackColor, true, false);
					DrawJumpBottomArrow(grf, ButtonState.Pushed);
				}
				else
				{
					CtrlPaint.DrawButton(grf, m_rectButtonSetBottom, m_ButtonBackColor, false, false);
					DrawJumpBottomArrow(grf, ButtonState.Normal);
				}
			}

			// A pushed decrement button redraws both arrow buttons, painting the opposite one in
			// its normal state.
			if (btnDecPressed && rectButtonDec.Contains(pt.X, pt.Y))
			{
				if (scrollBarStyle == ScrollBarStyles.Touch)
				{
					CtrlPaint.DrawButton(grf, rectButtonDec, m_ButtonBackColor, true, false);
					CtrlPaint.DrawButton(grf, rectButtonInc, m_ButtonBackColor, false, false);

					DrawDecArrow(grf, ButtonState.Pushed);
					DrawIncArrow(grf, ButtonState.Normal);
				}
			}
			else if ((!btnDecPressed && !btnIncPressed && !largeChangeDecPressed && !largeChangeIncPressed) || largeChangeDecPressed || largeChangeIncPressed)
			{
				if (scrollBarStyle == ScrollBarStyles.Touch)
				{
					if (scValue == minimum && downWhenDisabled)
					{
						CtrlPaint.DrawButton(grf, rectButtonDec, m_ButtonBackColor, true, false);
						DrawDecArrow(grf, ButtonState.Pushed);
					}
					else
					{
						CtrlPaint.DrawButton(grf, rectButtonDec, m_ButtonBackColor, false, false);
						DrawDecArrow(grf, ButtonState.Normal);
					}
				}
			}

			if (btnIncPressed && rectButtonInc.Contains(pt.X, pt.Y))
			{
				if (scrollBarStyle == ScrollBarStyles.Touch)
				{
					CtrlPaint.DrawButton(grf, rectButtonDec, m_ButtonBackColor, false, false);
					CtrlPaint.DrawButton(grf, rectButtonInc, m_ButtonBackColor, true, false);

					DrawIncArrow(grf, ButtonState.Pushed);
					DrawDecArrow(grf, ButtonState.Normal);
				}
			}
			else if ((!btnDecPressed && !btnIncPressed && !largeChangeDecPressed && !largeChangeIncPressed) || largeChangeDecPressed || largeChangeIncPressed)
			{
				if (scrollBarStyle == ScrollBarStyles.Touch)
				{
					if (scValue == (maximum - thumbVal) && downWhenDisabled)
					{
						CtrlPaint.DrawButton(grf, rectButtonInc, m_ButtonBackColor, true, false);
						DrawIncArrow(grf, ButtonState.Pushed);
					}
					else
					{
						CtrlPaint.DrawButton(grf, rectButtonInc, m_ButtonBackColor, false, false);
						DrawIncArrow(grf, ButtonState.Normal);
					}
				}
			}
		}

		/// <summary>
		/// Draws a downward chevron from fixed lines on a 9 by 6 pixel grid in a fixed color. x
		/// comes from half the height and y from half the width, both truncated by integer
		/// division, then x moves 4 left and y moves to rect.Y - 2. Double moves the first chevron
		/// 5 up and draws a second one 5 below it; SingleEnd adds a 2 pixel bar under the chevron.
		/// </summary>
		private void DrawXPStyleArrowDown(Graphics grf, Rectangle rect, XPStyleArrowType style)
		{
			int x = (int)(rect.Height / 2 + .5);
			int y = (int)((rect.Width / 2 + .5));
			if (style == XPStyleArrowType.Double)
			{
				y -= 5;
			}

			x -= 4;
			y += (rect.Y - 2);

			Color clr = Color.FromArgb(255, 77, 97, 133);
			Pen pen = new Pen(clr);						

			grf.DrawLine(pen, 1 + x, y, 1 + x, 1 + y);
			grf.DrawLine(pen, 7 + x, y, 7 + x, 1 + y);

			grf.DrawLine(pen, 0 + x, 1 + y, 2 + x, 1 + y);
			grf.DrawLine(pen, 6 + x, 1 + y, 8 + x, 1 + y);

			grf.DrawLine(pen, 1 + x, 2 + y, 3 + x, 2 + y);
			grf.DrawLine(pen, 5 + x, 2 + y, 7 + x, 2 + y);

			grf.DrawLine(pen, 2 + x, 3 + y, 6 + x, 3 + y);

			grf.DrawLine(pen, 3 + x, 4 + y, 5 + x, 4 + y);

			grf.DrawLine(pen, 4 + x, 4 + y, 4 + x, 5 + y);

			if (style == XPStyleArrowType.Double)
			{
				y += 5;

				grf.DrawLine(pen, 1 + x, y, 1 + x, 1 + y);
				grf.DrawLine(pen, 7 + x, y, 7 + x, 1 + y);

				grf.DrawLine(pen, 0 + x, 1 + y, 2 + x, 1 + y);
				grf.DrawLine(pen, 6 + x, 1 + y, 8 + x, 1 + y);

				grf.DrawLine(pen, 1 + x, 2 + y, 3 + x, 2 + y);
				grf.DrawLine(pen, 5 + x, 2 + y, 7 + x, 2 + y);

				grf.DrawLine(pen, 2 + x, 3 + y, 6 + x, 3 + y);

				grf.DrawLine(pen, 3 + x, 4 + y, 5 + x, 4 + y);

				grf.DrawLine(pen, 4 + x, 4 + y, 4 + x, 5 + y);
			}

			if (style == XPStyleArrowType.SingleEnd)
			{
				pen.Width = 2;
				grf.DrawLine(pen, 0 + x, 7 + y, 9 + x, 7 + y);
			}

			pen.Dispose();
		}

		/// <summary>
		/// Upward mirror of DrawXPStyleArrowDown; the SingleEnd bar goes one pixel above the
		/// chevron.
		/// </summary>
		private void DrawXPStyleArrowUp(Graphics grf, Rectangle rect, XPStyleArrowType style)
		{
			int x = (int)(rect.Height / 2 + .5);
			int y = (int)((rect.Width / 2 + .5));  
			if(style == XPStyleArrowType.Double)
			{
				y -= 5;
			}

			x -= 4;
			y += (rect.Y - 2);

			Color clr = Color.FromArgb(255, 77, 97, 133);
			Pen pen = new Pen(clr);

			
			grf.DrawLine(pen, 4 + x, y, 4 + x, 1 + y);

			grf.DrawLine(pen, 3 + x, 1 + y, 5 + x, 1 + y);

			grf.DrawLine(pen, 2 + x, 2 + y, 6 + x, 2 + y);

			grf.DrawLine(pen, 1 + x, 3 + y, 3 + x, 3 + y);
			grf.DrawLine(pen, 5 + x, 3 + y, 7 + x, 3 + y);

			grf.DrawLine(pen, 0 + x, 4 + y, 2 + x, 4 + y);
			grf.DrawLine(pen, 6 + x, 4 + y, 8 + x, 4 + y);

			grf.DrawLine(pen, 1 + x, 5 + y, 1 + x, 4 + y);
			grf.DrawLine(pen, 7 + x, 5 + y, 7 + x, 4 + y);


			if (style == XPStyleArrowType.Double)
			{

				y += 5;

				grf.DrawLine(pen, 4 + x, y, 4 + x, 1 + y);

				grf.DrawLine(pen, 3 + x, 1 + y, 5 + x, 1 + y);

				grf.DrawLine(pen, 2 + x, 2 + y, 6 + x, 2 + y);

				grf.DrawLine(pen, 1 + x, 3 + y, 3 + x, 3 + y);
				grf.DrawLine(pen, 5 + x, 3 + y, 7 + x, 3 + y);

				grf.DrawLine(pen, 0 + x, 4 + y, 2 + x, 4 + y);
				grf.DrawLine(pen, 6 + x, 4 + y, 8 + x, 4 + y);

				grf.DrawLine(pen, 1 + x, 5 + y, 1 + x, 4 + y);
				grf.DrawLine(pen, 7 + x, 5 + y, 7 + x, 4 + y);
			
			}

			if (style == XPStyleArrowType.SingleEnd)
			{
				pen.Width = 2;
				grf.DrawLine(pen, 0 + x, -1 + y, 9 + x, -1 + y);
			}
			
			pen.Dispose();
		}

		/// <summary>
		/// Touch style only: a normal button is drawn raised, a pushed one flat in the button
		/// color, and any other state draws nothing.
		/// </summary>
		private void DrawDotNetButton(Graphics grf, Rectangle rect, ButtonState state)
		{
			if (scrollBarStyle == ScrollBarStyles.Touch)
			{
				if (state == ButtonState.Normal)
				{
					CtrlPaint.DrawButton(grf, rect, m_ButtonBackColor, false, false);
					return;
				}
				if (state == ButtonState.Pushed)
				{
					CtrlPaint.DrawFlatButton(grf, rect, m_ButtonBackColor, m_ButtonBackColor, false, false);
				}
			}
		}

		/// <summary>
		/// Hand-drawn Touch-style button. The normal state draws light and white edges at the top
		/// left and black and grey edges at the bottom right around a fill inset by 2 pixels; the
		/// pushed state draws a grey outline around a fill.
		/// </summary>
		private void DrawButton(Graphics grf, Rectangle rect, ButtonState state)
		{
			if(scrollBarStyle == ScrollBarStyles.Touch)
			{
				if(state == ButtonState.Normal)
				{
					Pen penWhiteThin = new Pen(Color.White);
					Pen penBlackThin = new Pen(Color.Black);
					Pen penGreyThin = new Pen(SystemColors.ControlDark);
					Pen penDarkGrey = new Pen(SystemColors.GrayText);
					Pen penLightGrey = new Pen(SystemColors.Control);
					SolidBrush brush = new SolidBrush(m_ButtonBackColor);

					// Oberes und linkes Rechteck
					grf.DrawLine(penLightGrey, rect.X, rect.Y				   , rect.Width - 2		, rect.Y                           );
					grf.DrawLine(penLightGrey, rect.X, rect.Y				   , rect.X				, rect.Y + rect.Height - 2		   );
					grf.DrawLine(penWhiteThin, rect.X + 1, rect.Y + 1		   , rect.Width - 3		, rect.Y + 1					   );
					grf.DrawLine(penWhiteThin, rect.X + 1, rect.Y + 1		   , rect.X + 1			, rect.Y + rect.Height - 3		   );

					// Unteres und rechtes Rechteck
					grf.DrawLine(penBlackThin, rect.Width - 1, rect.Y		   , rect.Width - 1		, rect.Y + rect.Height - 1		   );
					grf.DrawLine(penBlackThin, rect.X, rect.Y + rect.Height - 1, rect.Width - 1		, rect.Y + rect.Height - 1		   );
					grf.DrawLine(penGreyThin, rect.X + 1, rect.Y + rect.Height - 2, rect.Width - 2	, rect.Y + rect.Height - 2		   );
					grf.DrawLine(penDarkGrey, rect.Width - 2, rect.Y + 1	   , rect.Width - 2		, rect.Y + rect.Height - 3     );
                  
					grf.FillRectangle( brush, rect.X + 2, rect.Y + 2, rect.Width - 4, rect.Height - 4);

					penWhiteThin.Dispose();
					penBlackThin.Dispose();
					penGreyThin.Dispose();
					penDarkGrey.Dispose();
					penLightGrey.Dispose();
					brush.Dispose();
				}
              
				if(state == ButtonState.Pushed)
				{
					Pen penGreyThin = new Pen(SystemColors.ControlDark);
					Pen penLightGrey = new Pen(SystemColors.Control);                    
					SolidBrush brush = new SolidBrush(m_ButtonBackColor);

					grf.DrawRectangle(	penGreyThin, rect.X, rect.Y						, rect.Width - 1	, rect.Height - 1);
					grf.FillRectangle(      brush, rect.X + 1, rect.Y + 1				, rect.Width - 2	, rect.Height - 2);
					grf.DrawRectangle(	penLightGrey, rect.X - 1, rect.Y - 1			, rect.Width - 2	, rect.Height - 2);

					penGreyThin.Dispose();
					brush.Dispose();
				}
			}
		}
		#endregion

		#region "Internals"

		/// <summary>
		/// Rebuilds the whole layout from the range, LargeChange, the button options,
		/// ArrowButtonSize and the control size. It first sets thumbVal, the button length, the
		/// thumb length and valuePerPixel, then stacks the buttons from each end inward and gives
		/// the large-change areas their start and thickness; OnPaint sets their lengths.
		/// </summary>
		private void CalcRects()
		{
			// thumbVal is the part of the range the thumb stands for, and it makes maximum -
			// thumbVal the highest value. Range 0 to 100 with LargeChange 10 gives 9; range 0 to 5
			// gives 5, which leaves only the minimum reachable.
			if (maximum - minimum > largeChange - 1)
				thumbVal = largeChange - 1;
			else
				thumbVal = maximum - minimum;

			m_iButtonCount = 2;
			if (m_ButtonTopBottom)
				m_iButtonCount += 2;
			if (m_ButtonIncDecPage)
				m_iButtonCount += 2;

			if (scrollBarType == ScrollBarTypes.VScrollBar)
			{
				if (arrowButtonSize == 0)
				{
					// Buttons default to squares as long as the bar is thick: Height 200, Width 20
					// and two buttons leave 160 pixels of track. If the buttons don't fit, the
					// height is split evenly among them, so Height 30 gives two 15 px buttons and
					// no track.
					thumbSpace = Height - m_iButtonCount * Width;
					if (thumbSpace <= 0)
						btnHeight = Height / m_iButtonCount;
					else
						btnHeight = Width;
				}
				else
				{
					thumbSpace = Height - m_iButtonCount * arrowButtonSize;
					if (thumbSpace <= 0)
						btnHeight = Height / m_iButtonCount;
					else
						btnHeight = arrowButtonSize;
				}
				rectThumb.X = 0;
				rectThumb.Width = Width;
				double Range = (double) (maximum - minimum);
				double RelValue = (double) thumbVal;
				
				if (thumbSpace > 0 && Range > 0)
				{
					// The thumb length is thumbVal's share of the track: 9 * 160 / 100 = 14.4,
					// rounded to 14. It is then kept at 10 pixels or more.
					rectThumb.Height = (int) Math.Round((RelValue * thumbSpace) / Range);
				}
				else
				{
					rectThumb.Height = 0;
				}

				if (rectThumb.Height < 10)
					rectThumb.Height = 10;

				// valuePerPixel spreads the reachable range over the free travel: 91 values over
				// 200 - 40 - 14 = 146 pixels is about 0.62. With no range or no travel it is 0,
				// which makes OnMouseMove yield minimum for every position.
				relThumbSpace = (Height - m_iButtonCount * btnHeight - rectThumb.Height);
				double Range2 = maximum - minimum - thumbVal;
				if (Range2 > 0 && relThumbSpace > 0)
				{
					valuePerPixel = (Range2) / relThumbSpace;
				}
				else
				{
					valuePerPixel = 0;
				}

				// With thumbVal 0, from LargeChange 1 or an empty range, the thumb fills the whole
				// track.
				if (thumbVal == 0)
					rectThumb.Height = Height - (m_iButtonCount * btnHeight);
			}


			if (scrollBarType == ScrollBarTypes.HScrollBar)
			{
				if (arrowButtonSize == 0)
				{
					thumbSpace = Width - m_iButtonCount * Height;
					if (thumbSpace <= 0)
						btnHeight = Width / m_iButtonCount;
					else
						btnHeight = Height;
				}
				else
				{
					thumbSpace = Width - m_iButtonCount * arrowButtonSize;
					if (thumbSpace <= 0)
						btnHeight = Width / m_iButtonCount;
					else
						btnHeight = arrowButtonSize;
				}
				
				rectThumb.Y = 0;
				rectThumb.Height = Height;
				
				// The horizontal thumb width truncates where the vertical one rounds, so 14.4 and
				// 14.9 both give 14.
				if (thumbSpace > 0)
				{
					int temp = maximum - minimum;
					if (temp > 0)
					{
						rectThumb.Width = (int)(((double)(thumbVal) * (double)(thumbSpace))/(double)(temp));
					}
				}
				else
				{
					rectThumb.Width = 0;
				}

				if (rectThumb.Width < 10)
					rectThumb.Width = 10;

				relThumbSpace = (Width - m_iButtonCount * btnHeight - rectThumb.Width);
				double Range2 = maximum - minimum - thumbVal;
				if (Range2 > 0 && relThumbSpace > 0)
				{
					valuePerPixel = Range2 / relThumbSpace;
				}
				else
				{
					valuePerPixel = 0;
				}

				if (thumbVal == 0)
					rectThumb.Width = Width - (m_iButtonCount * btnHeight);
			}
			
			if (scrollBarType == ScrollBarTypes.VScrollBar)
			{
				// Leading rectangles start empty at 0 and trailing ones empty at Height, so
				// buttons that are absent add nothing when the arrow buttons are stacked onto them
				// below.
				m_rectButtonSetTop		= new Rectangle(0, 0, 0, 0);
				m_rectButtonPageDec		= new Rectangle(0, 0, 0, 0);
				rectButtonDec			= new Rectangle(0, 0, 0, 0);
				m_rectButtonPageInc		= new Rectangle(0, Height, 0, 0);
				m_rectButtonSetBottom	= new Rectangle(0, Height, 0, 0);
				rectButtonInc			= new Rectangle(0, Height, 0, 0);

				if (m_ButtonTopBottom)
				{
					m_rectButtonSetTop.X		= 0;
					m_rectButtonSetTop.Y		= 0;
					m_rectButtonSetTop.Width	= Width;
					m_rectButtonSetTop.Height	= btnHeight;

					m_rectButtonSetBottom.X			= 0;
					m_rectButtonSetBottom.Y			= Height - btnHeight;
					m_rectButtonSetBottom.Width		= Width;
					m_rectButtonSetBottom.Height	= btnHeight;

					// Falls kein Page Button ausgewaehlt ist
					m_rectButtonPageDec					= m_rectButtonSetTop;
					// Copying the end buttons into the page rectangles lets the arrow buttons
					// stack after them when page buttons are off; when page buttons are on, the
					// next block overwrites the copies.
					m_rectButtonPageInc					= m_rectButtonSetBottom;
				}

				// Page buttons sit next to the end buttons. With both options on, Height 200 and
				// 20 px buttons, the top holds the jump button at 0 to 20, the page button at 20
				// to 40 and the arrow at 40 to 60; the bottom holds the jump button at 180 to 200,
				// the page button at 160 to 180 and the arrow at 140 to 160.
				if (m_ButtonIncDecPage)
				{
					m_rectButtonPageDec.X		= 0;
					m_rectButtonPageDec.Y		= m_rectButtonSetTop.Y + m_rectButtonSetTop.Height;
					m_rectButtonPageDec.Width	= Width;
					m_rectButtonPageDec.Height	= btnHeight;

					m_rectButtonPageInc.X		= 0;
					m_rectButtonPageInc.Y		= m_rectButtonSetBottom.Y - btnHeight;
					m_rectButtonPageInc.Width	= Width;
					m_rectButtonPageInc.Height	= btnHeight;
				}

				rectButtonDec.X		= 0;
				rectButtonDec.Y		= m_rectButtonPageDec.Y + m_rectButtonPageDec.Height;
				rectButtonDec.Width	= Width;
				rectButtonDec.Height	= btnHeight;

				rectButtonInc.X		= 0;
				rectButtonInc.Y		= m_rectButtonPageInc.Y - btnHeight;
				rectButtonInc.Width	= Width;
				rectButtonInc.Height	= btnHeight;

				// The decrement area starts after the decrement arrow. Only its position and
				// thickness are set here; OnPaint sets its length and the increment area's
				// position.
				rectLChangeDec.X		= 0;
				rectLChangeDec.Y		= rectButtonDec.Y + rectButtonDec.Height;
				rectLChangeDec.Width	= Width;

				rectLChangeInc.X		= 0;
				rectLChangeInc.Width	= Width;
			}
			
			if (scrollBarType == ScrollBarTypes.HScrollBar)
			{
				m_rectButtonSetTop		= new Rectangle(0, 0, 0, 0);
				m_rectButtonPageDec		= new Rectangle(0, 0, 0, 0);
				rectButtonDec			= new Rectangle(0, 0, 0, 0);
				// The horizontal layout mirrors the vertical one: trailing rectangles start at the
				// right edge, and the buttons are stacked along X with btnHeight as their width.
				m_rectButtonPageInc		= new Rectangle(Width, Height, 0, 0);
				m_rectButtonSetBottom	= new Rectangle(Width, Height, 0, 0);
				rectButtonInc			= new Rectangle(Width, Height, 0, 0);
				
				if (m_ButtonTopBottom)
				{
					m_rectButtonSetTop.X		= 0;
					m_rectButtonSetTop.Y		= 0;
					m_rectButtonSetTop.Width	= btnHeight;
					m_rectButtonSetTop.Height	= Height;

					m_rectButtonSetBottom.X			= Width - btnHeight;
					m_rectButtonSetBottom.Y			= 0;
					m_rectButtonSetBottom.Width		= btnHeight;
					m_rectButtonSetBottom.Height	= Height;

					// Falls kein Page Button ausgewaehlt ist
					m_rectButtonPageDec					= m_rectButtonSetTop;
					m_rectButtonPageInc					= m_rectButtonSetBottom;
				}

				if (m_ButtonIncDecPage)
				{
					m_rectButtonPageDec.X		= m_rectButtonSetTop.X + m_rectButtonSetTop.Width;
					m_rectButtonPageDec.Y		= 0;
					m_rectButtonPageDec.Width	= btnHeight;
					m_rectButtonPageDec.Height	= Height;

					m_rectButtonPageInc.X		= m_rectButtonSetBottom.X - btnHeight;
					m_rectButtonPageInc.Y		= 0;
					m_rectButtonPageInc.Width	= btnHeight;
					m_rectButtonPageInc.Height	= Height;
				}


				rectButtonDec.X			= m_rectButtonPageDec.X + m_rectButtonPageDec.Width;
				rectButtonDec.Y		= 0;
				rectButtonDec.Height	= Height;
				rectButtonDec.Width	= btnHeight;

				rectButtonInc.Y		= 0;
				rectButtonInc.X	= m_rectButtonPageInc.X - btnHeight;
				rectButtonInc.Height	= Height;
				rectButtonInc.Width	= btnHeight;

				rectLChangeDec.Y		= 0;
				rectLChangeDec.X	= rectButtonDec.X + rectButtonDec.Width;
				rectLChangeDec.Height	= Height;

				rectLChangeInc.Y		= 0;
				rectLChangeInc.Height	= Height;


			}
		}
		#endregion
	}
}
