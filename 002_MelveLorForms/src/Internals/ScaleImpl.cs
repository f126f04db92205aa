/*
 * Lays out a numeric axis inside a parent control (unit box, label band, tick ruler, and the value
 * rectangle along which values map to pixel offsets) and paints it with GDI+. Property setters
 * store a value and call Initialize with a set of flags. Initialize converts raw limits and steps
 * into display units, then builds rectangles, chooses or takes the steps, creates tick and label
 * points, formats labels, resolves limit-label overlaps and shrinks rectangles, in that order.
 * Failures set error flags that Draw turns into a message. BeginInit and EndInit suspend this work
 * while many properties change, then run one complete layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MelveLor.DataAccess;
using MelveLor.Project;

namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// Calculates the layout of a scale with ruler, scale values and unit and draws it.
    /// </summary>
    public class ScaleImpl : ISupportInitialize, IDisposable
    {
        #region Members
        /// <summary>
        /// True only for the three-argument Draw. It makes InternalDraw fill the outer rectangle
        /// with BackColor and makes DrawScale fill each label's share of _plotArea with
        /// _backColorScale.
        /// </summary>
        private bool _drawScaleBackground;
        /// <summary>
        /// Plot rectangle handed to the three-argument Draw; DrawScale paints label backgrounds
        /// only where a label box overlaps it.
        /// </summary>
        private Rectangle _plotArea;
        /// <summary>
        /// Fill colour for label backgrounds inside the plot area, replaced on each three-argument
        /// Draw call.
        /// </summary>
        private Color _backColorScale = Color.White;
        /// <summary>
        /// Set between BeginInit and EndInit. While it is true, Initialize and
        /// CalculateRectanglesFromOuterRect return at once, InternalDraw draws nothing and
        /// OnLayoutChanged stays silent.
        /// </summary>
        private bool _initializing;
        /// <summary>
        /// Set while Initialize runs its calculation, so OnLayoutChanged ignores any request made
        /// in the middle of a layout.
        /// </summary>
        private bool _calculating;
        /// <summary>
        /// Host control. It supplies the fallback font, the Graphics used for text measurement and
        /// the target of Invalidate. With no parent, Initialize and both Draw overloads return
        /// without work.
        /// </summary>
        private Control _parent;
        /// <summary>
        /// Labelled points, rebuilt from scratch on each point pass. After CalculatePoints or
        /// CalculatePointsLog the min limit sits at index 0 and the max limit at the end, which
        /// CheckMinMaxValues and AdjustRectangles rely on.
        /// </summary>
        private List<ScalePoint> _ScalePoints = new List<ScalePoint>();
        /// <summary>
        /// Tick points for the ruler, majors and minors in one list, with the same limit placement
        /// at both ends. DrawRuler reads the first and last entries to draw the base line.
        /// </summary>
        private List<ScalePoint> _RulerPoints = new List<ScalePoint>();
        private int _LineWidthMajor = 1;
        private int _LineWidthMinor = 1;
        /// <summary>
        /// Inner margin between OuterRect and the unit, label and ruler areas; changing it reruns
        /// the full layout.
        /// </summary>
        private Padding _Padding = new Padding();
        /// <summary>
        /// Whole area the scale may use, set by the host. While it is empty Initialize does
        /// nothing, so no points exist yet.
        /// </summary>
        private Rectangle _OuterRect = Rectangle.Empty;
        /// <summary>
        /// The four …RectOrg fields are snapshots taken after each layout from OuterRect.
        /// CalculateRectanglesFromValueRect offsets from them, so repeated ValueRect changes do not
        /// accumulate.
        /// </summary>
        private Rectangle _rulerRectOrg = Rectangle.Empty;
        private Rectangle _RulerRect = Rectangle.Empty;
        private Rectangle _scaleRectOrg = Rectangle.Empty;
        private Rectangle _ScaleRect = Rectangle.Empty;
        private Rectangle _valueRectOrg = Rectangle.Empty;
        /// <summary>
        /// Span along which values are mapped. Point positions are offsets from its top on vertical
        /// axes or from its left on horizontal axes.
        /// </summary>
        private Rectangle _ValueRect = Rectangle.Empty;
        /// <summary>
        /// Fraction of the padded width (vertical axes) or height (horizontal axes) given to the
        /// label band when Display is Both; the rest goes to the ruler. Example: width 200 and
        /// ratio 0.5 give 100 each.
        /// </summary>
        private double _ScaleSizeRatio = 0.5;
        private HorizontalAlignment _TextAlign = HorizontalAlignment.Right;
        /// <summary>
        /// _internalMinValue and _internalMaxValue are the limits in display units from
        /// CalculateDisplayValue. Point values, steps and label texts are computed in these units,
        /// while _MinValue and _MaxValue keep the raw ones.
        /// </summary>
        private double _internalMinValue;
        private double _internalMaxValue = 100d;
        private double _MinValue;
        private double _MaxValue = 100d;
        private Font _Font;
        private Color _BackColor = SystemColors.Control;
        private Color _ForeColorRuler = SystemColors.ControlText;
        private Color _ForeColorScale = SystemColors.ControlText;
        private Color _BackColorRuler = Color.Transparent;
        private RulerType _RulerType;
        private bool _Visible = true;
        private ScaleDisplay _Display;
        private Direction _Direction = Direction.Up;
        private ScalePositions _Position;
        /// <summary>
        /// The _internal…Align fields are steps in display units. With auto alignment,
        /// CalculateAlignment writes them and converts them back into the raw _RulerMajorAlign,
        /// _ScaleAlign and _RulerMinorAlign.
        /// </summary>
        private double _internalRulerMajorAlign = 20d;
        private double _RulerMajorAlign = 20d;
        private double _internalScaleAlign = 20d;
        private double _ScaleAlign = 20;
        private double _internalRulerMinorAlign = 10d;
        private double _RulerMinorAlign = 10;
        /// <summary>
        /// Decimal places used for labels: with auto alignment at least what the step needs,
        /// otherwise the item decimals plus those of the unit class.
        /// </summary>
        private int _CalculatedDecPoint;
        private bool _EndArrow;
        /// <summary>
        /// Edge length in pixels of the end arrow triangle. The layout reserves 1.5 times this at
        /// the arrow end of the ruler.
        /// </summary>
        private int _EndArrowSize = 11;
        /// <summary>
        /// Value where the perpendicular axis crosses. On an XY scale, any tick or label with
        /// exactly this value is created hidden.
        /// </summary>
        private double _OtherScaleAt;
        private bool _IsXYScale;
        private ScaleAutoAlignment _AutoAlignment = new ScaleAutoAlignment();
        /// <summary>
        /// Controls the min and max labels. Never hides them; Always keeps them and hides a
        /// clashing neighbour; any other value hides the limit label itself on a clash.
        /// </summary>
        private LimitsVisibilities _LimitVisibility = LimitsVisibilities.SpaceAvailable;
        /// <summary>
        /// _MinEqualsMaxError, _AlignOutOfRangeError and _LogarithmError are reset at the start of
        /// each Initialize. When one is set it stops the layout, and InternalDraw shows a message
        /// instead of the axis.
        /// </summary>
        private bool _MinEqualsMaxError;
        private bool _AlignOutOfRangeError;
        private PropertyChangedEventHandler _limitsChanged;
        private EventHandler _layoutChanged;
        private bool _LogarithmError;
        /// <summary>
        /// Exception caught during the last layout; InternalDraw shows its type and message instead
        /// of the axis.
        /// </summary>
        private Exception _LayoutError;
        private LogarithmProperties _Logarithm = new LogarithmProperties();
        /// <summary>
        /// When false, AdjustRectangles does not widen the label band into the ruler band and, on
        /// horizontal axes, does not shrink ValueRect for overhanging labels.
        /// </summary>
        private bool _AutoLayout = true;
        private Rectangle _unitRectOrg = Rectangle.Empty;
        private Rectangle _UnitRect = Rectangle.Empty;
        /// <summary>
        /// Draws the unit text. Its ClientRect is set to _UnitRect after each rectangle
        /// calculation.
        /// </summary>
        private TextRegion _UnitRegion = new TextRegion();
        /// <summary>
        /// When true and the unit is visible, the unit text size can widen the label band and grow
        /// the unit box at the cost of ValueRect.
        /// </summary>
        private bool _AutoSizeUnit;
        /// <summary>
        /// Where the unit appears. BehindScaleValues appends it to every label and also gives it a
        /// box; AtMinValue gives it a box only. Any other value gives it neither.
        /// </summary>
        private UnitLayouts _UnitLayout;
        /// <summary>
        /// Optional converter applied by CalculateDisplayValue and CalculateRawValue. It also adds
        /// its own decimals and supplies the unit name shown in the unit box.
        /// </summary>
        private UnitClass _UnitClass;
        /// <summary>
        /// Type of the raw values. Any type other than VT_R4 and VT_R8 is treated as a scaled
        /// integer and divided by 10 to the power of the decimals.
        /// </summary>
        private DataTypes _ItemDataType = DataTypes.VT_R8;
        /// <summary>
        /// Implied decimal places of raw integer values, also the base for label decimals.
        /// </summary>
        private int _ItemDecPoint;
        /// <summary>
        /// Number format for labels. Scientific forces exponent notation, and AutoFloat prevents
        /// the automatic switch to it.
        /// </summary>
        private Format _Format;
        #endregion

        #region Constructors
        /// <summary>Initializes a new instance of the <see cref="ScaleImpl"/> class.</summary>
        /// <param name="parent">The parent.</param>
        public ScaleImpl(Control parent)
        {
            // The parent may be null here and set later through Parent; until then Initialize
            // returns early.
            this._parent = parent;
            // Edits inside these sub-objects rerun the layout through the handlers below. Dispose
            // and the property setters remove these same subscriptions.
            this._AutoAlignment.PropertyChanged += new PropertyChangedEventHandler(this._AutoAlignment_PropertyChanged);
            this._Logarithm.PropertyChanged += new PropertyChangedEventHandler(this._Logarithm_PropertyChanged);
            this._UnitRegion.PropertyChanged += new TextRegion.PropertyChangedHandler(this._UnitRegion_PropertyChanged);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or
        /// resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Each handler is removed with a new delegate of the same target and method, which
            // delegate equality matches, so the sub-objects stop calling back into this instance.
            if (_UnitClass != null)
            {
                _UnitClass.Change -= new UnitClassChangeHandler(this._UnitClass_Change);
                _UnitClass = null;
            }

            if (_AutoAlignment != null)
            {
                _AutoAlignment.PropertyChanged -= new PropertyChangedEventHandler(this._AutoAlignment_PropertyChanged);
                _AutoAlignment = null;
            }

            if (_Logarithm != null)
            {
                _Logarithm.PropertyChanged -= new PropertyChangedEventHandler(this._Logarithm_PropertyChanged);
                _Logarithm = null;
            }

            if (_UnitRegion != null)
            {
                _UnitRegion.PropertyChanged -= new TextRegion.PropertyChangedHandler(this._UnitRegion_PropertyChanged);
                // Only the unit region is disposed; the unit class, auto-alignment and logarithm
                // objects are detached but not disposed.
                _UnitRegion.Dispose();
                _UnitRegion = null;
            }

            // With the parent cleared, later Initialize and Draw calls return at once.
            _parent = null;
        }
        #endregion
        #region Events
        /// <summary>
        /// Occurs when [limits changed].
        /// </summary>
        public event PropertyChangedEventHandler LimitsChanged
        {
            // Raised by InitLogarithm with the property name MinValue or MaxValue when a
            // design-mode default replaces a limit. The field is set directly, bypassing the
            // setter, so this is the only notice a host gets.
            add
            {
                this._limitsChanged += value;
            }
            remove
            {
                this._limitsChanged -= value;
            }
        }
        /// <summary>
        /// Occurs when [layout changed].
        /// </summary>
        public event EventHandler LayoutChanged
        {
            // Raised at the end of an Initialize whose mode includes ChangeEvent, and by
            // text-alignment or unit-colour changes that need no recalculation.
            add
            {
                this._layoutChanged += value;
            }
            remove
            {
                this._layoutChanged -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:LayoutChanged"/> event.
        /// </summary>
        private void OnLayoutChanged()
        {
            // Suppressed during BeginInit/EndInit and during calculation. Initialize clears
            // _calculating before raising the event, so listeners see a finished layout.
            if (this._layoutChanged != null && !_initializing && !_calculating)
            {
                this._layoutChanged(this, new EventArgs());
            }
        }
        #endregion

        #region Properties
        #region Normal
        /// <summary>
        /// Gets the scale points.
        /// </summary>
        /// <value>The scale points.</value>
        public List<ScalePoint> ScalePoints
        {
            // Returns the live list, not a copy. It is cleared and refilled on each point pass, so
            // references held by callers go stale.
            get { return _ScalePoints; }
        }

        /// <summary>
        /// Gets the ruler points.
        /// </summary>
        /// <value>The ruler points.</value>
        public List<ScalePoint> RulerPoints
        {
            get { return _RulerPoints; }
        }

        /// <summary>
        /// Gets or sets the width of the line in the main ticks.
        /// </summary>
        /// <value>The width of the line in the main ticks.</value>
        public int LineWidthMajor
        {
            get
            {
                return _LineWidthMajor;
            }
            set
            {
                // Zero or negative widths are ignored. The major width sets the space reserved at
                // the ruler ends, hence the full layout.
                if (_LineWidthMajor != value && value > 0)
                {
                    _LineWidthMajor = value;
                    this.Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the line in the intermediate ticks.
        /// </summary>
        /// <value>The width of the line in the intermediate ticks.</value>
        public int LineWidthMinor
        {
            get
            {
                return _LineWidthMinor;
            }
            set
            {
                // Minor width affects only drawing, so rectangles are kept and only steps and
                // points are recalculated.
                if (_LineWidthMinor != value && value > 0)
                {
                    _LineWidthMinor = value;
                    this.Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Gets or sets the padding.
        /// </summary>
        /// <value>The padding.</value>
        public Padding Padding
        {
            get
            {
                return _Padding;
            }
            set
            {
                // Padding is a struct, so a changed edge is detected by value comparison.
                if (_Padding != value)
                {
                    _Padding = value;
                    this.Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Gets or sets the outer rectangle.
        /// </summary>
        /// <value>The outer rectangle.</value>
        public Rectangle OuterRect
        {
            get
            {
                return _OuterRect;
            }
            set
            {
                // Any new outer rectangle reruns the full layout, including the snapshot of the
                // derived rectangles.
                if (_OuterRect != value)
                {
                    _OuterRect = value;
                    this.Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Gets the ruler rect.
        /// </summary>
        /// <value>The ruler rect.</value>
        public Rectangle RulerRect
        {
            get
            {
                return _RulerRect;
            }
        }

        /// <summary>
        /// Gets the scale rect.
        /// </summary>
        /// <value>The scale rect.</value>
        public Rectangle ScaleRect
        {
            get
            {
                return _ScaleRect;
            }
        }

        /// <summary>
        /// Gets or sets the value rect.
        /// </summary>
        /// <value>The value rect.</value>
        public Rectangle ValueRect
        {
            get
            {
                return _ValueRect;
            }
            set
            {
                // Moving or resizing the value span keeps the rest of the layout. The label, ruler
                // and unit rectangles shift by the same difference from the last snapshot, and no
                // shrinking pass follows.
                if (_ValueRect != value)
                {
                    _ValueRect = value;
                    this.Initialize(InitModes.FromValueRect);
                }
            }
        }

        /// <summary>
        /// Gets the padding of the Value rect.
        /// </summary>
        /// <value>The value Padding.</value>
        public Padding ValuePadding
        {
            get
            {
                // Distances from each outer edge to the value span. Example: outer (0, 0, 100,
                // 200) and value (10, 15, 80, 170) give left 10, top 15, right 10, bottom 15.
                return new Padding(_ValueRect.X - _OuterRect.X, _ValueRect.Y - _OuterRect.Y, _OuterRect.Right - _ValueRect.Right, _OuterRect.Bottom - _ValueRect.Bottom);
            }
        }

        /// <summary>
        /// Gets or sets the scale size ratio.
        /// </summary>
        /// <value>The scale size ratio.</value>
        public double ScaleSizeRatio
        {
            get
            {
                return _ScaleSizeRatio;
            }
            set
            {
                // Only values strictly between 0 and 1 are accepted; 0, 1 and anything outside are
                // ignored without error.
                if (_ScaleSizeRatio != value && value > 0d && value < 1d)
                {
                    _ScaleSizeRatio = value;
                    this.Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Gets or sets the alignment of the text.
        /// </summary>
        /// <value>The alignment of the text.</value>
        public HorizontalAlignment TextAlign
        {
            get
            {
                return _TextAlign;
            }
            set
            {
                if (_TextAlign != value)
                {
                    _TextAlign = value;
                    // Alignment only changes where text sits inside its box, so a repaint notice
                    // is enough.
                    this.OnLayoutChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the min value.
        /// </summary>
        /// <value>The min value.</value>
        public double MinValue
        {
            get
            {
                return _MinValue;
            }
            set
            {
                if (_MinValue != value)
                {
                    _MinValue = value;
                    // The display-unit copy is refreshed at once so InitLogarithm below can test
                    // it; Initialize recomputes it again anyway.
                    _internalMinValue = CalculateDisplayValue(_MinValue);

                    if (_Logarithm.Enabled)
                    {
                        // With a logarithmic axis, design-mode defaults may overwrite a
                        // non-positive min or a max not above it.
                        InitLogarithm();
                    }

                    // Rectangles from OuterRect stay; steps and points are rebuilt, and
                    // AdjustRectangles may shrink ValueRect.
                    this.Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Gets or sets the max value.
        /// </summary>
        /// <value>The max value.</value>
        public double MaxValue
        {
            get
            {
                return _MaxValue;
            }
            set
            {
                if (_MaxValue != value)
                {
                    _MaxValue = value;
                    _internalMaxValue = CalculateDisplayValue(_MaxValue);

                    if (_Logarithm.Enabled)
                    {
                        InitLogarithm();
                    }

                    this.Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        /// <value>The font.</value>
        public Font Font
        {
            get
            {
                // Own font first, then the parent's, then the Windows Forms default, so the scale
                // follows the parent until a font is set.
                if (this._Font != null)
                {
                    return this._Font;
                }

                if (_parent != null)
                {
                    return _parent.Font;
                }

                return Control.DefaultFont;
            }
            set
            {
                // While no own font is set, every assignment reruns the layout. Afterwards only a
                // font that is not Equal to the current one does.
                if (_Font == null || (_Font != null && !_Font.Equals(value)))
                {
                    _Font = value;
                    this.Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the back.
        /// </summary>
        /// <value>The color of the back.</value>
        public Color BackColor
        {
            get
            {
                return _BackColor;
            }
            set
            {
                // Colours are read only while drawing, so the parent is repainted without any
                // layout work; the other colour setters below do the same.
                _BackColor = value;

                if (_parent != null)
                {
                    _parent.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the fore ruler.
        /// </summary>
        /// <value>The color of the fore ruler.</value>
        public Color ForeColorRuler
        {
            get
            {
                return _ForeColorRuler;
            }
            set
            {
                _ForeColorRuler = value;

                if (_parent != null)
                {
                    _parent.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the fore scale.
        /// </summary>
        /// <value>The color of the fore scale.</value>
        public Color ForeColorScale
        {
            get
            {
                return _ForeColorScale;
            }
            set
            {
                _ForeColorScale = value;

                if (_parent != null)
                {
                    _parent.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the back ruler.
        /// </summary>
        /// <value>The color of the back ruler.</value>
        public Color BackColorRuler
        {
            get
            {
                return _BackColorRuler;
            }
            set
            {
                _BackColorRuler = value;

                if (_parent != null)
                {
                    _parent.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the ruler.
        /// </summary>
        /// <value>The type of the ruler.</value>
        public RulerType RulerType
        {
            get
            {
                return _RulerType;
            }
            set
            {
                // The ruler type changes only how ticks, the base line and the arrow are drawn,
                // not the reserved space, so a repaint is enough.
                _RulerType = value;

                if (_parent != null)
                {
                    _parent.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the display.
        /// </summary>
        /// <value>The display.</value>
        public ScaleDisplay Display
        {
            get
            {
                return _Display;
            }
            set
            {
                // Display decides which bands get space, so the whole layout is rebuilt.
                if (_Display != value)
                {
                    _Display = value;
                    this.Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Gets or sets the direction.
        /// </summary>
        /// <value>The direction.</value>
        public Direction Direction
        {
            get
            {
                return _Direction;
            }
            set
            {
                // Direction decides whether the axis is vertical and which end holds the min, so
                // everything is rebuilt.
                if (_Direction != value)
                {
                    _Direction = value;
                    this.Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating in which side of the ruler the scale is to be plotted.
        /// </summary>
        /// <value>The position.</value>
        public ScalePositions Position
        {
            get
            {
                return _Position;
            }
            set
            {
                if (_Position != value)
                {
                    _Position = value;
                    this.Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScaleImpl"/> is visible.
        /// </summary>
        /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                // Read only by InternalDraw; no layout or repaint is triggered here.
                _Visible = value;
            }
        }
        #endregion

        #region Display
        /// <summary>
        /// Gets or sets the decimal point.
        /// </summary>
        /// <value>The decimal point.</value>
        [Obsolete("Property has no function anymore. Use 'ItemDecPoint' instead.")]
        public int DecPoint
        {
            // Always reports 0 and discards assignments. Label decimals come from ItemDecPoint and
            // the unit class instead.
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Gets the calc dec point.
        /// </summary>
        /// <value>The calc dec point.</value>
        public int CalculatedDecPoint
        {
            get
            {
                return _CalculatedDecPoint;
            }
        }
        #endregion

        #region Align
        /// <summary>
        /// Gets or sets the ruler major align.
        /// </summary>
        /// <value>The ruler major align.</value>
        public double RulerMajorAlign
        {
            get
            {
                return _RulerMajorAlign;
            }
            set
            {
                // Ignored while auto alignment is on, because CalculateAlignment overwrites the
                // step. Negative steps are rejected; 0 is accepted and yields no points of that
                // kind. ScaleAlign and RulerMinorAlign follow the same rules.
                if (_RulerMajorAlign != value && !_AutoAlignment.Enabled && value >= 0d)
                {
                    _RulerMajorAlign = value;
                    this.Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Gets or sets the scale align.
        /// </summary>
        /// <value>The scale align.</value>
        public double ScaleAlign
        {
            get
            {
                return _ScaleAlign;
            }
            set
            {
                if (_ScaleAlign != value && !_AutoAlignment.Enabled && value >= 0d)
                {
                    _ScaleAlign = value;
                    this.Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ruler minor align.
        /// </summary>
        /// <value>The ruler minor align.</value>
        public double RulerMinorAlign
        {
            get
            {
                return _RulerMinorAlign;
            }
            set
            {
                if (_RulerMinorAlign != value && !_AutoAlignment.Enabled && value >= 0d)
                {
                    _RulerMinorAlign = value;
                    this.Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }
        #endregion

        #region Other Properties
        /// <summary>
        /// Gets or sets a value indicating whether [end arrow].
        /// </summary>
        /// <value><c>true</c> if [end arrow]; otherwise, <c>false</c>.</value>
        public bool EndArrow
        {
            get
            {
                return _EndArrow;
            }
            set
            {
                if (_EndArrow != value)
                {
                    _EndArrow = value;
                    this.Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Gets or sets the size of the end arrow.
        /// </summary>
        /// <value>The size of the end arrow.</value>
        public int EndArrowSize
        {
            get
            {
                return _EndArrowSize;
            }
            set
            {
                if (_EndArrowSize != value && value >= 1)
                {
                    _EndArrowSize = value;
                    this.Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Gets or sets the other scale at.
        /// </summary>
        /// <value>The other scale at.</value>
        public double OtherScaleAt
        {
            get
            {
                return _OtherScaleAt;
            }
            set
            {
                if (_OtherScaleAt != value)
                {
                    // The crossing value only decides which points are hidden, so rectangles are
                    // kept.
                    _OtherScaleAt = value;
                    this.Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is an X-Y scale.
        /// </summary>
        /// <value><c>true</c> if this instance is an X-Y scale; otherwise, <c>false</c>.</value>
        public bool IsXYScale
        {
            get
            {
                return _IsXYScale;
            }
            set
            {
                // No recalculation follows; the flag takes effect with the next point pass.
                _IsXYScale = value;
            }
        }

        /// <summary>
        /// Gets or sets the auto align.
        /// </summary>
        /// <value>The auto align.</value>
        public ScaleAutoAlignment AutoAlignment
        {
            get
            {
                return _AutoAlignment;
            }
            set
            {
                // The subscription moves from the old object to the new one, so later edits on the
                // replaced object no longer reach this scale.
                if (!_AutoAlignment.Equals(value))
                {
                    _AutoAlignment.PropertyChanged -= new PropertyChangedEventHandler(this._AutoAlignment_PropertyChanged);
                    _AutoAlignment = value;
                    _AutoAlignment.PropertyChanged += new PropertyChangedEventHandler(this._AutoAlignment_PropertyChanged);
                    this.Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Gets or sets the limit visibility.
        /// </summary>
        /// <value>The limit visibility.</value>
        public LimitsVisibilities LimitsVisibility
        {
            get
            {
                return _LimitVisibility;
            }
            set
            {
                if (_LimitVisibility != value)
                {
                    _LimitVisibility = value;
                    this.Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [min equals max error].
        /// </summary>
        /// <value><c>true</c> if [min equals max error]; otherwise, <c>false</c>.</value>
        public bool MinEqualsMaxError
        {
            get
            {
                return _MinEqualsMaxError;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [align out of range error].
        /// </summary>
        /// <value><c>true</c> if [align out of range error]; otherwise, <c>false</c>.</value>
        public bool AlignOutOfRangeError
        {
            get
            {
                return _AlignOutOfRangeError;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [logarithm error].
        /// </summary>
        /// <value><c>true</c> if [logarithm error]; otherwise, <c>false</c>.</value>
        public bool LogarithmError
        {
            get
            {
                return _LogarithmError;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [auto layout].
        /// </summary>
        /// <value><c>true</c> if [auto layout]; otherwise, <c>false</c>.</value>
        public bool AutoLayout
        {
            get
            {
                return _AutoLayout;
            }
            set
            {
                if (_AutoLayout != value)
                {
                    _AutoLayout = value;
                    this.Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [auto size unit].
        /// </summary>
        /// <value><c>true</c> if [auto size unit]; otherwise, <c>false</c>.</value>
        public bool AutoSizeUnit
        {
            get
            {
                return _AutoSizeUnit;
            }
            set
            {
                if (_AutoSizeUnit != value)
                {
                    _AutoSizeUnit = value;
                    this.Initialize(InitModes.CompleteFromOuterRect);
                }
            }
        }

        /// <summary>
        /// Gets or sets the logarithm.
        /// </summary>
        /// <value>The logarithm.</value>
        public LogarithmProperties Logarithm
        {
            get
            {
                return _Logarithm;
            }
            set
            {
                if (!_Logarithm.Equals(value))
                {
                    // InitLogarithm runs only on the switch from linear to logarithmic, before the
                    // new object is stored. It touches steps and limits, not the logarithm
                    // settings.
                    if (!_Logarithm.Enabled && value.Enabled)
                    {
                        InitLogarithm();
                    }

                    _Logarithm.PropertyChanged -= new PropertyChangedEventHandler(this._Logarithm_PropertyChanged);
                    _Logarithm = value;
                    _Logarithm.PropertyChanged += new PropertyChangedEventHandler(this._Logarithm_PropertyChanged);
                    this.Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Gets or sets the unit rect.
        /// </summary>
        /// <value>The unit rect.</value>
        public Rectangle UnitRect
        {
            get
            {
                return _UnitRect;
            }
            set
            {
                // Stored without any layout run; the next Initialize from OuterRect recomputes it.
                _UnitRect = value;
                _UnitRegion.ClientRect = value;
            }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public TextRegion Unit
        {
            get
            {
                return _UnitRegion;
            }
            set
            {
                if (_UnitRegion != null)
                {
                    _UnitRegion.PropertyChanged -= new TextRegion.PropertyChangedHandler(this._UnitRegion_PropertyChanged);
                }
                _UnitRegion = value;
                // The new region takes over the current unit rectangle.
                _UnitRegion.ClientRect = _UnitRect;
                if (_UnitRegion != null)
                {
                    _UnitRegion.PropertyChanged += new TextRegion.PropertyChangedHandler(this._UnitRegion_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// Gets or sets the unit layout.
        /// </summary>
        /// <value>The unit layout.</value>
        public UnitLayouts UnitLayout
        {
            get
            {
                return _UnitLayout;
            }
            set
            {
                _UnitLayout = value;
                // There is no equality check, so every assignment reruns the full layout.
                this.Initialize(InitModes.CompleteFromOuterRect);
            }
        }

        /// <summary>
        /// Gets or sets the unit class.
        /// </summary>
        /// <value>The unit class.</value>
        public UnitClass UnitClass
        {
            get
            {
                return _UnitClass;
            }
            set
            {
                if (_UnitClass != value)
                {
                    // The old unit class is unsubscribed first, so its later changes no longer
                    // alter this unit text.
                    if (_UnitClass != null)
                    {
                        _UnitClass.Change -= new UnitClassChangeHandler(this._UnitClass_Change);
                    }

                    _UnitClass = value;

                    if (_UnitClass != null)
                    {
                        _UnitClass.Change += new UnitClassChangeHandler(this._UnitClass_Change);
                        // The region shows the unit class name; _UnitClass_Change keeps it current
                        // when the class reports a change.
                        _UnitRegion.ExternalText = _UnitClass.UnitName;
                    }
                    else
                    {
                        _UnitRegion.ExternalText = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the item data.
        /// </summary>
        /// <value>The type of the item data.</value>
        public DataTypes ItemDataType
        {
            get
            {
                return _ItemDataType;
            }
            set
            {
                if (_ItemDataType != value)
                {
                    _ItemDataType = value;
                    // The data type changes the display conversion. Initialize recomputes all
                    // display-unit values from the raw ones.
                    this.Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Gets or sets the item dec point.
        /// </summary>
        /// <value>The item dec point.</value>
        public int ItemDecPoint
        {
            get
            {
                return _ItemDecPoint;
            }
            set
            {
                if (_ItemDecPoint != value)
                {
                    _ItemDecPoint = value;
                    this.Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>The format.</value>
        public Format Format
        {
            get
            {
                return _Format;
            }
            set
            {
                if (_Format != value)
                {
                    _Format = value;
                    this.Initialize(InitModes.AlignmentAndPoints);
                }
            }
        }

        /// <summary>
        /// Sets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public Control Parent
        {
            set
            {
                // Write-only and without recalculation; the next Initialize or Draw uses the new
                // parent.
                _parent = value;
            }
        }
        #endregion
        #endregion

        #region Methods
        #region Public


        /// <summary>
        /// Gets the size of the the scale minimum size
        /// </summary>
        /// <returns>the minimum size</returns>
        public Size GetScaleMinSize()
        {
            // Stays Size.Empty for a display without a label band, such as RulerOnly.
            Size result = Size.Empty;
            if (_Display == ScaleDisplay.Both || _Display == ScaleDisplay.ScaleOnly || _Display == ScaleDisplay.RulerOnlyScaleInvisible)
            {
                // Needs a parent, since it measures with the parent's Graphics.
                using (Graphics g = _parent.CreateGraphics())
                {
                    // The height of one sample line stands for the height of every label.
                    int scaleHeight = (int)Math.Ceiling(g.MeasureString("12345,67890E", this.Font).Height);
                    int maxWidth = 0;

                    // Widths come from the texts of the current points, so the result reflects the
                    // last formatting pass.
                    foreach (ScalePoint item in _ScalePoints)
                    {
                        SizeF pointTextSize = g.MeasureString(item.Text, this.Font);
                        maxWidth = Math.Max(maxWidth, (int)Math.Ceiling(pointTextSize.Width));
                    }

                    if (_UnitRegion.IsVisible && _AutoSizeUnit)
                    {
                        SizeF unitSize = g.MeasureString(_UnitRegion.DisplayText, _UnitRegion.Font);
                        // Unit text counts with its border on both sides plus 2 pixels. Example:
                        // text 40 wide with border 1 gives 44.
                        maxWidth = Math.Max(maxWidth, (int)Math.Ceiling(unitSize.Width) + 2 * _UnitRegion.Border.CalculatedWidth + 2);
                        scaleHeight = Math.Max(scaleHeight, (int)Math.Ceiling(unitSize.Height) + 2 * _UnitRegion.Border.CalculatedWidth + 2);
                    }

                    // Both sizes get 2 pixels of slack. Example: widest label 37 and line height
                    // 15 give 39 by 17.
                    maxWidth += 2;
                    scaleHeight += 2;

                    result.Width = maxWidth;
                    result.Height = scaleHeight;
                }
            }

            return result;
        }

        /// <summary>
        /// Handles the Change event of the _UnitClass control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void _UnitClass_Change(object sender, EventArgs e)
        {
            if (_UnitRegion != null)
            {
                // Runs when the unit class reports a change, so a renamed unit shows up in the
                // text region.
                _UnitRegion.ExternalText = _UnitClass.UnitName;
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the _AutoAlignment control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void _AutoAlignment_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change of the auto-alignment settings only needs new steps and points.
            this.Initialize(InitModes.AlignmentAndPoints);
        }

        /// <summary>
        /// Handles the PropertyChanged event of the _Logarithm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void _Logarithm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Switching the logarithm on first applies the design-mode defaults, so a non-positive
            // min need not end in LogarithmError there.
            if (e.PropertyName == "Enabled")
            {
                if (_Logarithm.Enabled)
                {
                    InitLogarithm();
                }
            }

            this.Initialize(InitModes.AlignmentAndPoints);
        }

        /// <summary>
        /// Handles the PropertyChanged event of the _UnitRegion control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TextRegion.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void _UnitRegion_PropertyChanged(object sender, TextRegion.PropertyChangedEventArgs e)
        {
            // Colour and text alignment only need a repaint notice. Size-related properties need
            // the full layout. Text changes need new label texts, because the unit text may be
            // appended to them.
            switch (e.Property)
            {
                case TextRegionProperties.BackColor:
                case TextRegionProperties.ForeColor:
                case TextRegionProperties.TextAlign:
                    this.OnLayoutChanged();
                    break;

                case TextRegionProperties.Font:
                case TextRegionProperties.FontClass:
                case TextRegionProperties.Border:
                case TextRegionProperties.SizeRatio:
                case TextRegionProperties.Visibility:
                    this.Initialize(InitModes.CompleteFromOuterRect);
                    break;

                case TextRegionProperties.Text:
                case TextRegionProperties.ExternalText:
                    this.Initialize(InitModes.AlignmentAndPoints);
                    break;
            }
        }

        /// <summary>
        /// Initialize modes for the scale
        /// </summary>
        [Flags]
        internal enum InitModes
        {
            /// <summary>
            /// Calculate the rectangles from the outer rectangle.
            /// </summary>
            OuterRect = 1,
            /// <summary>
            /// Calculate the rectangles from the value rectangle.
            /// </summary>
            ValueRect = 2,
            /// <summary>
            /// Calculate the alignment.
            /// </summary>
            Alignment = 4,
            /// <summary>
            /// Calculate the points.
            /// </summary>
            Points = 8,
            /// <summary>
            /// Adjust runs AdjustRectangles, which shrinks ValueRect and widens the label band to
            /// fit the labels.
            /// </summary>
            Adjust = 16,
            /// <summary>
            /// ChangeEvent raises LayoutChanged at the end of Initialize.
            /// </summary>
            ChangeEvent = 32,
            /// <summary>
            /// The flags are distinct bits, so the sums equal bitwise ORs: here 1+4+8+16+32 = 61.
            /// </summary>
            CompleteFromOuterRect = OuterRect + Alignment + Points + Adjust + ChangeEvent,
            /// <summary>
            /// Starts from a changed ValueRect and leaves out Adjust, so the host's rectangle is
            /// not shrunk again.
            /// </summary>
            FromValueRect = ValueRect + Alignment + Points + ChangeEvent,
            /// <summary>
            /// Keeps the current rectangles; used when limits, steps or formats change.
            /// </summary>
            AlignmentAndPoints = Alignment + Points + Adjust + ChangeEvent,
            /// <summary>
            /// Only rebuilds points and raises LayoutChanged, with no shrinking step.
            /// </summary>
            OnlyPoints = Points + ChangeEvent
        }

        /// <summary>
        /// Initializes the specified initialize mode.
        /// </summary>
        /// <param name="initMode">The init mode.</param>
        internal void Initialize(InitModes initMode)
        {
            // Recursive calls from AdjustRectangles pass this check, because only BeginInit sets
            // the flag.
            if (_initializing)
            {
                return;
            }

            // Without a parent there is no Graphics to measure text with.
            if (_parent == null)
            {
                return;
            }

            // An empty outer rectangle means there is no area to lay out yet.
            if (_OuterRect.IsEmpty)
            {
                return;
            }

            // Error state is reset on each run, so correcting a property clears a shown error at
            // the next layout.
            _MinEqualsMaxError = false;
            _AlignOutOfRangeError = false;
            _LogarithmError = false;
            _LayoutError = null;
            // All display-unit values are recomputed from the raw ones, which picks up changes to
            // the unit class, data type or decimals.
            _internalMinValue = CalculateDisplayValue(_MinValue);
            _internalMaxValue = CalculateDisplayValue(_MaxValue);
            _internalScaleAlign = CalculateDisplayValue(_ScaleAlign);
            _internalRulerMajorAlign = CalculateDisplayValue(_RulerMajorAlign);
            _internalRulerMinorAlign = CalculateDisplayValue(_RulerMinorAlign);

            // Equal limits would divide by zero when mapping values to positions, so the run stops
            // here and Draw shows the message.
            if (_internalMinValue == _internalMaxValue)
            {
                _MinEqualsMaxError = true;
                return;
            }

            if (_Logarithm.Enabled)
            {
                // A logarithmic axis needs a positive min and a max above it. Example: min 0 or
                // min 5 with max 5 both set LogarithmError.
                if (_internalMinValue <= 0 || _internalMaxValue <= _internalMinValue)
                {
                    _LogarithmError = true;
                    return;
                }
            }

            // Set before any work, so OnLayoutChanged ignores requests made while the layout is
            // being calculated.
            _calculating = true;

            try
            {
                // The Graphics is used only to measure text and is disposed when the block ends.
                using (Graphics g = _parent.CreateGraphics())
                {
                    if (_Logarithm.Enabled)
                    {
                        // Rectangles come first, from OuterRect or from a moved ValueRect, because
                        // step choice and point positions depend on the axis length.
                        if ((initMode & InitModes.OuterRect) != 0)
                        {
                            CalculateRectanglesFromOuterRect(g);
                        }

                        if ((initMode & InitModes.ValueRect) != 0)
                        {
                            CalculateRectanglesFromValueRect();
                        }

                        if ((initMode & InitModes.Alignment) != 0)
                        {
                            // In logarithmic mode the step calculation runs only when the
                            // Alignment flag is present; the linear branch below runs it on every
                            // mode.
                            if (_AutoAlignment.Enabled)
                            {
                                CalculateAlignmentLog(g);
                            }
                            else
                            {
                                // With fixed steps, label decimals are the item decimals plus
                                // those of the unit class.
                                _CalculatedDecPoint = _ItemDecPoint + ((_UnitClass != null) ? _UnitClass.DecPoint : 0);
                            }
                        }

                        // Formatting and overlap checking run twice. The first check may hide a
                        // label. The second formatting pass then counts decimals over the
                        // remaining visible labels only, which can change the texts before they
                        // are checked again.
                        CalculatePointsLog();
                        FormatScaleValuesLog();
                        CheckMinMaxValues(g);
                        FormatScaleValuesLog();
                        CheckMinMaxValues(g);

                        if ((initMode & InitModes.Adjust) != 0)
                        {
                            // Adjust runs last so it sees the final label texts and visibility.
                            AdjustRectangles(g);
                        }
                    }
                    else
                    {
                        if ((initMode & InitModes.OuterRect) != 0)
                        {
                            CalculateRectanglesFromOuterRect(g);
                        }

                        if ((initMode & InitModes.ValueRect) != 0)
                        {
                            CalculateRectanglesFromValueRect();
                        }

                        // Auto alignment here ignores the Alignment flag, so even OnlyPoints may
                        // choose new steps.
                        if (_AutoAlignment.Enabled)
                        {
                            CalculateAlignment(g);
                        }
                        else
                        {
                            _CalculatedDecPoint = _ItemDecPoint + ((_UnitClass != null) ? _UnitClass.DecPoint : 0);
                        }

                        // The smallest nonzero step decides the point count; a zero step creates
                        // no points and is skipped.
                        double minAlign = double.MaxValue;

                        if (_internalRulerMajorAlign != 0)
                        {
                            minAlign = Math.Min(_internalRulerMajorAlign, minAlign);
                        }

                        if (_internalRulerMinorAlign != 0)
                        {
                            minAlign = Math.Min(_internalRulerMinorAlign, minAlign);
                        }

                        if (_internalScaleAlign != 0)
                        {
                            minAlign = Math.Min(_internalScaleAlign, minAlign);
                        }

                        // More than 1000 steps across the range stops the layout. Example: range 0
                        // to 100 with a minor step of 0.05 gives 2000, so AlignOutOfRangeError is
                        // set. With all steps zero, minAlign stays at double.MaxValue, the ratio
                        // is near 0 and the check passes.
                        if (Math.Abs((_internalMaxValue - _internalMinValue) / minAlign) > 1000d)
                        {
                            _AlignOutOfRangeError = true;
                            // This early return skips the reset further down, so _calculating is
                            // cleared here.
                            _calculating = false;
                            return;
                        }

                        CalculatePoints();
                        FormatScaleValues();
                        CheckMinMaxValues(g);
                        FormatScaleValues();
                        CheckMinMaxValues(g);

                        if ((initMode & InitModes.Adjust) != 0)
                        {
                            AdjustRectangles(g);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from layout or measurement is stored rather than thrown.
                // InternalDraw shows it, and the snapshot and event below still run.
                _LayoutError = e;
            }

            if ((initMode & InitModes.OuterRect) != 0)
            {
                // Snapshots are taken only after a layout from OuterRect, after Adjust. Later
                // ValueRect changes are therefore measured against the adjusted rectangles.
                _valueRectOrg = _ValueRect;
                _scaleRectOrg = _ScaleRect;
                _rulerRectOrg = _RulerRect;
                _unitRectOrg = _UnitRect;
            }

            // Cleared before the event so OnLayoutChanged is allowed to fire.
            _calculating = false;

            if ((initMode & InitModes.ChangeEvent) != 0)
            {
                this.OnLayoutChanged();
            }
        }

        /// <summary>
        /// Inits the logarithm.
        /// </summary>
        private void InitLogarithm()
        {
            // Outside design mode nothing changes, so invalid limits lead to LogarithmError in
            // Initialize.
            if (ProjectInfo.IsInDesignMode)
            {
                // Steps of 10 go through the public setters, which ignore them while auto
                // alignment is on; each accepted one reruns Initialize.
                this.RulerMajorAlign = 10;
                this.RulerMinorAlign = 10;
                this.ScaleAlign = 10;

                if (_internalMinValue <= 0)
                {
                    // A non-positive min becomes the raw equivalent of display value 1, written to
                    // the field directly. Initialize later refreshes the display copy.
                    _MinValue = CalculateRawValue(1);
                    if (_limitsChanged != null)
                    {
                        this._limitsChanged.Invoke(this, new PropertyChangedEventArgs("MinValue"));
                    }
                }

                if (_internalMaxValue <= _internalMinValue)
                {
                    // A max not above the min becomes the raw equivalent of display value 100.
                    // Example: with float data and no unit class, the limits become 1 and 100.
                    _MaxValue = CalculateRawValue(100);
                    if (_limitsChanged != null)
                    {
                        this._limitsChanged.Invoke(this, new PropertyChangedEventArgs("MaxValue"));
                    }
                }
            }
        }

        /// <summary>
        /// Calculates the rectangles from outer rect.
        /// </summary>
        /// <param name="g">The Graphics device.</param>
        private void CalculateRectanglesFromOuterRect(Graphics g)
        {
            if (_initializing)
            {
                return;
            }

            if (_parent == null)
            {
                return;
            }

            // Half of this sample's height is reserved above and below the value span on vertical
            // axes, so labels centred on the end ticks fit.
            SizeF sampleSize = g.MeasureString("1234567,1234567", this.Font);

            // RulerOnlyScaleInvisible counts as showing the scale here: label space is reserved,
            // but InternalDraw draws no labels in that mode.
            bool showScale = (_Display == ScaleDisplay.Both || _Display == ScaleDisplay.ScaleOnly || _Display == ScaleDisplay.RulerOnlyScaleInvisible);
            // RulerOnlyScaleInvisible also counts as showing the ruler, so the ruler end spaces
            // apply.
            bool showRuler = (_Display == ScaleDisplay.Both || _Display == ScaleDisplay.RulerOnly || _Display == ScaleDisplay.RulerOnlyScaleInvisible);

            // Normal or mirrored layout
            bool unitLayoutNormal =
                ((_Direction == Direction.Up) && (_UnitLayout == UnitLayouts.AtMinValue)) ||
                (_Direction == Direction.Down && (_UnitLayout == UnitLayouts.BehindScaleValues)) ||
                ((_Direction == Direction.Left || _Direction == Direction.Right) && (_Position == ScalePositions.Secondary));

            // Normal placement moves the unit down (a Y offset) and mirrored placement moves it
            // right (an X offset). Both, one or neither may hold; for example, Up with AtMinValue
            // on Secondary sets both.
            bool unitLayoutMirrored =
                (_Direction == Direction.Left && _UnitLayout == UnitLayouts.AtMinValue) ||
                (_Direction == Direction.Right && (_UnitLayout == UnitLayouts.BehindScaleValues)) ||
                ((_Direction == Direction.Up || _Direction == Direction.Down) && _Position == ScalePositions.Secondary);

            // Unit layout
            if (showScale)
            {
                // Starts as the outer rectangle moved inside the padding; the branches below shift
                // it and set its width and height.
                _UnitRect = _OuterRect;
                _UnitRect.Offset(_Padding.Left, _Padding.Top);

                if (unitLayoutMirrored)
                {
                    if ((_Direction == Direction.Up || _Direction == Direction.Down))
                    {
                        if (_Display == ScaleDisplay.Both)
                        {
                            // With ScaleDisplay.Both the unit column shares the width with the
                            // ruler. Its share is the _ScaleSizeRatio part on the far side.
                            // Example: width 200, ratio 0.5 gives an X offset of 100.
                            _UnitRect.X += (int)((_OuterRect.Width - _Padding.Horizontal) * (1 - _ScaleSizeRatio));
                        }

                        if (_Display == ScaleDisplay.RulerOnlyScaleInvisible)
                        {
                            // With hidden labels, the unit column has zero width and sits at the
                            // right padding edge.
                            _UnitRect.X = _OuterRect.Right - _Padding.Right;
                        }
                    }

                    if (_Direction == Direction.Left || _Direction == Direction.Right)
                    {
                        // Horizontal axes put the unit on the right, sized by the region's
                        // SizeRatio. Example: width 300, no padding and ratio 0.2 give an X offset
                        // of 240.
                        _UnitRect.X += (int)((_OuterRect.Width - _Padding.Horizontal) * (1 - _UnitRegion.SizeRatio));
                    }
                }

                if (unitLayoutNormal)
                {
                    if (_Direction == Direction.Up || _Direction == Direction.Down)
                    {
                        // Vertical axes put the unit at the bottom, sized by SizeRatio. Example:
                        // height 400, padding 20 in total and ratio 0.25 give a Y offset of 380 ×
                        // 0.75 = 285.
                        _UnitRect.Y += (int)((_OuterRect.Height - _Padding.Vertical) * (1 - _UnitRegion.SizeRatio));
                    }

                    if (_Direction == Direction.Left || _Direction == Direction.Right)
                    {
                        if (_Display == ScaleDisplay.Both)
                        {
                            // With Display Both on a horizontal axis, the label band that the unit
                            // shares lies at the bottom with the _ScaleSizeRatio share.
                            _UnitRect.Y += (int)((_OuterRect.Height - _Padding.Vertical) * (1 - _ScaleSizeRatio));
                        }

                        if (_Display == ScaleDisplay.RulerOnlyScaleInvisible)
                        {
                            // With hidden labels, a zero-height band sits at the bottom padding
                            // edge.
                            _UnitRect.Y = _OuterRect.Bottom - _Padding.Bottom;
                        }
                    }
                }

                if (_Direction == Direction.Up || _Direction == Direction.Down)
                {
                    if (_Display == ScaleDisplay.Both)
                    {
                        // Vertical axes split the width: the unit column, and with it the label
                        // band, get the _ScaleSizeRatio share.
                        _UnitRect.Width = (int)((_OuterRect.Width - _Padding.Horizontal) * _ScaleSizeRatio);
                    }

                    if (_Display == ScaleDisplay.RulerOnlyScaleInvisible)
                    {
                        _UnitRect.Width = 0;
                    }

                    // The unit gets height only when it is visible and has its own box; otherwise
                    // the value span can use the whole height.
                    if (_UnitRegion.IsVisible && (_UnitLayout == UnitLayouts.BehindScaleValues || _UnitLayout == UnitLayouts.AtMinValue))
                    {
                        _UnitRect.Height = (int)((_OuterRect.Height - _Padding.Vertical) * _UnitRegion.SizeRatio);
                    }
                    else
                    {
                        _UnitRect.Height = 0;
                    }
                }

                if (_Direction == Direction.Left || _Direction == Direction.Right)
                {
                    if (_UnitRegion.IsVisible && (_UnitLayout == UnitLayouts.BehindScaleValues || _UnitLayout == UnitLayouts.AtMinValue))
                    {
                        // Horizontal axes give the unit a width share by the same rule, and the
                        // label band height by _ScaleSizeRatio.
                        _UnitRect.Width = (int)((_OuterRect.Width - _Padding.Horizontal) * _UnitRegion.SizeRatio);
                    }
                    else
                    {
                        _UnitRect.Width = 0;
                    }

                    if (_Display == ScaleDisplay.Both)
                    {
                        _UnitRect.Height = (int)((_OuterRect.Height - _Padding.Vertical) * _ScaleSizeRatio);
                    }

                    if (_Display == ScaleDisplay.RulerOnlyScaleInvisible)
                    {
                        _UnitRect.Height = 0;
                    }
                }
            }
            else
            {
                // Without labels there is no unit column; the empty rectangle makes its sizes zero
                // in the sums below.
                _UnitRect = Rectangle.Empty;
            }

            switch (_Direction)
            {
                case Direction.Up:
                case Direction.Down:
                    {
                        // Calculate distance to main scale (the upper one)
                        int topSpace = (int)((sampleSize.Height / 2));
                        // The remainder keeps both halves summing to the full height. Example:
                        // height 15 gives 7 above and 8 below.
                        int bottomSpace = (int)sampleSize.Height - topSpace;

                        // Calculate distance to secondary scale (the lower one)
                        int topSpaceSecondary = Math.Max((int)((_LineWidthMajor / 2f)), (_EndArrow && _Direction == Direction.Up) ? (int)(1.5f * _EndArrowSize) : 0);
                        // Ruler ends reserve half the major line width, or 1.5 arrow sizes at the
                        // arrow end. Example: width 3 gives 1 above and 2 below; arrow size 11 on
                        // Down gives 16 at the bottom.
                        int bottomSpaceSecondary = Math.Max(_LineWidthMajor - (int)((_LineWidthMajor / 2f)), (_EndArrow && _Direction == Direction.Down) ? (int)(1.5f * _EndArrowSize) : 0);

                        _ValueRect.X = _OuterRect.X + _Padding.Left;
                        _ValueRect.Width = _OuterRect.Width - _Padding.Horizontal;

                        if (unitLayoutNormal)
                        {
                            // With the unit at the bottom, values start at the top padding plus
                            // the larger of the label and ruler end spaces.
                            _ValueRect.Y = _OuterRect.Y + _Padding.Top + Math.Max((showScale) ? topSpace : 0, (showRuler) ? topSpaceSecondary : 0);
                        }
                        else
                        {
                            // With the unit at the top, values start below the unit box.
                            _ValueRect.Y = _UnitRect.Y + _UnitRect.Height + Math.Max((showScale) ? topSpace : 0, (showRuler) ? topSpaceSecondary : 0);
                        }

                        // Example: height 300, padding 10 in total, unit 60, label spaces 7 and 8,
                        // ruler spaces 1 and 2 give 300 - 10 - 60 - 7 - 8 = 215.
                        _ValueRect.Height = _OuterRect.Height - _Padding.Vertical - _UnitRect.Height - Math.Max((showScale) ? topSpace : 0, (showRuler) ? topSpaceSecondary : 0) - Math.Max((showScale) ? bottomSpace : 0, (showRuler) ? bottomSpaceSecondary : 0);

                        // The label band shares the unit column and extends by the half-label
                        // spaces beyond the value span.
                        _ScaleRect.X = _UnitRect.X;
                        _ScaleRect.Width = _UnitRect.Width;
                        _ScaleRect.Y = _ValueRect.Y - topSpace;
                        _ScaleRect.Height = _ValueRect.Height + topSpace + bottomSpace;

                        // Primary puts the ruler right of the label band; Secondary puts it at the
                        // left padding edge.
                        if (_Position == ScalePositions.Primary)
                        {
                            _RulerRect.X = _ScaleRect.X + _ScaleRect.Width;
                        }

                        if (_Position == ScalePositions.Secondary)
                        {
                            _RulerRect.X = _OuterRect.X + _Padding.Left;
                        }

                        // The ruler gets the width left after padding and labels.
                        _RulerRect.Width = _OuterRect.Width - this.Padding.Horizontal - _ScaleRect.Width;
                        // The ruler runs past the value span by its end spaces, so thick lines and
                        // the arrow fit.
                        _RulerRect.Y = _ValueRect.Y - topSpaceSecondary;
                        _RulerRect.Height = _ValueRect.Height + topSpaceSecondary + bottomSpaceSecondary;
                    }

                    break;
                case Direction.Left:
                case Direction.Right:
                    {
                        // Calculate distance to main scale (the lower one)
                        int topSpace = 0;
                        // Horizontal axes reserve no label space at the ends. AdjustRectangles
                        // later shrinks ValueRect if end labels overhang.
                        int bottomSpace = 0;

                        // Calculate distance to secondary scale (the upper one)
                        int topSpaceSecondary = Math.Max((int)((_LineWidthMajor / 2f)), (_EndArrow && _Direction == Direction.Left) ? (int)(1.5f * _EndArrowSize) : 0);
                        // Example: line width 1 gives 0 and 1; arrow size 11 on Right gives 16 at
                        // the right end.
                        int bottomSpaceSecondary = Math.Max(_LineWidthMajor - (int)((_LineWidthMajor / 2f)), (_EndArrow && _Direction == Direction.Right) ? (int)(1.5f * _EndArrowSize) : 0);

                        _ValueRect.Y = _OuterRect.Y + _Padding.Top;
                        _ValueRect.Height = _OuterRect.Height - _Padding.Vertical;

                        if (unitLayoutMirrored)
                        {
                            // With the unit on the right, values start at the left padding edge.
                            _ValueRect.X = _OuterRect.X + _Padding.Left + Math.Max((showScale) ? topSpace : 0, (showRuler) ? topSpaceSecondary : 0);
                        }
                        else
                        {
                            // Otherwise values start right of the unit box.
                            _ValueRect.X = _UnitRect.X + _UnitRect.Width + Math.Max((showScale) ? topSpace : 0, (showRuler) ? topSpaceSecondary : 0);
                        }

                        _ValueRect.Width = _OuterRect.Width - _Padding.Horizontal - _UnitRect.Width - Math.Max((showScale) ? topSpace : 0, (showRuler) ? topSpaceSecondary : 0) - Math.Max((showScale) ? bottomSpace : 0, (showRuler) ? bottomSpaceSecondary : 0);

                        _ScaleRect.Y = _UnitRect.Y;
                        _ScaleRect.Height = _UnitRect.Height;
                        _ScaleRect.X = _ValueRect.X - topSpace;
                        _ScaleRect.Width = _ValueRect.Width + topSpace + bottomSpace;

                        if (_Position == ScalePositions.Primary)
                        {
                            // Primary puts the ruler below the label band; Secondary puts it at
                            // the top padding edge.
                            _RulerRect.Y = _ScaleRect.Y + _ScaleRect.Height;
                        }

                        if (_Position == ScalePositions.Secondary)
                        {
                            _RulerRect.Y = _OuterRect.Y + _Padding.Top;
                        }

                        _RulerRect.Height = _OuterRect.Height - this.Padding.Vertical - _ScaleRect.Height;
                        // The ruler extends past the value span by its end spaces, as on vertical
                        // axes.
                        _RulerRect.X = _ValueRect.X - topSpaceSecondary;
                        _RulerRect.Width = _ValueRect.Width + topSpaceSecondary + bottomSpaceSecondary;
                    }

                    break;
            }

            // The text region draws inside this rectangle.
            _UnitRegion.ClientRect = _UnitRect;
        }

        /// <summary>
        /// Calculates the rectangles from a modified value rectangle.
        /// </summary>
        private void CalculateRectanglesFromValueRect()
        {
            switch (_Direction)
            {
                case Direction.Up:
                case Direction.Down:
                    // Offsets compare the new value span with the snapshot. Example: snapshot Y 20
                    // and height 200, new Y 30 and height 180 give heightChange 10 and
                    // shorterChange 20, so the label and ruler bands move down 10 and lose 20.
                    int heightChange = _ValueRect.Y - _valueRectOrg.Y;
                    int shorterChange = _valueRectOrg.Height - _ValueRect.Height;

                    _ScaleRect.Y = _scaleRectOrg.Y + heightChange;
                    _ScaleRect.Height = _scaleRectOrg.Height - shorterChange;

                    _RulerRect.Y = _rulerRectOrg.Y + heightChange;
                    _RulerRect.Height = _rulerRectOrg.Height - shorterChange;

                    if (_UnitRegion.IsVisible)
                    {
                        if ((_Direction == Direction.Up && _UnitLayout == UnitLayouts.BehindScaleValues) ||
                            (_Direction == Direction.Down && _UnitLayout == UnitLayouts.AtMinValue))
                        {
                            // A unit above the values grows by the amount the top moved down.
                            _UnitRect.Height = _unitRectOrg.Height + heightChange;
                        }
                        else if ((_Direction == Direction.Up && _UnitLayout == UnitLayouts.AtMinValue) ||
                                (_Direction == Direction.Down && _UnitLayout == UnitLayouts.BehindScaleValues))
                        {
                            // For a unit below the values, shorterChange - heightChange is how far
                            // the bottom moved up. In the example that is 10, so the unit starts
                            // 10 higher and grows by 10.
                            _UnitRect.Y = _unitRectOrg.Y - (shorterChange - heightChange);
                            _UnitRect.Height = _unitRectOrg.Height + (shorterChange - heightChange);
                        }
                    }

                    break;
                case Direction.Right:
                case Direction.Left:
                    // Same logic across the width: widthChange is the left-edge shift and
                    // higherChange is the width lost.
                    int widthChange = _ValueRect.X - _valueRectOrg.X;
                    int higherChange = _valueRectOrg.Width - _ValueRect.Width;

                    _ScaleRect.X = _scaleRectOrg.X + widthChange;
                    _ScaleRect.Width = _scaleRectOrg.Width - higherChange;

                    _RulerRect.X = _rulerRectOrg.X + widthChange;
                    _RulerRect.Width = _rulerRectOrg.Width - higherChange;

                    if (_UnitRegion.IsVisible)
                    {
                        if ((_Direction == Direction.Right && _UnitLayout == UnitLayouts.AtMinValue) ||
                            (_Direction == Direction.Left && _UnitLayout == UnitLayouts.BehindScaleValues))
                        {
                            // A unit left of the values grows by the left-edge shift.
                            _UnitRect.Width = _unitRectOrg.Width + widthChange;
                        }
                        else if ((_Direction == Direction.Right && _UnitLayout == UnitLayouts.BehindScaleValues) ||
                                (_Direction == Direction.Left && _UnitLayout == UnitLayouts.AtMinValue))
                        {
                            // A unit right of the values moves left and grows by how far the right
                            // edge moved in.
                            _UnitRect.X = _unitRectOrg.X - (higherChange - widthChange);
                            _UnitRect.Width = _unitRectOrg.Width + (higherChange - widthChange);
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Checks the min and max values.
        /// </summary>
        /// <param name="g">The Graphics device.</param>
        private void CheckMinMaxValues(Graphics g)
        {
            // Needs a limit and a neighbour; with fewer than two points nothing is checked.
            if (_ScalePoints.Count >= 2)
            {
                int index = 0;
                int index1 = 1;

                // First pair: the min limit and the next point, both visible, with the neighbour a
                // regular label.
                if (_ScalePoints[index].IsMinMaxValue && _ScalePoints[index].Visible && !_ScalePoints[index1].IsMinMaxValue && _ScalePoints[index1].Visible)
                {
                    SizeF s1 = g.MeasureString(_ScalePoints[index].Text, this.Font);
                    SizeF s2 = g.MeasureString(_ScalePoints[index1].Text, this.Font);
                    // Only the coordinate along the axis is set; the other stays 0, so both boxes
                    // share a baseline.
                    PointF p1 = new PointF(0, 0);
                    PointF p2 = new PointF(0, 0);

                    switch (_Direction)
                    {
                        case Direction.Up:
                        case Direction.Down:
                            p1 = new PointF(0, _ScalePoints[index].Pos);
                            p2 = new PointF(0, _ScalePoints[index1].Pos);
                            break;
                        case Direction.Right:
                        case Direction.Left:
                            p1 = new PointF(_ScalePoints[index].Pos, 0);
                            p2 = new PointF(_ScalePoints[index1].Pos, 0);
                            break;
                    }

                    // Both boxes are anchored at their positions with the limit's text size, so
                    // they overlap when the positions are closer than that text's extent. Example:
                    // positions 0 and 10 with text 14 high overlap on a vertical axis.
                    RectangleF r1 = new RectangleF(p1, s1);
                    RectangleF r2 = new RectangleF(p2, s1);

                    if (r1.IntersectsWith(r2))
                    {
                        // Always keeps the limit and hides the neighbour; any other setting hides
                        // the limit.
                        if (_LimitVisibility == LimitsVisibilities.Always)
                        {
                            _ScalePoints[index1].Visible = false;
                        }
                        else
                        {
                            _ScalePoints[index].Visible = false;
                        }
                    }
                }

                // Second pair: the max limit at the end and the point before it.
                index = _ScalePoints.Count - 1;
                index1 = index - 1;

                if (_ScalePoints[index].IsMinMaxValue && _ScalePoints[index].Visible && _ScalePoints[index1].Visible)
                {
                    SizeF s1 = g.MeasureString(_ScalePoints[index].Text, this.Font);
                    SizeF s2 = g.MeasureString(_ScalePoints[index1].Text, this.Font);
                    PointF p1 = new PointF(0, 0);
                    PointF p2 = new PointF(0, 0);

                    switch (_Direction)
                    {
                        case Direction.Up:
                        case Direction.Down:
                            p1 = new PointF(0, _ScalePoints[index].Pos);
                            p2 = new PointF(0, _ScalePoints[index1].Pos);
                            break;
                        case Direction.Right:
                        case Direction.Left:
                            p1 = new PointF(_ScalePoints[index].Pos, 0);
                            p2 = new PointF(_ScalePoints[index1].Pos, 0);
                            break;
                    }

                    RectangleF r1 = new RectangleF(p1, s1);
                    RectangleF r2 = new RectangleF(p2, s1);

                    if (r1.IntersectsWith(r2))
                    {
                        if (_LimitVisibility == LimitsVisibilities.Always)
                        {
                            _ScalePoints[index1].Visible = false;
                        }
                        else
                        {
                            _ScalePoints[index].Visible = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adjusts the rectangles.
        /// </summary>
        /// <param name="g">The Graphics device.</param>
        private void AdjustRectangles(Graphics g)
        {
            if (_Display == ScaleDisplay.Both || _Display == ScaleDisplay.ScaleOnly || _Display == ScaleDisplay.RulerOnlyScaleInvisible)
            {
                // Minimum label band size, from the current labels and, with AutoSizeUnit, the
                // unit text.
                Size scaleSize = GetScaleMinSize();
                int scaleHeight = scaleSize.Height;
                int maxWidth = scaleSize.Width;

                // Unit text size with its border on both sides plus 2 pixels, used to tell whether
                // the unit box is too small.
                SizeF unitSize = g.MeasureString(_UnitRegion.DisplayText, _UnitRegion.Font);
                Size unitSize2 = new Size((int)Math.Ceiling(unitSize.Width), (int)Math.Ceiling(unitSize.Height));
                unitSize2.Height += 2 * _UnitRegion.Border.CalculatedWidth + 2;
                unitSize2.Width += 2 * _UnitRegion.Border.CalculatedWidth + 2;

                switch (_Direction)
                {
                    case Direction.Up:
                    case Direction.Down:
                        {
                            int topChange = 0;
                            int bottomChange = 0;

                            Rectangle outerRect;
                            SizeF rulerTextSize;
                            ScalePoint visibleRulerPoint = null;

                            // The label nearest the min end: the first point, or the second when
                            // the first is hidden.
                            if (_ScalePoints.Count > 0 && _ScalePoints[0].Visible)
                            {
                                visibleRulerPoint = _ScalePoints[0];
                            }

                            if (_ScalePoints.Count > 1 && !_ScalePoints[0].Visible && _ScalePoints[1].Visible)
                            {
                                visibleRulerPoint = _ScalePoints[1];
                            }

                            if (visibleRulerPoint != null)
                            {
                                rulerTextSize = g.MeasureString(visibleRulerPoint.Text, this.Font);

                                // Box of that label centred on its position; how far it overhangs
                                // the label band is how far the value span must shrink.
                                outerRect = new Rectangle(_ScaleRect.Left, _ValueRect.Top + (int)(visibleRulerPoint.Pos - rulerTextSize.Height / 2), _ScaleRect.Width, (int)rulerTextSize.Height + 1);

                                if (_Direction == Direction.Up)
                                {
                                    // On Up the min is at the bottom, so the first label may
                                    // overhang below; on Down it overhangs above.
                                    bottomChange = outerRect.Bottom - _ScaleRect.Bottom;
                                }
                                else
                                {
                                    topChange = outerRect.Top - _ScaleRect.Top;
                                }
                            }

                            visibleRulerPoint = null;

                            // The label nearest the max end, by the same rule; Count-2 is tried
                            // only with three or more points.
                            if (_ScalePoints.Count > 1 && _ScalePoints[_ScalePoints.Count - 1].Visible)
                            {
                                visibleRulerPoint = _ScalePoints[_ScalePoints.Count - 1];
                            }

                            if (_ScalePoints.Count > 2 && !_ScalePoints[_ScalePoints.Count - 1].Visible && _ScalePoints[_ScalePoints.Count - 2].Visible)
                            {
                                visibleRulerPoint = _ScalePoints[_ScalePoints.Count - 2];
                            }

                            if (visibleRulerPoint != null)
                            {
                                rulerTextSize = g.MeasureString(visibleRulerPoint.Text, this.Font);

                                outerRect = new Rectangle(_ScaleRect.Left, _ValueRect.Top + (int)(visibleRulerPoint.Pos - rulerTextSize.Height / 2), _ScaleRect.Width, (int)rulerTextSize.Height + 1);

                                if (_Direction == Direction.Up)
                                {
                                    topChange = outerRect.Top - _ScaleRect.Top;
                                }
                                else
                                {
                                    bottomChange = outerRect.Bottom - _ScaleRect.Bottom;
                                }
                            }

                            // Negative when the unit box is smaller than its text. Example: box 20
                            // high and text 28 give -8.
                            int scaleChange = _UnitRect.Height - unitSize2.Height;

                            if (_AutoSizeUnit && _UnitRegion.IsVisible && scaleChange < 0)
                            {
                                // For a unit above the values, a more negative topChange moves the
                                // value top down to make room. For a unit below, bottomChange
                                // grows to lift the value bottom.
                                if ((_Direction == Direction.Up && _UnitLayout == UnitLayouts.BehindScaleValues) || (_Direction == Direction.Down && _UnitLayout == UnitLayouts.AtMinValue))
                                {
                                    topChange += scaleChange;
                                }
                                else if ((_Direction == Direction.Up && _UnitLayout == UnitLayouts.AtMinValue) || (_Direction == Direction.Down && _UnitLayout == UnitLayouts.BehindScaleValues))
                                {
                                    bottomChange -= scaleChange;
                                }
                            }

                            // Only shrinking is done: a label inside the band (a positive top or
                            // negative bottom change) changes nothing.
                            if (topChange > 0)
                            {
                                topChange = 0;
                            }

                            if (bottomChange < 0)
                            {
                                bottomChange = 0;
                            }

                            // Unlike the horizontal branch, this shrink does not depend on
                            // AutoLayout. Example: topChange -5 and bottomChange 3 move the top
                            // down 5 and reduce the height by 8.
                            if ((topChange < 0 || bottomChange > 0))
                            {
                                _ValueRect.Y -= topChange;
                                _ValueRect.Height -= bottomChange - topChange;

                                if (_AutoSizeUnit && _UnitRegion.IsVisible && scaleChange < 0)
                                {
                                    if ((_Direction == Direction.Up && _UnitLayout == UnitLayouts.AtMinValue) || (_Direction == Direction.Down && _UnitLayout == UnitLayouts.BehindScaleValues))
                                    {
                                        // A unit below the values grows upward into the freed
                                        // space by moving its top.
                                        _UnitRect.Y += scaleChange;
                                    }

                                    // The unit box now matches its text height.
                                    _UnitRect.Height = unitSize2.Height;
                                }

                                if (_ValueRect.Height > 0)
                                {
                                    // Positions depend on the span length, so steps and points are
                                    // recalculated and adjusted again. Another pass happens only
                                    // while something still overhangs and the span keeps a
                                    // positive height.
                                    this.Initialize(InitModes.Alignment | InitModes.Points | InitModes.Adjust);
                                }
                            }

                            if (_AutoSizeUnit && _UnitRegion.IsVisible)
                            {
                                // The wider of the labels and the unit text sets the needed label
                                // band width.
                                maxWidth = Math.Max(scaleSize.Width, unitSize2.Width);
                            }

                            if (_Display == ScaleDisplay.Both || _Display == ScaleDisplay.ScaleOnly)
                            {
                                // Widens the label band into the ruler band. Example: need 60,
                                // band 50: labels +10, ruler -10. On Primary the ruler also moves
                                // right 10; on Secondary the labels and unit move left 10.
                                if (_AutoLayout && maxWidth > _ScaleRect.Width)
                                {
                                    int scaleChange2 = maxWidth - _ScaleRect.Width;
                                    _ScaleRect.Width += scaleChange2;
                                    _UnitRect.Width = _ScaleRect.Width;
                                    _RulerRect.Width -= scaleChange2;

                                    if (_Position == ScalePositions.Primary)
                                    {
                                        _RulerRect.X += scaleChange2;
                                    }

                                    if (_Position == ScalePositions.Secondary)
                                    {
                                        _ScaleRect.X -= scaleChange2;
                                        _UnitRect.X = _ScaleRect.X;
                                    }
                                }
                            }
                        }

                        break;
                    case Direction.Right:
                    case Direction.Left:
                        {
                            int leftChange = 0;
                            int rightChange = 0;

                            Rectangle outerRect;
                            SizeF rulerTextSize;
                            ScalePoint visibleRulerPoint = null;

                            if (_ScalePoints.Count > 0 && _ScalePoints[0].Visible)
                            {
                                visibleRulerPoint = _ScalePoints[0];
                            }

                            if (_ScalePoints.Count > 1 && !_ScalePoints[0].Visible && _ScalePoints[1].Visible)
                            {
                                visibleRulerPoint = _ScalePoints[1];
                            }

                            if (visibleRulerPoint != null)
                            {
                                rulerTextSize = g.MeasureString(visibleRulerPoint.Text, this.Font);

                                // On horizontal axes, the label box is as wide as the text and
                                // centred on its position.
                                outerRect = new Rectangle(_ValueRect.Left + visibleRulerPoint.Pos - (int)Math.Ceiling(rulerTextSize.Width / 2), _ScaleRect.Top, (int)Math.Ceiling(rulerTextSize.Width), _ScaleRect.Height);

                                // On Right the min is at the left, so the first label may overhang
                                // left; on Left it overhangs right.
                                if (_Direction == Direction.Right)
                                {
                                    leftChange = outerRect.Left - _ScaleRect.Left;
                                }
                                else
                                {
                                    rightChange = outerRect.Right - _ScaleRect.Right;
                                }
                            }

                            visibleRulerPoint = null;

                            if (_ScalePoints.Count > 1 && _ScalePoints[_ScalePoints.Count - 1].Visible)
                            {
                                visibleRulerPoint = _ScalePoints[_ScalePoints.Count - 1];
                            }

                            if (_ScalePoints.Count > 2 && !_ScalePoints[_ScalePoints.Count - 1].Visible && _ScalePoints[_ScalePoints.Count - 2].Visible)
                            {
                                visibleRulerPoint = _ScalePoints[_ScalePoints.Count - 2];
                            }

                            if (visibleRulerPoint != null)
                            {
                                rulerTextSize = g.MeasureString(visibleRulerPoint.Text, this.Font);

                                outerRect = new Rectangle(_ValueRect.Left + visibleRulerPoint.Pos - (int)Math.Ceiling(rulerTextSize.Width / 2), _ScaleRect.Top, (int)Math.Ceiling(rulerTextSize.Width), _ScaleRect.Height);

                                if (_Direction == Direction.Right)
                                {
                                    rightChange = outerRect.Right - _ScaleRect.Right;
                                }
                                else
                                {
                                    leftChange = outerRect.Left - _ScaleRect.Left;
                                }
                            }

                            // Negative when the unit box is narrower than its text.
                            int scaleChange = _UnitRect.Width - unitSize2.Width;

                            if (_AutoSizeUnit && _UnitRegion.IsVisible && scaleChange < 0)
                            {
                                if ((_Direction == Direction.Right && _UnitLayout == UnitLayouts.AtMinValue) || (_Direction == Direction.Left && _UnitLayout == UnitLayouts.BehindScaleValues))
                                {
                                    leftChange += scaleChange;
                                }
                                else if ((_Direction == Direction.Right && _UnitLayout == UnitLayouts.BehindScaleValues) || (_Direction == Direction.Left && _UnitLayout == UnitLayouts.AtMinValue))
                                {
                                    rightChange -= scaleChange;
                                }
                            }

                            if (leftChange > 0)
                            {
                                leftChange = 0;
                            }

                            if (rightChange < 0)
                            {
                                rightChange = 0;
                            }

                            // On horizontal axes, shrinking happens only with AutoLayout.
                            if (_AutoLayout)
                            {
                                if ((leftChange < 0 || rightChange > 0))
                                {
                                    _ValueRect.X -= leftChange;
                                    _ValueRect.Width -= rightChange - leftChange;

                                    if (_AutoSizeUnit && _UnitRegion.IsVisible && scaleChange < 0)
                                    {
                                        if ((_Direction == Direction.Right && _UnitLayout == UnitLayouts.BehindScaleValues) || (_Direction == Direction.Left && _UnitLayout == UnitLayouts.AtMinValue))
                                        {
                                            // A unit right of the values moves left into the freed
                                            // space.
                                            _UnitRect.X += scaleChange;
                                        }

                                        _UnitRect.Width = unitSize2.Width;
                                    }

                                    if (_ValueRect.Width > 0)
                                    {
                                        this.Initialize(InitModes.Alignment | InitModes.Points | InitModes.Adjust);
                                    }
                                }
                            }

                            if (_AutoSizeUnit && _UnitRegion.IsVisible)
                            {
                                // The taller of the labels and the unit text sets the needed band
                                // height.
                                scaleHeight = Math.Max(scaleSize.Height, unitSize2.Height);
                            }

                            if (_Display == ScaleDisplay.Both || _Display == ScaleDisplay.ScaleOnly)
                            {
                                // Grows the label band into the ruler band. On Primary the ruler
                                // moves down; on Secondary the labels and unit move up.
                                if (_AutoLayout && scaleHeight > _ScaleRect.Height)
                                {
                                    int scaleChange2 = scaleHeight - _ScaleRect.Height;
                                    _ScaleRect.Height += scaleChange2;
                                    _UnitRect.Height = _ScaleRect.Height;
                                    _RulerRect.Height -= scaleChange2;

                                    if (_Position == ScalePositions.Primary)
                                    {
                                        _RulerRect.Y += scaleChange2;
                                    }

                                    if (_Position == ScalePositions.Secondary)
                                    {
                                        _ScaleRect.Y -= scaleChange2;
                                        _UnitRect.Y = _ScaleRect.Y;
                                    }
                                }
                            }
                        }
                        break;
                }

                // The unit region follows the adjusted unit box.
                _UnitRegion.ClientRect = _UnitRect;
            }
        }

        /// <summary>
        /// Calculates the points.
        /// </summary>
        private void CalculatePoints()
        {
            // Both lists are rebuilt from scratch, which also discards visibility set by earlier
            // overlap checks.
            this._RulerPoints.Clear();
            this._ScalePoints.Clear();

            // Majors go in before minors. A minor that ScalePoint equality treats as equal to an
            // existing point is not added, so shared positions keep the major tick.
            CalculatePoints(_internalMinValue, _internalMaxValue, _internalRulerMajorAlign, true, _RulerPoints);
            CalculatePoints(_internalMinValue, _internalMaxValue, _internalRulerMinorAlign, false, _RulerPoints);
            CalculatePoints(_internalMinValue, _internalMaxValue, _internalScaleAlign, true, _ScalePoints);

            ScalePoint p;
            double v;

            // Rounding to 15 decimals removes floating noise, so a limit can equal a step value
            // rounded the same way.
            v = Math.Round(_internalMinValue, 15);
            p = new ScalePoint();
            p.IsMinMaxValue = true;
            p.Value = v;
            p.Pos = ValueToPositionInternal(v);

            // On an XY scale, a limit at the crossing value is hidden.
            if (_IsXYScale && v == _OtherScaleAt)
            {
                p.Visible = false;
            }
            else
            {
                // With Never, the limit point still exists for the ruler ends but is not drawn.
                p.Visible = (this._LimitVisibility != LimitsVisibilities.Never);
            }

            // An equal point already in the list is moved to the front instead of adding a
            // duplicate. That existing point keeps its own flags, IsMinMaxValue included.
            if (_RulerPoints.Contains(p))
            {
                ScalePoint p2 = _RulerPoints[_RulerPoints.IndexOf(p)];
                _RulerPoints.Remove(p2);
                _RulerPoints.Insert(0, p2);
            }
            else
            {
                _RulerPoints.Insert(0, p);
            }

            // The label list gets its own instance, so visibility changes on labels do not affect
            // ticks.
            p = (ScalePoint)p.Clone();

            if (_ScalePoints.Contains(p))
            {
                ScalePoint p2 = _ScalePoints[_ScalePoints.IndexOf(p)];
                _ScalePoints.Remove(p2);
                _ScalePoints.Insert(0, p2);
            }
            else
            {
                _ScalePoints.Insert(0, p);
            }

            // The max limit goes at the end of both lists, with the same duplicate handling.
            v = Math.Round(_internalMaxValue, 15);
            p = new ScalePoint();
            p.IsMinMaxValue = true;
            p.Value = v;
            p.Pos = ValueToPositionInternal(v);

            if (_IsXYScale && v == _OtherScaleAt)
            {
                p.Visible = false;
            }
            else
            {
                p.Visible = (this._LimitVisibility != LimitsVisibilities.Never);
            }

            if (_RulerPoints.Contains(p))
            {
                ScalePoint p2 = _RulerPoints[_RulerPoints.IndexOf(p)];
                _RulerPoints.Remove(p2);
                _RulerPoints.Add(p2);
            }
            else
            {
                _RulerPoints.Add(p);
            }

            p = (ScalePoint)p.Clone();

            if (_ScalePoints.Contains(p))
            {
                ScalePoint p2 = _ScalePoints[_ScalePoints.IndexOf(p)];
                _ScalePoints.Remove(p2);
                _ScalePoints.Add(p2);
            }
            else
            {
                _ScalePoints.Add(p);
            }
        }

        /// <summary>
        /// Calculates the points with the specified scale parameters.
        /// </summary>
        /// <param name="minValue">The min value.</param>
        /// <param name="maxValue">The max value.</param>
        /// <param name="align">The align.</param>
        /// <param name="major">if set to <c>true</c> [major].</param>
        /// <param name="points">List of points.</param>
        private void CalculatePoints(double minValue, double maxValue, double align, bool major, List<ScalePoint> points)
        {
            // A zero step means no points of this kind.
            if (align == 0)
            {
                return;
            }

            ScalePoint p;
            double v;
            double start;
            double end;

            if (minValue < maxValue)
            {
                // First multiple of the step at or above the min. Example: min 3 and step 5 give
                // 5, then 10, 15 and so on up to the max.
                start = Math.Ceiling(minValue / align) * align;
                start = Math.Round(start, 15);
                end = Math.Round(maxValue, 15);

                int i = 0;
                // Each value is start + i × step rather than a running sum, so errors do not build
                // up; rounding lets exact multiples compare equal to the end.
                while ((v = Math.Round(start + i * align, 15)) <= end)
                {
                    p = new ScalePoint();
                    p.Value = v;
                    p.Pos = ValueToPositionInternal(v);
                    p.Major = major;

                    if (_IsXYScale && v == _OtherScaleAt)
                    {
                        p.Visible = false;
                    }
                    else
                    {
                        p.Visible = true;
                    }

                    if (!points.Contains(p))
                    {
                        points.Add(p);
                    }

                    i++;
                }
            }
            else
            {
                // When the min lies above the max, the walk starts at the first multiple at or
                // below the min and goes downward to the max.
                start = Math.Floor(minValue / align) * align;
                start = Math.Round(start, 15);
                end = Math.Round(maxValue, 15);

                int i = 0;
                while ((v = Math.Round(start - i * align, 15)) >= end)
                {
                    // In this branch, minor points at multiples of the major step are skipped.
                    // Example: major 10, minor 5: 15 and 25 are added, 20 is not.
                    if (major || v % _internalRulerMajorAlign != 0)
                    {
                        p = new ScalePoint();
                        p.Value = v;
                        p.Pos = ValueToPositionInternal(v);
                        p.Major = major;

                        if (_IsXYScale && v == _OtherScaleAt)
                        {
                            p.Visible = false;
                        }
                        else
                        {
                            p.Visible = true;
                        }

                        if (!points.Contains(p))
                        {
                            points.Add(p);
                        }
                    }

                    i++;
                }
            }
        }

        /// <summary>
        /// Calculates the points from a logarithmic point of view.
        /// </summary>
        private void CalculatePointsLog()
        {
            this._RulerPoints.Clear();
            this._ScalePoints.Clear();

            CalculatePointsLog(_internalMinValue, _internalMaxValue, _internalRulerMajorAlign, true, _RulerPoints);
            CalculatePointsLog(_internalMinValue, _internalMaxValue, _internalRulerMinorAlign, false, _RulerPoints);
            CalculatePointsLog(_internalMinValue, _internalMaxValue, _internalScaleAlign, true, _ScalePoints);

            ScalePoint p;
            double v;

            v = Math.Round(_internalMinValue, 15);
            p = new ScalePoint();
            p.IsMinMaxValue = true;
            p.Value = v;
            p.Pos = ValueToPositionInternal(v);

            if (_IsXYScale && v == _OtherScaleAt)
            {
                p.Visible = false;
            }
            else
            {
                p.Visible = (this._LimitVisibility != LimitsVisibilities.Never);
            }

            if (_RulerPoints.Contains(p))
            {
                ScalePoint p2 = _RulerPoints[_RulerPoints.IndexOf(p)];
                _RulerPoints.Remove(p2);
                _RulerPoints.Insert(0, p2);
            }
            else
            {
                _RulerPoints.Insert(0, p);
            }

            p = (ScalePoint)p.Clone();

            if (_ScalePoints.Contains(p))
            {
                ScalePoint p2 = _ScalePoints[_ScalePoints.IndexOf(p)];
                _ScalePoints.Remove(p2);
                _ScalePoints.Insert(0, p2);
            }
            else
            {
                _ScalePoints.Insert(0, p);
            }

            v = Math.Round(_internalMaxValue, 15);
            p = new ScalePoint();
            p.IsMinMaxValue = true;
            p.Value = v;
            p.Pos = ValueToPositionInternal(v);

            if (_IsXYScale && v == _OtherScaleAt)
            {
                p.Visible = false;
            }
            else
            {
                p.Visible = (this._LimitVisibility != LimitsVisibilities.Never);
            }

            if (_RulerPoints.Contains(p))
            {
                ScalePoint p2 = _RulerPoints[_RulerPoints.IndexOf(p)];
                _RulerPoints.Remove(p2);
                _RulerPoints.Add(p2);
            }
            else
            {
                _RulerPoints.Add(p);
            }

            p = (ScalePoint)p.Clone();

            if (_ScalePoints.Contains(p))
            {
                ScalePoint p2 = _ScalePoints[_ScalePoints.IndexOf(p)];
                _ScalePoints.Remove(p2);
                _ScalePoints.Add(p2);
            }
            else
            {
                _ScalePoints.Add(p);
            }
        }

        /// <summary>
        /// Calculates the points with the specified scale parameters from a logarithmic point of view.
        /// </summary>
        /// <param name="minValue">The min value.</param>
        /// <param name="maxValue">The max value.</param>
        /// <param name="align">The align.</param>
        /// <param name="major">if set to <c>true</c> [major].</param>
        /// <param name="points">List of points.</param>
        private void CalculatePointsLog(double minValue, double maxValue, double align, bool major, List<ScalePoint> points)
        {
            if (align == 0)
            {
                return;
            }

            ScalePoint p;
            double v;
            int start;
            int end;

            // The step counts decades as an exponent. Example: base 10, align 100 gives 2, so
            // every second power of ten gets a tick. An align below the square root of the base
            // would give 0 or less, so the step is at least one decade.
            int stepWidth = Math.Max(1, (int)Math.Round(Math.Log(align, _Logarithm.LogBase)));
            // Exponents are rounded, widened by one step and truncated to multiples of the step.
            // Example: base 10, min 0.5, max 1000, step 1 give start round(-0.30) - 1 = -1 and end
            // 3 + 1 = 4.
            start = ((int)Math.Round(Math.Log(minValue, _Logarithm.LogBase)) - stepWidth) / stepWidth * stepWidth;
            end = ((int)Math.Round(Math.Log(maxValue, _Logarithm.LogBase)) + stepWidth) / stepWidth * stepWidth;

            // Candidates outside the range are filtered below. The extra step lets the minor loop
            // reach into the decade under the min.
            for (int i = start; i <= end; i += stepWidth)
            {
                v = Math.Pow(_Logarithm.LogBase, i);

                // Only powers inside the range, limits included, become points.
                if (minValue <= v && v <= maxValue)
                {
                    p = new ScalePoint();
                    p.Value = v;
                    p.Pos = this.ValueToPositionInternal(v);
                    p.Major = major;

                    if (_IsXYScale && v == _OtherScaleAt)
                    {
                        p.Visible = false;
                    }
                    else
                    {
                        p.Visible = true;
                    }

                    if (!points.Contains(p))
                    {
                        points.Add(p);
                    }
                }

                // For minor ticks, each multiple j × v with j from 1 to base - 1 that lies
                // strictly inside the range is added and flagged Logarithmic. Example: base 10, v
                // 1 and min 5 give 6, 7, 8 and 9.
                if (!major)
                {
                    for (int j = 1; j < _Logarithm.LogBase; j++)
                    {
                        double bv = j * v;

                        if (minValue < bv && bv < maxValue)
                        {
                            p = new ScalePoint();
                            p.Value = bv;
                            p.Pos = this.ValueToPositionInternal(bv);
                            p.Logarithmic = true;

                            if (_IsXYScale && bv == _OtherScaleAt)
                            {
                                p.Visible = false;
                            }
                            else
                            {
                                p.Visible = true;
                            }

                            if (!points.Contains(p))
                            {
                                points.Add(p);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the value range.
        /// </summary>
        /// <param name="minValue">The min value.</param>
        /// <param name="maxValue">The max value.</param>
        public void SetMinMaxValue(double minValue, double maxValue)
        {
            // Sets both limits without the setters, so one recalculation covers both and
            // InitLogarithm does not run.
            _MinValue = minValue;
            _internalMinValue = CalculateDisplayValue(_MinValue);
            _MaxValue = maxValue;
            _internalMaxValue = CalculateDisplayValue(_MaxValue);
            this.Initialize(InitModes.AlignmentAndPoints);
        }

        /// <summary>
        /// Changes the value range.
        /// </summary>
        /// <param name="minValue">The min value.</param>
        /// <param name="maxValue">The max value.</param>
        public void ChangeMinMaxValue(double minValue, double maxValue)
        {
            _MinValue = minValue;
            _internalMinValue = CalculateDisplayValue(_MinValue);
            _MaxValue = maxValue;
            _internalMaxValue = CalculateDisplayValue(_MaxValue);
            // OnlyPoints keeps the rectangles and skips Adjust. In linear mode auto alignment
            // still picks new steps; in logarithmic mode the steps stay.
            this.Initialize(InitModes.OnlyPoints);
        }

        /// <summary>
        /// Converts a value to an integer position.
        /// </summary>
        /// <param name="val">The val.</param>
        /// <returns>The position of the value</returns>
        public int ValueToPosition(double val)
        {
            // Rounds up and, for values inside the limits, clamps to the axis length so the far
            // end stays on the span. Example: length 200 and accurate position 200.4 give 200.
            int pos = (int)Math.Ceiling(ValueToAccuratePosition(val));

            if (this._MinValue <= val && val <= this._MaxValue)
            {
                pos = Math.Min(pos, (_Direction == Direction.Up || _Direction == Direction.Down) ? _ValueRect.Height : _ValueRect.Width);
            }

            return pos;
        }

        /// <summary>
        /// Converts a value to an accurate position.
        /// </summary>
        /// <param name="val">The val.</param>
        /// <returns>Position without rounding the value off.</returns>
        public double ValueToAccuratePosition(double val)
        {
            // With a range or logarithm error there is no valid mapping, so every value maps to 0.
            if (_MinEqualsMaxError || _LogarithmError)
            {
                return 0;
            }

            try
            {
                // The axis length is the value span's height on vertical axes and its width on
                // horizontal ones.
                int axisLength = (_Direction == Direction.Up || _Direction == Direction.Down) ? _ValueRect.Height : _ValueRect.Width;

                double major, minor;
                double distance;
                double result;

                if (_Logarithm.Enabled)
                {
                    major = Math.Log(_MaxValue, _Logarithm.LogBase);
                    minor = Math.Log(_MinValue, _Logarithm.LogBase);
                    // Up and Left measure from the max, so the max is at offset 0; Down and Right
                    // measure from the min. Example: base 10, limits 1 to 1000, length 300, Down,
                    // value 10 give 1 × 100 = 100.
                    distance = ((_Direction == Direction.Up || _Direction == Direction.Left) ? (major - Math.Log(val, _Logarithm.LogBase)) : (Math.Log(val, _Logarithm.LogBase) - minor));
                    result = distance * (axisLength / (major - minor));

                    // Non-positive values give NaN or infinite logarithms; those map to 0.
                    if (double.IsInfinity(result) || double.IsNaN(result))
                    {
                        return 0;
                    }

                    return result;
                }

                major = _MaxValue;
                minor = _MinValue;
                // Example: Up, limits 0 to 100, height 200, value 25 give (100 - 25) × 2 = 150.
                distance = (_Direction == Direction.Up || _Direction == Direction.Left) ? major - val : val - minor;
                // Uses the raw limits. The internal variant below uses the display-unit limits, in
                // which point values are stored.
                result = distance * (axisLength / (major - minor));
                return result;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Converts a value to an integer position.
        /// </summary>
        /// <param name="val">The val.</param>
        /// <returns>The position of the value</returns>
        private int ValueToPositionInternal(double val)
        {
            if (_MinEqualsMaxError || _LogarithmError)
            {
                return 0;
            }

            try
            {
                int pos;

                int axisLength = (_Direction == Direction.Up || _Direction == Direction.Down) ? _ValueRect.Height : _ValueRect.Width;

                double major, minor;
                double distance;
                double result;
                if (_Logarithm.Enabled)
                {
                    // Same mapping as ValueToAccuratePosition but from the display-unit limits,
                    // because point values are in display units.
                    major = Math.Log(_internalMaxValue, _Logarithm.LogBase);
                    minor = Math.Log(_internalMinValue, _Logarithm.LogBase);
                    distance = ((_Direction == Direction.Up || _Direction == Direction.Left) ? major - Math.Log(val, _Logarithm.LogBase) : Math.Log(val, _Logarithm.LogBase) - minor);
                    result = distance * (axisLength / (major - minor));

                    if (double.IsInfinity(result) || double.IsNaN(result))
                    {
                        return 0;
                    }

                    pos = (int)Math.Ceiling(result);
                }
                else
                {
                    major = _internalMaxValue;
                    minor = _internalMinValue;
                    distance = (_Direction == Direction.Up || _Direction == Direction.Left) ? major - val : val - minor;
                    result = distance * (axisLength / (major - minor));
                    pos = (int)Math.Ceiling(result);
                }

                // The clamp keeps a point inside the range from landing a pixel past the span
                // after rounding up.
                if (_MinValue <= val && val <= _MaxValue)
                {
                    pos = Math.Min(pos, axisLength);
                }

                return pos;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Calculates the alignment.
        /// </summary>
        /// <param name="g">The Graphics device.</param>
        private void CalculateAlignment(Graphics g)
        {
            double maxValue;
            double minValue;

            // Works on an ordered range, so a reversed scale gets the same steps.
            if (_internalMaxValue > _internalMinValue)
            {
                maxValue = _internalMaxValue;
                minValue = _internalMinValue;
            }
            else
            {
                maxValue = _internalMinValue;
                minValue = _internalMaxValue;
            }

            // Biggest value before the point
            double valueRange = maxValue - minValue;
            // Decade of the range. Example: range 250 gives log 2.40, i = 2 and a start spacing of
            // 100.
            double d = Math.Log10(valueRange);
            int i = (int)Math.Floor(d);
            double decAdd = Math.Pow(10, i);
            int[] primes = new int[] { };

            // Each list entry divides the decade into a candidate spacing, tried in order from
            // coarse to fine.
            switch (_AutoAlignment.DivisionType)
            {
                case ScaleDivisionType.Div1_2_5:
                    primes = new int[] { 1, 2, 5, 10, 20, 50 };
                    break;
                case ScaleDivisionType.Div1_2:
                    primes = new int[] { 1, 5, 10, 50 };
                    break;
                case ScaleDivisionType.Div1_5:
                    primes = new int[] { 1, 2, 10, 20 };
                    break;
                case ScaleDivisionType.Div1only:
                    primes = new int[] { 1, 10 };
                    break;
            }

            double spacing = decAdd;

            int RulerDiv = 1;
            int ScaleDiv = 2;

            // prime index
            int j = 0;

            // pulling factor
            int l = 0;

            // number of point of scale
            int num = 0;

            // height of the scale in points
            double scaleHeight = 0;

            // position of last point on ruler in px;
            int RulerPointPos = 0;

            switch (_Direction)
            {
                case Direction.Up:
                case Direction.Down:
                    {
                        // One line height stands for every label on a vertical axis.
                        SizeF t = g.MeasureString("123456789,0", this.Font);

                        // the height of the scale in points
                        scaleHeight = t.Height;

                        while (j < primes.Length)
                        {
                            spacing = decAdd / primes[j];
                            // Counts the multiples of the spacing within the range, shifted by
                            // half a step. Example: 0 to 250 with spacing 50 gives floor(275/50) -
                            // ceil(25/50) + 1 = 5.
                            num = (int)((Math.Floor((maxValue + (spacing / 2)) / spacing))
                                        - Math.Ceiling((minValue + (spacing / 2)) / spacing) + 1);

                            // Labels × ScaleSpacing × text height must stay below the band height,
                            // and the first candidate that fails ends the search. Example with the
                            // list 1, 2, 5, …, band 300, text height 15 and spacing factor 2:
                            // spacing 100 needs 90, 50 needs 150, and 20 needs 13 × 30 = 390, so
                            // the search stops at 20.
                            if (_AutoAlignment.ScaleSpacing * num * scaleHeight >= this._ScaleRect.Height)
                            {
                                if (j != 0)
                                {
                                    break;
                                }

                                // If even the coarsest candidate fails, the decade grows tenfold
                                // and the search restarts. After six widenings it gives up with
                                // the coarsest spacing.
                                decAdd *= 10;
                                l += 1;
                                if (l > 5)
                                {
                                    // error! 'don't' calculate anything
                                    break;
                                }
                            }
                            else
                            {
                                j++;
                            }
                        }

                        // Ruler length in pixels, used below to thin the ticks.
                        RulerPointPos = _RulerRect.Height;
                    }

                    break;
                case Direction.Right:
                case Direction.Left:

                    while (j < primes.Length)
                    {
                        spacing = decAdd / primes[j];
                        int i1 = (int)(-Math.Floor(Math.Log10(spacing)));
                        i1 = (i1 > 0) ? i1 : 0;
                        // Horizontal axes measure the wider of the formatted limits, with as many
                        // decimals as the candidate spacing needs. Example: spacing 0.5 gives 1
                        // decimal.
                        SizeF t1 = g.MeasureString(NumToStringConverter.FormatValueString(maxValue, DataTypes.VT_R8, i1, _Format), this.Font);
                        SizeF t2 = g.MeasureString(NumToStringConverter.FormatValueString(minValue, DataTypes.VT_R8, i1, _Format), this.Font);
                        double scaleWidth = Math.Max(t1.Width, t2.Width);
                        num = (int)((Math.Floor((maxValue + (spacing / 2)) / spacing))
                                    - Math.Ceiling((minValue + (spacing / 2)) / spacing) + 1);

                        if (_AutoAlignment.ScaleSpacing * num * scaleWidth >= this._ScaleRect.Width)
                        {
                            if (j != 0)
                            {
                                break;
                            }

                            decAdd *= 10;
                            l += 1;
                            if (l > 5)
                            {
                                // error! 'don't' calculate anything
                                break;
                            }
                        }
                        else
                        {
                            j++;
                        }
                    }

                    // Ruler length in pixels along a horizontal axis.
                    RulerPointPos = _RulerRect.Width;
                    break;
            }

            // Step back to the last division that fits
            if (j > 0)
            {
                // The search ends one past the last fitting candidate, or past the end of the
                // list. One step back gives the finest spacing that fits; in the example, 50.
                j = j - 1;
            }

            spacing = decAdd / primes[j];

            // Decimals needed for the spacing. Example: 0.25 gives floor(log10 0.25) = -1, so 1
            // decimal; spacings of 1 or more give 0.
            int k = (int)(-Math.Floor(Math.Log10(spacing)));
            k = (k > 0) ? k : 0;

            // Count of ruler points
            num = (int)(Math.Floor((maxValue + (spacing / 2)) / spacing)
                        - Math.Ceiling((minValue + (spacing / 2)) / spacing) + 1) + 1;

            // Tick subdivision by spacing type: majors every spacing/RulerDiv, minors every
            // spacing/ScaleDiv. Finer minors are tried first and dropped while RulerSpacing ×
            // points × ScaleDiv reaches the ruler length. Example: 6 points, RulerSpacing 5,
            // length 300: ScaleDiv 10 needs 300 and is rejected, ScaleDiv 5 needs 150 and is kept.
            switch (primes[j])
            {
                case 1:
                case 10:
                    RulerDiv = 2;
                    ScaleDiv = 10;

                    if (_AutoAlignment.RulerSpacing * (num * ScaleDiv) >= RulerPointPos)
                    {
                        RulerDiv = 1;
                        ScaleDiv = 5;

                        if (_AutoAlignment.RulerSpacing * (num * ScaleDiv) >= RulerPointPos)
                        {
                            RulerDiv = 1;
                            ScaleDiv = 2;

                            if (_AutoAlignment.RulerSpacing * (num * ScaleDiv) >= RulerPointPos)
                            {
                                RulerDiv = 1;
                                ScaleDiv = 1;
                            }
                        }
                    }

                    break;
                case 2:
                case 20:
                    RulerDiv = 1;
                    ScaleDiv = 5;

                    if (_AutoAlignment.RulerSpacing * (num * ScaleDiv) >= RulerPointPos)
                    {
                        RulerDiv = 1;
                        ScaleDiv = 1;
                    }

                    break;
                case 5:
                case 50:
                    RulerDiv = 2;
                    ScaleDiv = 4;

                    if (_AutoAlignment.RulerSpacing * (num * ScaleDiv) >= RulerPointPos)
                    {
                        RulerDiv = 1;
                        ScaleDiv = 2;

                        if (_AutoAlignment.RulerSpacing * (num * ScaleDiv) >= RulerPointPos)
                        {
                            RulerDiv = 1;
                            ScaleDiv = 1;
                        }
                    }

                    break;
            }

            // Example: spacing 50 with RulerDiv 1 and ScaleDiv 5 gives labels and majors every 50
            // and minors every 10.
            _internalScaleAlign = spacing;
            _internalRulerMajorAlign = spacing / RulerDiv;
            _internalRulerMinorAlign = spacing / ScaleDiv;
            // Label decimals cover both the spacing and the item plus unit-class decimals.
            _CalculatedDecPoint = Math.Max(k, _ItemDecPoint + ((_UnitClass != null) ? _UnitClass.DecPoint : 0));

            // Public step properties are converted back to raw units, so reading them matches what
            // the setters accept.
            _ScaleAlign = CalculateRawValue(_internalScaleAlign);
            _RulerMajorAlign = CalculateRawValue(_internalRulerMajorAlign);
            _RulerMinorAlign = CalculateRawValue(_internalRulerMinorAlign);
        }

        /// <summary>
        /// Calculates the alignment from a logarithmic point of view.
        /// </summary>
        /// <param name="g">The Graphics device.</param>
        private void CalculateAlignmentLog(Graphics g)
        {
            // Exponent span of the limits, each truncated toward zero. Example: base 10 with 1 to
            // 1000000 gives 6.
            int higherExponent = (int)Math.Log(_internalMaxValue, _Logarithm.LogBase);
            int lowerExponent = (int)Math.Log(_internalMinValue, _Logarithm.LogBase);

            int range = higherExponent - lowerExponent;
            // Start spacing 10, which gives one label per decade for base 10.
            double spacing = 10;

            switch (_Direction)
            {
                case Direction.Up:
                case Direction.Down:
                    {
                        SizeF t = g.MeasureString("123456789,0", this.Font);
                        double textSize = t.Height;

                        // Each halving of the exponent count multiplies the spacing by 10 until
                        // the labels fit. Example: 6 decades, text height 15, spacing factor 2,
                        // band 100: 180 fails, 3 decades need 90 and fit, so the spacing is 100
                        // and labels fall on every second decade.
                        while (((range * textSize) * _AutoAlignment.ScaleSpacing) > this._ScaleRect.Height)
                        {
                            range /= 2;
                            spacing *= 10;
                        }
                    }

                    break;
                case Direction.Right:
                case Direction.Left:
                    // Width is measured in number or scientific format with item plus unit-class
                    // decimals.
                    Format currentFormat = _Format == Format.Scientific ? Format.Scientific : Format.Number;
                    int currentDecPoint = _ItemDecPoint + (_UnitClass != null ? _UnitClass.DecPoint : 0);

                    SizeF t1 = g.MeasureString(NumToStringConverter.FormatValueString(_internalMaxValue, DataTypes.VT_R8, currentDecPoint, currentFormat), this.Font);
                    SizeF t2 = g.MeasureString(NumToStringConverter.FormatValueString(_internalMinValue, DataTypes.VT_R8, currentDecPoint, currentFormat), this.Font);
                    double scaleWidth = Math.Max(t1.Width, t2.Width);

                    while (((range * scaleWidth) * _AutoAlignment.ScaleSpacing) > this._ScaleRect.Width)
                    {
                        range /= 2;
                        spacing *= 10;
                    }

                    break;
            }

            _internalRulerMajorAlign = spacing;
            // A minor step of 10 gives one-decade steps in CalculatePointsLog for base 10, and its
            // j × v loop fills each decade.
            _internalRulerMinorAlign = 10;
            _internalScaleAlign = spacing;
        }

        /// <summary>
        /// Formats the scale values.
        /// </summary>
        private void FormatScaleValues()
        {
            // With fixed steps, every label uses the computed decimals and the configured format.
            if (!_AutoAlignment.Enabled)
            {
                for (int i = 0; i < this._ScalePoints.Count; i++)
                {
                    this._ScalePoints[i].Text = NumToStringConverter.FormatValueString(this._ScalePoints[i].Value, DataTypes.VT_R8, _CalculatedDecPoint, _Format);

                    // The appended unit makes each label carry it, which is why unit text changes
                    // rerun the points.
                    if (this._UnitLayout == UnitLayouts.BehindScaleValues && this._UnitRegion.IsVisible)
                    {
                        ScalePoint p = _ScalePoints[i];
                        p.Text += " " + this._UnitRegion.DisplayText;
                    }
                }
            }
            else
            {
                int maxUnitCnt = 0;
                int maxPreCnt = 0;

                for (int i = 0; i < this._ScalePoints.Count; i++)
                {
                    // With auto steps, labels are formatted first, while the integer and decimal
                    // digit counts of visible labels are gathered to decide on scientific format.
                    string s = NumToStringConverter.FormatValueString(this._ScalePoints[i].Value, DataTypes.VT_R8, this._CalculatedDecPoint, this._Format);

                    if (this._ScalePoints[i].Visible)
                    {
                        // Digits end at the exponent marker, or at the end of the text when there
                        // is none.
                        int d = s.IndexOf("E", StringComparison.InvariantCultureIgnoreCase);

                        if (d < 0)
                        {
                            d = s.Length;
                        }

                        // Position of the culture's decimal separator; with none, all digits count
                        // as the integer part. Example: 1234.50 gives 4 integer digits and 2
                        // decimals.
                        int p = s.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                        if (p < 0)
                        {
                            p = d;
                        }

                        maxPreCnt = Math.Max(maxPreCnt, p);
                        maxUnitCnt = Math.Max(maxUnitCnt, d - p - 1);
                    }

                    if (this._UnitLayout == UnitLayouts.BehindScaleValues && this._UnitRegion.IsVisible)
                    {
                        s += " " + this._UnitRegion.DisplayText;
                    }

                    this._ScalePoints[i].Text = s;
                }

                // More than 7 digits on either side, or a Scientific format, switch every label to
                // exponent form, unless the format is AutoFloat.
                if (maxUnitCnt > 7 || maxPreCnt > 7 || _Format == Format.Scientific)
                {
                    // Switch to scientific format
                    if (_Format != Format.AutoFloat)
                    {
                        // Counts restart for the mantissa of the exponent form.
                        maxPreCnt = 0;
                        maxUnitCnt = 0;

                        int maxNotationStartWithPoint = 0;

                        bool exponentIsNegativ = false;

                        for (int i = 0; i < this._ScalePoints.Count; i++)
                        {
                            if (_ScalePoints[i].Visible)
                            {
                                double v = this._ScalePoints[i].Value;

                                // Determine exponent for scientific, so we know how man decimal points are needed
                                string s = v.ToString("0.################E0");
                                // Position of the exponent marker in the text from the custom
                                // format.
                                int sciExpStart = s.IndexOfAny(new char[] { 'e', 'E' });
                                // When the exponent is negative, sciExpStart moves from the marker
                                // to the minus sign.
                                int sciExpNegSign = s.IndexOf('-', sciExpStart);

                                exponentIsNegativ |= (sciExpNegSign >= 0);
                                sciExpStart = Math.Max(sciExpStart, sciExpNegSign);

                                // The custom format uses the current culture, matching the
                                // separator looked up here.
                                int pointStart = s.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                maxPreCnt = Math.Max(maxPreCnt, pointStart);

                                if (pointStart >= 0)
                                {
                                    // Mantissa decimals are counted up to sciExpStart. Example:
                                    // 1250 gives 1.25E3, so pointStart 1, sciExpStart 4 and 2
                                    // decimals.
                                    maxUnitCnt = Math.Max(maxUnitCnt, sciExpStart - pointStart - 1);
                                }

                                maxNotationStartWithPoint = Math.Max(maxNotationStartWithPoint, s.Length - sciExpStart - 1);
                            }
                        }

                        // Decimals are at least the item plus unit-class decimals.
                        maxUnitCnt = Math.Max(maxUnitCnt, this._ItemDecPoint + (_UnitClass != null ? _UnitClass.DecPoint : 0));

                        // Now that we have the maximum amount of decimal places we can recalculate the actual strings for each scale point.
                        for (int i = 0; i < this._ScalePoints.Count; i++)
                        {
                            // Every label, hidden ones included, is rewritten with the common
                            // decimals so they line up.
                            this._ScalePoints[i].Text = NumToStringConverter.FormatValueString(this._ScalePoints[i].Value, DataTypes.VT_R8, maxUnitCnt, Format.Scientific);

                            if (this._UnitLayout == UnitLayouts.BehindScaleValues && this._UnitRegion.IsVisible)
                            {
                                ScalePoint p = _ScalePoints[i];
                                p.Text += " " + this._UnitRegion.DisplayText;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Format the scale values and switches to scientific format if necessary.
        /// </summary>
        private void FormatScaleValuesLog()
        {
            int maxUnitCnt = 0;
            int maxPreCnt = 0;

            for (int i = 0; i < this._ScalePoints.Count; i++)
            {
                // The first pass uses AutoFloat whatever format is configured; digit counts come
                // from visible labels only.
                string s = NumToStringConverter.FormatValueString(this._ScalePoints[i].Value, DataTypes.VT_R8, this._CalculatedDecPoint, Format.AutoFloat);

                if (this._ScalePoints[i].Visible)
                {
                    int d = s.IndexOf("E", StringComparison.InvariantCultureIgnoreCase);
                    if (d < 0)
                    {
                        d = s.Length;
                    }

                    int p = s.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    if (p < 0)
                    {
                        p = d;
                    }

                    maxPreCnt = Math.Max(maxPreCnt, p);
                    maxUnitCnt = Math.Max(maxUnitCnt, d - p - 1);
                }

                if (this._UnitLayout == UnitLayouts.BehindScaleValues && this._UnitRegion.IsVisible)
                {
                    s += " " + this._UnitRegion.DisplayText;
                }

                this._ScalePoints[i].Text = s;
            }

            // The exponent switch follows the configured format: Scientific forces it, AutoFloat
            // prevents it.
            if (maxUnitCnt > 7 || maxPreCnt > 7 || _Format == Format.Scientific)
            {
                // Switch to scientific format
                if (_Format != Format.AutoFloat)
                {
                    // Counts restart for the mantissa, as in FormatScaleValues.
                    maxPreCnt = 0;
                    maxUnitCnt = 0;

                    int maxNotationStartWithPoint = 0;
                    bool exponentIsNegativ = false;

                    for (int i = 0; i < this._ScalePoints.Count; i++)
                    {
                        if (_ScalePoints[i].Visible)
                        {
                            double v = this._ScalePoints[i].Value;

                            // Determine exponent for scientific, so we know how man decimal points are needed
                            string s = v.ToString("0.################E0");
                            int sciExpStart = s.IndexOfAny(new char[] { 'e', 'E' });
                            int sciExpNegSign = s.IndexOf('-', sciExpStart);

                            exponentIsNegativ |= (sciExpNegSign >= 0);
                            sciExpStart = Math.Max(sciExpStart, sciExpNegSign);

                            int pointStart = s.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                            maxPreCnt = Math.Max(maxPreCnt, pointStart);
                            if (pointStart >= 0)
                            {
                                maxUnitCnt = Math.Max(maxUnitCnt, sciExpStart - pointStart - 1);
                            }

                            maxNotationStartWithPoint = Math.Max(maxNotationStartWithPoint, s.Length - sciExpStart - 1);
                        }
                    }

                    // Decimals are at least the item plus unit-class decimals.
                    maxUnitCnt = Math.Max(maxUnitCnt, this._ItemDecPoint + (_UnitClass != null ? _UnitClass.DecPoint : 0));

                    // Now that we have the maximum amount of decimal places we can recalculate the actual strings for each scale point.
                    for (int i = 0; i < this._ScalePoints.Count; i++)
                    {
                        // Every label is rewritten in scientific form with the common decimals.
                        this._ScalePoints[i].Text = NumToStringConverter.FormatValueString(this._ScalePoints[i].Value, DataTypes.VT_R8, maxUnitCnt, Format.Scientific);

                        if (this._UnitLayout == UnitLayouts.BehindScaleValues && this._UnitRegion.IsVisible)
                        {
                            ScalePoint p = _ScalePoints[i];
                            p.Text += " " + this._UnitRegion.DisplayText;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calculates the display value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        private double CalculateDisplayValue(double value)
        {
            double result = value;
            int decPoint = _ItemDecPoint;

            if (_UnitClass != null)
            {
                // The unit class converts first and adds its decimals.
                result = _UnitClass.CalculateValue(value);
                decPoint += _UnitClass.DecPoint;
            }

            // Integer data carries implied decimals. Example: a non-float type, 2 item decimals
            // and no unit class turn 12345 into 123.45.
            if (_ItemDataType != DataTypes.VT_R4 && _ItemDataType != DataTypes.VT_R8)
            {
                result /= Math.Pow(10, decPoint);
            }

            return result;
        }

        /// <summary>
        /// Calculates the raw value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The new value.</returns>
        private double CalculateRawValue(double value)
        {
            double result = value;
            int decPoint = _ItemDecPoint;

            if (_UnitClass != null)
            {
                // Applies the reverse unit conversion, then multiplies by 10 to the decimals.
                // Example: 123.45 with 2 decimals and no unit class gives 12345.
                result = _UnitClass.ReverseCalculateValue(value);
                decPoint += _UnitClass.DecPoint;
            }

            if (_ItemDataType != DataTypes.VT_R4 && _ItemDataType != DataTypes.VT_R8)
            {
                result *= Math.Pow(10, decPoint);
            }

            return result;
        }
        #endregion

        #region Draw
        /// <summary>
        /// Draws the specified g.
        /// </summary>
        /// <param name="g">The Graphics.</param>
        public void Draw(Graphics g)
        {
            if (_parent == null)
            {
                return;
            }

            // The one-argument form draws without the background fills.
            _drawScaleBackground = false;

            this.InternalDraw(g);
        }

        /// <summary>
        /// Draws the specified g.
        /// </summary>
        /// <param name="g">The Graphics.</param>
        /// <param name="rectPlotArea">The rect plot area.</param>
        /// <param name="scBackColor">Color of the sc back.</param>
        public void Draw(Graphics g, Rectangle rectPlotArea, Color scBackColor)
        {
            if (_parent == null)
            {
                return;
            }

            // Stores the plot area and colour for DrawScale and enables both background fills.
            _drawScaleBackground = true;
            _plotArea = rectPlotArea;
            _backColorScale = scBackColor;
            this.InternalDraw(g);
        }

        /// <summary>
        /// Internals the draw.
        /// </summary>
        /// <param name="g">The Graphics.</param>
        private void InternalDraw(Graphics g)
        {
            if (_parent == null)
            {
                return;
            }

            // Nothing is drawn while hidden or between BeginInit and EndInit.
            if (!_Visible || _initializing)
            {
                return;
            }

            // Backgrounds are painted before the error checks, so an error message appears on top
            // of them.
            if (_drawScaleBackground && this.BackColor != Color.Transparent)
            {
                this.DrawBackground(g);
            }

            if (this.BackColorRuler != Color.Transparent)
            {
                this.DrawRulerBackground(g);
            }

            // Each error replaces the axis with a centred message; the first matching one wins.
            if (this._AlignOutOfRangeError)
            {
                CtrlPaint.DrawText(g, "OutOfRangeException because ScaleAlign/RulerMajorAlign/RulerMinorAlign is too small for MinValue/MaxValue", this.Font, this._ForeColorScale, this._OuterRect, ContentAlign.MiddleCenter);
                return;
            }

            if (this._MinEqualsMaxError)
            {
                CtrlPaint.DrawText(g, "SameValueException caused by MinValue=MaxValue", this.Font, this._ForeColorScale, this._OuterRect, ContentAlign.MiddleCenter);
                return;
            }

            if (this._LogarithmError)
            {
                CtrlPaint.DrawText(g, "LogarithmException caused by MinValue<=0 or MaxValue<=MinValue", this.Font, this._ForeColorScale, this._OuterRect, ContentAlign.MiddleCenter);
                return;
            }

            if (this._LayoutError != null)
            {
                CtrlPaint.DrawText(g, this._LayoutError.GetType().Name + " during the scale layout: " + this._LayoutError.Message, this.Font, this._ForeColorScale, this._OuterRect, ContentAlign.MiddleCenter);
                return;
            }

            // RulerOnlyScaleInvisible draws the ruler but, below, no labels.
            if (_Display == ScaleDisplay.Both || _Display == ScaleDisplay.RulerOnly || _Display == ScaleDisplay.RulerOnlyScaleInvisible)
            {
                this.DrawRuler(g);
            }

            if (_Display == ScaleDisplay.Both || _Display == ScaleDisplay.ScaleOnly)
            {
                this.DrawScale(g);
            }

            // The arrow is drawn only with the complete ruler line it sits on.
            if (_EndArrow && _RulerType == MelveLor.Forms.RulerType.Complete)
            {
                if (_Display == ScaleDisplay.Both || _Display == ScaleDisplay.RulerOnly || _Display == ScaleDisplay.RulerOnlyScaleInvisible)
                {
                    this.DrawEndArrow(g);
                }
            }

            // The unit box is drawn only where labels are drawn.
            if (_UnitRegion.IsVisible && (_UnitLayout == UnitLayouts.BehindScaleValues || _UnitLayout == UnitLayouts.AtMinValue))
            {
                if (_Display == ScaleDisplay.Both || _Display == ScaleDisplay.ScaleOnly)
                {
                    this._UnitRegion.Draw(g);
                }
            }
        }

        /// <summary>
        /// Draws the background.
        /// </summary>
        /// <param name="g">The Graphics.</param>
        private void DrawBackground(Graphics g)
        {
            Brush backColor = new SolidBrush(_BackColor);
            g.FillRectangle(backColor, _OuterRect.X, _OuterRect.Y, _OuterRect.Width, _OuterRect.Height);
            backColor.Dispose();
        }

        /// <summary>
        /// Draws the ruler background.
        /// </summary>
        /// <param name="g">The Graphics.</param>
        private void DrawRulerBackground(Graphics g)
        {
            Brush backColorRuler = new SolidBrush(_BackColorRuler);
            g.FillRectangle(backColorRuler, _RulerRect.X, _RulerRect.Y, _RulerRect.Width, _RulerRect.Height);
            backColorRuler.Dispose();
        }

        /// <summary>
        /// Draws the ruler.
        /// </summary>
        /// <param name="g">The Graphics.</param>
        private void DrawRuler(Graphics g)
        {
            // Insets keep the base line inside the ruler band: half the major width, or half the
            // arrow, whichever is larger. With a partial ruler, the far side keeps at least 1
            // pixel.
            int topSpace = Math.Max((_RulerType == Forms.RulerType.Complete) ? (int)(_LineWidthMajor / 2f) : 0, _EndArrow ? (int)(_EndArrowSize / 2f) : 0);
            int bottomSpace = Math.Max((_RulerType == Forms.RulerType.Complete) ? _LineWidthMajor - (int)(_LineWidthMajor / 2f) : 1, _EndArrow ? _EndArrowSize - (int)(_EndArrowSize / 2f) : 0);

            int lineLength;
            using (Pen p = new Pen(_ForeColorRuler, 1))
            {
                foreach (ScalePoint point in this._RulerPoints)
                {
                    if (!point.Visible)
                    {
                        continue;
                    }

                    switch (_Direction)
                    {
                        case Forms.Direction.Up:
                        case Forms.Direction.Down:
                            // Tick space across the band, less half the arrow. Example: width 20,
                            // no arrow: majors span the band, limit ticks start 5 in (3/4 long),
                            // plain minors start 10 in (half), logarithmic minors start 15 in
                            // (1/4).
                            lineLength = _RulerRect.Width - (_EndArrow ? _EndArrowSize / 2 : 0);

                            switch (_Position)
                            {
                                case Forms.ScalePositions.Primary:
                                    // Primary ticks run from the base line at the right edge
                                    // toward the labels. Major is checked before IsMinMaxValue,
                                    // and logarithmic minors show only with ShowLines.
                                    if (point.Major)
                                    {
                                        this.DrawHorizontalLine(g, _LineWidthMajor, p, _RulerRect.Right - bottomSpace, _ValueRect.Top + point.Pos, _RulerRect.Left, _ValueRect.Top + point.Pos);
                                    }
                                    else if (point.IsMinMaxValue)
                                    {
                                        this.DrawHorizontalLine(g, _LineWidthMinor, p, _RulerRect.Right - bottomSpace, _ValueRect.Top + point.Pos, _RulerRect.Left + (int)(0.25 * lineLength), _ValueRect.Top + point.Pos);
                                    }
                                    else if (point.Logarithmic)
                                    {
                                        if (_Logarithm.ShowLines)
                                        {
                                            this.DrawHorizontalLine(g, _LineWidthMinor, p, _RulerRect.Right - bottomSpace, _ValueRect.Top + point.Pos, _RulerRect.Left + (int)(0.75 * lineLength), _ValueRect.Top + point.Pos);
                                        }
                                    }
                                    else
                                    {
                                        this.DrawHorizontalLine(g, _LineWidthMinor, p, _RulerRect.Right - bottomSpace, _ValueRect.Top + point.Pos, _RulerRect.Left + (lineLength / 2), _ValueRect.Top + point.Pos);
                                    }

                                    break;
                                case Forms.ScalePositions.Secondary:
                                    if (point.Major)
                                    {
                                        // Secondary ticks run from the base line at the left edge
                                        // toward the labels on the right.
                                        this.DrawHorizontalLine(g, _LineWidthMajor, p, _RulerRect.Left + topSpace, _ValueRect.Top + point.Pos, _RulerRect.Right - 1, _ValueRect.Top + point.Pos);
                                    }
                                    else if (point.IsMinMaxValue)
                                    {
                                        this.DrawHorizontalLine(g, _LineWidthMinor, p, _RulerRect.Left + topSpace, _ValueRect.Top + point.Pos, _RulerRect.Right - (int)(0.25 * lineLength), _ValueRect.Top + point.Pos);
                                    }
                                    else if (point.Logarithmic)
                                    {
                                        if (_Logarithm.ShowLines)
                                        {
                                            this.DrawHorizontalLine(g, _LineWidthMinor, p, _RulerRect.Left + topSpace, _ValueRect.Top + point.Pos, _RulerRect.Right - (int)(0.75 * lineLength), _ValueRect.Top + point.Pos);
                                        }
                                    }
                                    else
                                    {
                                        this.DrawHorizontalLine(g, _LineWidthMinor, p, _RulerRect.Left + topSpace, _ValueRect.Top + point.Pos, _RulerRect.Right - (lineLength / 2), _ValueRect.Top + point.Pos);
                                    }

                                    break;
                            }

                            break;
                        case Forms.Direction.Right:
                        case Forms.Direction.Left:
                            lineLength = _RulerRect.Height - (_EndArrow ? _EndArrowSize / 2 : 0);

                            switch (_Position)
                            {
                                case Forms.ScalePositions.Primary:
                                    if (point.Major)
                                    {
                                        // On horizontal axes, Primary ticks run from the base line
                                        // at the bottom edge upward.
                                        this.DrawVerticalLine(g, _LineWidthMajor, p, _ValueRect.Left + point.Pos, _RulerRect.Bottom - bottomSpace, _ValueRect.Left + point.Pos, _RulerRect.Top);
                                    }
                                    else if (point.IsMinMaxValue)
                                    {
                                        this.DrawVerticalLine(g, _LineWidthMinor, p, _ValueRect.Left + point.Pos, _RulerRect.Bottom - bottomSpace, _ValueRect.Left + point.Pos, _RulerRect.Top + (int)(0.25 * lineLength));
                                    }
                                    else if (point.Logarithmic)
                                    {
                                        if (_Logarithm.ShowLines)
                                        {
                                            this.DrawVerticalLine(g, _LineWidthMinor, p, _ValueRect.Left + point.Pos, _RulerRect.Bottom - bottomSpace, _ValueRect.Left + point.Pos, _RulerRect.Top + (int)(0.75 * lineLength));
                                        }
                                    }
                                    else
                                    {
                                        this.DrawVerticalLine(g, _LineWidthMinor, p, _ValueRect.Left + point.Pos, _RulerRect.Bottom - bottomSpace, _ValueRect.Left + point.Pos, _RulerRect.Top + (lineLength / 2));
                                    }

                                    break;
                                case Forms.ScalePositions.Secondary:
                                    if (point.Major)
                                    {
                                        // Secondary ticks run from the base line at the top edge
                                        // downward.
                                        this.DrawVerticalLine(g, _LineWidthMajor, p, _ValueRect.Left + point.Pos, _RulerRect.Top + topSpace, _ValueRect.Left + point.Pos, _RulerRect.Bottom - 1);
                                    }
                                    else if (point.IsMinMaxValue)
                                    {
                                        this.DrawVerticalLine(g, _LineWidthMinor, p, _ValueRect.Left + point.Pos, _RulerRect.Top + topSpace, _ValueRect.Left + point.Pos, _RulerRect.Bottom - (int)(0.25 * lineLength));
                                    }
                                    else if (point.Logarithmic)
                                    {
                                        if (_Logarithm.ShowLines)
                                        {
                                            this.DrawVerticalLine(g, _LineWidthMinor, p, _ValueRect.Left + point.Pos, _RulerRect.Top + topSpace, _ValueRect.Left + point.Pos, _RulerRect.Bottom - (int)(0.75 * lineLength));
                                        }
                                    }
                                    else
                                    {
                                        this.DrawVerticalLine(g, _LineWidthMinor, p, _ValueRect.Left + point.Pos, _RulerRect.Top + topSpace, _ValueRect.Left + point.Pos, _RulerRect.Bottom - (lineLength / 2));
                                    }

                                    break;
                            }

                            break;
                    }
                }

                // The base line spans from the last ruler point, the max, to the first, extended
                // by the arrow size past the max end where the arrow sits.
                if (_RulerType == Forms.RulerType.Complete)
                {
                    int spaceForArrow = _EndArrow ? _EndArrowSize : 0;

                    switch (_Direction)
                    {
                        case Forms.Direction.Up:
                        case Forms.Direction.Down:
                            switch (_Position)
                            {
                                case Forms.ScalePositions.Primary:
                                    this.DrawVerticalLine(g, _LineWidthMajor, p, _RulerRect.Right - bottomSpace, _ValueRect.Top + _RulerPoints[_RulerPoints.Count - 1].Pos - ((_Direction == Forms.Direction.Up) ? spaceForArrow : -spaceForArrow), _RulerRect.Right - bottomSpace, _ValueRect.Top + _RulerPoints[0].Pos);
                                    break;
                                case Forms.ScalePositions.Secondary:
                                    this.DrawVerticalLine(g, _LineWidthMajor, p, _RulerRect.Left + topSpace, _ValueRect.Top + _RulerPoints[_RulerPoints.Count - 1].Pos - ((_Direction == Forms.Direction.Up) ? spaceForArrow : -spaceForArrow), _RulerRect.Left + topSpace, _ValueRect.Top + _RulerPoints[0].Pos);
                                    break;
                            }

                            break;
                        case Forms.Direction.Right:
                        case Forms.Direction.Left:
                            switch (_Position)
                            {
                                case Forms.ScalePositions.Primary:
                                    this.DrawHorizontalLine(g, _LineWidthMajor, p, _ValueRect.Left + _RulerPoints[_RulerPoints.Count - 1].Pos - ((_Direction == Forms.Direction.Left) ? spaceForArrow : -spaceForArrow), _RulerRect.Bottom - bottomSpace, _ValueRect.Left + _RulerPoints[0].Pos, _RulerRect.Bottom - bottomSpace);
                                    break;
                                case Forms.ScalePositions.Secondary:
                                    this.DrawHorizontalLine(g, _LineWidthMajor, p, _ValueRect.Left + _RulerPoints[_RulerPoints.Count - 1].Pos - ((_Direction == Forms.Direction.Left) ? spaceForArrow : -spaceForArrow), _RulerRect.Top + topSpace, _ValueRect.Left + _RulerPoints[0].Pos, _RulerRect.Top + topSpace);
                                    break;
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the horizontal line.
        /// </summary>
        /// <param name="g">The Graphics.</param>
        /// <param name="width">The width.</param>
        /// <param name="pen">The pen.</param>
        /// <param name="x1">X1.</param>
        /// <param name="y1">Y1.</param>
        /// <param name="x2">X2.</param>
        /// <param name="y2">Y2.</param>
        private void DrawHorizontalLine(Graphics g, int width, Pen pen, int x1, int y1, int x2, int y2)
        {
            // Thick lines are drawn as width one-pixel lines centred on y1. Example: width 3 at y
            // 10 gives rows 9, 10 and 11; width 4 gives 8 to 11.
            int start = y1 - (width / 2);

            for (int i = 0; i < width; i++)
            {
                try
                {
                    // A failing stripe is skipped, so one bad coordinate does not stop the whole
                    // paint.
                    g.DrawLine(pen, x1, start + i, x2, start + i);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Draws the vertical line.
        /// </summary>
        /// <param name="g">The Graphics.</param>
        /// <param name="width">The width.</param>
        /// <param name="pen">The pen.</param>
        /// <param name="x1">X1.</param>
        /// <param name="y1">Y1.</param>
        /// <param name="x2">X2.</param>
        /// <param name="y2">Y2.</param>
        private void DrawVerticalLine(Graphics g, int width, Pen pen, int x1, int y1, int x2, int y2)
        {
            // Same striping, centred on x1.
            int start = x1 - (width / 2);

            for (int i = 0; i < width; i++)
            {
                try
                {
                    g.DrawLine(pen, start + i, y1, start + i, y2);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Draws the scale.
        /// </summary>
        /// <param name="g">The Graphics.</param>
        private void DrawScale(Graphics g)
        {
            Region previousRegion = g.Clip;
            Region useRegion = g.Clip;
            // Labels are clipped away from the unit box and kept inside the outer rectangle; the
            // previous clip is restored at the end.
            useRegion.Exclude(_UnitRect);
            useRegion.Intersect(_OuterRect);
            g.Clip = useRegion;

            Brush foreBrush = new SolidBrush(_ForeColorScale);
            Brush backColorScale = new SolidBrush(_backColorScale);
            Rectangle rect = Rectangle.Empty;
            Rectangle realScaleValueRect;
            // Vertical axes map TextAlign to left, centre or right in the band; horizontal axes
            // map Left to top and Right to bottom.
            ContentAlign textAlign = ContentAlign.MiddleCenter;

            switch (_Direction)
            {
                case Direction.Up:
                case Direction.Down:
                    switch (_TextAlign)
                    {
                        case HorizontalAlignment.Center:
                            textAlign = ContentAlign.MiddleCenter;
                            break;
                        case HorizontalAlignment.Left:
                            textAlign = ContentAlign.MiddleLeft;
                            break;
                        case HorizontalAlignment.Right:
                            textAlign = ContentAlign.MiddleRight;
                            break;
                    }

                    break;
                case Direction.Right:
                case Direction.Left:
                    switch (_TextAlign)
                    {
                        case HorizontalAlignment.Center:
                            textAlign = ContentAlign.MiddleCenter;
                            break;
                        case HorizontalAlignment.Left:
                            textAlign = ContentAlign.TopCenter;
                            break;
                        case HorizontalAlignment.Right:
                            textAlign = ContentAlign.BottomCenter;
                            break;
                    }

                    break;
            }

            foreach (ScalePoint point in this._ScalePoints)
            {
                if (point.Visible)
                {
                    SizeF textSize = g.MeasureString(point.Text, this.Font);

                    switch (_Direction)
                    {
                        case Direction.Up:
                        case Direction.Down:
                            // On vertical axes, the box spans the band width and is centred on the
                            // tick position.
                            rect = new Rectangle(_ScaleRect.Left, _ValueRect.Top + point.Pos - (int)(textSize.Height / 2), _ScaleRect.Width, (int)Math.Ceiling(textSize.Height));
                            break;
                        case Direction.Right:
                        case Direction.Left:
                            // On horizontal axes, the box is as wide as the text, centred on the
                            // tick, and spans the full band height.
                            rect = new Rectangle(_ValueRect.Left + (int)(point.Pos - textSize.Width / 2), _ScaleRect.Top, (int)Math.Ceiling(textSize.Width), _ScaleRect.Height);
                            break;
                    }

                    if (_drawScaleBackground)
                    {
                        realScaleValueRect = rect;

                        // Only the part of the box inside the plot area is filled.
                        if (realScaleValueRect.IntersectsWith(this._plotArea))
                        {
                            realScaleValueRect.Intersect(this._plotArea);
                            g.FillRectangle(backColorScale, realScaleValueRect);
                        }
                    }

                    CtrlPaint.DrawText(g, point.Text, this.Font, _ForeColorScale, rect, textAlign);
                }
            }

            // Clean up
            foreBrush.Dispose();
            backColorScale.Dispose();

            g.Clip = previousRegion;
        }

        /// <summary>
        /// Draws the end arrow.
        /// </summary>
        /// <param name="g">The Graphics.</param>
        private void DrawEndArrow(Graphics g)
        {
            Rectangle rect = new Rectangle();

            switch (_Direction)
            {
                case Direction.Up:
                    switch (_Position)
                    {
                        case ScalePositions.Primary:
                            // A square of EndArrowSize + 1 at the arrow end of the ruler, on the
                            // base-line side chosen by Position.
                            rect = new Rectangle(_RulerRect.Right - 1 - _EndArrowSize, _RulerRect.Top, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                        case ScalePositions.Secondary:
                            rect = new Rectangle(_RulerRect.Left - 1, _RulerRect.Top, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                    }

                    break;
                case Direction.Down:
                    switch (_Position)
                    {
                        case ScalePositions.Primary:
                            rect = new Rectangle(_RulerRect.Right - 1 - _EndArrowSize, _RulerRect.Bottom - 1 - _EndArrowSize, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                        case ScalePositions.Secondary:
                            rect = new Rectangle(_RulerRect.Left - 1, _RulerRect.Bottom - 1 - _EndArrowSize, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                    }

                    break;
                case Direction.Left:
                    switch (_Position)
                    {
                        case ScalePositions.Primary:
                            rect = new Rectangle(_RulerRect.Left, _RulerRect.Bottom - 1 - _EndArrowSize, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                        case ScalePositions.Secondary:
                            rect = new Rectangle(_RulerRect.Left, _RulerRect.Top - 1, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                    }

                    break;
                case Direction.Right:
                    switch (_Position)
                    {
                        case ScalePositions.Primary:
                            rect = new Rectangle(_RulerRect.Right - 1 - _EndArrowSize, _RulerRect.Bottom - 1 - _EndArrowSize, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                        case ScalePositions.Secondary:
                            rect = new Rectangle(_RulerRect.Right - 1 - _EndArrowSize, _RulerRect.Top - 1, _EndArrowSize + 1, _EndArrowSize + 1);
                            break;
                    }

                    break;
            }

            Point[] Pnts = new Point[3];

            switch (this._Direction)
            {
                case Direction.Up:
                    // The triangle apex points in the axis direction, with its base on the
                    // opposite side of the square. Example: size 11 at left 0, top 0 on Up gives
                    // apex (6, -1) and base (0, 12) to (12, 12).
                    Pnts[0].X = rect.Left + (int)(rect.Width / 2);
                    Pnts[0].Y = rect.Top - 1;
                    Pnts[1].X = rect.Left;
                    Pnts[1].Y = rect.Bottom;
                    Pnts[2].X = rect.Right;
                    Pnts[2].Y = rect.Bottom;
                    break;
                case Direction.Down:
                    Pnts[0].X = rect.Left + (int)(rect.Width / 2);
                    Pnts[0].Y = rect.Bottom;
                    Pnts[1].X = rect.Left;
                    Pnts[1].Y = rect.Top - 1;
                    Pnts[2].X = rect.Right;
                    Pnts[2].Y = rect.Top - 1;
                    break;
                case Direction.Left:
                    Pnts[0].X = rect.Left;
                    Pnts[0].Y = rect.Bottom - (int)(rect.Height / 2);
                    Pnts[1].X = rect.Right;
                    Pnts[1].Y = rect.Top;
                    Pnts[2].X = rect.Right;
                    Pnts[2].Y = rect.Bottom;
                    break;
                case Direction.Right:
                    Pnts[0].X = rect.Right;
                    Pnts[0].Y = rect.Bottom - (int)(rect.Height / 2);
                    Pnts[1].X = rect.Left;
                    Pnts[1].Y = rect.Top;
                    Pnts[2].X = rect.Left;
                    Pnts[2].Y = rect.Bottom;
                    break;
            }

            Brush bsh = new SolidBrush(_ForeColorRuler);
            g.FillPolygon(bsh, Pnts);
            bsh.Dispose();
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Begins the initialization.
        /// </summary>
        public void BeginInit()
        {
            // Layout and events wait until EndInit; the unit region is told to wait as well.
            _initializing = true;
            _UnitRegion.OnBeginInit();
        }

        /// <summary>
        /// Ends the initialization.
        /// </summary>
        public void EndInit()
        {
            _initializing = false;
            _UnitRegion.OnEndInit();
            // One complete layout from OuterRect applies everything set in the meantime.
            this.Initialize(InitModes.CompleteFromOuterRect);
        }
        #endregion
        #endregion
    }
}
