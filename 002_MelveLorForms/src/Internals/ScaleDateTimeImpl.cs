/*
 * Lays out and paints a date/time axis for a WinForms control: the outer rectangle is split into a
 * value area, a scale strip for text labels and a ruler strip for tick lines, and tick points
 * between MinValue and MaxValue are generated and drawn. Most setters store a value and call
 * Initialize with InitModes flags that choose which steps rerun: rectangle layout, automatic unit
 * choice, point generation, label formatting, overlap hiding and rectangle adjustment. Between
 * BeginInit and EndInit all recalculation waits for EndInit. ShiftTo scrolls existing points by
 * whole pixels, and Draw paints from the stored rectangles and point lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// This class is an Internal class designed to read/write parameters for the scale,
    /// calculate the positions where to draw and draw the scale to the Graphics object.
    /// </summary>
    public class ScaleDateTimeImpl : ISupportInitialize, IDisposable
    {
        #region Members
        /// <summary>
        /// Chosen by the Draw overload used: true makes InternalDraw fill the outer rectangle and
        /// makes DrawScale fill each label's overlap with _plotArea.
        /// </summary>
        private bool _drawScaleBackground;
        /// <summary>
        /// Plot rectangle passed to the three-argument Draw; label backgrounds are filled only
        /// where a label rectangle intersects it.
        /// </summary>
        private Rectangle _plotArea;
        /// <summary>
        /// Fill colour for those label backgrounds, separate from _BackColor, which fills the whole
        /// outer rectangle.
        /// </summary>
        private Color _backColorScale = Color.White;

        /// <summary>
        /// Bit set selecting the steps of Initialize. OuterRect reruns the layout from the outer
        /// rectangle and takes the *Org snapshots, ValueRect shifts the strips to a given value
        /// area, Alignment runs auto alignment and the step-count limit, Adjust fits the rectangles
        /// to the labels, and ChangeEvent raises LayoutChanged.
        /// </summary>
        [Flags]
        private enum InitModes
        {
            OuterRect = 1,
            ValueRect = 2,
            Alignment = 4,
            Points = 8,
            Adjust = 16,
            ChangeEvent = 32,
            /// <summary>
            /// Full relayout, used by every setter that changes geometry, such as padding, font,
            /// direction, position, display or end arrow.
            /// </summary>
            CompleteFromOuterRect = OuterRect | Alignment | Points | Adjust | ChangeEvent,
            /// <summary>
            /// Used when a host sets ValueRect; Adjust is left out so the given value area is not
            /// shrunk again.
            /// </summary>
            FromValueRect = ValueRect | Alignment | Points | ChangeEvent,
            /// <summary>
            /// Keeps the current rectangles but recomputes alignment, points and adjustment; used
            /// when the range, units or formats change.
            /// </summary>
            AlignmentAndPoints = Alignment | Points | Adjust | ChangeEvent,
            /// <summary>
            /// Only regenerates points: the units, the step-count limit and the rectangles are left
            /// untouched. Used by ChangeMinMaxValue.
            /// </summary>
            OnlyPoints = Points | ChangeEvent
        }

        /// <summary>
        /// True between BeginInit and EndInit; Initialize, CalculateRectanglesFromOuterRect and
        /// InternalDraw return at once while it is set.
        /// </summary>
        private bool _initializing;
        /// <summary>
        /// Set while Initialize computes; OnLayoutChanged raises nothing while it is true.
        /// </summary>
        private bool _calculating;
        /// <summary>
        /// Control that supplies the Graphics for text measurement and the fallback font;
        /// Initialize does nothing while it is null, which is the case after Dispose.
        /// </summary>
        private Control _parent;
        /// <summary>
        /// Only its LanguageChange event is used here, to recompute alignment, points and label
        /// texts.
        /// </summary>
        private MelveLor.LanguageSwitching.Localization _localization = new MelveLor.LanguageSwitching.Localization();

        /// <summary>
        /// Points that carry label text. After a full CalculatePoints the MinValue limit point is
        /// at index 0 and the MaxValue limit point is last, with major points between them in
        /// generation order.
        /// </summary>
        private List<ScaleDateTimePoint> _ScalePoints = new List<ScaleDateTimePoint>();
        /// <summary>
        /// Tick points for the ruler: major and minor ticks, with the same limit points at the
        /// ends. These points get no text.
        /// </summary>
        private List<ScaleDateTimePoint> _RulerPoints = new List<ScaleDateTimePoint>();
        /// <summary>
        /// Thickness in pixels of major ticks and the bounding line, drawn as that many 1-pixel
        /// lines side by side; it also sets how far the value area is inset at its ends.
        /// </summary>
        private int _LineWidthMajor = 1;
        /// <summary>
        /// Thickness in pixels of minor ticks and of limit ticks that are not major.
        /// </summary>
        private int _LineWidthMinor = 1;
        private Padding _Padding = new Padding();
        /// <summary>
        /// Fraction of a pixel left over from the last ShiftTo. It is added to the next shift so
        /// that many small shifts sum to the exact distance; Initialize resets it to zero.
        /// </summary>
        private double _ShiftOffset = 0.0d;
        /// <summary>
        /// Whole area owned by the scale. Layout starts from it, and Initialize does nothing while
        /// it is empty.
        /// </summary>
        private Rectangle _OuterRect = Rectangle.Empty;
        /// <summary>
        /// The three *Org rectangles are snapshots taken at the end of an Initialize that ran the
        /// OuterRect step; assigning ValueRect later moves the scale and ruler strips relative to
        /// them.
        /// </summary>
        private Rectangle _rulerRectOrg = Rectangle.Empty;
        /// <summary>
        /// Strip holding the tick lines and the bounding line; it reaches beyond the value area at
        /// both ends by the end-line offsets.
        /// </summary>
        private Rectangle _RulerRect = Rectangle.Empty;
        private Rectangle _scaleRectOrg = Rectangle.Empty;
        /// <summary>
        /// Strip holding the label texts; in vertical directions it reaches half a text height
        /// beyond the value area at each end.
        /// </summary>
        private Rectangle _ScaleRect = Rectangle.Empty;
        private Rectangle _valueRectOrg = Rectangle.Empty;
        /// <summary>
        /// Area mapped to the time range: ValueToPosition returns offsets from its top edge
        /// (vertical) or its left edge (horizontal).
        /// </summary>
        private Rectangle _ValueRect = Rectangle.Empty;
        /// <summary>
        /// Share of the cross-axis size given to the label strip when Display is Both; the setter
        /// accepts only values strictly between 0 and 1. With 100 pixels and 0.5, each strip gets
        /// 50.
        /// </summary>
        private double _ScaleSizeRatio = 0.5;
        /// <summary>
        /// Placement of label text inside its rectangle; in horizontal directions Left and Right
        /// become top and bottom.
        /// </summary>
        private HorizontalAlignment _TextAlign = HorizontalAlignment.Right;
        /// <summary>
        /// The default range is the five minutes up to the moment the object is created.
        /// </summary>
        private DateTime _MinValue = DateTime.Now.AddMinutes(-5);
        private DateTime _MaxValue = DateTime.Now;
        /// <summary>
        /// Null means the parent's font is used, or Control.DefaultFont when there is no parent;
        /// see the Font getter.
        /// </summary>
        private Font _Font;
        private Color _BackColor = SystemColors.Control;
        private Color _ForeColorRuler = SystemColors.ControlText;
        private Color _ForeColorScale = SystemColors.ControlText;
        /// <summary>
        /// Transparent makes InternalDraw skip filling the ruler strip.
        /// </summary>
        private Color _BackColorRuler = Color.Transparent;
        private RulerType _RulerType;
        private ScaleDisplay _Display;
        private Direction _Direction;
        private ScalePositions _Position;
        private bool _Visible = true;
        /// <summary>
        /// Each unit/align pair describes one step of align units: Minutes with 1 is a major step
        /// of one minute, and Seconds with 30 is a minor step of thirty seconds. While auto
        /// alignment is enabled, CalculateAlignment overwrites these pairs and their setters ignore
        /// new values.
        /// </summary>
        private DateTimeUnit _RulerMajorUnit = DateTimeUnit.Minutes;
        private int _RulerMajorAlign = 1;
        private DateTimeUnit _RulerMinorUnit = DateTimeUnit.Seconds;
        private int _RulerMinorAlign = 30;
        private DateTimeUnit _ScaleUnit = DateTimeUnit.Minutes;
        private int _ScaleAlign = 1;
        /// <summary>
        /// When set, layout reserves 1.5 times _EndArrowSize beyond the MaxValue end of the ruler,
        /// and a triangle is painted there if the ruler type is Complete.
        /// </summary>
        private bool _EndArrow = false;
        private int _EndArrowSize = 11;
        /// <summary>
        /// When IsXYScale is true, points whose value equals this one are created invisible.
        /// </summary>
        private DateTime _OtherScaleAt = new DateTime(0);
        private bool _IsXYScale = false;
        /// <summary>
        /// Set by Initialize when MinValue equals MaxValue; InternalDraw then paints an error text
        /// instead of the scale.
        /// </summary>
        private bool _MinEqualsMaxError = false;
        /// <summary>
        /// Set by Initialize when the range would need more than 1000 of the smallest configured
        /// step; the scale is then replaced by an error text as well.
        /// </summary>
        private bool _AlignOutOfRangeError = false;
        private ScaleDateTimeAutoAlignment _AutoAlignment = new ScaleDateTimeAutoAlignment();
        /// <summary>
        /// Never creates the limit points invisible. On overlap, Always keeps the limit label and
        /// hides its neighbour, while any other value hides the limit label instead.
        /// </summary>
        private LimitsVisibilities _LimitVisibility = LimitsVisibilities.SpaceAvailable;
        /// <summary>
        /// Formats the label texts; its change event triggers a recalculation.
        /// </summary>
        private MelveLor.LanguageSwitching.DateTimeFormat _DateTimeFormat = new MelveLor.LanguageSwitching.DateTimeFormat();

        #endregion //Members

        #region Construction Finalization

        /// <summary>
        /// Standard constructor for creating an instance of class.
        /// </summary>
        public ScaleDateTimeImpl(Control parent)
        {
            // Hooks the auto alignment, language and format change events, each of which reruns
            // Initialize with AlignmentAndPoints. Nothing is laid out here, because Initialize
            // returns early until OuterRect is set.
            _parent = parent;
            _AutoAlignment.PropertyChanged += new PropertyChangedEventHandler(_AutoAlignment_PropertyChanged);
            _localization.LanguageChange += new MelveLor.LanguageSwitching.LanguageChangeHandler(_localization_LanguageChange);

            // The format mode is set before the format's change handler is attached, so this
            // assignment cannot reach OnDateTimeFormatChanged.
            _DateTimeFormat.Mode = MelveLor.LanguageSwitching.DateTimeMode.Long;
            _DateTimeFormat.PropertyChanged += new EventHandler(OnDateTimeFormatChanged);
        }

        /// <summary>
        /// Implementation of System.IDisposable interface.
        /// Detaches the event handlers and releases the date/time format and localization objects.
        /// </summary>
        public void Dispose()
        {
            // Detaches the handlers attached in the constructor and disposes the format and
            // localization objects; the auto alignment object is detached but not disposed.
            // Removing with a new delegate works because delegates with the same target and method
            // compare equal. Clearing _parent makes later Initialize calls return early.
            if (_AutoAlignment != null)
            {
                _AutoAlignment.PropertyChanged -= new PropertyChangedEventHandler(_AutoAlignment_PropertyChanged);
                _AutoAlignment = null;
            }

            if (_DateTimeFormat != null)
            {
                _DateTimeFormat.PropertyChanged -= new EventHandler(OnDateTimeFormatChanged);
                _DateTimeFormat.Dispose();
                _DateTimeFormat = null;
            }

            if (_localization != null)
            {
                _localization.LanguageChange -= new MelveLor.LanguageSwitching.LanguageChangeHandler(_localization_LanguageChange);
                _localization.Dispose();
                _localization = null;
            }
            
            _Font = null;
            _parent = null;
        }

        #endregion //Construction Finalization

        #region Events

        /// <summary>
        /// Backing delegate of LayoutChanged. Add and remove are synchronized on this instance,
        /// while OnLayoutChanged invokes the delegate without a lock.
        /// </summary>
        private EventHandler LayoutChangedEvent;
        /// <summary>
        /// This event is generated when layout of scale is changed.
        /// </summary>
        public event EventHandler LayoutChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                LayoutChangedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                LayoutChangedEvent -= value;
            }
        }

        /// <summary>
        /// Raises LayoutChanged only when there are subscribers and neither BeginInit nor an
        /// Initialize pass is in progress; EndInit runs a full Initialize that raises it once
        /// afterwards.
        /// </summary>
        private void OnLayoutChanged()
        {
            if ((LayoutChangedEvent != null) && (!_initializing && !_calculating))
                LayoutChangedEvent(this, new EventArgs());
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the live list, so callers see positions that ShiftTo changes in place, and any
        /// change callers make affects drawing.
        /// </summary>
        public List<ScaleDateTimePoint> ScalePoints { get { return _ScalePoints; } }

        public List<ScaleDateTimePoint> RulerPoints { get { return _RulerPoints; } }
        
        /// <summary>
        /// A new major width changes the end-line insets of the layout, so the whole layout is
        /// rebuilt; zero, negative or unchanged values are ignored.
        /// </summary>
        public int LineWidthMajor
        {
            get { return _LineWidthMajor; }
            set
            {
                if ((_LineWidthMajor != value) && (value > 0))
                {
                    _LineWidthMajor = value;
                    Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// The minor width does not affect the layout insets, so only alignment and points are
        /// recomputed; values of zero or less are ignored.
        /// </summary>
        public int LineWidthMinor
        {
            get { return _LineWidthMinor; }
            set
            {
                if ((_LineWidthMinor != value) && (value > 0))
                {
                    _LineWidthMinor = value;
                    Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }
        
        /// <summary>
        /// Padding shrinks every strip, so the full layout is recomputed from the outer rectangle.
        /// </summary>
        public Padding Padding
        {
            get { return _Padding; }
            set
            {
                if (_Padding != value)
                {
                    _Padding = value;
                    Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Assigning a non-empty outer rectangle is what first lets Initialize do any work.
        /// </summary>
        public Rectangle OuterRect
        {
            get { return _OuterRect; }
            set
            {
                if (_OuterRect != value)
                {
                    _OuterRect = value;
                    Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Read-only: computed by the layout methods and changed by AdjustRectangles.
        /// </summary>
        public Rectangle RulerRect { get { return _RulerRect; } }

        public Rectangle ScaleRect { get { return _ScaleRect; } }

        /// <summary>
        /// Lets a host impose a value area. The scale and ruler strips are then moved along the
        /// axis by the same offsets relative to the last outer-rectangle snapshot, and no
        /// adjustment runs.
        /// </summary>
        public Rectangle ValueRect
        {
            get { return _ValueRect; }
            set
            {
                if (_ValueRect != value)
                {
                    _ValueRect = value;
                    Initialize(InitModes.FromValueRect);
                }
            }
        }

        /// <summary>
        /// Distance from each edge of the outer rectangle to the value area. With an outer X of 0
        /// and width 200, and a value area X of 10 and width 170, Left is 10 and Right is 200 - 180
        /// = 20.
        /// </summary>
        public Padding ValuePadding
        {
            get {
                return new Padding(
                    _ValueRect.X - _OuterRect.X,
                    _ValueRect.Y - _OuterRect.Y,
                    _OuterRect.Right - _ValueRect.Right,
                    _OuterRect.Bottom - _ValueRect.Bottom); 
            }
        }

        public double ScaleSizeRatio
        {
            get { return _ScaleSizeRatio; }
            set
            {
                if ((_ScaleSizeRatio != value) && (value > 0) && (value < 1))
                {
                    _ScaleSizeRatio = value;
                    Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Alignment only affects painting, so nothing is recalculated; LayoutChanged is raised
        /// directly, unless initialization or calculation is running.
        /// </summary>
        public HorizontalAlignment TextAlign
        {
            get { return _TextAlign; }
            set
            {
                if (_TextAlign != value)
                {
                    _TextAlign = value;
                    OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// MinValue may be later than MaxValue, which gives a descending scale; equal values make
        /// Initialize set MinEqualsMaxError. Setting both limits one after the other runs two
        /// passes, which SetMinMaxValue avoids.
        /// </summary>
        public DateTime MinValue
        {
            get { return _MinValue; }
            set
            {
                if (_MinValue != value)
                {
                    _MinValue = value;
                    Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        public DateTime MaxValue
        {
            get { return _MaxValue; }
            set
            {
                if (_MaxValue != value)
                {
                    _MaxValue = value;
                    Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Returns the explicitly set font, else the parent's font, else Control.DefaultFont. The
        /// setter recalculates whenever no font has been set yet, even if null is assigned again,
        /// and otherwise only when the new font is not equal to the old one.
        /// </summary>
        public Font Font
        {
            get
            {
                if (_Font != null)
                    return _Font;
                return (_parent != null) ? _parent.Font : Control.DefaultFont;
            }
            set
            {
                if ((_Font == null) || ((_Font != null) && (!_Font.Equals(value))))
                {
                    _Font = value;
                    Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// The colour setters only store the value; nothing is recalculated and no event is raised,
        /// so repainting is up to the caller.
        /// </summary>
        public Color BackColor
        {
            get { return _BackColor; }
            set
            {
                _BackColor = value;
            }
        }

        public Color ForeColorRuler
        {
            get { return _ForeColorRuler; }
            set
            {
                _ForeColorRuler = value;
            }
        }

        public Color ForeColorScale
        {
            get { return _ForeColorScale; }
            set
            {
                _ForeColorScale = value;
            }
        }

        public Color BackColorRuler
        {
            get { return _BackColorRuler; }
            set
            {
                _BackColorRuler = value;
            }
        }

        /// <summary>
        /// Complete adds the bounding line along the ruler and enables the end arrow; the value is
        /// read only while drawing.
        /// </summary>
        public RulerType RulerType
        {
            get { return _RulerType; }
            set
            {
                _RulerType = value;
            }
        }

        /// <summary>
        /// Selects which strips get space and are painted. RulerOnlyScaleInvisible reserves label
        /// space along the axis but gives the label strip zero width, and its labels are not
        /// painted.
        /// </summary>
        public ScaleDisplay Display
        {
            get { return _Display; }
            set
            {
                if (_Display != value)
                {
                    _Display = value;
                    Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Up and Left put MaxValue at the top or left edge, while Down and Right put MinValue
        /// there; the direction also selects which branch of every layout and drawing switch runs.
        /// </summary>
        public Direction Direction
        {
            get { return _Direction; }
            set
            {
                if (_Direction != value)
                {
                    _Direction = value;
                    Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Primary places the label strip before the ruler, to its left or above it, and Secondary
        /// places it after the ruler.
        /// </summary>
        public ScalePositions Position
        {
            get { return _Position; }
            set
            {
                if (_Position != value)
                {
                    _Position = value;
                    Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Hides painting only; layout and points are still computed.
        /// </summary>
        public bool Visible
        {
            get { return _Visible; }
            set
            {
                _Visible = value;
            }
        }

        /// <summary>
        /// Ignored while auto alignment is enabled, since CalculateAlignment would overwrite the
        /// value on the next pass; the same holds for the other five unit and align setters below.
        /// </summary>
        public DateTimeUnit RulerMajorUnit
        {
            get { return _RulerMajorUnit; }
            set
            {
                if ((_RulerMajorUnit != value) && (!_AutoAlignment.Enabled))
                {
                    _RulerMajorUnit = value;
                    Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        public int RulerMajorAlign
        {
            get { return _RulerMajorAlign; }
            set
            {
                if ((_RulerMajorAlign != value) && (!_AutoAlignment.Enabled))
                {
                    _RulerMajorAlign = value;
                    Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        public DateTimeUnit RulerMinorUnit
        {
            get { return _RulerMinorUnit; }
            set
            {
                if ((_RulerMinorUnit != value) && (!_AutoAlignment.Enabled))
                {
                    _RulerMinorUnit = value;
                    Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        public int RulerMinorAlign
        {
            get { return _RulerMinorAlign; }
            set
            {
                if ((_RulerMinorAlign != value) && (!_AutoAlignment.Enabled))
                {
                    _RulerMinorAlign = value;
                    Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        public DateTimeUnit ScaleUnit
        {
            get { return _ScaleUnit; }
            set
            {
                if ((_ScaleUnit != value) && (!_AutoAlignment.Enabled))
                {
                    _ScaleUnit = value;
                    Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        public int ScaleAlign
        {
            get { return _ScaleAlign; }
            set
            {
                if ((_ScaleAlign != value) && (!_AutoAlignment.Enabled))
                {
                    _ScaleAlign = value;
                    Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        public bool EndArrow
        {
            get { return _EndArrow; }
            set
            {
                if (_EndArrow != value)
                {
                    _EndArrow = value;
                    Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }
        
        /// <summary>
        /// Sizes below 1 are ignored.
        /// </summary>
        public int EndArrowSize
        {
            get { return _EndArrowSize; }
            set
            {
                if ((_EndArrowSize != value) && (value >= 1))
                {
                    _EndArrowSize = value;
                    Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        public DateTime OtherScaleAt
        {
            get { return _OtherScaleAt; }
            set
            {
                if (_OtherScaleAt != value)
                {
                    _OtherScaleAt = value;
                    Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }
        
        /// <summary>
        /// Only stored; it takes effect the next time points are generated.
        /// </summary>
        public bool IsXYScale
        {
            get { return _IsXYScale; }
            set
            {
                _IsXYScale = value;
            }
        }

        /// <summary>
        /// The handler moves from the old object to the new one, so only the current object
        /// triggers recalculation. The value must not be null, because the handler is attached to
        /// it.
        /// </summary>
        public ScaleDateTimeAutoAlignment AutoAlignment
        {
            get { return _AutoAlignment; }
            set
            {
                if (!_AutoAlignment.Equals(value))
                {
                    _AutoAlignment.PropertyChanged -= new PropertyChangedEventHandler(_AutoAlignment_PropertyChanged);
                    _AutoAlignment = value;
                    _AutoAlignment.PropertyChanged += new PropertyChangedEventHandler(_AutoAlignment_PropertyChanged);
                    Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Limit visibility decides which label yields on overlap, so the points are rebuilt.
        /// </summary>
        public LimitsVisibilities LimitsVisibility
        {
            get { return _LimitVisibility; }
            set
            {
                if (_LimitVisibility != value)
                {
                    _LimitVisibility = value;
                    Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Compared by reference through object casts, so reassigning the same instance neither
        /// disposes it nor recalculates. The previous object is disposed, so it must not be used
        /// after it has been replaced.
        /// </summary>
        public MelveLor.LanguageSwitching.DateTimeFormat DateTimeFormat
        {
            get { return _DateTimeFormat; }
            set
            {
                if ((object)_DateTimeFormat != (object)value)
                {
                    if (_DateTimeFormat != null)
                        _DateTimeFormat.Dispose();
                    _DateTimeFormat = value;
                    Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Both error flags are cleared at the start of every Initialize that gets past its early
        /// returns.
        /// </summary>
        public bool MinEqualsMaxError
        {
            get { return _MinEqualsMaxError; }
        }
        
        public bool AlignOutOfRangeError
        {
            get { return _AlignOutOfRangeError; }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Minimum size of the label strip. The height is that of the tallest label, or of the
        /// current time in the configured format if that is taller; the width is that of the widest
        /// label; each gets 2 extra pixels. For labels measuring 47.3 by 13.6 the result is 50 by
        /// 16. Returns Size.Empty when labels get no space, and needs a parent to create a
        /// Graphics.
        /// </summary>
        public Size GetScaleMinSize()
        {
            Size minSize = Size.Empty;
            if ( (_Display == ScaleDisplay.Both) || (_Display == ScaleDisplay.ScaleOnly) || (_Display == ScaleDisplay.RulerOnlyScaleInvisible) )
            {
                using (Graphics g = _parent.CreateGraphics())
                {
                    // minimum height from date/time format
                    int minHeight = (int)Math.Ceiling( g.MeasureString(_DateTimeFormat.FormatDateTime(DateTime.Now), this.Font).Height );

                    int maxWidth = 0;
                    SizeF actSize;
                    foreach (ScaleDateTimePoint scP in _ScalePoints)
                    {
                        actSize = g.MeasureString(scP.Text, this.Font);
                        minHeight = Math.Max(minHeight, (int)Math.Ceiling(actSize.Height));
                        maxWidth = Math.Max(maxWidth, (int)Math.Ceiling(actSize.Width));
                    }

                    // add one pixel on each side
                    maxWidth += 2;
                    minHeight += 2;

                    // set min size
                    minSize.Width = maxWidth;
                    minSize.Height = minHeight;
                }
            }
            
            return minSize;
        }

        /// <summary>
        /// Shift user defined time range to lower values.
        /// </summary>
        /// <param name="newMaxValue">The user defined end value of the timerange.</param>
        public int ShiftTo(DateTime newMaxValue)
        {
            // Moves the window so that it ends at newMaxValue while keeping its span, then shifts
            // the existing points instead of rebuilding them. The pixel distance is the old
            // maximum's position under the new range minus the new maximum's position, plus the
            // carried fraction; its ceiling is applied and the rest is kept in _ShiftOffset.
            // Returns the whole-pixel shift; when that is 0, the limits are already updated but
            // the points and texts are left unchanged.
            DateTime newMinValue = newMaxValue - (_MaxValue - _MinValue);
            DateTime dtOldMaxValue = _MaxValue;
            _MaxValue = newMaxValue;
            _MinValue = newMinValue;
            
            // compute pixel shift
            double dAccurateShift = ValueToAccuratePosition(dtOldMaxValue) - ValueToAccuratePosition(newMaxValue) + _ShiftOffset;
            // Example for Direction.Right with 300 pixels over 5 minutes, which is 1 pixel per
            // second: advancing 2.5 s gives -2.5, ceiling -2, carry -0.5; the next 2.5 s gives
            // -3.0, ceiling -3, carry 0, so the points move 5 pixels left in total.
            int shift = (int)Math.Ceiling(dAccurateShift);
            _ShiftOffset = dAccurateShift - shift;

            if (shift == 0)
                return 0;

            // Integer positions are moved in place; points now outside the range are removed
            // below, and missing ones are added by CalculatePoints.
            foreach (ScaleDateTimePoint scP in _ScalePoints)
                scP.Pos = scP.Pos + shift;

            foreach (ScaleDateTimePoint scP in _RulerPoints)
                scP.Pos = scP.Pos + shift;

            // An end point flagged IsMinMaxValue that is neither a major nor a minor tick only
            // marks the old limit, so it is dropped, and CalculatePoints creates the limit points
            // for the new range. Ticks that coincide with a limit stay.
            if ( (_ScalePoints.Count > 0) && (_ScalePoints[0].IsMinMaxValue) && (!_ScalePoints[0].Major) && (!_ScalePoints[0].Minor))
                _ScalePoints.Remove(_ScalePoints[0]);

            if ((_ScalePoints.Count > 0) && (_ScalePoints[_ScalePoints.Count-1].IsMinMaxValue) && (!_ScalePoints[_ScalePoints.Count - 1].Major) && (!_ScalePoints[_ScalePoints.Count - 1].Minor))
                _ScalePoints.Remove(_ScalePoints[_ScalePoints.Count - 1]);

            if ((_RulerPoints.Count > 0) && (_RulerPoints[0].IsMinMaxValue) && (!_RulerPoints[0].Major) && (!_RulerPoints[0].Minor))
                _RulerPoints.Remove(_RulerPoints[0]);

            if ((_RulerPoints.Count > 0) && (_RulerPoints[_RulerPoints.Count - 1].IsMinMaxValue) && (!_RulerPoints[_RulerPoints.Count - 1].Major) && (!_RulerPoints[_RulerPoints.Count - 1].Minor))
                _RulerPoints.Remove(_RulerPoints[_RulerPoints.Count - 1]);

            // Walking backwards keeps the indexes valid while removing. Points outside the new
            // range are dropped, with the test reversed when MinValue is later than MaxValue.
            for (int i = _ScalePoints.Count - 1; i >= 0; i--)
            {
                ScaleDateTimePoint scP = _ScalePoints[i];
                if (_MinValue < _MaxValue)
                {
                    if ((scP.Value < _MinValue) || (scP.Value > _MaxValue))
                        _ScalePoints.Remove(scP);
                }
                else
                {
                    if ((scP.Value < _MaxValue) || (scP.Value > _MinValue))
                        _ScalePoints.Remove(scP);
                }
            }

            for (int i = _RulerPoints.Count - 1; i >= 0; i--)
            {
                ScaleDateTimePoint scP = _RulerPoints[i];
                if (_MinValue < _MaxValue)
                {
                    if ((scP.Value < _MinValue) || (scP.Value > _MaxValue))
                        _RulerPoints.Remove(scP);
                }
                else
                {
                    if ((scP.Value < _MaxValue) || (scP.Value > _MinValue))
                        _RulerPoints.Remove(scP);
                }
            }

            // Appends the points of the new range that the lists do not contain yet, without
            // clearing, and rebuilds the limit points; then every label text is formatted again.
            CalculatePoints(false);
            FormatScaleValues();
            return shift;
        }

        /// <summary>
        /// Localization change handler.
        /// </summary>
        private void _localization_LanguageChange(object sender, MelveLor.LanguageSwitching.LanguageChangeEventArgs e)
        {
            // A language switch can change the label texts, so alignment and points are
            // recomputed.
            Initialize(InitModes.AlignmentAndPoints);
        }

        /// <summary>
        /// Handler for autoalignment property change.
        /// </summary>
        private void _AutoAlignment_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change to an auto alignment setting reruns the alignment choice and the point
            // generation.
            Initialize(InitModes.AlignmentAndPoints);
        }

        private void OnDateTimeFormatChanged(object sender, EventArgs e)
        {
            // Format changes alter label sizes and texts. CalculateAlignment detaches this handler
            // while it writes the format, so its own writes do not land here.
            Initialize(InitModes.AlignmentAndPoints);
        }
        
        /// <summary>
        /// Central recalculation. It returns without work while initializing, without a parent or
        /// with an empty outer rectangle. Otherwise it clears the carry and the error flags, then
        /// runs the steps chosen by initMode with one Graphics for measuring. Layout comes first
        /// because alignment and adjustment read the rectangle sizes, and points come before the
        /// label checks because those read the point lists.
        /// </summary>
        private void Initialize(InitModes initMode)
        {
            if (_initializing)
                return;

            if (_parent == null)
                return;

            if (_OuterRect.IsEmpty)
                return;
            
            _ShiftOffset = 0.0d;
            _MinEqualsMaxError = false;
            _AlignOutOfRangeError = false;

            // Equal limits leave no span to map positions onto, so the pass stops with only the
            // error flag set; the rectangles and points from the previous pass remain, and no
            // event is raised.
            if (_MinValue == _MaxValue)
            {
                _MinEqualsMaxError = true;
                return;
            }

            // Set before any step so that OnLayoutChanged stays silent during the pass; it is
            // cleared again at both exits below.
            _calculating = true;
            using (Graphics g = _parent.CreateGraphics())
            {
                // calculate layout for the scale and ruler from the outer rectangle
                if ((initMode & InitModes.OuterRect) != 0)
                    CalculateRectanglesFromOuterRect(g);

                // calculate layout for the scale and ruler from value area rectangle
                if ((initMode & InitModes.ValueRect) != 0)
                    CalculateRectanglesFromValueRect();

                // Auto alignment must run before the limit check, because it replaces the units
                // and aligns being checked.
                if ((initMode & InitModes.Alignment) != 0)
                {
                    if (_AutoAlignment.Enabled)
                        CalculateAlignment(g);

                    /*
                     * Check if minimum time scale alignment are too small according to MinValue and MaxValue.
                     */
                    TimeSpan majorTimeSpan = TimeSpanHelper.Convert(_RulerMajorUnit, _RulerMajorAlign);
                    TimeSpan minorTimeSpan = TimeSpanHelper.Convert(_RulerMinorUnit, _RulerMinorAlign);
                    TimeSpan scaleTimeSapn = TimeSpanHelper.Convert(_ScaleUnit, _ScaleAlign);
                    // at most 1000 alignment steps are allowed
                    if (Math.Abs((_MaxValue.Ticks - _MinValue.Ticks) / Math.Min(Math.Min(majorTimeSpan.Ticks, minorTimeSpan.Ticks), scaleTimeSapn.Ticks)) > 1000)
                    {
                        _AlignOutOfRangeError = true;
                        _calculating = false;
                        return;
                    }
                }

                // Clears both lists and rebuilds all points from the current units and range.
                CalculatePoints(true);

                FormatScaleValues();

                // Runs before AdjustRectangles, which depends on which end labels are still
                // visible.
                CheckMinMaxValues(g);

                // May shrink the value area and call Initialize again recursively; the nested pass
                // leaves out OuterRect, so it takes no snapshot.
                if ((initMode & InitModes.Adjust) != 0)
                    AdjustRectangles(g);
            }

            // Snapshots are taken after adjustment, so later ValueRect assignments are measured
            // against the final layout of an outer-rectangle pass.
            if ((initMode & InitModes.OuterRect) != 0)
            {
                _valueRectOrg = _ValueRect;
                _scaleRectOrg = _ScaleRect;
                _rulerRectOrg = _RulerRect;
            }

            _calculating = false;
            // LayoutChanged goes out only for modes that include ChangeEvent; the nested passes
            // started by AdjustRectangles do not include it.
            if ((initMode & InitModes.ChangeEvent) != 0)
                OnLayoutChanged();
        }

        /// <summary>
        /// Splits the outer rectangle into the value, label and ruler rectangles. Along the axis,
        /// the value area is inset at each end by the larger of two amounts: the label overhang
        /// when labels are shown, and the end-line or arrow allowance when the ruler is shown.
        /// Across the axis, the label strip gets ScaleSizeRatio of the width and the ruler gets the
        /// rest, ordered by Position.
        /// </summary>
        private void CalculateRectanglesFromOuterRect(Graphics g)
        {
            if (_initializing)
                return;

            if (_parent == null)
                return;

            // calculate space (depends on font)
            SizeF lenS = g.MeasureString("1234567,1234567", Font);

            // check mode  
            bool showScale = ( (_Display == ScaleDisplay.Both) || (_Display == ScaleDisplay.ScaleOnly) || this.Display == ScaleDisplay.RulerOnlyScaleInvisible );
            bool showRuler = ( (_Display == ScaleDisplay.Both) || (_Display == ScaleDisplay.RulerOnly) || this.Display == ScaleDisplay.RulerOnlyScaleInvisible) ;

            switch (_Direction)
            {
                case Direction.Up:
                case Direction.Down:
                    {
                        // calculate base
                        int lenScaleBehind = (int)(lenS.Height / 2);
                        int lenScaleInfront = (int)lenS.Height - lenScaleBehind;
                        // The arrow allowance goes to the top for Up and to the bottom for Down,
                        // the end where MaxValue lies; the line-width split puts the extra pixel
                        // of an odd width at the bottom.
                        int endLineOffsetMax = Math.Max((int)(_LineWidthMajor / 2f), (_EndArrow && (_Direction == Direction.Up)) ? (int)(1.5f * _EndArrowSize) : 0);
                        int endLineOffsetMin = Math.Max(_LineWidthMajor - (int)(_LineWidthMajor / 2f), (_EndArrow && (_Direction == Direction.Down)) ? (int)(1.5f * _EndArrowSize) : 0);
                        _ValueRect.X = _OuterRect.X + _Padding.Left;
                        _ValueRect.Width = _OuterRect.Width - _Padding.Horizontal;
                        _ValueRect.Y = _OuterRect.Y + _Padding.Top + Math.Max(showScale ? lenScaleBehind : 0, showRuler ? endLineOffsetMax : 0);
                        _ValueRect.Height = _OuterRect.Height - _Padding.Vertical - Math.Max(showScale ? lenScaleBehind : 0, showRuler ? endLineOffsetMax : 0) - Math.Max(showScale ? lenScaleInfront : 0, showRuler ? endLineOffsetMin : 0);

                        // The label strip starts as a copy of the value area and is narrowed
                        // across the axis. With Secondary and Both it moves right by the ruler's
                        // share: 100 pixels at ratio 0.5 gives an offset of 50 and a width of 50.
                        _ScaleRect = _ValueRect;
                        if (_Position == ScalePositions.Secondary)
                        {
                            if (_Display == ScaleDisplay.Both)
                                _ScaleRect.X += (int)((_OuterRect.Width - _Padding.Horizontal) * (1 - _ScaleSizeRatio));

                            // With an invisible scale on the secondary side, the zero-width label
                            // strip sits at the right inner edge, so the ruler can start at the
                            // left padding.
                            if (_Display == ScaleDisplay.RulerOnlyScaleInvisible)
                                _ScaleRect.X = _OuterRect.Right - _Padding.Right;
                        }

                        if (_Display == ScaleDisplay.Both)
                            _ScaleRect.Width = (int)((_OuterRect.Width - _Padding.Horizontal) * _ScaleSizeRatio);

                        if ((_Display == ScaleDisplay.RulerOnlyScaleInvisible) || (_Display == ScaleDisplay.RulerOnly))
                            _ScaleRect.Width = 0;

                        // Along the axis, the label strip reaches beyond the value area by the
                        // label overhang at each end.
                        _ScaleRect.Y = _ValueRect.Y - lenScaleBehind;
                        _ScaleRect.Height = _ValueRect.Height + lenScaleBehind + lenScaleInfront;

                        // On the primary side the ruler follows the label strip; on the secondary
                        // side it starts at the left padding. In both cases it takes all the
                        // remaining width.
                        if (_Position == ScalePositions.Primary)
                            _RulerRect.X = _ScaleRect.X + _ScaleRect.Width;

                        if (_Position == ScalePositions.Secondary)
                            _RulerRect.X = _OuterRect.X + _Padding.Left;

                        _RulerRect.Width = _OuterRect.Width - Padding.Horizontal - _ScaleRect.Width;
                        // The ruler reaches beyond the value area by the end offsets, so thick
                        // bounding lines and the arrow stay inside it.
                        _RulerRect.Y = (_ValueRect.Y - endLineOffsetMax);
                        _RulerRect.Height = _ValueRect.Height + endLineOffsetMax + endLineOffsetMin;
                        break;
                    }
                case Direction.Right:
                case Direction.Left:
                    {
                        // calculate base
                        int lenScaleBehind = 0;
                        int lenScaleInfront = 0;
                        // For Left the arrow allowance goes to the left end, and for Right to the
                        // right end, where MaxValue lies.
                        int endLineOffsetMax = Math.Max((int)(_LineWidthMajor / 2f), (_EndArrow && (_Direction == Direction.Left)) ? (int)(1.5f * _EndArrowSize) : 0);
                        int endLineOffsetMin = Math.Max(_LineWidthMajor - (int)(_LineWidthMajor / 2f), (_EndArrow && (_Direction == Direction.Right)) ? (int)(1.5f * _EndArrowSize) : 0);
                        _ValueRect.Y = _OuterRect.Y + _Padding.Top;
                        _ValueRect.Height = _OuterRect.Height - _Padding.Vertical;
                        _ValueRect.X = _OuterRect.X + _Padding.Left + Math.Max(showScale ? lenScaleBehind : 0, showRuler ? endLineOffsetMax : 0);
                        _ValueRect.Width = _OuterRect.Width - _Padding.Horizontal - Math.Max(showScale ? lenScaleBehind : 0, showRuler ? endLineOffsetMax : 0) - Math.Max(showScale ? lenScaleInfront : 0, showRuler ? endLineOffsetMin : 0);

                        _ScaleRect = _ValueRect;
                        // Same scheme as above with X and Y swapped: Secondary moves the label
                        // strip down by the ruler's share, and Primary places the ruler below the
                        // labels.
                        if (_Position == ScalePositions.Secondary)
                        {
                            if (_Display == ScaleDisplay.Both)
                                _ScaleRect.Y += (int)((_OuterRect.Height - _Padding.Vertical) * (1 - _ScaleSizeRatio));

                            if (_Display == ScaleDisplay.RulerOnlyScaleInvisible)
                                _ScaleRect.Y = _OuterRect.Bottom - _Padding.Bottom;
                        }

                        if (_Display == ScaleDisplay.Both)
                            _ScaleRect.Height = (int)((_OuterRect.Height - _Padding.Vertical) * _ScaleSizeRatio);

                        if ((_Display == ScaleDisplay.RulerOnlyScaleInvisible) || (_Display == ScaleDisplay.RulerOnly))
                            _ScaleRect.Height = 0;

                        _ScaleRect.X = _ValueRect.X - lenScaleBehind;
                        _ScaleRect.Width = _ValueRect.Width + lenScaleBehind + lenScaleInfront;

                        if (_Position == ScalePositions.Primary)
                            _RulerRect.Y = _ScaleRect.Y + _ScaleRect.Height;

                        if (_Position == ScalePositions.Secondary)
                            _RulerRect.Y = _OuterRect.Y + _Padding.Top;

                        _RulerRect.Height = _OuterRect.Height - Padding.Vertical - _ScaleRect.Height;
                        _RulerRect.X = (_ValueRect.X - endLineOffsetMax);
                        _RulerRect.Width = _ValueRect.Width + endLineOffsetMax + endLineOffsetMin;
                        break;
                    }
            }
        }

        /// <summary>
        /// Used after a host assigns ValueRect. The along-axis start and length of the value area
        /// are compared with the snapshot, and the label and ruler strips are shifted and shortened
        /// by the same amounts; their cross-axis placement is kept. Example: a snapshot Y of 20 and
        /// height of 200, against a new Y of 30 and height of 180, gives an offset of 10 and a loss
        /// of 20. Before any outer-rectangle pass the snapshots are empty.
        /// </summary>
        private void CalculateRectanglesFromValueRect()
        {
            switch (_Direction)
            {
                case Direction.Up:
                case Direction.Down:
                    int yOffset = _ValueRect.Y - _valueRectOrg.Y;
                    int availLengthOffset = _valueRectOrg.Height - _ValueRect.Height;
                    _ScaleRect.Y = _scaleRectOrg.Y + yOffset;
                    _ScaleRect.Height = _scaleRectOrg.Height - availLengthOffset;
                    _RulerRect.Y = _rulerRectOrg.Y + yOffset;
                    _RulerRect.Height = _rulerRectOrg.Height - availLengthOffset;
                    break;
                case Direction.Right:
                case Direction.Left:
                    int xOffset = _ValueRect.X - _valueRectOrg.X;
                    int availWidthOffset = _valueRectOrg.Width - _ValueRect.Width;
                    _ScaleRect.X = _scaleRectOrg.X + xOffset;
                    _ScaleRect.Width = _scaleRectOrg.Width - availWidthOffset;
                    _RulerRect.X = _rulerRectOrg.X + xOffset;
                    _RulerRect.Width = _rulerRectOrg.Width - availWidthOffset;
                    break;
            }
        }

        /// <summary>
        /// Hides one of two overlapping labels at each end of the scale. Label boxes are placed
        /// with their corner on the tick position, compared only along the axis, and both use the
        /// limit label's size. If they intersect, LimitsVisibility.Always hides the neighbour and
        /// any other setting hides the limit label. Example for a vertical scale with text height
        /// 14: a limit at 0 and a neighbour at 10 overlap. Needs at least two points.
        /// </summary>
        private void CheckMinMaxValues(Graphics g)
        {
            if (_ScalePoints.Count >= 2)
            {
                // first/second point
                int scPos1 = 0;
                int scPos2 = 1;
                // At the start, the neighbour must not be a limit point itself, and both labels
                // must still be visible.
                if (_ScalePoints[scPos1].IsMinMaxValue && _ScalePoints[scPos1].Visible && !_ScalePoints[scPos2].IsMinMaxValue  && _ScalePoints[scPos2].Visible)
                {
                    SizeF lenS = g.MeasureString(_ScalePoints[scPos1].Text, Font);
                    Size size1 = new Size((int)Math.Ceiling(lenS.Width), (int)Math.Ceiling(lenS.Height));
                    lenS = g.MeasureString(_ScalePoints[scPos2].Text, Font);
                    Size size2 = new Size((int)Math.Ceiling(lenS.Width), (int)Math.Ceiling(lenS.Height));

                    Point point1 = new Point(0, 0);
                    Point point2 = new Point(0, 0);
                    switch (_Direction)
                    {
                        case Direction.Up:
                        case Direction.Down:
                            point1 = new Point(0, _ScalePoints[scPos1].Pos);
                            point2 = new Point(0, _ScalePoints[scPos2].Pos);
                            break;
                        case Direction.Right:
                        case Direction.Left:
                            point1 = new Point(_ScalePoints[scPos1].Pos, 0);
                            point2 = new Point(_ScalePoints[scPos2].Pos, 0);
                            break;
                    }
                    Rectangle r1 = new Rectangle(point1.X, point1.Y, size1.Width, size1.Height);
                    Rectangle r2 = new Rectangle(point2.X, point2.Y, size1.Width, size1.Height);
                    if (r1.IntersectsWith(r2))
                    {
                        if (_LimitVisibility == LimitsVisibilities.Always)
                            _ScalePoints[scPos2].Visible = false;
                        else
                            _ScalePoints[scPos1].Visible = false;
                    }
                }

                // last/last-1 point
                scPos1 = _ScalePoints.Count - 1;
                // At the end, only the last point must be a limit point; with exactly two points
                // this compares the MaxValue limit with the MinValue limit.
                scPos2 = scPos1 - 1;
                if (_ScalePoints[scPos1].IsMinMaxValue && _ScalePoints[scPos1].Visible && _ScalePoints[scPos2].Visible)
                {
                    SizeF lenS = g.MeasureString(_ScalePoints[scPos1].Text, Font);
                    Size size1 = new Size((int)Math.Ceiling(lenS.Width), (int)Math.Ceiling(lenS.Height));
                    lenS = g.MeasureString(_ScalePoints[scPos2].Text, Font);
                    Size size2 = new Size((int)Math.Ceiling(lenS.Width), (int)Math.Ceiling(lenS.Height));

                    Point point1 = new Point(0, 0);
                    Point point2 = new Point(0, 0);
                    switch (_Direction)
                    {
                        case Direction.Up:
                        case Direction.Down:
                            point1 = new Point(0, _ScalePoints[scPos1].Pos);
                            point2 = new Point(0, _ScalePoints[scPos2].Pos);
                            break;
                        case Direction.Right:
                        case Direction.Left:
                            point1 = new Point(_ScalePoints[scPos1].Pos, 0);
                            point2 = new Point(_ScalePoints[scPos2].Pos, 0);
                            break;
                    }
                    Rectangle r1 = new Rectangle(point1.X, point1.Y, size1.Width, size1.Height);
                    Rectangle r2 = new Rectangle(point2.X, point2.Y, size1.Width, size1.Height);
                    if (r1.IntersectsWith(r2))
                    {
                        if (_LimitVisibility == LimitsVisibilities.Always)
                            _ScalePoints[scPos2].Visible = false;
                        else
                            _ScalePoints[scPos1].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Fits the rectangles to the label texts when labels get space. Along the axis it measures
        /// the first and last visible labels, centred on their ticks. If one starts before or ends
        /// after the label strip, the value area is moved or shortened by the overrun and
        /// Initialize runs again without OuterRect, until nothing overruns or the value area has no
        /// length left. Across the axis it takes space from the ruler so the label strip reaches
        /// the minimum label size.
        /// </summary>
        private void AdjustRectangles(Graphics g)
        {
            if ((_Display == ScaleDisplay.Both) || (_Display == ScaleDisplay.ScaleOnly) || (_Display == ScaleDisplay.RulerOnlyScaleInvisible))
            {
                // Measured once, before any change, from the current labels.
                Size minScaleSize = GetScaleMinSize();
                int minHeight = minScaleSize.Height;
                int maxWidth = minScaleSize.Width;

                switch (_Direction)
                {
                    case Direction.Up:
                    case Direction.Down:
                        // check if scale min height <= availHeight
                        // caused by value area
                        int decFront = 0;
                        int decBehind = 0;

                        // first point
                        ScaleDateTimePoint scP = null;
                        // The first label is the limit at index 0, unless CheckMinMaxValues hid
                        // it, in which case its neighbour is used.
                        if ((_ScalePoints.Count > 0) && (_ScalePoints[0].Visible))
                            scP = _ScalePoints[0];
                        if ((_ScalePoints.Count > 1) && (!_ScalePoints[0].Visible) && (_ScalePoints[1].Visible))
                            scP = _ScalePoints[1];

                        if (scP != null)
                        {
                            SizeF textSize = g.MeasureString(scP.Text, this.Font);
                            Rectangle textRect = new Rectangle(_ScaleRect.Left, _ValueRect.Top + (int)(scP.Pos - textSize.Height / 2), _ScaleRect.Width, (int)textSize.Height + 1);
                            // For Up the first (MinValue) label is at the bottom, so it can only
                            // overrun behind; for Down it is at the top and can overrun in front.
                            // A negative decFront or a positive decBehind is an overrun in pixels.
                            if (_Direction == Direction.Up)
                                decBehind = textRect.Bottom - _ScaleRect.Bottom;
                            else
                                decFront = textRect.Top - _ScaleRect.Top;
                        }

                        // last point
                        scP = null;
                        // At least two points are needed, so that the last point is not the same
                        // as the first.
                        if ((_ScalePoints.Count > 1) && (_ScalePoints[_ScalePoints.Count - 1].Visible))
                            scP = _ScalePoints[_ScalePoints.Count - 1];
                        if ((_ScalePoints.Count > 2) && (!_ScalePoints[_ScalePoints.Count - 1].Visible) && (_ScalePoints[_ScalePoints.Count - 2].Visible))
                            scP = _ScalePoints[_ScalePoints.Count - 2];

                        if (scP != null)
                        {
                            SizeF textSize = g.MeasureString(scP.Text, this.Font);
                            Rectangle textRect = new Rectangle(_ScaleRect.Left, _ValueRect.Top + (int)(scP.Pos - textSize.Height / 2), _ScaleRect.Width, (int)textSize.Height + 1);
                            // For Up the last (MaxValue) label is at the top, and for Down it is
                            // at the bottom.
                            if (_Direction == Direction.Up)
                                decFront = textRect.Top - _ScaleRect.Top;
                            else
                                decBehind = textRect.Bottom - _ScaleRect.Bottom;
                        }

                        // Example: a value area top of 100, a label strip top of 95 and a top
                        // label 14 high, centred on position 0, give a box starting at 93.
                        // decFront is then -2, and the value area moves down 2 pixels before the
                        // next pass.
                        if ((decFront < 0) || (decBehind > 0))
                        {
                            if (decFront < 0)
                                _ValueRect.Y -= decFront;

                            if (decBehind > 0)
                                _ValueRect.Height -= decBehind;

                            // The guard stops the recursion once the value area has no height
                            // left.
                            if (_ValueRect.Height > 0)
                                Initialize(InitModes.Alignment | InitModes.Points | InitModes.Adjust);
                        }

                        // check if ruler width >= ScaleMinWidth
                        // caused by value area
                        if ((_Display == ScaleDisplay.Both || _Display == ScaleDisplay.ScaleOnly) && (maxWidth > _ScaleRect.Width))
                        {
                            // Labels wider than the strip take the difference from the ruler. On
                            // the primary side the ruler's left edge moves right; on the secondary
                            // side the label strip's left edge moves left. Example: a widest label
                            // of 50 and a strip of 40 move 10 pixels.
                            int incWidth = maxWidth - _ScaleRect.Width;
                            _ScaleRect.Width += incWidth;
                            _RulerRect.Width -= incWidth;
                            if (_Position == ScalePositions.Primary)
                                _RulerRect.X += incWidth;
                            else
                                _ScaleRect.X -= incWidth;
                        }
                        break;
                    case Direction.Right:
                    case Direction.Left:
                        // check if ruler height >= ScaleMinHeight
                        // caused by value area
                        decFront = 0;
                        decBehind = 0;

                        // first point
                        scP = null;
                        if ((_ScalePoints.Count > 0) && (_ScalePoints[0].Visible))
                            scP = _ScalePoints[0];
                        if ((_ScalePoints.Count > 1) && (!_ScalePoints[0].Visible) && (_ScalePoints[1].Visible))
                            scP = _ScalePoints[1];

                        if (scP != null)
                        {
                            SizeF textSize = g.MeasureString(scP.Text, Font);
                            Rectangle textRect = new Rectangle(_ValueRect.Left + (int)(scP.Pos - textSize.Width / 2), _ScaleRect.Top, (int)textSize.Width + 1, _ScaleRect.Height);
                            // For Right the MinValue label is at the left end and can overrun in
                            // front; for Left it is at the right end and can overrun behind.
                            if (_Direction == Direction.Right)
                                decFront = textRect.Left - _ScaleRect.Left;
                            else
                                decBehind = textRect.Right - _ScaleRect.Right;
                        }

                        // last point
                        scP = null;
                        if ((_ScalePoints.Count > 1) && (_ScalePoints[_ScalePoints.Count - 1].Visible))
                            scP = _ScalePoints[_ScalePoints.Count - 1];
                        if ((_ScalePoints.Count > 2) && (!_ScalePoints[_ScalePoints.Count - 1].Visible) && (_ScalePoints[_ScalePoints.Count - 2].Visible))
                            scP = _ScalePoints[_ScalePoints.Count - 2];

                        if (scP != null)
                        {
                            SizeF textSize = g.MeasureString(scP.Text, Font);
                            Rectangle textRect = new Rectangle(_ValueRect.Left + (int)(scP.Pos - textSize.Width / 2), _ScaleRect.Top, (int)textSize.Width + 1, _ScaleRect.Height);
                            // The MaxValue label is at the right end for Right and at the left end
                            // for Left.
                            if (_Direction == Direction.Right)
                                decBehind = textRect.Right - _ScaleRect.Right;
                            else
                                decFront = textRect.Left - _ScaleRect.Left;
                        }

                        if ((decFront < 0) || (decBehind > 0))
                        {
                            if (decFront < 0)
                                _ValueRect.X -= decFront;

                            if (decBehind > 0)
                                _ValueRect.Width -= decBehind;

                            // Same recursion guard, applied to the width.
                            if (_ValueRect.Width > 0)
                                Initialize(InitModes.Alignment | InitModes.Points | InitModes.Adjust);
                        }

                        // check if scale height >= ScaleMinHeight
                        // caused by value area
                        if ((_Display == ScaleDisplay.Both || _Display == ScaleDisplay.ScaleOnly) && (minHeight > _ScaleRect.Height))
                        {
                            // The label strip grows to the minimum label height, taking the space
                            // from the ruler: Primary moves the ruler down, and Secondary moves
                            // the label strip up.
                            int incHeight = minHeight - _ScaleRect.Height;
                            _ScaleRect.Height += incHeight;
                            _RulerRect.Height -= incHeight;
                            if (_Position == ScalePositions.Primary)
                                _RulerRect.Y += incHeight;
                            else
                                _ScaleRect.Y -= incHeight;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Regenerates the point lists, optionally after clearing them. Ruler points with minor
        /// ticks come first, then scale points with major ticks only, then the limit points:
        /// MinValue at the front and MaxValue at the end of both lists. When a list already holds a
        /// point equal to a limit point, that existing point is moved into place and kept, so it
        /// keeps its Major or Minor flag and is not marked as a limit.
        /// </summary>
        private void CalculatePoints(bool clearPoints)
        {
            if (clearPoints)
            {
                _RulerPoints.Clear();
                _ScalePoints.Clear();
            }

            CalculatePoints(true, _RulerPoints);
            CalculatePoints(false, _ScalePoints);

            // Add _minValue point
            DateTime value = MinValue;
            ScaleDateTimePoint scP = new ScaleDateTimePoint();
            scP.IsMinMaxValue = true;
            scP.Value = value;
            scP.Pos = ValueToPosition(value);
            // A limit point is hidden when it equals OtherScaleAt in XY mode; otherwise it is
            // shown unless LimitsVisibility is Never.
            if (_IsXYScale && (value == _OtherScaleAt))
                scP.Visible = false;
            else
                scP.Visible = (_LimitVisibility != LimitsVisibilities.Never ? true : false);

            if (_RulerPoints.Contains(scP))
            {
                ScaleDateTimePoint ph = _RulerPoints[_RulerPoints.IndexOf(scP)];
                _RulerPoints.Remove(ph);
                _RulerPoints.Insert(0, ph);
            }
            else
                _RulerPoints.Insert(0, scP);

            // A clone goes into the scale list, so the two lists never share a point object;
            // CheckMinMaxValues changes visibility on scale points only.
            scP = (ScaleDateTimePoint)scP.Clone();
            if (_ScalePoints.Contains(scP))
            {
                ScaleDateTimePoint ph = _ScalePoints[_ScalePoints.IndexOf(scP)];
                _ScalePoints.Remove(ph);
                _ScalePoints.Insert(0, ph);
            }
            else
                _ScalePoints.Insert(0, scP);

            // Add _maxValue point
            value = MaxValue;
            scP = new ScaleDateTimePoint();
            scP.IsMinMaxValue = true;
            scP.Value = value;
            scP.Pos = this.ValueToPosition(value);
            if (_IsXYScale && (value == _OtherScaleAt))
                scP.Visible = false;
            else
                scP.Visible = (_LimitVisibility != LimitsVisibilities.Never ? true : false);

            if (_RulerPoints.Contains(scP))
            {
                ScaleDateTimePoint ph = _RulerPoints[_RulerPoints.IndexOf(scP)];
                _RulerPoints.Remove(ph);
                _RulerPoints.Add(ph);
            }
            else
                _RulerPoints.Add(scP);

            scP = (ScaleDateTimePoint)scP.Clone();
            if (_ScalePoints.Contains(scP))
            {
                ScaleDateTimePoint ph = _ScalePoints[_ScalePoints.IndexOf(scP)];
                _ScalePoints.Remove(ph);
                _ScalePoints.Add(ph);
            }
            else
                _ScalePoints.Add(scP);
        }

        /// <summary>
        /// Generates major points, and for the ruler also minor points, between the two limits. The
        /// start is MinValue rounded down to a multiple of align in the chosen unit, with all
        /// smaller fields dropped. The loop then steps by align units until it passes MaxValue,
        /// adds only values inside the range, and skips values the list already contains. When
        /// MinValue is later than MaxValue, the descending branch rounds up and steps backwards
        /// instead.
        /// </summary>
        private void CalculatePoints(bool ruler, List<ScaleDateTimePoint> points)
        {
            ScaleDateTimePoint scP;
            DateTime actVal;
            DateTime tVal;
            int align;
            DateTimeUnit unit;

            int millisecond;
            int second;
            int minute;
            int hour;
            int day;
            int month;
            int year;

            if (ruler)
            {
                align = _RulerMajorAlign;
                unit = _RulerMajorUnit;
            }
            else
            {
                align = _ScaleAlign;
                unit = _ScaleUnit;
            }

            int minorAlign = _RulerMinorAlign;
            DateTime minValue = _MinValue;
            DateTime maxValue = _MaxValue;
            millisecond = minValue.Millisecond;
            second = minValue.Second;
            minute = minValue.Minute;
            hour = minValue.Hour;
            day = minValue.Day;
            month = minValue.Month;
            year = minValue.Year;

            if (minValue < maxValue)
            {
                /*------------------------------------------------------------------------------------------
                 * align starting value 
                 */
                switch (unit)
                {
                    // Milliseconds start at the whole second of MinValue; earlier values are
                    // skipped by the range check.
                    case DateTimeUnit.Milliseconds:
                        millisecond = (millisecond / align) * align;
                        actVal = new DateTime(year, month, day, hour, minute, second);
                        break;

                    case DateTimeUnit.Seconds:
                        second = (second / align) * align;
                        actVal = new DateTime(year, month, day, hour, minute, second);
                        break;

                    // Example: MinValue 10:07:42 with Minutes and align 5 gives minute 5. The loop
                    // starts at 10:05:00, which is outside the range and not added, then adds
                    // 10:10, 10:15 and so on.
                    case DateTimeUnit.Minutes:
                        minute = (minute / align) * align;
                        actVal = new DateTime(year, month, day, hour, minute, 0);
                        break;

                    case DateTimeUnit.Hours:
                        hour = (hour / align) * align;
                        actVal = new DateTime(year, month, day, hour, 0, 0);
                        break;

                    // Days are one-based, so they are shifted before rounding: day 14 with align 7
                    // gives 13 / 7 * 7 + 1 = 8.
                    case DateTimeUnit.Days:
                        day = ((day - 1) / align) * align + 1;
                        actVal = new DateTime(year, month, day);
                        break;

                    // The start moves back FirstDayOfWeek - DayOfWeek - 7 days, which is between 1
                    // and 13 days, to a first day of the week. With Monday first and a Thursday
                    // minimum, that is 1 - 4 - 7 = -10 days.
                    case DateTimeUnit.Weeks:
                        int numDay = (int)minValue.DayOfWeek;
                        int numFWD = (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
                        actVal = new DateTime(year, month, day);
                        actVal = actVal.AddDays(numFWD - numDay - 7);
                        break;

                    // Months are one-based like days: month 8 with align 3 gives 7 / 3 * 3 + 1 =
                    // 7.
                    case DateTimeUnit.Months:
                        month = ((month - 1) / align) * align + 1;
                        actVal = new DateTime(year, month, 1);
                        break;

                    // Years round down to a multiple of align and start on the first day of
                    // January.
                    case DateTimeUnit.Years:
                        year = (year / align) * align;
                        actVal = new DateTime(year, 1, 1);
                        break;

                    default:
                        actVal = minValue;
                        break;
                }
                // :align starting value 
                /*------------------------------------------------------------------------------------------*/

                do
                {
                    /*------------------------------------------------------------------------------------------
                     * add next major value 
                     */
                    switch (unit)
                    {
                        // tVal is the next major value; it also bounds the minor loop below.
                        case DateTimeUnit.Milliseconds:
                            tVal = actVal.AddMilliseconds(align);
                            break;

                        case DateTimeUnit.Seconds:
                            tVal = actVal.AddSeconds(align);
                            break;

                        case DateTimeUnit.Minutes:
                            tVal = actVal.AddMinutes(align);
                            break;

                        case DateTimeUnit.Hours:
                            tVal = actVal.AddHours(align);
                            break;

                        case DateTimeUnit.Days:
                            tVal = actVal.AddDays(align);
                            break;

                        case DateTimeUnit.Weeks:
                            tVal = actVal.AddDays(7 * align);
                            break;

                        case DateTimeUnit.Months:
                            tVal = actVal.AddMonths(align);
                            break;

                        case DateTimeUnit.Years:
                            tVal = actVal.AddYears(align);
                            break;

                        default:
                            tVal = maxValue;
                            break;
                    }
                    // : add next major value 
                    /*------------------------------------------------------------------------------------------*/

                    /*------------------------------------------------------------------------------------------
                     * check if actual value is inside the wanted range and add / update it
                     */
                    if ((minValue <= actVal) && (actVal <= maxValue))
                    {
                        // add actual value
                        scP = new ScaleDateTimePoint();
                        scP.Value = actVal;
                        scP.Pos = ValueToPosition(actVal);
                        scP.Major = true;
                        if (_IsXYScale && (actVal == _OtherScaleAt))
                            scP.Visible = false;
                        else
                            scP.Visible = true;
                        
                        // Contains, which uses the point type's Equals, keeps a value from being
                        // added twice when the list was not cleared, as in ShiftTo.
                        if (!points.Contains(scP))
                            points.Add(scP);
                    }
                    // : check if actual value is inside the wanted range and add / update it
                    /*------------------------------------------------------------------------------------------*/

                    // ruler only:
                    if (ruler)
                    {
                        /*------------------------------------------------------------------------------------------
                         * check all sub values from actual major aligned value to next major aligned value
                         */
                        DateTime tVal2 = actVal;
                        // Minor ticks run from this major value up to the next one. Example with
                        // 1-minute majors and 30-second minors: points at +0 and +30 s are added,
                        // then tVal2 reaches the next major value and the loop ends; the next
                        // major pass starts from there.
                        int subTimeSpan = 0;
                        do
                        {
                            /*------------------------------------------------------------------------------------------
                             * check if sub value is inside the wanted range and add / update it
                             */
                            if ((minValue <= tVal2) && (tVal2 <= maxValue))
                            {
                                // add actual value
                                scP = new ScaleDateTimePoint();
                                scP.Value = tVal2;
                                scP.Pos = ValueToPosition(tVal2);
                                scP.Minor = true;
                                if (_IsXYScale && (tVal2 == _OtherScaleAt))
                                    scP.Visible = false;
                                else
                                    scP.Visible = true;
                                if (!points.Contains(scP))
                                    points.Add(scP);
                            }
                            // :check if sub value is inside the wanted range and add / update it
                            /* ------------------------------------------------------------------------------------------*/

                            /*------------------------------------------------------------------------------------------
                             * calcluate next sub value
                             */
                            switch (_RulerMinorUnit)
                            {
                                // subTimeSpan is what remains to the next major value in minor
                                // units, rounded up; the loop also stops once less than half a
                                // minor step remains.
                                case DateTimeUnit.Milliseconds:
                                    tVal2 = tVal2.AddMilliseconds(minorAlign);
                                    TimeSpan spanMillseconds = tVal.Subtract(tVal2);
                                    subTimeSpan = (int)Math.Ceiling(spanMillseconds.TotalMilliseconds);
                                    break;

                                case DateTimeUnit.Seconds:
                                    tVal2 = tVal2.AddSeconds(minorAlign);
                                    TimeSpan spanSeconds = tVal.Subtract(tVal2);
                                    subTimeSpan = (int)Math.Ceiling(spanSeconds.TotalSeconds);
                                    break;

                                case DateTimeUnit.Minutes:
                                    tVal2 = tVal2.AddMinutes(minorAlign);
                                    TimeSpan spanMinutes = tVal.Subtract(tVal2);
                                    subTimeSpan = (int)Math.Ceiling(spanMinutes.TotalMinutes);
                                    break;

                                case DateTimeUnit.Hours:
                                    tVal2 = tVal2.AddHours(minorAlign);
                                    TimeSpan spanHours = tVal.Subtract(tVal2);
                                    subTimeSpan = (int)Math.Ceiling(spanHours.TotalHours);
                                    break;

                                case DateTimeUnit.Days:
                                    tVal2 = tVal2.AddDays(minorAlign);
                                    TimeSpan spanDays = tVal.Subtract(tVal2);
                                    subTimeSpan = (int)Math.Ceiling(spanDays.TotalDays);
                                    break;

                                case DateTimeUnit.Weeks:
                                    tVal2 = tVal2.AddDays(7 * minorAlign);
                                    subTimeSpan = 7 * (int)Math.Ceiling(tVal.Subtract(tVal2).TotalDays);
                                    break;

                                case DateTimeUnit.Months:
                                    tVal2 = tVal2.AddMonths(minorAlign);
                                    subTimeSpan = 30 * (int)Math.Ceiling(tVal.Subtract(tVal2).TotalDays);
                                    break;

                                case DateTimeUnit.Years:
                                    tVal2 = tVal2.AddYears(minorAlign);
                                    subTimeSpan = 365 * (int)Math.Ceiling(tVal.Subtract(tVal2).TotalDays);
                                    break;
                            }
                        } while ((tVal2 < tVal) && (subTimeSpan >= (minorAlign / 2)));
                        /*------------------------------------------------------------------------------------------
                         * check all sub values from actual major aligned value to next major aligned value
                         */
                    }

                    // next
                    actVal = tVal;
                } while (actVal <= maxValue);
            }
            else
            {
                // Descending range: the start is MinValue rounded up to a multiple of align.
                // Rounded values are added to the truncated higher fields, so a rounded 60 seconds
                // or minutes rolls over. Example: MinValue 10:07:42 with Minutes and align 5 gives
                // ceiling(7 / 5) * 5 = 10. The loop starts at 10:10:00, which is above the range
                // and not added, then adds 10:05, 10:00 and so on.
                switch (unit)
                {
                    case DateTimeUnit.Milliseconds:
                        millisecond = (int)Math.Ceiling((double)millisecond / align) * align;
                        actVal = new DateTime(year, month, day, hour, minute, second);
                        break;

                    case DateTimeUnit.Seconds:
                        second = (int)Math.Ceiling((double)second / align) * align;
                        actVal = new DateTime(year, month, day, hour, minute, 0).AddSeconds(second);
                        break;

                    case DateTimeUnit.Minutes:
                        minute = (int)Math.Ceiling((double)minute / align) * align;
                        actVal = new DateTime(year, month, day, hour, 0, 0).AddMinutes(minute);
                        break;

                    case DateTimeUnit.Hours:
                        hour = (int)Math.Ceiling((double)hour / align) * align;
                        actVal = new DateTime(year, month, day).AddHours(hour);
                        break;

                    case DateTimeUnit.Days:
                        day = (int)Math.Ceiling((double)day / align) * align;
                        actVal = new DateTime(year, month, 1).AddDays(day - 1);
                        break;

                    // Weeks move forward 7 + FirstDayOfWeek - DayOfWeek days, which is between 1
                    // and 13, to a first day of the week after MinValue's date.
                    case DateTimeUnit.Weeks:
                        int numDay = (int)minValue.DayOfWeek;
                        int numFWD = (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
                        actVal = new DateTime(year, month, day);
                        actVal = actVal.AddDays(7 + numFWD - numDay);
                        break;

                    case DateTimeUnit.Months:
                        month = (int)Math.Ceiling((double)month / align) * align;
                        actVal = new DateTime(year, 1, 1).AddMonths(month - 1);
                        break;

                    case DateTimeUnit.Years:
                        year = (int)Math.Ceiling((double)year / align) * align;
                        actVal = new DateTime(year, 1, 1);
                        break;

                    default:
                        actVal = maxValue;
                        break;
                }
                // Negated steps make every Add below move backwards, towards MaxValue.
                align = -align;
                minorAlign = -minorAlign;

                do
                {
                    switch (unit)
                    {
                        case DateTimeUnit.Milliseconds:
                            tVal = actVal.AddMilliseconds(align);
                            break;

                        case DateTimeUnit.Seconds:
                            tVal = actVal.AddSeconds(align);
                            break;

                        case DateTimeUnit.Minutes:
                            tVal = actVal.AddMinutes(align);
                            break;

                        case DateTimeUnit.Hours:
                            tVal = actVal.AddHours(align);
                            break;

                        case DateTimeUnit.Days:
                            tVal = actVal.AddDays(align);
                            break;

                        case DateTimeUnit.Weeks:
                            tVal = actVal.AddDays(7 * align);
                            break;

                        case DateTimeUnit.Months:
                            tVal = actVal.AddMonths(align);
                            break;

                        case DateTimeUnit.Years:
                            tVal = actVal.AddYears(align);
                            break;

                        default:
                            tVal = minValue;
                            break;
                    }

                    // The range test is reversed because MinValue is the upper limit here.
                    if ((minValue >= actVal) && (actVal >= maxValue))
                    {
                        scP = new ScaleDateTimePoint();
                        scP.Value = actVal;
                        scP.Pos = ValueToPosition(actVal);
                        scP.Major = true;
                        if (_IsXYScale && (actVal == _OtherScaleAt))
                            scP.Visible = false;
                        else
                            scP.Visible = true;
                        if (!points.Contains(scP))
                            points.Add(scP);
                    }

                    // ruler only:
                    if (ruler)
                    {
                        DateTime tVal2 = actVal;
                        int subTimeSpan = 0;
                        do
                        {
                            if ((minValue >= tVal2) && (tVal2 >= maxValue))
                            {
                                scP = new ScaleDateTimePoint();
                                scP.Value = tVal2;
                                scP.Pos = ValueToPosition(tVal2);
                                scP.Minor = true;
                                if (_IsXYScale && (tVal2 == _OtherScaleAt))
                                    scP.Visible = false;
                                else
                                    scP.Visible = true;
                                if (!points.Contains(scP))
                                    points.Add(scP);
                            }

                            // With negative steps the remaining span is negative; the loop
                            // continues while tVal2 is still above the next major value and at
                            // least half a step, in absolute terms, remains.
                            switch (_RulerMinorUnit)
                            {
                                case DateTimeUnit.Milliseconds:
                                    tVal2 = tVal2.AddMilliseconds(minorAlign);
                                    TimeSpan spanMillseconds = tVal.Subtract(tVal2);
                                    subTimeSpan = (int)Math.Ceiling(spanMillseconds.TotalMilliseconds);
                                    break;

                                case DateTimeUnit.Seconds:
                                    tVal2 = tVal2.AddSeconds(minorAlign);
                                    TimeSpan spanSeconds = tVal.Subtract(tVal2);
                                    subTimeSpan = (int)Math.Ceiling(spanSeconds.TotalSeconds);
                                    break;

                                case DateTimeUnit.Minutes:
                                    tVal2 = tVal2.AddMinutes(minorAlign);
                                    TimeSpan spanMinutes = tVal.Subtract(tVal2);
                                    subTimeSpan = (int)Math.Ceiling(spanMinutes.TotalMinutes);
                                    break;

                                case DateTimeUnit.Hours:
                                    tVal2 = tVal2.AddHours(minorAlign);
                                    TimeSpan spanHours = tVal.Subtract(tVal2);
                                    subTimeSpan = (int)Math.Ceiling(spanHours.TotalHours);
                                    break;

                                case DateTimeUnit.Days:
                                    tVal2 = tVal2.AddDays(minorAlign);
                                    TimeSpan spanDays = tVal.Subtract(tVal2);
                                    subTimeSpan = (int)Math.Ceiling(spanDays.TotalDays);
                                    break;

                                case DateTimeUnit.Weeks:
                                    tVal2 = tVal2.AddDays(7 * minorAlign);
                                    subTimeSpan = 7 * (int)Math.Ceiling(tVal.Subtract(tVal2).TotalDays);
                                    break;

                                case DateTimeUnit.Months:
                                    tVal2 = tVal2.AddMonths(minorAlign);
                                    subTimeSpan = 30 * (int)Math.Ceiling(tVal.Subtract(tVal2).TotalDays);
                                    break;

                                case DateTimeUnit.Years:
                                    tVal2 = tVal2.AddYears(minorAlign);
                                    subTimeSpan = 365 * (int)Math.Ceiling(tVal.Subtract(tVal2).TotalDays);
                                    break;
                            }
                        } while ((tVal2 > tVal) && (subTimeSpan <= (minorAlign / 2)));
                    }

                    actVal = tVal;
                } while (actVal >= maxValue);
            }
        }

        /// <summary>
        /// Sets both limits and recalculates once, so no pass sees a mixed state such as equal
        /// limits; the units are chosen again if auto alignment is on.
        /// </summary>
        public void SetMinMaxValue(DateTime dMinValue, DateTime dMaxValue)
        {
            _MinValue = dMinValue;
            _MaxValue = dMaxValue;
            Initialize(InitModes.AlignmentAndPoints);
        }

        /// <summary>
        /// Sets both limits and regenerates the points; the alignment choice, the step-count check
        /// and the rectangle adjustment are skipped, and the current units and rectangles are kept.
        /// </summary>
        public void ChangeMinMaxValue(DateTime dMinValue, DateTime dMaxValue)
        {
            _MinValue = dMinValue;
            _MaxValue = dMaxValue;
            Initialize(InitModes.OnlyPoints);
        }

        /// <summary>
        /// Rounds up to whole pixels. Within an ascending range the result is capped at the axis
        /// length, so MaxValue cannot land past the end; with a height of 200, an exact position of
        /// 200.0001 becomes 200. Values outside the range, and any value in a descending range, are
        /// not capped.
        /// </summary>
        public int ValueToPosition(DateTime val)
        {
            int retVal = (int)Math.Ceiling(ValueToAccuratePosition(val));
            if ((_MinValue <= val) && (val <= _MaxValue))
                retVal = Math.Min(retVal, ((_Direction == Direction.Up || _Direction == Direction.Down) ? _ValueRect.Height : _ValueRect.Width));

            return retVal;
        }

        /// <summary>
        /// Linear map from ticks to pixels along the value area. Up and Left measure from MaxValue,
        /// so MaxValue is at offset 0 (the top or left edge); Down and Right measure from MinValue.
        /// Example for Right: a width of 300 and a 5-minute range give one pixel per second, so
        /// MinValue + 1 minute maps to 60.0. Values outside the range give offsets below 0 or above
        /// the axis length.
        /// </summary>
        public double ValueToAccuratePosition(DateTime val)
        {
            int sizeVal = (_Direction == Direction.Up || _Direction == Direction.Down) ? _ValueRect.Height : _ValueRect.Width;
            double diffVal = ((_Direction == Direction.Up || _Direction == Direction.Left) ? _MaxValue.Ticks - val.Ticks : val.Ticks - _MinValue.Ticks);

            return (diffVal * ((double)sizeVal / (_MaxValue.Ticks - _MinValue.Ticks)));
        }

        /// <summary>
        /// Chooses units and steps for auto alignment from a fixed table ordered from fine to
        /// coarse, taking the first entry whose labels and ticks fit. For an entry, the number of
        /// whole major steps in the range, times ScaleSpacing, times the label size must be below
        /// the label strip's length; the label size is the height when vertical and the width when
        /// horizontal. The number of minor steps times RulerSpacing must also be below the ruler's
        /// length. If nothing fits, the last and coarsest entry stays selected.
        /// </summary>
        private void CalculateAlignment(Graphics g)
        {
            DateTime dateTimeFrom;
            DateTime dateTimeTo;
            // The span is taken as a positive duration, whichever limit is later.
            if (_MaxValue > _MinValue)
            {
                dateTimeFrom = _MaxValue;
                dateTimeTo = _MinValue;
            }
            else
            {
                dateTimeFrom = _MinValue;
                dateTimeTo = _MaxValue;
            }

            // Each entry gives a major unit and count, then a minor unit and count; order matters
            // because the search stops at the first fit.
            ScaleDateTimeDiv[] divs = new ScaleDateTimeDiv[50];

            // milliseconds
            divs[0] = new ScaleDateTimeDiv(DateTimeUnit.Milliseconds, 100, DateTimeUnit.Milliseconds, 50);
            divs[1] = new ScaleDateTimeDiv(DateTimeUnit.Milliseconds, 200, DateTimeUnit.Milliseconds, 100);
            divs[2] = new ScaleDateTimeDiv(DateTimeUnit.Milliseconds, 500, DateTimeUnit.Milliseconds, 100);

            // seconds
            divs[3] = new ScaleDateTimeDiv(DateTimeUnit.Seconds, 1, DateTimeUnit.Milliseconds, 100);
            divs[4] = new ScaleDateTimeDiv(DateTimeUnit.Seconds, 1, DateTimeUnit.Milliseconds, 200);
            divs[5] = new ScaleDateTimeDiv(DateTimeUnit.Seconds, 1, DateTimeUnit.Milliseconds, 500);
            divs[6] = new ScaleDateTimeDiv(DateTimeUnit.Seconds, 2, DateTimeUnit.Seconds, 1);
            divs[7] = new ScaleDateTimeDiv(DateTimeUnit.Seconds, 5, DateTimeUnit.Seconds, 1);
            divs[8] = new ScaleDateTimeDiv(DateTimeUnit.Seconds, 10, DateTimeUnit.Seconds, 1);
            divs[9] = new ScaleDateTimeDiv(DateTimeUnit.Seconds, 10, DateTimeUnit.Seconds, 5);
            divs[10] = new ScaleDateTimeDiv(DateTimeUnit.Seconds, 30, DateTimeUnit.Seconds, 5);
            divs[11] = new ScaleDateTimeDiv(DateTimeUnit.Seconds, 30, DateTimeUnit.Seconds, 10);

            // minutes
            divs[12] = new ScaleDateTimeDiv(DateTimeUnit.Minutes, 1, DateTimeUnit.Seconds, 5);
            divs[13] = new ScaleDateTimeDiv(DateTimeUnit.Minutes, 1, DateTimeUnit.Seconds, 10);
            divs[14] = new ScaleDateTimeDiv(DateTimeUnit.Minutes, 1, DateTimeUnit.Seconds, 30);
            divs[15] = new ScaleDateTimeDiv(DateTimeUnit.Minutes, 2, DateTimeUnit.Seconds, 30);
            divs[16] = new ScaleDateTimeDiv(DateTimeUnit.Minutes, 2, DateTimeUnit.Minutes, 1);
            divs[17] = new ScaleDateTimeDiv(DateTimeUnit.Minutes, 5, DateTimeUnit.Minutes, 1);
            divs[18] = new ScaleDateTimeDiv(DateTimeUnit.Minutes, 10, DateTimeUnit.Minutes, 1);
            divs[19] = new ScaleDateTimeDiv(DateTimeUnit.Minutes, 10, DateTimeUnit.Minutes, 5);
            divs[20] = new ScaleDateTimeDiv(DateTimeUnit.Minutes, 30, DateTimeUnit.Minutes, 5);
            divs[21] = new ScaleDateTimeDiv(DateTimeUnit.Minutes, 30, DateTimeUnit.Minutes, 10);
            
            // hours
            divs[22] = new ScaleDateTimeDiv(DateTimeUnit.Hours, 1, DateTimeUnit.Minutes, 5);
            divs[23] = new ScaleDateTimeDiv(DateTimeUnit.Hours, 1, DateTimeUnit.Minutes, 10);
            divs[24] = new ScaleDateTimeDiv(DateTimeUnit.Hours, 1, DateTimeUnit.Minutes, 30);
            divs[25] = new ScaleDateTimeDiv(DateTimeUnit.Hours, 3, DateTimeUnit.Minutes, 30);
            divs[26] = new ScaleDateTimeDiv(DateTimeUnit.Hours, 3, DateTimeUnit.Hours, 1);
            divs[27] = new ScaleDateTimeDiv(DateTimeUnit.Hours, 6, DateTimeUnit.Hours, 1);
            divs[28] = new ScaleDateTimeDiv(DateTimeUnit.Hours, 12, DateTimeUnit.Hours, 1);
            divs[29] = new ScaleDateTimeDiv(DateTimeUnit.Hours, 12, DateTimeUnit.Hours, 6);

            // day, week
            divs[30] = new ScaleDateTimeDiv(DateTimeUnit.Days, 1, DateTimeUnit.Hours, 1);
            divs[31] = new ScaleDateTimeDiv(DateTimeUnit.Days, 1, DateTimeUnit.Hours, 6);
            divs[32] = new ScaleDateTimeDiv(DateTimeUnit.Days, 1, DateTimeUnit.Hours, 12);
            divs[33] = new ScaleDateTimeDiv(DateTimeUnit.Days, 2, DateTimeUnit.Days, 1);
            divs[34] = new ScaleDateTimeDiv(DateTimeUnit.Weeks, 1, DateTimeUnit.Days, 1);

            // months
            divs[35] = new ScaleDateTimeDiv(DateTimeUnit.Months, 1, DateTimeUnit.Days, 1);
            divs[36] = new ScaleDateTimeDiv(DateTimeUnit.Months, 1, DateTimeUnit.Days, 5);
            divs[37] = new ScaleDateTimeDiv(DateTimeUnit.Months, 1, DateTimeUnit.Days, 10);
            divs[38] = new ScaleDateTimeDiv(DateTimeUnit.Months, 1, DateTimeUnit.Days, 15);
            divs[39] = new ScaleDateTimeDiv(DateTimeUnit.Months, 3, DateTimeUnit.Months, 1);
            divs[40] = new ScaleDateTimeDiv(DateTimeUnit.Months, 6, DateTimeUnit.Months, 1);

            // years
            divs[41] = new ScaleDateTimeDiv(DateTimeUnit.Years, 1, DateTimeUnit.Months, 1);
            divs[42] = new ScaleDateTimeDiv(DateTimeUnit.Years, 1, DateTimeUnit.Months, 3);
            divs[43] = new ScaleDateTimeDiv(DateTimeUnit.Years, 1, DateTimeUnit.Months, 6);
            divs[44] = new ScaleDateTimeDiv(DateTimeUnit.Years, 2, DateTimeUnit.Months, 6);
            divs[45] = new ScaleDateTimeDiv(DateTimeUnit.Years, 5, DateTimeUnit.Months, 6);
            divs[46] = new ScaleDateTimeDiv(DateTimeUnit.Years, 5, DateTimeUnit.Years, 1);
            divs[47] = new ScaleDateTimeDiv(DateTimeUnit.Years, 10, DateTimeUnit.Years, 1);
            divs[48] = new ScaleDateTimeDiv(DateTimeUnit.Years, 10, DateTimeUnit.Years, 2);
            divs[49] = new ScaleDateTimeDiv(DateTimeUnit.Years, 10, DateTimeUnit.Years, 5);

            TimeSpan t = dateTimeFrom.Subtract(dateTimeTo);
            int divNo = 0;
            ScaleDateTimeDiv actDiv = new ScaleDateTimeDiv(DateTimeUnit.Minutes, 5, DateTimeUnit.Minutes, 1);
            switch (_Direction)
            {
                case Direction.Up:
                case Direction.Down:
                    SizeF textSize = g.MeasureString(_DateTimeFormat.FormatDateTime(DateTime.Now), this.Font);
                    double lenText = textSize.Height;

                    for (; divNo < divs.Length; divNo++)
                    {
                        actDiv = divs[divNo];

                        // exakt calculation with special date/time format
                        if (_AutoAlignment.Enabled)
                        {
                            // Each candidate's label size is measured with the format that
                            // candidate provides, using the current time as the sample.
                            string specialFormatStr = actDiv.Format();
                            textSize = g.MeasureString(DateTime.Now.ToString(specialFormatStr), this.Font);
                            lenText = textSize.Height;
                        }

                        // check if valid
                        long scValidCnt = t.Ticks / actDiv.TimeSpanMajor().Ticks;
                        long rulValidCnt = t.Ticks / actDiv.TimeSpanMinor().Ticks;
                        if (((_AutoAlignment.ScaleSpacing * scValidCnt) * lenText < _ScaleRect.Height) && (_AutoAlignment.RulerSpacing * rulValidCnt < _RulerRect.Height))
                            break;
                    }
                    break;
                case Direction.Right:
                case Direction.Left:
                    textSize = g.MeasureString(_DateTimeFormat.FormatDateTime(DateTime.Now), this.Font);
                    double lenText2 = textSize.Width;

                    for (; divNo < divs.Length; divNo++)
                    {
                        actDiv = divs[divNo];

                        // exakt calculation with special date/time format
                        if (_AutoAlignment.Enabled)
                        {
                            string specialFormatStr2 = actDiv.Format();
                            lenText2 = g.MeasureString(DateTime.Now.ToString(specialFormatStr2), this.Font).Width;
                        }

                        // check if valid
                        long scValidCnt = t.Ticks / actDiv.TimeSpanMajor().Ticks;
                        long rulValidCnt = t.Ticks / actDiv.TimeSpanMinor().Ticks;

                        if (((_AutoAlignment.ScaleSpacing * scValidCnt) * lenText2 < _ScaleRect.Width) && (_AutoAlignment.RulerSpacing * rulValidCnt < _RulerRect.Width))
                            break;
                    }
                    break;
            }
            // The fields are written directly because the public setters refuse changes while auto
            // alignment is enabled; scale and ruler majors share one step.
            _RulerMajorUnit = _ScaleUnit = actDiv.MajorUnit;
            _RulerMajorAlign = _ScaleAlign = actDiv.MajorAlign;
            _RulerMinorUnit = actDiv.MinorUnit;
            _RulerMinorAlign = actDiv.MinorAlign;
            // The handler is detached while the format strings are written, so these writes do not
            // start another Initialize from inside this one.
            _DateTimeFormat.PropertyChanged -= new EventHandler(OnDateTimeFormatChanged);
            _DateTimeFormat.FormatDate = TimeSpanHelper.DateFormat(_ScaleUnit);
            _DateTimeFormat.FormatTime = TimeSpanHelper.TimeFormat(_ScaleUnit);
            _DateTimeFormat.PropertyChanged += new EventHandler(OnDateTimeFormatChanged);
        }

        /// <summary>
        /// Only scale points get text; ruler points are drawn as lines and need none.
        /// </summary>
        private void FormatScaleValues()
        {
            for (int ix = 0; ix < _ScalePoints.Count; ix++)
            {
                _ScalePoints[ix].Text = _DateTimeFormat.FormatDateTime(_ScalePoints[ix].Value);
            }
        }

        /// <summary>
        /// Draw scale without scale background.
        /// </summary>
        /// <param name="g">Graphics object to draw on.</param>
        public void Draw(Graphics g)
        {
            // Clears the background flag left by an earlier three-argument call before painting.
            _drawScaleBackground = false;
            InternalDraw(g);
        }

        /// <summary>
        /// Draw scale with scalebackground: Caution for ScaleDateTime.Direction.Down
        /// </summary>
        /// <param name="g">Graphics object to draw on.</param>
        /// <param name="rectPlotArea">Scale background rectangle area.</param>
        /// <param name="scBackColor">Scale background color.</param>
        public void Draw(Graphics g, Rectangle rectPlotArea, Color scBackColor)
        {
            // Stores the plot area and colour that DrawScale uses to back each label where it
            // overlaps the plot.
            _drawScaleBackground = true;
            _plotArea = rectPlotArea;
            _backColorScale = scBackColor;
            InternalDraw(g);
        }

        /// <summary>
        /// Paints in a fixed order: the outer background, the ruler background, then either an
        /// error text or the ruler, labels and end arrow, so later items cover earlier ones.
        /// Nothing is painted while the scale is hidden or between BeginInit and EndInit.
        /// </summary>
        private void InternalDraw(Graphics g)
        {
            if ((!this.Visible) || (_initializing))
                return;

            if (_drawScaleBackground && (BackColor != Color.Transparent))
                DrawBackground(g);

            if (BackColorRuler != Color.Transparent)
                DrawRulerBackground(g);
         
            // An error text replaces the ruler and labels, because in that case the point lists do
            // not describe the current range.
            if(_AlignOutOfRangeError == true)
            {
                CtrlPaint.DrawText(g, "OutOfRangeException because ScaleAlign/RulerMajorAlign/RulerMinorAlign is too small for MinValue/MaxValue", Font, _ForeColorScale, _OuterRect, ContentAlign.MiddleCenter);
                return;
            }
            
            if (_MinEqualsMaxError)
            {
                CtrlPaint.DrawText(g, "SameValueException caused by MinValue=MaxValue", Font, _ForeColorScale, _OuterRect, ContentAlign.MiddleCenter);
                return;
            }

            if ((_Display == ScaleDisplay.Both) || (_Display == ScaleDisplay.RulerOnly) || (_Display == ScaleDisplay.RulerOnlyScaleInvisible))
                DrawRuler(g);
            if ((_Display == ScaleDisplay.Both) || (_Display == ScaleDisplay.ScaleOnly))
                DrawScale(g);

            // The arrow belongs to the bounding line, which only a Complete ruler draws.
            if (_EndArrow && (_RulerType == RulerType.Complete))
            {
                if ((_Display== ScaleDisplay.Both) || (_Display== ScaleDisplay.RulerOnly) || (_Display == ScaleDisplay.RulerOnlyScaleInvisible))
                        DrawEndArrow(g);
            }
        }

        private void DrawBackground(Graphics g)
        {
            /*
             * Draw scale background
             */
            using (SolidBrush bScaleBackground = new SolidBrush(_BackColor))
                g.FillRectangle(bScaleBackground, _OuterRect.X, _OuterRect.Y, _OuterRect.Width, _OuterRect.Height);
        }

        private void DrawRulerBackground(Graphics g)
        {
            /*
            * Draw ruler background
            */
            using (SolidBrush rb = new SolidBrush(_BackColorRuler))
            {
                g.FillRectangle(rb, _RulerRect.X, _RulerRect.Y, _RulerRect.Width, _RulerRect.Height);                              
            }

        }

        /// <summary>
        /// Draws each visible ruler tick, then the bounding line for a Complete ruler. The bounding
        /// line sits on the ruler edge facing away from the labels, inset by the line width, and
        /// every tick starts there. Major ticks reach the far edge of the ruler, limit ticks that
        /// are not major reach three quarters of the usable length, and other minor ticks reach
        /// half.
        /// </summary>
        private void DrawRuler(Graphics g)
        {
            // Half of a thick line, or half of the arrow width, is kept inside the ruler edge;
            // without a bounding line the primary end still keeps 1 pixel.
            int endLineOffsetMax = Math.Max((_RulerType == RulerType.Complete) ? (int)(_LineWidthMajor / 2f) : 0, _EndArrow ? (int)(_EndArrowSize / 2f) : 0);
            int endLineOffsetMin = Math.Max((_RulerType == RulerType.Complete) ? _LineWidthMajor - (int)(_LineWidthMajor / 2f) : 1, _EndArrow ? _EndArrowSize - (int)(_EndArrowSize / 2f) : 0);

            int maxValue;
            using (Pen p = new Pen(_ForeColorRuler, 1f))
            {
                foreach (ScaleDateTimePoint scP in _RulerPoints)
                {
                    if (scP.Visible)
                    {
                        switch (_Direction)
                        {
                            case Direction.Up:
                            case Direction.Down:
                                // line length
                                maxValue = _RulerRect.Width - ((_EndArrow == true ? (_EndArrowSize / 2) : 0));

                                switch (_Position)
                                {
                                    case ScalePositions.Primary:
                                        if (scP.Major)
                                            DrawHorizontalLine(g, _LineWidthMajor, p, _RulerRect.Right - endLineOffsetMin, (_ValueRect.Top + scP.Pos), _RulerRect.Left, (_ValueRect.Top + scP.Pos));
                                        else
                                            if (scP.IsMinMaxValue == true)  
                                                DrawHorizontalLine(g, _LineWidthMinor, p, _RulerRect.Right - endLineOffsetMin, (_ValueRect.Top + scP.Pos), _RulerRect.Left + (int)(0.25 * maxValue), (_ValueRect.Top + scP.Pos));
                                            else
                                                DrawHorizontalLine(g, _LineWidthMinor, p, _RulerRect.Right - endLineOffsetMin, (_ValueRect.Top + scP.Pos), _RulerRect.Left + maxValue / 2, (_ValueRect.Top + scP.Pos));
                                        break;
                                    case ScalePositions.Secondary:
                                        if (scP.Major)
                                            DrawHorizontalLine(g, _LineWidthMajor, p, _RulerRect.Left + endLineOffsetMax, (_ValueRect.Top + scP.Pos), _RulerRect.Right - 1, (_ValueRect.Top + scP.Pos));
                                        else
                                            if (scP.IsMinMaxValue == true)  
                                                DrawHorizontalLine(g, _LineWidthMinor, p, _RulerRect.Left + endLineOffsetMax, (_ValueRect.Top + scP.Pos), _RulerRect.Right - (int)(0.25 * maxValue), (_ValueRect.Top + scP.Pos));
                                            else
                                                DrawHorizontalLine(g, _LineWidthMinor, p, _RulerRect.Left + endLineOffsetMax, (_ValueRect.Top + scP.Pos), _RulerRect.Right - maxValue / 2, (_ValueRect.Top + scP.Pos));
                                        break;
                                }
                                break;
                            case Direction.Right:
                            case Direction.Left:
                                // line length
                                maxValue = _RulerRect.Height - ((_EndArrow == true ? (_EndArrowSize / 2) : 0));

                                switch (_Position)
                                {
                                    case ScalePositions.Primary:
                                        if (scP.Major)
                                            DrawVerticalLine(g, _LineWidthMajor, p, (_ValueRect.Left + scP.Pos), _RulerRect.Bottom - endLineOffsetMin, (_ValueRect.Left + scP.Pos), _RulerRect.Top);
                                        else
                                            if (scP.IsMinMaxValue == true)
                                                DrawVerticalLine(g, _LineWidthMinor, p, (_ValueRect.Left + scP.Pos), _RulerRect.Bottom - endLineOffsetMin, (_ValueRect.Left + scP.Pos), _RulerRect.Top + (int)(0.25 * maxValue));
                                            else
                                                DrawVerticalLine(g, _LineWidthMinor, p, (_ValueRect.Left + scP.Pos), _RulerRect.Bottom - endLineOffsetMin, (_ValueRect.Left + scP.Pos), _RulerRect.Top + maxValue / 2);
                                        break;
                                    case ScalePositions.Secondary:
                                        if (scP.Major)
                                            DrawVerticalLine(g, _LineWidthMajor, p, (_ValueRect.Left + scP.Pos), _RulerRect.Top + endLineOffsetMax, (_ValueRect.Left + scP.Pos), _RulerRect.Bottom - 1);
                                        else
                                            if (scP.IsMinMaxValue == true)
                                                DrawVerticalLine(g, _LineWidthMinor, p, (_ValueRect.Left + scP.Pos), _RulerRect.Top + endLineOffsetMax, (_ValueRect.Left + scP.Pos), _RulerRect.Bottom - (int)(0.25 * maxValue));
                                            else
                                                DrawVerticalLine(g, _LineWidthMinor, p, (_ValueRect.Left + scP.Pos), _RulerRect.Top + endLineOffsetMax, (_ValueRect.Left + scP.Pos), _RulerRect.Bottom - maxValue / 2);
                                        break;
                                }
                                break;
                        }
                    }
                }

                /*
                 * Draw bounding lines.
                 */
                if (_RulerType == RulerType.Complete)
                {
                    // The line runs from the first point to the last and is extended by the arrow
                    // size at the MaxValue end so it reaches into the arrow; at least one ruler
                    // point must exist.
                    int endArrowSize = (_EndArrow ? _EndArrowSize : 0);
                    switch (_Direction)
                    {
                        case Direction.Up:
                        case Direction.Down:
                            switch (_Position)
                            {
                                case ScalePositions.Primary:
                                    DrawVerticalLine(g, _LineWidthMajor, p, _RulerRect.Right - endLineOffsetMin,
                                        (_ValueRect.Top + _RulerPoints[_RulerPoints.Count - 1].Pos - ((_Direction == Direction.Up) ? endArrowSize : -endArrowSize)), _RulerRect.Right - endLineOffsetMin,
                                         (_ValueRect.Top + _RulerPoints[0].Pos));
                                    break;
                                case ScalePositions.Secondary:
                                    DrawVerticalLine(g, _LineWidthMajor, p, _RulerRect.Left + endLineOffsetMax, ( _ValueRect.Top + _RulerPoints[_RulerPoints.Count - 1].Pos - ( (_Direction == Direction.Up) ? endArrowSize : -endArrowSize) ), 
                                        _RulerRect.Left + endLineOffsetMax, (_ValueRect.Top + _RulerPoints[0].Pos));
                                    break;
                            }
                            break;
                        case Direction.Right:
                        case Direction.Left:
                            switch (_Position)
                            {
                                case ScalePositions.Primary:
                                    DrawHorizontalLine(g, _LineWidthMajor, p, (_ValueRect.Left + _RulerPoints[_RulerPoints.Count - 1].Pos - ((_Direction == Direction.Left) ? endArrowSize  : -endArrowSize)), _RulerRect.Bottom - endLineOffsetMin,
                                        (_ValueRect.Left + _RulerPoints[0].Pos), _RulerRect.Bottom - endLineOffsetMin);
                                    break;
                                case ScalePositions.Secondary:
                                    DrawHorizontalLine(g, _LineWidthMajor, p, (_ValueRect.Left + _RulerPoints[_RulerPoints.Count - 1].Pos - ((_Direction == Direction.Left) ? endArrowSize : -endArrowSize)), _RulerRect.Top + endLineOffsetMax,
                                        (_ValueRect.Left + _RulerPoints[0].Pos), _RulerRect.Top + endLineOffsetMax);
                                    break;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A line of the given width is drawn as that many 1-pixel lines centred on y1: width 3
        /// covers y1 - 1 to y1 + 1, and width 4 covers y1 - 2 to y1 + 1.
        /// </summary>
        private void DrawHorizontalLine(Graphics g, int width, Pen pen, int x1, int y1, int x2, int y2)
        {
            int lineOffset = y1 - width / 2;

            for (int i = 0; i < width; i++)
                g.DrawLine(pen, x1, lineOffset + i, x2, lineOffset + i);
        }

        /// <summary>
        /// The same centring, across x1, for vertical lines.
        /// </summary>
        private void DrawVerticalLine(Graphics g, int width, Pen pen, int x1, int y1, int x2, int y2)
        {
            int lineOffset = x1 - width / 2;

            for (int i = 0; i < width; i++)
                g.DrawLine(pen, lineOffset + i, y1, lineOffset + i, y2);
        }

        /// <summary>
        /// Draws the visible labels, each in a rectangle centred on its tick and spanning the label
        /// strip across the axis. Drawing is clipped to the outer rectangle, and the previous clip
        /// is restored at the end. With the background flag set, the part of each label rectangle
        /// inside the plot area is filled first, so the text stays readable over the plot.
        /// </summary>
        private void DrawScale(Graphics g)
        {
            /*
             * DefaultGraphics Line::Clipping
             */
            Region saveRegion = g.Clip;
            Region newClip = g.Clip;
            newClip.Intersect(_OuterRect);
            g.Clip = newClip;

            /*
             * value font/brush/format
             */
            using (SolidBrush valueBrush = new SolidBrush(_ForeColorScale))
            {
                using (Brush backgroundFillBrush = new SolidBrush(this._backColorScale))
                {
                    Rectangle valueRect = Rectangle.Empty;
                    Rectangle arRect;

                    // For horizontal axes TextAlign sets the vertical placement: Left becomes the
                    // top and Right the bottom of the label strip.
                    ContentAlign calign = ContentAlign.MiddleCenter;
                    switch (_Direction)
                    {
                        case Direction.Up:
                        case Direction.Down:
                            switch (_TextAlign)
                            {
                                case HorizontalAlignment.Center:
                                    calign = ContentAlign.MiddleCenter;
                                    break;
                                case HorizontalAlignment.Left:
                                    calign = ContentAlign.MiddleLeft;
                                    break;
                                case HorizontalAlignment.Right:
                                    calign = ContentAlign.MiddleRight;
                                    break;
                            }
                            break;
                        case Direction.Right:
                        case Direction.Left:
                            switch (_TextAlign)
                            {
                                case HorizontalAlignment.Center:
                                    calign = ContentAlign.MiddleCenter;
                                    break;
                                case HorizontalAlignment.Left:
                                    calign = ContentAlign.TopCenter;
                                    break;
                                case HorizontalAlignment.Right:
                                    calign = ContentAlign.BottomCenter;
                                    break;
                            }
                            break;
                    }

                    foreach (ScaleDateTimePoint scP in _ScalePoints)
                    {
                        if (scP.Visible)
                        {
                            /*
                             * Calculate rectangle
                             */
                            SizeF textSize = g.MeasureString(scP.Text, Font);

                            switch (_Direction)
                            {
                                case Direction.Up:
                                case Direction.Down:
                                    valueRect = new Rectangle(_ScaleRect.Left, _ValueRect.Top + scP.Pos - (int)(textSize.Height / 2), _ScaleRect.Width, (int)Math.Ceiling(textSize.Height));
                                    break;
                                case Direction.Right:
                                case Direction.Left:
                                    valueRect = new Rectangle(_ValueRect.Left + (int)(scP.Pos - textSize.Width / 2), _ScaleRect.Top, (int)Math.Ceiling(textSize.Width), _ScaleRect.Height);
                                    break;
                            }

                            /*
                             * some background for better reading
                             */
                            if (_drawScaleBackground == true)
                            {
                                arRect = valueRect;
                                // Only the overlap with the plot area is filled, not the whole
                                // label rectangle.
                                if (arRect.IntersectsWith(_plotArea))
                                {
                                    arRect.Intersect(_plotArea);
                                    g.FillRectangle(backgroundFillBrush, arRect);
                                }
                            }

                            /*
                             * draw the number text in the calculated rectangle
                             */
                            CtrlPaint.DrawText(g, scP.Text, this.Font, this._ForeColorScale, valueRect, calign);
                        }
                    }
                }
            }

            /*
             * Drawing DefaultGraphics Line::Clipping
             */
            g.Clip = saveRegion;
        }

        /// <summary>
        /// Paints a filled triangle at the MaxValue end of the ruler, inside a square of
        /// EndArrowSize + 1 placed at the ruler corner on the bounding-line side, with its tip
        /// pointing along Direction. Example for Up and Primary with size 11, ruler right edge 100
        /// and top 10: the square is at 88,10 with size 12, the tip is at 94,9, and the base runs
        /// from 88,22 to 100,22.
        /// </summary>
        private void DrawEndArrow(Graphics g)
        {
            Rectangle arrowSize = new Rectangle();

            switch (_Direction)
            {
                case Direction.Up:
                    switch (_Position)
                    {
                        case ScalePositions.Primary:
                            arrowSize = new Rectangle(_RulerRect.Right - 1 - _EndArrowSize, _RulerRect.Top, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                        case ScalePositions.Secondary:
                            arrowSize = new Rectangle(_RulerRect.Left - 1, _RulerRect.Top, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                    }
                    break;
                case Direction.Down:
                    switch (_Position)
                    {
                        case ScalePositions.Primary:
                            arrowSize = new Rectangle(_RulerRect.Right - 1 - _EndArrowSize, _RulerRect.Bottom - 1 - _EndArrowSize, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                        case ScalePositions.Secondary:
                            arrowSize = new Rectangle(_RulerRect.Left - 1, _RulerRect.Bottom - 1 - _EndArrowSize, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                    }
                    break;
                case Direction.Left:
                    switch (_Position)
                    {
                        case ScalePositions.Primary:
                            arrowSize = new Rectangle(_RulerRect.Left, _RulerRect.Bottom - 1 - _EndArrowSize, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                        case ScalePositions.Secondary:
                            arrowSize = new Rectangle(_RulerRect.Left, _RulerRect.Top - 1, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                    }
                    break;
                case Direction.Right:
                    switch (_Position)
                    {
                        case ScalePositions.Primary:
                            arrowSize = new Rectangle(_RulerRect.Right - 1 - _EndArrowSize, _RulerRect.Bottom - 1 - _EndArrowSize, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                        case ScalePositions.Secondary:
                            arrowSize = new Rectangle(_RulerRect.Right - 1 - _EndArrowSize, _RulerRect.Top - 1, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                    }
                    break;
            }
          
            /*
             * create a arrow path
             */
            Point[] arrow = new Point[3];
            switch (_Direction)
            {
                case Direction.Up:
                    arrow[0].X = arrowSize.Left + (int)(arrowSize.Width / 2);
                    arrow[0].Y = arrowSize.Top - 1;

                    arrow[1].X = arrowSize.Left;
                    arrow[1].Y = arrowSize.Bottom;

                    arrow[2].X = arrowSize.Right;
                    arrow[2].Y = arrowSize.Bottom;
                    break;
                case Direction.Down:
                    arrow[0].X = arrowSize.Left + (int)(arrowSize.Width / 2);
                    arrow[0].Y = arrowSize.Bottom;

                    arrow[1].X = arrowSize.Left;
                    arrow[1].Y = arrowSize.Top - 1;

                    arrow[2].X = arrowSize.Right;
                    arrow[2].Y = arrowSize.Top - 1;
                    break;
                case Direction.Left:
                    arrow[0].X = arrowSize.Left;
                    arrow[0].Y = arrowSize.Bottom - (int)(arrowSize.Height / 2);

                    arrow[1].X = arrowSize.Right;
                    arrow[1].Y = arrowSize.Top;

                    arrow[2].X = arrowSize.Right;
                    arrow[2].Y = arrowSize.Bottom;
                    break;
                case Direction.Right:
                    arrow[0].X = arrowSize.Right;
                    arrow[0].Y = arrowSize.Bottom - (int)(arrowSize.Height / 2);

                    arrow[1].X = arrowSize.Left;
                    arrow[1].Y = arrowSize.Top;

                    arrow[2].X = arrowSize.Left;
                    arrow[2].Y = arrowSize.Bottom;
                    break;
            }

            Brush b = new SolidBrush(_ForeColorRuler);
            g.FillPolygon(b, arrow);
            b.Dispose();
        }

        #endregion //Methods

        #region ISupportInitialize Members

        /// <summary>
        /// Suspends all recalculation and painting until EndInit, so several properties can be set
        /// with a single pass.
        /// </summary>
        public void BeginInit()
        {
            _initializing = true;
        }

        /// <summary>
        /// The flag is cleared first, since Initialize returns at once while it is set; then
        /// everything is rebuilt from the outer rectangle and LayoutChanged is raised.
        /// </summary>
        public void EndInit()
        {
            _initializing = false;
            Initialize(InitModes.CompleteFromOuterRect);
        }
        #endregion
    }
}
