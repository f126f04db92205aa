/*
 * Implements a Windows Forms control that draws trend curves against a time axis, with a value
 * scale per curve, one or two time scales, a marker slider and a plot area, all fitted inside the
 * border and padding. Initialize computes the layout in a fixed order, where each step reads
 * rectangles written by earlier steps; it runs again whenever size, font, padding, border, layout
 * mode, curves, plot margins or the slider change. Child objects report changes through events
 * wired in the constructor, and the chart answers with a relayout, a repaint, or by re-raising the
 * change through its own events. Mouse handling supports rectangle or two-click zooming and
 * dragging scales in manual layout. CaptureResolution and ResetResolution keep a snapshot of the
 * zoom state, and the same two actions are offered as commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Windows.Forms;

using MelveLor.Commands;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms.Trend {
    /// <summary>
    /// Control that displays the course of trend values over time as a chart.
    /// </summary>
    [DesignerAttribute("MelveLor.Forms.Trend.Design.TrendChartDesigner, " +
        "MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, " +
        "PublicKeyToken=3d70d0e64510241c")]
    [DescriptionAttribute("Steuerelement, dass den zeitlichen Verlauf von " +
        "Trendwerten als Diagramm darstellt\n")]
    public class TrendChart : ControlBase, ITrendChart, ICommandProvider {
        /// <summary>
        /// Backing delegates for the public events below. Subscribing and unsubscribing go through
        /// synchronized accessors, while the raising code reads these fields directly and checks
        /// them for null first.
        /// </summary>
        private TrendMarkerPointsChangedHandler markerPointsChangedEvent;
        private SliderScrollEventHandler sliderScrollEvent;
        private EventHandler timeChangedEvent;
        private EventHandler onlineChangedEvent;
        private EventHandler fileChangedEvent;
        private EventHandler trendCurvePropertyChangedHandler;
        private EventHandler trendTimeScalePropertyChangedHandler;

        /// <summary>
        /// Snapshot of one zoom level: the time scale's To and Resolution plus the min and max of
        /// each curve. CaptureResolution fills it and ResetResolution writes it back.
        /// </summary>
        private class TrendZoomState {
            public class CurveZoomState {
                public TrendCurve Curve;
                public double Min;
                public double Max;
            }

            public TimeSpan Resolution;
            public DateTime To;
            /// <summary>
            /// Holds one entry per curve present when the snapshot was taken. The entries keep
            /// references to those curve objects, so curves added later are not part of a restore.
            /// </summary>
            public List<CurveZoomState> curveResolutions = 
                new List<CurveZoomState>();
        }

        /// <summary>
        /// The 'ScaleLayout'-Property specifies, whether scales render outside
        /// displayed curves or inside.
        /// </summary>
        private TrendChartScaleLayouts _scaleLayout =
            TrendChartScaleLayouts.Outside;
        /// <summary>
        /// The 'Grid'-Property describes the minor and major grid properties,
        /// such as the color of area lines for the chart.
        /// </summary>
        private TrendGrid _trendGrid;
        /// <summary>
        /// The 'PlotArea'-Property defines the appearance of the plot area
        /// for the chart.
        /// </summary>
        private TrendPlotArea _plotArea;
        /// <summary>
        /// The 'Curves'-Property defines the collection of curves for the chart.
        /// </summary>
        private TrendCurveCollection _curves;
        /// <summary>
        /// The 'TimeScale'-Property describes display parameters for the time scale
        /// at the x-axis.
        /// </summary>
        private TrendTimeScale _timeScale;
        /// <summary>
        /// The 'Marker'-Property defines the display parameters for a marker at the
        /// 'TrendChart'.
        /// </summary>
        private TrendMarker _marker;
        /// <summary>
        /// Client area less the border, as DrawBorder leaves it during OnPaint. DrawErrorMessage
        /// centers its text in this rectangle, so it has a meaningful value only after a paint.
        /// </summary>
        private Rectangle _rcBounds;
        /// <summary>
        /// Last mouse X (horizontal time axis) or Y (vertical time axis) seen during a scale drag.
        /// Each mouse move applies only the delta since this value and then stores the new
        /// coordinate.
        /// </summary>
        private int _dragStartPos;
        /// <summary>
        /// Index into _curves of the scale being dragged, set by OnMouseDown.
        /// </summary>
        private int _dragScaleIndex;
        /// <summary>
        /// True from a mouse-down on a scale until the next mouse-up.
        /// </summary>
        private bool _dragScale;
        /// <summary>
        /// Zoom selection in screen coordinates, because ControlPaint.DrawReversibleFrame draws in
        /// screen coordinates. Width and Height become negative when the mouse moves up or to the
        /// left of the start point.
        /// </summary>
        private Rectangle _zoomRectangle = new Rectangle();

        private bool _scaleDragDropEnabled;
        /// <summary>
        /// Only stored here. The SuspendUpdate setter reads the new value to decide whether to
        /// relayout.
        /// </summary>
        private bool _suspendUpdate;
        /// <summary>
        /// True between OnBeginZooming and OnEndZooming. In TwoClicks mode it decides whether a
        /// mouse-up starts or finishes the zoom.
        /// </summary>
        private bool _zoomStarted;
        private ZoomModes _zoomMode;

        private ControlBorder _controlBorder = new ControlBorder();
        private Padding _Padding = new Padding();
        /// <summary>
        /// Null until the first CaptureResolution, which OnEndInit performs on its own the first
        /// time it runs.
        /// </summary>
        private TrendZoomState _capturedResolution;

        /// <summary>
        /// Initializes a new instance of the <see cref="TrendChart"/> class.
        /// </summary>
        public TrendChart() {
            // The control is not selectable, so clicks do not give it focus. UserPaint,
            // AllPaintingInWmPaint and OptimizedDoubleBuffer route all drawing through OnPaint
            // into a back buffer. This matters because many property changes call Invalidate.
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // The plot area, curve collection, time scale and marker receive the chart instance
            // when they are created.
            _plotArea = new TrendPlotArea(this);
            _trendGrid = new TrendGrid();
            _curves = new TrendCurveCollection(this);
            _timeScale = new TrendTimeScale(this);
            _marker = new TrendMarker(this);

            // View-related events (border, time scale view, curve insert or removal, slider
            // settings) lead to a full Initialize. Appearance changes that do not move anything
            // only Invalidate.
            _controlBorder.ViewChanged += new EventHandler(_controlBorder_ViewChanged);
            _plotArea.PropertyChanged += new PropertyChangedEventHandler(_plotArea_PropertyChanged);
            _timeScale.PropertyChanged += new TrendTimeScale.PropertyChangedHandler(_timeScale_PropertyChanged);
            _timeScale.ViewChanged += new EventHandler(_timeScale_ViewChanged);
            _trendGrid.PropertyChanged += new PropertyChangedEventHandler(_trendGrid_PropertyChanged);
            // The RemoveCurve and ClearCurves handlers read curves out of the collection, so they
            // depend on being raised while the curves are still in it. CurveRemoved and
            // CurvesCleared only relayout.
            _curves.CurveInserted += new TrendCurveCollection.CollectionChangedHandler(_curves_CurveInserted);
            _curves.RemoveCurve += new TrendCurveCollection.CollectionChangedHandler(_curves_RemoveCurve);
            _curves.CurveRemoved += new TrendCurveCollection.CollectionChangedHandler(_curves_CurveRemoved);
            _curves.ClearCurves += new TrendCurveCollection.CollectionClearHandler(_curves_ClearCurves);
            _curves.CurvesCleared += new TrendCurveCollection.CollectionClearHandler(_curves_CurvesCleared);
            _marker.PropertyChanged += new TrendMarker.PropertyChangedHandler(_marker_PropertyChanged);
            _marker.MarkerPointsChanged += new TrendMarker.MarkerPointsChangedHandler(_marker_MarkerPointsChanged);
            // The slider's Scroll event is re-raised as SliderScroll with the chart as sender.
            _marker.Slider.VWSlider.Scroll += new SliderScrollEventHandler(_markerSlider_Scroll);
            // The slider is a real child control, so it is added to Controls to be shown and to
            // receive input.
            this.Controls.Add(_marker.Slider.VWSlider);
        }

        /// <summary>
        /// Occurs when the position of the marker changes.
        /// </summary>
        [DescriptionAttribute("Wird ausgelöst, wenn die Markierungslinie bewegt wird " +
            "oder die Kurven sich unter der Markierungslinie verschieben")]
        public event TrendMarkerPointsChangedHandler MarkerPointsChanged {
            // MethodImplOptions.Synchronized locks on the chart instance, so concurrent subscribe
            // and unsubscribe calls on this and the other events do not overwrite each other's
            // delegate updates.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                markerPointsChangedEvent += value;
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                markerPointsChangedEvent -= value;
            }
        }

        /// <summary>
        /// Occurs when the slider for the marker changes.
        /// </summary>
        [DescriptionAttribute("Wird ausgelöst, wenn der Schieberegler für die " +
            "Markierungslinie bewegt wird")]
        public event SliderScrollEventHandler SliderScroll {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                sliderScrollEvent += value;
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                sliderScrollEvent -= value;
            }
        }

        /// <summary>
        /// Occurs when the time scale settings change.
        /// </summary>
        /// <remarks>
        /// Is triggerd when the Properties 'Resolution', 'To' or 'From' of the
        /// property 'TimeScale' change.
        /// </remarks>
        [DescriptionAttribute("Tritt auf, wenn sich die Einstellungen der Zeitachse " +
            "in der rückblickenden Ansicht geändert haben")]
        public event EventHandler TimeChanged {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                timeChangedEvent += value;
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                timeChangedEvent -= value;
            }
        }

        /// <summary>
        /// Occurs when switching between online (current) and recorded view.
        /// </summary>
        [DescriptionAttribute("Wird ausgelöst, wenn zwischen der aktuellen und der " +
            "aufgezeichneten Ansicht umgeschaltet wird")]
        public event EventHandler OnlineChanged {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                onlineChangedEvent += value;
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                onlineChangedEvent -= value;
            }
        }

        /// <summary>
        /// Occurs when property 'FileName' values of one or more 'TrendCurve' objects in
        /// property 'Curves' changes.
        /// </summary>
        [DescriptionAttribute("Tritt auf, wenn sich die Eigenschaft 'FileName' eines " +
            "'TrendCurve'-Objektes ändert, das im 'TrendChart'-Objekt verwendet wird")]
        public event EventHandler FileChanged {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                fileChangedEvent += value;
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                fileChangedEvent -= value;
            }
        }

        /// <summary>
        /// Occurs when property values of a 'TrendCurve' object in property 'Curves'
        /// changes.
        /// </summary>
        [DescriptionAttribute("Wird ausgelöst, wenn sich die Eigenschaft eines " +
            "'TrendCurve'-Objektes aus der 'Curves'-Auflistung ändert")]
        public event EventHandler TrendCurvePropertyChanged {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                trendCurvePropertyChangedHandler += value;
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                trendCurvePropertyChangedHandler -= value;
            }
        }

        /// <summary>
        /// Occurs when property values of the property 'TrendTimeScale' changes.
        /// </summary>
        [DescriptionAttribute("Wird ausgelöst, wenn sich eine Eigenschaft im " +
            "'TrendTimeScale'-Objekt (Eigenschaft 'TimeScale') ändert")]
        public event EventHandler TrendTimeScalePropertyChanged {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                trendTimeScalePropertyChangedHandler += value;
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                trendTimeScalePropertyChangedHandler -= value;
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the
        /// <see cref="MelveLor.Forms.Trend.TrendChart"/> and
        /// optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only
        /// unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing) {
            // Only the managed branch detaches and disposes the curves still in the collection.
            // Curves removed earlier were already detached and disposed by the removal handlers.
            if (disposing)
            {
                foreach (TrendCurve curve in this.Curves)
                {
                    curve.PropertyChanged -= new TrendCurve.PropertyChangedHandler(_curve_PropertyChanged);
                    curve.ViewChanged -= new EventHandler(_curve_ViewChanged);
                    curve.Dispose();
                }

                // The time scale is disposed here as well. The marker, plot area and grid get no
                // explicit dispose in this method.
                if (this._timeScale != null)
                {
                    _timeScale.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Property Border
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Umrandung des Steuerelementes")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ControlBorder Border {
            get {
                return _controlBorder;
            }
        }

        /// <summary>
        /// Designer serialization hook found by naming convention. A freshly constructed
        /// ControlBorder supplies the defaults, and the border is serialized as soon as any of the
        /// five compared properties differs from them.
        /// </summary>
        private bool ShouldSerializeBorder() {
            ControlBorder nullValue = new ControlBorder();

            if (_controlBorder.Color1 == nullValue.Color1 &&
                _controlBorder.Color2 == nullValue.Color2 &&
                _controlBorder.Color3 == nullValue.Color3 &&
                _controlBorder.Style == nullValue.Style &&
                _controlBorder.Width == nullValue.Width) {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Copies the same five properties that ShouldSerializeBorder compares from a new
        /// ControlBorder, onto the existing instance. The instance is kept because the constructor
        /// subscribed to its ViewChanged event.
        /// </summary>
        private void ResetBorder() {
            ControlBorder initValue = new ControlBorder();
            _controlBorder.Color1 = initValue.Color1;
            _controlBorder.Color2 = initValue.Color2;
            _controlBorder.Color3 = initValue.Color3;
            _controlBorder.Style = initValue.Style;
            _controlBorder.Width = initValue.Width;
        }

        /// <summary>
        /// Property PlotArea
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Legt das Aussehen der Diagrammfläche fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TrendPlotArea PlotArea {
            get {
                return _plotArea;
            }
        }

        /// <summary>
        /// Property Curves
        /// </summary>
        [CategoryAttribute("MelveLor")]
        [DescriptionAttribute("Legt die anzuzeigenden Trendkurven fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TrendCurveCollection Curves {
            get {
                return _curves;
            }
        }

        /// <summary>
        /// Property Grid
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Legt die Farben für die Bereichslinien im " +
            "Diagramm fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TrendGrid Grid {
            get {
                return _trendGrid;
            }
        }

        /// <summary>
        /// Property TimeScale
        /// </summary>
        [DescriptionAttribute("Legt die Parameter für die Zeitachse fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TrendTimeScale TimeScale {
            get {
                return _timeScale;
            }
        }

        /// <summary>
        /// Property Marker
        /// </summary>
        [DescriptionAttribute("Legt die Einstellungen für die vertikale " +
            "Markierungslinie fest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TrendMarker Marker {
            get {
                return _marker;
            }
        }

        /// <summary>
        /// Property ScaleLayout
        /// </summary>
        [CategoryAttribute("Behavior")]
        [DescriptionAttribute("Legt das Verhalten der Kurvenskalen fest")]
        public TrendChartScaleLayouts ScaleLayout {
            get {
                return _scaleLayout;
            }
            set {
                // Relayouts only on a real change, since every layout step depends on the layout
                // mode.
                if (_scaleLayout != value) {
                    _scaleLayout = value;
                    this.Initialize();
                }
            }
        }

        /// <summary>
        /// Outside is the default here and in the field initializer; the two must stay in
        /// agreement.
        /// </summary>
        private bool ShouldSerializeScaleLayout() {
            return _scaleLayout != TrendChartScaleLayouts.Outside;
        }

        private void ResetScaleLayout() {
            this.ScaleLayout = TrendChartScaleLayouts.Outside;
        }

        /// <summary>
        /// Property ScaleDragAndDropEnabled
        /// </summary>
        [CategoryAttribute("Behavior")]
        [DefaultValueAttribute(false)]
        [DescriptionAttribute("Legt fest, ob die Kurvenskalen zur Laufzeit über " +
            "Mausbedienung bewegt werden können")]
        public bool ScaleDragAndDropEnabled {
            get {
                return _scaleDragDropEnabled;
            }
            // Takes effect only together with Manual layout, because the mouse handlers check both
            // conditions.
            set {
                _scaleDragDropEnabled = value;
            }
        }

        /// <summary>
        /// Property SuspendUpdate
        /// </summary>
        [CategoryAttribute("Behavior")]
        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SuspendUpdate {
            get {
                return _suspendUpdate;
            }
            // Setting true only stores the flag. Setting false re-initializes every curve and then
            // runs a full layout pass.
            set {
                _suspendUpdate = value;

                if (!_suspendUpdate) {
                    foreach (TrendCurve curve in _curves) {
                        curve.Initialize();
                    }
                    this.Initialize();
                }
            }
        }

        /// <summary>
        /// Property ZoomMode
        /// </summary>
        [CategoryAttribute("Behavior")]
        public ZoomModes ZoomMode {
            get {
                return _zoomMode;
            }
            // Rectangle zooms by press, drag and release. TwoClicks uses one mouse-up to start and
            // the next to finish. Any other value leaves the mouse handlers without zoom behavior.
            set {
                _zoomMode = value;
            }
        }

        private bool ShouldSerializeZoomMode() {
            return _zoomMode != ZoomModes.Disabled;
        }

        private void ResetZoomMode() {
            this.ZoomMode = ZoomModes.Disabled;
        }

        /// <summary>
        /// Gets or sets the space between the <see cref="TrendChart"/> and
        /// the ControlBorder.
        /// </summary>
        public new Padding Padding {
            // Hides Control.Padding with its own field. Inside this class this.Padding resolves to
            // this property, so the layout uses _Padding. Changes to the base control padding
            // still cause a relayout through OnPaddingChanged.
            get {
                return _Padding;
            }
            set {
                if (_Padding != value) {
                    _Padding = value;
                    this.Initialize();
                }
            }
        }

        /// <summary>
        /// A default Padding has all four sides at zero, so any nonzero side makes the property
        /// serialize.
        /// </summary>
        private bool ShouldSerializePadding() {
            Padding nullValue = new Padding();

            return !nullValue.Equals(this._Padding);
        }

        private void ResetPadding() {
            this.Padding = new Padding();
        }

        /// <summary>
        /// TrendTimeScale.ShiftTo reports how far the axis moved. A zero result returns early
        /// without marking the marker or repainting. Otherwise each curve is shifted by the negated
        /// amount and the marker is flagged dirty before a repaint.
        /// </summary>
        internal void ShiftTo(DateTime newMaxValue) {
            int shift = _timeScale.ShiftTo(newMaxValue);
            if (shift == 0) {
                return;
            }

            foreach (TrendCurve curve in _curves) {
                curve.Shift(-shift);
            }

            _marker.IsDirty = true;

            Invalidate();
        }

        /// <summary>
        /// While m_bLoading is true, a nested call returns at once. Property setters and change
        /// events fired during the pass therefore cannot start another pass inside this one.
        /// </summary>
        private void Initialize() {
            if (m_bLoading) {
                return;
            }
            m_bLoading = true;
            // Time scale rectangles come first because the marker, the scale layouts and the
            // curve-free plot area all read their sizes.
            this.CalculateTimeScaleRect();
            this.CalculateTimeScaleRect();
            this.CalculateMarkerRect();
            // The first plot area pass ignores curves and works from border, padding, slider and
            // time scales. The non-manual branch of AdjustScaleValueRects clamps the shared value
            // range to this rectangle.
            this.CalculatePlotArea(0);
            // The layout mode picks how the curve value scales are placed. Each mode writes an
            // OuterRect for every curve's scale.
            switch (_scaleLayout) {
                case TrendChartScaleLayouts.Manual:
                    this.CalculateScaleLayoutManual();
                    break;
                case TrendChartScaleLayouts.Inside:
                    this.CalculateScaleLayoutInside();
                    break;
                case TrendChartScaleLayouts.Outside:
                    this.CalculateScaleLayoutOutside();
                    break;
            }
            this.AdjustScaleValueRects();
            // The second pass takes the final vertical (or horizontal) extent from _curves[0]'s
            // value rect, which AdjustScaleValueRects has just made common to all scales. With
            // zero curves it repeats the curve-free computation.
            this.CalculatePlotArea(_curves.Count);
            // The computed scale offsets are written back before the marker and time scale are
            // fitted to the final plot area.
            this.CalculateCurveScalePositions();
            this.AdjustMarkerRects();
            this.AdjustTimeScaleValueRects();

            // Curves are initialized last so they see the final scale and plot geometry. The
            // repaint follows only after m_bLoading is cleared.
            foreach (TrendCurve c in this._curves) {
                c.Initialize();
            }
            m_bLoading = false;
            Invalidate();
        }

        /// <summary>
        /// Produces the slider strip's rectangle, or an empty one while the slider is hidden. Only
        /// the cross-axis position is chosen here; AdjustMarkerRects later sets the extent along
        /// the time axis. Example: 400x300 client, no padding, border width 2, slider 20 high,
        /// horizontal axis, Secondary time scale, non-manual layout: the start rectangle is
        /// (2,2,396,296), and Y becomes 298 - 20 = 278, at the bottom.
        /// </summary>
        private void CalculateMarkerRect() {
            Rectangle rectangle = Rectangle.Empty;
            if (_marker.Slider.Visible) {
                rectangle = ClientRectangle;
                rectangle.Offset(this.Padding.Left, this.Padding.Top);
                rectangle.Width -= this.Padding.Horizontal;
                rectangle.Height -= this.Padding.Vertical;
                int offset = Border.CalculatedWidth;
                rectangle.Inflate(-offset, -offset);
                // With the time scale hidden, the strip stays at the top (horizontal axis) or left
                // (vertical axis) of the inset area.
                if (_timeScale.Visible) {
                    switch (_timeScale.Orientation) {
                        case TrendTimeScaleOrientations.RightLeft:
                        case TrendTimeScaleOrientations.LeftRight:
                            // In Manual layout the strip is placed PlotAreaPitch away from the
                            // plot area's current outer rectangle: below it for Secondary,
                            // otherwise above it.
                            if (_scaleLayout == TrendChartScaleLayouts.Manual) {
                                if (_timeScale.Position ==
                                    TrendTimeScalePositions.Secondary) {
                                    rectangle.Y = _plotArea.OuterRect.Bottom +
                                        _marker.Slider.PlotAreaPitch;
                                } else {
                                    rectangle.Y = _plotArea.OuterRect.Top -
                                        _marker.Slider.PlotAreaPitch -
                                        _marker.Slider.Size.Height;
                                }
                            } else {
                                // In the automatic layouts the strip stays at the top for Primary,
                                // drops below the top secondary time scale for Both, and moves to
                                // the bottom for Secondary.
                                if (_timeScale.Position == TrendTimeScalePositions.Both) {
                                    rectangle.Y = rectangle.Y +
                                        _timeScale.SecondaryScaleImpl.GetScaleMinSize().Height;
                                }
                                if (_timeScale.Position == TrendTimeScalePositions.Secondary) {
                                    rectangle.Y = rectangle.Bottom - _marker.Slider.Size.Height;
                                }
                            }
                            break;

                        case TrendTimeScaleOrientations.BottomTop:
                        case TrendTimeScaleOrientations.TopBottom:
                            if (_scaleLayout == TrendChartScaleLayouts.Manual) {
                                if (_timeScale.Position ==
                                    TrendTimeScalePositions.Secondary) {
                                    rectangle.X = _plotArea.OuterRect.Left -
                                        _marker.Slider.PlotAreaPitch -
                                        _marker.Slider.Size.Width;
                                } else {
                                    rectangle.X = _plotArea.OuterRect.Right +
                                        _marker.Slider.PlotAreaPitch;
                                }
                            } else {
                                // On a vertical time axis the strip moves to the right edge for
                                // Primary or Both. For Both it also steps left past the secondary
                                // time scale, which occupies the right side.
                                if (_timeScale.Position ==
                                    TrendTimeScalePositions.Primary ||
                                    _timeScale.Position ==
                                    TrendTimeScalePositions.Both) {
                                    rectangle.X = rectangle.Right -
                                        _marker.Slider.Size.Width;
                                }
                                if (_timeScale.Position == TrendTimeScalePositions.Both) {
                                    rectangle.X = rectangle.X -
                                        _timeScale.SecondaryScaleImpl.GetScaleMinSize().Width;
                                }
                            }
                            break;
                    }
                }
            }
            _marker.OuterRect = rectangle;
        }

        /// <summary>
        /// Makes all value scales share one pixel range along the value axis, so equal positions on
        /// different scales line up with the same plot row or column. In Manual layout each scale's
        /// range is taken from the plot area margins. Otherwise the range is the intersection of
        /// the plot area with every visible scale's value rect.
        /// </summary>
        private void AdjustScaleValueRects() {
            switch (_timeScale.Orientation) {
                case TrendTimeScaleOrientations.RightLeft:
                case TrendTimeScaleOrientations.LeftRight:
                    if (_scaleLayout == TrendChartScaleLayouts.Manual) {
                        foreach (TrendCurve c in _curves) {
                            Rectangle rectangle = c.Scale.ScaleImpl.ValueRect;
                            rectangle.Y = _plotArea.MarginTop;
                            rectangle.Height = this.ClientSize.Height -
                                _plotArea.MarginBottom - _plotArea.MarginTop;
                            c.Scale.ScaleImpl.ValueRect = rectangle;
                        }
                    } else {
                        // Example: plot area spanning 12..198 and visible scales spanning 10..200
                        // and 14..196 give top 14 and bottom 196, so every scale, including hidden
                        // ones, gets Y 14 and height 182. With no visible scale the plot area's
                        // span is kept.
                        int top = _plotArea.OuterRect.Top;
                        int bottom = _plotArea.OuterRect.Bottom;
                        int MaximumRectHeight = 0;
                        int MinimumRectHeight = 0;
                        foreach (TrendCurve curve1 in _curves) {
                            if (curve1.Scale.Visible) {
                                Rectangle rectangle = curve1.Scale.ScaleImpl.ValueRect;
                                top = Math.Max(top, rectangle.Top);
                                bottom = Math.Min(bottom, rectangle.Bottom);
                                if (curve1.Scale.ScaleImpl.Unit.IsVisible) {
                                    if (curve1.Scale.UnitLayout ==
                                        TrendScaleUnitLayouts.AtMaxValue) {
                                        // Unit labels are aligned as well. Units at the max value
                                        // all take the tallest such label height, and units at the
                                        // min value take the tallest such height and are
                                        // re-anchored so their bottom edge stays in place.
                                        MaximumRectHeight =
                                            Math.Max(MaximumRectHeight,
                                            curve1.Scale.ScaleImpl.UnitRect.Height);
                                    }
                                    if (curve1.Scale.UnitLayout ==
                                        TrendScaleUnitLayouts.AtMinValue) {
                                        MinimumRectHeight =
                                            Math.Max(MinimumRectHeight,
                                            curve1.Scale.ScaleImpl.UnitRect.Height);
                                    }
                                }
                            }
                        }

                        foreach (TrendCurve c in _curves) {
                            Rectangle currRect = c.Scale.ScaleImpl.ValueRect;
                            currRect.Y = top;
                            currRect.Height = bottom - top;
                            c.Scale.ScaleImpl.ValueRect = currRect;
                            if (c.Scale.ScaleImpl.Unit.IsVisible) {
                                Rectangle currUnitRect =
                                    c.Scale.ScaleImpl.UnitRect;
                                if (c.Scale.UnitLayout ==
                                    TrendScaleUnitLayouts.AtMaxValue) {
                                    currUnitRect.Height = MaximumRectHeight;
                                }
                                if (c.Scale.UnitLayout ==
                                    TrendScaleUnitLayouts.AtMinValue) {
                                    currUnitRect.Y = currUnitRect.Bottom -
                                        MinimumRectHeight;
                                    currUnitRect.Height = MinimumRectHeight;
                                }
                                c.Scale.ScaleImpl.UnitRect = currUnitRect;
                            }
                        }
                    }
                    break;

                case TrendTimeScaleOrientations.BottomTop:
                case TrendTimeScaleOrientations.TopBottom:
                    if (_scaleLayout == TrendChartScaleLayouts.Manual) {
                        foreach (TrendCurve curve in _curves) {
                            Rectangle rectangle = curve.Scale.ScaleImpl.ValueRect;
                            rectangle.X = _plotArea.MarginLeft;
                            rectangle.Width = this.ClientSize.Width -
                                _plotArea.MarginLeft - _plotArea.MarginRight;
                            curve.Scale.ScaleImpl.ValueRect = rectangle;
                        }
                    } else {
                        // Same intersection on the horizontal axis for a vertical time axis. Here
                        // only the unit label widths are equalized; their X positions are not
                        // changed.
                        int left = _plotArea.OuterRect.Left;
                        int right = _plotArea.OuterRect.Right;
                        int MaximumRectWidth = 0;
                        int MinimumRectWidth = 0;
                        foreach (TrendCurve curve1 in _curves) {
                            if (curve1.Scale.Visible) {
                                Rectangle rectangle = curve1.Scale.ScaleImpl.ValueRect;
                                left = Math.Max(left, rectangle.Left);
                                right = Math.Min(right, rectangle.Right);
                                if (curve1.Scale.ScaleImpl.Unit.IsVisible) {
                                    if (curve1.Scale.UnitLayout ==
                                        TrendScaleUnitLayouts.AtMaxValue) {
                                        MaximumRectWidth =
                                            Math.Max(MaximumRectWidth,
                                            curve1.Scale.ScaleImpl.UnitRect.Width);
                                    }
                                    if (curve1.Scale.UnitLayout ==
                                        TrendScaleUnitLayouts.AtMinValue) {
                                        MinimumRectWidth =
                                            Math.Max(MinimumRectWidth,
                                            curve1.Scale.ScaleImpl.UnitRect.Width);
                                    }
                                }
                            }
                        }

                        foreach (TrendCurve curve in _curves) {
                            Rectangle rectangle = curve.Scale.ScaleImpl.ValueRect;
                            rectangle.X = left;
                            rectangle.Width = right - left;
                            curve.Scale.ScaleImpl.ValueRect = rectangle;
                            if (curve.Scale.ScaleImpl.Unit.IsVisible) {
                                Rectangle unitRectangle =
                                    curve.Scale.ScaleImpl.UnitRect;
                                if (curve.Scale.UnitLayout ==
                                    TrendScaleUnitLayouts.AtMaxValue) {
                                    unitRectangle.Width = MaximumRectWidth;
                                }
                                if (curve.Scale.UnitLayout ==
                                    TrendScaleUnitLayouts.AtMinValue) {
                                    unitRectangle.Width = MinimumRectWidth;
                                }
                                curve.Scale.ScaleImpl.UnitRect = unitRectangle;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Gives both time scales the plot area's exact extent along the time axis, so their
        /// time-to-pixel mapping matches the curves. The cross-axis position set by
        /// CalculateTimeScaleRect is kept.
        /// </summary>
        private void AdjustTimeScaleValueRects() {
            Rectangle rectangle;
            switch (_timeScale.Orientation) {
                case TrendTimeScaleOrientations.RightLeft:
                case TrendTimeScaleOrientations.LeftRight:
                    rectangle = _timeScale.PrimaryScaleImpl.ValueRect;
                    rectangle.X = _plotArea.OuterRect.X;
                    rectangle.Width = _plotArea.OuterRect.Width;
                    _timeScale.PrimaryScaleImpl.ValueRect = rectangle;
                    rectangle = _timeScale.SecondaryScaleImpl.ValueRect;
                    rectangle.X = _plotArea.OuterRect.X;
                    rectangle.Width = _plotArea.OuterRect.Width;
                    _timeScale.SecondaryScaleImpl.ValueRect = rectangle;
                    break;

                case TrendTimeScaleOrientations.BottomTop:
                case TrendTimeScaleOrientations.TopBottom:
                    rectangle = _timeScale.PrimaryScaleImpl.ValueRect;
                    rectangle.Y = _plotArea.OuterRect.Y;
                    rectangle.Height = _plotArea.OuterRect.Height;
                    _timeScale.PrimaryScaleImpl.ValueRect = rectangle;
                    rectangle = _timeScale.SecondaryScaleImpl.ValueRect;
                    rectangle.Y = _plotArea.OuterRect.Y;
                    rectangle.Height = _plotArea.OuterRect.Height;
                    _timeScale.SecondaryScaleImpl.ValueRect = rectangle;
                    break;
            }
        }

        /// <summary>
        /// Stretches the marker rectangle half a slider thickness beyond each end of the plot area,
        /// so the slider's center can reach both ends. Example: plot area X 50 with width 300 and a
        /// slider 10 wide gives X 45 and width 310.
        /// </summary>
        private void AdjustMarkerRects() {
            Rectangle rectangle = this._marker.OuterRect;
            switch (_timeScale.Orientation) {
                case TrendTimeScaleOrientations.RightLeft:
                case TrendTimeScaleOrientations.LeftRight:
                    rectangle.X = _plotArea.OuterRect.X -
                        (_marker.Slider.VWSlider.Width / 2);
                    rectangle.Width = _plotArea.OuterRect.Width +
                        _marker.Slider.VWSlider.Width;
                    break;

                case TrendTimeScaleOrientations.BottomTop:
                case TrendTimeScaleOrientations.TopBottom:
                    rectangle.Y = _plotArea.OuterRect.Y -
                        (_marker.Slider.VWSlider.Height / 2);
                    rectangle.Height = _plotArea.OuterRect.Height +
                        _marker.Slider.VWSlider.Height;
                    break;
            }
            this._marker.OuterRect = rectangle;
        }

        /// <summary>
        /// Outside layout places the value scales side by side next to the plot area.
        /// markerShiftPixels is the slider's thickness across the time axis plus PlotAreaPitch, or
        /// 0 when the slider is hidden. The start rectangle has zero width (or height) and covers
        /// the space left after border, padding, slider strip and any visible time scales.
        /// </summary>
        private void CalculateScaleLayoutOutside() {
            Rectangle rectangle = new Rectangle();
            int markerShiftPixels = 0;
            if (_marker.Slider.Visible) {
                switch (_timeScale.Orientation) {
                    case TrendTimeScaleOrientations.RightLeft:
                    case TrendTimeScaleOrientations.LeftRight:
                        markerShiftPixels = _marker.Slider.Size.Height;
                        break;

                    case TrendTimeScaleOrientations.BottomTop:
                    case TrendTimeScaleOrientations.TopBottom:
                        markerShiftPixels = _marker.Slider.Size.Width;
                        break;
                }
                markerShiftPixels = markerShiftPixels +
                    _marker.Slider.PlotAreaPitch;
            }
            int borderWidth = Border.CalculatedWidth;
            switch (_timeScale.Orientation) {
                case TrendTimeScaleOrientations.RightLeft:
                case TrendTimeScaleOrientations.LeftRight:
                    rectangle.X = this.Padding.Left + borderWidth;
                    rectangle.Width = 0;
                    if (_timeScale.Position ==
                        TrendTimeScalePositions.Secondary) {
                        rectangle.Y = this.Padding.Top + borderWidth;
                    } else {
                        // The slider strip is above the scales except when only the secondary time
                        // scale is shown, which matches where CalculateMarkerRect puts it.
                        rectangle.Y = this.Padding.Top + borderWidth +
                            markerShiftPixels;
                    }
                    if (_timeScale.Visible) {
                        if (_timeScale.Position ==
                            TrendTimeScalePositions.Secondary ||
                            _timeScale.Position ==
                            TrendTimeScalePositions.Both) {
                            rectangle.Y = rectangle.Y +
                                _timeScale.SecondaryScaleImpl.GetScaleMinSize().Height;
                        }
                    }
                    // Example: 300 px client height, no padding, border 1, slider 16 plus pitch 4,
                    // visible Primary time scale 25 high: Y = 1 + 20 = 21 and Height = 300 - 0 - 2
                    // - 20 - 25 = 253.
                    rectangle.Height = this.ClientRectangle.Height -
                        this.Padding.Vertical - 2 * borderWidth -
                        markerShiftPixels;
                    if (_timeScale.Visible) {
                        if (_timeScale.Position ==
                            TrendTimeScalePositions.Primary ||
                            _timeScale.Position ==
                            TrendTimeScalePositions.Both) {
                            rectangle.Height = rectangle.Height -
                                _timeScale.PrimaryScaleImpl.GetScaleMinSize().Height;
                        }
                        if (_timeScale.Position ==
                            TrendTimeScalePositions.Secondary ||
                            _timeScale.Position ==
                            TrendTimeScalePositions.Both) {
                            rectangle.Height = rectangle.Height -
                               _timeScale.SecondaryScaleImpl.GetScaleMinSize().Height;
                        }
                    }
                    break;

                case TrendTimeScaleOrientations.BottomTop:
                case TrendTimeScaleOrientations.TopBottom:
                    if (_timeScale.Position ==
                        TrendTimeScalePositions.Secondary) {
                        rectangle.X = this.Padding.Left + borderWidth +
                            markerShiftPixels;
                    } else {
                        rectangle.X = this.Padding.Left + borderWidth;
                    }
                    if (_timeScale.Visible) {
                        if (_timeScale.Position ==
                            TrendTimeScalePositions.Primary ||
                            _timeScale.Position ==
                            TrendTimeScalePositions.Both) {
                            rectangle.X = rectangle.X +
                                _timeScale.PrimaryScaleImpl.GetScaleMinSize().Width;
                        }
                    }
                    rectangle.Width = this.ClientRectangle.Width -
                        this.Padding.Horizontal - 2 * borderWidth -
                        markerShiftPixels;
                    if (_timeScale.Visible) {
                        if (_timeScale.Position ==
                            TrendTimeScalePositions.Primary ||
                            _timeScale.Position ==
                            TrendTimeScalePositions.Both) {
                            rectangle.Width = rectangle.Width -
                                _timeScale.PrimaryScaleImpl.GetScaleMinSize().Width;
                        }
                        if (_timeScale.Position ==
                            TrendTimeScalePositions.Secondary ||
                            _timeScale.Position ==
                            TrendTimeScalePositions.Both) {
                            rectangle.Width = rectangle.Width -
                                _timeScale.SecondaryScaleImpl.GetScaleMinSize().Width;
                        }
                    }
                    rectangle.Y = this.ClientRectangle.Bottom -
                        this.Padding.Bottom - borderWidth;
                    rectangle.Height = 0;
                    break;
            }

            // Curves are visited from last to first, and each visible scale is placed next to the
            // previous one. The last curve's scale therefore ends up outermost and _curves[0]'s
            // scale ends up next to the plot area, which CalculatePlotArea relies on. A hidden
            // scale gets zero size and takes no space.
            for (int i = _curves.Count - 1; i >= 0; i--) {
                TrendCurve curve = _curves[i];
                switch (_timeScale.Orientation) {
                    case TrendTimeScaleOrientations.RightLeft:
                    case TrendTimeScaleOrientations.LeftRight:
                        curve.Scale.ScaleImpl.Direction = Direction.Up;
                        if (curve.Scale.Visible) {
                            rectangle.Width = curve.Scale.ScaleImpl.GetScaleMinSize().Width;
                        } else {
                            rectangle.Width = 0;
                        }
                        curve.Scale.ScaleImpl.OuterRect = rectangle;
                        if (curve.Scale.Visible) {
                            rectangle.Width =
                                curve.Scale.ScaleImpl.GetScaleMinSize().Width;
                            curve.Scale.ScaleImpl.OuterRect = rectangle;
                            rectangle.X = rectangle.X + rectangle.Width;
                        }
                        break;

                    case TrendTimeScaleOrientations.BottomTop:
                    case TrendTimeScaleOrientations.TopBottom:
                        // On a vertical time axis the scales stack upward from the bottom edge.
                        // Each rectangle is first set at the running Y and then moved up by its
                        // own height, so it occupies [Y - height, Y).
                        curve.Scale.ScaleImpl.Direction = Direction.Right;
                        if (curve.Scale.Visible) {
                            rectangle.Height = curve.Scale.ScaleImpl.GetScaleMinSize().Height;
                        } else {
                            rectangle.Height = 0;
                        }
                        curve.Scale.ScaleImpl.OuterRect = rectangle;
                        if (curve.Scale.Visible) {
                            rectangle.Height =
                                curve.Scale.ScaleImpl.GetScaleMinSize().Height;
                        }
                        rectangle.Y = rectangle.Y - rectangle.Height;
                        curve.Scale.ScaleImpl.OuterRect = rectangle;
                        break;
                }
            }
        }

        /// <summary>
        /// Inside layout places the scales within the plot area. It starts half a slider thickness
        /// plus 5 px in from the left edge (or up from the bottom edge). It visits curves first to
        /// last, so _curves[0]'s scale is outermost, with a 5 px gap after each scale.
        /// </summary>
        private void CalculateScaleLayoutInside() {
            Rectangle rectangle = Rectangle.Empty;
            Size MarkerSizeShift = Size.Empty;
            if (_marker.Slider.Visible) {
                MarkerSizeShift = _marker.Slider.Size;
                switch (_timeScale.Orientation) {
                    case TrendTimeScaleOrientations.RightLeft:
                    case TrendTimeScaleOrientations.LeftRight:
                        MarkerSizeShift.Height += _marker.Slider.PlotAreaPitch;
                        break;

                    case TrendTimeScaleOrientations.BottomTop:
                    case TrendTimeScaleOrientations.TopBottom:
                        MarkerSizeShift.Width += _marker.Slider.PlotAreaPitch;
                        break;
                }
            }

            int offsetWidth = Border.CalculatedWidth;
            switch (_timeScale.Orientation) {
                case TrendTimeScaleOrientations.RightLeft:
                case TrendTimeScaleOrientations.LeftRight:
                    // Math.Ceiling rounds odd slider thicknesses up. Example: a slider 15 wide
                    // adds 8 px, plus the fixed 5 px.
                    rectangle.X = this.Padding.Left + offsetWidth +
                        (int)Math.Ceiling(MarkerSizeShift.Width / 2.0) + 5;
                    rectangle.Width = 0;
                    if (_timeScale.Position == TrendTimeScalePositions.Secondary) {
                        rectangle.Y = this.Padding.Top + offsetWidth;
                    } else {
                        rectangle.Y = this.Padding.Top + offsetWidth +
                            MarkerSizeShift.Height;
                    }
                    if (_timeScale.Visible) {
                        if (_timeScale.Position == TrendTimeScalePositions.Secondary ||
                            _timeScale.Position == TrendTimeScalePositions.Both) {
                            rectangle.Y = rectangle.Y +
                                _timeScale.SecondaryScaleImpl.GetScaleMinSize().Height;
                        }
                    }
                    rectangle.Height = this.ClientRectangle.Height -
                        this.Padding.Vertical - 2 * offsetWidth -
                        MarkerSizeShift.Height;
                    if (_timeScale.Visible) {
                        if (_timeScale.Position == TrendTimeScalePositions.Primary ||
                            _timeScale.Position == TrendTimeScalePositions.Both) {
                            rectangle.Height = rectangle.Height -
                                _timeScale.PrimaryScaleImpl.GetScaleMinSize().Height;
                        }
                        if (_timeScale.Position == TrendTimeScalePositions.Secondary ||
                            _timeScale.Position == TrendTimeScalePositions.Both) {
                            rectangle.Height = rectangle.Height -
                               _timeScale.SecondaryScaleImpl.GetScaleMinSize().Height;
                        }
                    }
                    break;

                case TrendTimeScaleOrientations.BottomTop:
                case TrendTimeScaleOrientations.TopBottom:
                    if (_timeScale.Position == TrendTimeScalePositions.Secondary) {
                        rectangle.X = this.Padding.Left + offsetWidth +
                            MarkerSizeShift.Width;
                    } else {
                        rectangle.X = this.Padding.Left + offsetWidth;
                    }
                    if (_timeScale.Visible) {
                        if (_timeScale.Position == TrendTimeScalePositions.Primary ||
                            _timeScale.Position == TrendTimeScalePositions.Both) {
                            rectangle.X = rectangle.X +
                                _timeScale.PrimaryScaleImpl.GetScaleMinSize().Width;
                        }
                    }
                    rectangle.Width = this.ClientRectangle.Width -
                        this.Padding.Horizontal - 2 * offsetWidth -
                        MarkerSizeShift.Width;
                    if (_timeScale.Visible) {
                        if (_timeScale.Position == TrendTimeScalePositions.Primary ||
                            _timeScale.Position == TrendTimeScalePositions.Both) {
                            rectangle.Width = rectangle.Width -
                                _timeScale.PrimaryScaleImpl.GetScaleMinSize().Width;
                        }
                        if (_timeScale.Position == TrendTimeScalePositions.Secondary ||
                            _timeScale.Position == TrendTimeScalePositions.Both) {
                            rectangle.Width = rectangle.Width -
                                _timeScale.SecondaryScaleImpl.GetScaleMinSize().Width;
                        }
                    }
                    rectangle.Y = this.ClientRectangle.Bottom -
                        this.Padding.Bottom - offsetWidth -
                        (int)Math.Ceiling(MarkerSizeShift.Height / 2.0);
                    rectangle.Height = 0;
                    break;
            }

            for (int i = 0; i < _curves.Count; i++) {
                TrendCurve curve = _curves[i];
                switch (_timeScale.Orientation) {
                    case TrendTimeScaleOrientations.RightLeft:
                    case TrendTimeScaleOrientations.LeftRight:
                        curve.Scale.ScaleImpl.Direction = Direction.Up;
                        if (curve.Scale.Visible) {
                            rectangle.Width = curve.Scale.ScaleImpl.GetScaleMinSize().Width;
                        } else {
                            rectangle.Width = 0;
                        }
                        curve.Scale.ScaleImpl.OuterRect = rectangle;
                        if (curve.Scale.Visible) {
                            rectangle.Width =
                                curve.Scale.ScaleImpl.GetScaleMinSize().Width;
                            curve.Scale.ScaleImpl.OuterRect = rectangle;
                            // On a horizontal time axis only a visible scale advances X and adds
                            // the gap.
                            rectangle.X = rectangle.X + rectangle.Width + 5;
                        }
                        break;

                    case TrendTimeScaleOrientations.BottomTop:
                    case TrendTimeScaleOrientations.TopBottom:
                        curve.Scale.ScaleImpl.Direction = Direction.Right;
                        if (curve.Scale.Visible) {
                            rectangle.Height = curve.Scale.ScaleImpl.GetScaleMinSize().Height;
                        } else {
                            rectangle.Height = 0;
                        }
                        curve.Scale.ScaleImpl.OuterRect = rectangle;
                        if (curve.Scale.Visible) {
                            rectangle.Height =
                                curve.Scale.ScaleImpl.GetScaleMinSize().Height;
                        }
                        // On a vertical time axis Y moves up by the scale height plus 5 px for
                        // every curve. A hidden scale, with height 0, therefore still moves the
                        // next scale up by 5 px.
                        rectangle.Y = rectangle.Y - rectangle.Height - 5;
                        curve.Scale.ScaleImpl.OuterRect = rectangle;
                        break;
                }
            }
        }

        /// <summary>
        /// Manual layout places each scale from the plot area margins and the scale's own Position.
        /// On a horizontal time axis the scale's left edge is MarginLeft - Position, so a larger
        /// Position moves it further left. Example: MarginLeft 80, Position 40 and a min width of
        /// 30 give a scale spanning X 40..70, full client height inside the border.
        /// </summary>
        private void CalculateScaleLayoutManual() {
            Rectangle rectangle;
            int borderWidth;
            foreach (TrendCurve curve in _curves) {
                rectangle = Rectangle.Empty;
                borderWidth = _controlBorder.CalculatedWidth;
                switch (_timeScale.Orientation) {
                    case TrendTimeScaleOrientations.RightLeft:
                    case TrendTimeScaleOrientations.LeftRight:
                        curve.Scale.ScaleImpl.Direction = Direction.Up;
                        rectangle.X = this.ClientRectangle.Left +
                            _plotArea.MarginLeft - curve.Scale.Position;
                        rectangle.Y = this.ClientRectangle.Top + borderWidth;
                        rectangle.Width = curve.Scale.ScaleImpl.GetScaleMinSize().Width;
                        rectangle.Height = this.ClientRectangle.Height - 2 * borderWidth;
                        curve.Scale.ScaleImpl.OuterRect = rectangle;
                        rectangle.Width = curve.Scale.ScaleImpl.GetScaleMinSize().Width;
                        curve.Scale.ScaleImpl.OuterRect = rectangle;
                        break;

                    case TrendTimeScaleOrientations.BottomTop:
                    case TrendTimeScaleOrientations.TopBottom:
                        curve.Scale.ScaleImpl.Direction = Direction.Right;
                        rectangle.X = this.ClientRectangle.Left + borderWidth;
                        // On a vertical time axis the scale's bottom edge is Bottom - MarginBottom
                        // + Position, so a larger Position moves it further down.
                        rectangle.Y = this.ClientRectangle.Bottom -
                            _plotArea.MarginBottom + curve.Scale.Position -
                            curve.Scale.ScaleImpl.GetScaleMinSize().Height;
                        rectangle.Width = this.ClientRectangle.Width - 2 * borderWidth;
                        rectangle.Height = curve.Scale.ScaleImpl.GetScaleMinSize().Height;
                        curve.Scale.ScaleImpl.OuterRect = rectangle;
                        rectangle.Y = this.ClientRectangle.Bottom -
                            _plotArea.MarginBottom + curve.Scale.Position -
                            curve.Scale.ScaleImpl.GetScaleMinSize().Height;
                        rectangle.Height = curve.Scale.ScaleImpl.GetScaleMinSize().Height;
                        curve.Scale.ScaleImpl.OuterRect = rectangle;
                        break;
                }
            }
        }

        /// <summary>
        /// Computes both time scale rectangles: primary (rectangle) and secondary (rectangle2). The
        /// border inset applies only to the automatic layouts. On a horizontal axis the primary
        /// scale goes at the bottom and the secondary at the top; on a vertical axis the primary
        /// goes left and the secondary right.
        /// </summary>
        private void CalculateTimeScaleRect() {
            Rectangle rectangle = this.ClientRectangle;
            int offset = 0;
            if (_scaleLayout == TrendChartScaleLayouts.Inside ||
                _scaleLayout == TrendChartScaleLayouts.Outside) {
                offset = Border.CalculatedWidth;
                rectangle.Inflate(-offset, -offset);
            }
            Rectangle rectangle2 = rectangle;
            switch (_timeScale.Orientation) {
                case TrendTimeScaleOrientations.RightLeft:
                case TrendTimeScaleOrientations.LeftRight:
                    // In Manual layout the time scales sit PlotAreaPitch outside the current plot
                    // area rectangle instead of at the control edges.
                    if (_scaleLayout == TrendChartScaleLayouts.Manual) {
                        rectangle.Y = _plotArea.OuterRect.Bottom +
                            _timeScale.PlotAreaPitch;
                        rectangle2.Y = _plotArea.OuterRect.Top -
                            _timeScale.PlotAreaPitch -
                            _timeScale.SecondaryScaleImpl.GetScaleMinSize().Height;
                    } else {
                        rectangle.Y = this.ClientRectangle.Bottom -
                            _timeScale.PrimaryScaleImpl.GetScaleMinSize().Height -
                            this.Padding.Bottom - offset;
                        rectangle2.Y = this.Padding.Top + offset;
                    }
                    // A scale that is hidden, or excluded by Position, keeps its place but gets
                    // zero thickness. Later steps read that zero as the space it takes.
                    rectangle.Height = 0;
                    rectangle2.Height = 0;
                    if (_timeScale.Visible) {
                        if (_timeScale.Position ==
                            TrendTimeScalePositions.Primary ||
                            _timeScale.Position ==
                            TrendTimeScalePositions.Both) {
                            rectangle.Height =
                                _timeScale.PrimaryScaleImpl.GetScaleMinSize().Height;
                        }
                        if (_timeScale.Position ==
                            TrendTimeScalePositions.Secondary ||
                            _timeScale.Position ==
                            TrendTimeScalePositions.Both) {
                            rectangle2.Height =
                                _timeScale.SecondaryScaleImpl.GetScaleMinSize().Height;
                        }
                    }
                    break;

                case TrendTimeScaleOrientations.BottomTop:
                case TrendTimeScaleOrientations.TopBottom:
                    if (_scaleLayout == TrendChartScaleLayouts.Manual) {
                        rectangle.X = _plotArea.OuterRect.Left -
                            _timeScale.PlotAreaPitch -
                            _timeScale.PrimaryScaleImpl.GetScaleMinSize().Width;
                        rectangle2.X = _plotArea.OuterRect.Right +
                            _timeScale.PlotAreaPitch;
                    } else {
                        rectangle.X = this.Padding.Left + offset;
                        rectangle2.X = this.ClientRectangle.Right -
                            _timeScale.SecondaryScaleImpl.GetScaleMinSize().Width -
                            this.Padding.Right - offset;
                    }
                    rectangle.Width = 0;
                    rectangle2.Width = 0;
                    if (_timeScale.Visible) {
                        if ((_timeScale.Position ==
                            TrendTimeScalePositions.Primary) ||
                            (_timeScale.Position ==
                            TrendTimeScalePositions.Both)) {
                            rectangle.Width =
                                _timeScale.PrimaryScaleImpl.GetScaleMinSize().Width;
                        }
                        if (_timeScale.Position ==
                            TrendTimeScalePositions.Secondary ||
                            _timeScale.Position ==
                            TrendTimeScalePositions.Both) {
                            rectangle2.Width =
                                _timeScale.SecondaryScaleImpl.GetScaleMinSize().Width;
                        }
                    }
                    break;
            }
            _timeScale.PrimaryScaleImpl.OuterRect = rectangle;
            _timeScale.SecondaryScaleImpl.OuterRect = rectangle2;
        }

        /// <summary>
        /// Computes PlotArea.OuterRect for the automatic layouts. In Manual layout it returns
        /// without touching it. With curves, the extent along the value axis comes from
        /// _curves[0]'s value rect. Without curves, it is derived from the time scale rectangles
        /// and the slider strip.
        /// </summary>
        private void CalculatePlotArea(int curvesCount) {
            if (_scaleLayout == TrendChartScaleLayouts.Manual) {
                return;
            }

            Rectangle outerRect = Rectangle.Empty;
            Size MarkerSizeShift = Size.Empty;
            if (_marker.Slider.Visible) {
                MarkerSizeShift = _marker.Slider.Size;
                switch (_timeScale.Orientation) {
                    case TrendTimeScaleOrientations.RightLeft:
                    case TrendTimeScaleOrientations.LeftRight:
                        MarkerSizeShift.Height += _marker.Slider.PlotAreaPitch;
                        break;

                    case TrendTimeScaleOrientations.BottomTop:
                    case TrendTimeScaleOrientations.TopBottom:
                        MarkerSizeShift.Width += _marker.Slider.PlotAreaPitch;
                        break;
                }
            }

            int borderOffset = _controlBorder.CalculatedWidth;
            if (curvesCount > 0) {
                switch (_timeScale.Orientation) {
                    case TrendTimeScaleOrientations.RightLeft:
                    case TrendTimeScaleOrientations.LeftRight:
                        switch (_scaleLayout) {
                            case TrendChartScaleLayouts.Inside:
                                // Inside layout: the plot starts at the border and padding inset
                                // plus half the slider width, so the slider can center on the
                                // plot's left end.
                                outerRect.X = borderOffset + this.Padding.Left +
                                    (int)Math.Ceiling(MarkerSizeShift.Width / 2.0);
                                break;

                            case TrendChartScaleLayouts.Outside:
                                // Outside layout: the plot starts 2 px right of _curves[0]'s
                                // scale, or at the Inside start if that is further right. Example:
                                // scale right edge 60, border 1, no padding, slider 10 wide:
                                // max(62, 1 + 0 + 5) = 62.
                                int left = _curves[0].Scale.ScaleImpl.OuterRect.Right + 2;
                                outerRect.X = (int)Math.Max(left, borderOffset +
                                    this.Padding.Left +
                                    Math.Ceiling(MarkerSizeShift.Width / 2.0));
                                break;
                        }
                        outerRect.Y = _curves[0].Scale.ScaleImpl.ValueRect.Y;
                        // The right edge keeps half the slider width plus 1 px free. Continuing
                        // the example in a 400 px wide client: 400 - 62 - 1 - 0 - 5 - 1 = 331.
                        outerRect.Width = this.ClientRectangle.Width - outerRect.X -
                            borderOffset - this.Padding.Right -
                            (int)Math.Ceiling(MarkerSizeShift.Width / 2.0) - 1;
                        outerRect.Height = _curves[0].Scale.ScaleImpl.ValueRect.Height;
                        break;

                    case TrendTimeScaleOrientations.BottomTop:
                    case TrendTimeScaleOrientations.TopBottom:
                        outerRect.X = _curves[0].Scale.ScaleImpl.ValueRect.X;

                        outerRect.Y = borderOffset + this.Padding.Top +
                            (int)Math.Ceiling(MarkerSizeShift.Height / 2.0);

                        outerRect.Width = _curves[0].Scale.ScaleImpl.ValueRect.Width;
                        switch (_scaleLayout) {
                            case TrendChartScaleLayouts.Inside:
                                outerRect.Height = this.ClientRectangle.Height -
                                    outerRect.Y - borderOffset - this.Padding.Bottom -
                                    (int)Math.Ceiling(MarkerSizeShift.Height / 2.0);
                                break;

                            case TrendChartScaleLayouts.Outside:
                                // Outside on a vertical time axis: the bottom is the lower of the
                                // curve 0 scale's top and the inset client bottom, minus 1 px.
                                outerRect.Height = (int)Math.Min(
                                    _curves[0].Scale.ScaleImpl.ValueRect.Top,
                                    this.ClientRectangle.Height - borderOffset -
                                    this.Padding.Bottom -
                                    Math.Ceiling(MarkerSizeShift.Height / 2.0)) -
                                    outerRect.Y - 1;
                                break;
                        }
                        break;
                }
            } else {
                switch (_timeScale.Orientation) {
                    case TrendTimeScaleOrientations.RightLeft:
                    case TrendTimeScaleOrientations.LeftRight:
                        // Without curves, the strip is taken from the top unless only the
                        // secondary time scale is shown, in which case it is taken from the
                        // bottom. Time scale thicknesses come from CalculateTimeScaleRect, which
                        // gives hidden scales zero.
                        bool notSecondary =
                            _timeScale.Position !=
                            TrendTimeScalePositions.Secondary;
                        outerRect.X = borderOffset + this.Padding.Left +
                            (int)Math.Ceiling(MarkerSizeShift.Width / 2.0);
                        outerRect.Y = borderOffset + this.Padding.Top +
                            _timeScale.SecondaryScaleImpl.OuterRect.Height +
                            (notSecondary ? MarkerSizeShift.Height : 0);
                        outerRect.Width = this.ClientRectangle.Width -
                            outerRect.X - borderOffset - this.Padding.Right -
                            (int)Math.Ceiling(MarkerSizeShift.Width / 2.0);
                        outerRect.Height = this.ClientRectangle.Height -
                            outerRect.Y - borderOffset - this.Padding.Bottom -
                            _timeScale.PrimaryScaleImpl.OuterRect.Height -
                            (!notSecondary ? MarkerSizeShift.Height : 0);
                        break;

                    case TrendTimeScaleOrientations.BottomTop:
                    case TrendTimeScaleOrientations.TopBottom:
                        // The flag is true only for the Secondary position. In that case the
                        // slider width is taken from the left, otherwise from the right.
                        bool primary =
                            _timeScale.Position ==
                            TrendTimeScalePositions.Secondary;
                        outerRect.X = borderOffset + this.Padding.Left +
                            _timeScale.PrimaryScaleImpl.OuterRect.Width +
                            (primary ? MarkerSizeShift.Width : 0);
                        outerRect.Y = borderOffset + this.Padding.Top +
                            (int)Math.Ceiling(MarkerSizeShift.Width / 2.0);
                        outerRect.Width = this.ClientRectangle.Width -
                            outerRect.X - borderOffset - this.Padding.Right -
                            _timeScale.SecondaryScaleImpl.OuterRect.Width -
                            (!primary ? MarkerSizeShift.Width : 0);
                        outerRect.Height = this.ClientRectangle.Height -
                            outerRect.Y - borderOffset - this.Padding.Bottom -
                            (int)Math.Ceiling(MarkerSizeShift.Width / 2.0);
                        break;
                }
            }
            this.PlotArea.OuterRect = outerRect;
        }

        /// <summary>
        /// For the automatic layouts, writes each scale's Position back from where the layout put
        /// it. This is the inverse of the formulas in CalculateScaleLayoutManual. Example:
        /// MarginLeft 80 and a scale at left edge 40 give Position 40, which Manual layout turns
        /// back into 80 - 40 = 40.
        /// </summary>
        private void CalculateCurveScalePositions() {
            if (_scaleLayout != TrendChartScaleLayouts.Manual) {
                switch (_timeScale.Orientation) {

                    case TrendTimeScaleOrientations.RightLeft:
                    case TrendTimeScaleOrientations.LeftRight:
                        foreach (TrendCurve curve in _curves) {
                            curve.Scale.Position = _plotArea.MarginLeft - curve.Scale.ScaleImpl.OuterRect.Left;
                        }
                        break;

                    case TrendTimeScaleOrientations.BottomTop:
                    case TrendTimeScaleOrientations.TopBottom:
                        foreach (TrendCurve curve in _curves) {
                            curve.Scale.Position = curve.Scale.ScaleImpl.OuterRect.Bottom -
                                this.ClientRectangle.Bottom + _plotArea.MarginBottom;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Captures the current resolution for later reset.
        /// </summary>
        public void CaptureResolution() {
            // Each call replaces the previous snapshot completely.
            _capturedResolution = new TrendZoomState();
            foreach (TrendCurve curve in _curves) {
                TrendZoomState.CurveZoomState z = new TrendZoomState.CurveZoomState();
                z.Curve = curve;
                z.Min = curve.MinValue;
                z.Max = curve.MaxValue;
                _capturedResolution.curveResolutions.Add(z);
            }
            _capturedResolution.To = _timeScale.To;
            _capturedResolution.Resolution = _timeScale.Resolution;
        }

        /// <summary>
        /// Resets the resolution to values captured by calling <see cref="CaptureResolution"/>
        /// </summary>
        public void ResetResolution() {
            // Does nothing until a snapshot exists. Online is switched off while the stored ranges
            // and time values are written and then restored to its previous value. The changes are
            // bracketed by BeginInit and EndInit. A snapshot curve is restored even if it has
            // since left the collection.
            if (_capturedResolution != null) {
                bool oldOnline = this._timeScale.Online;
                this._timeScale.Online = false;
                this.BeginInit();
                foreach (TrendZoomState.CurveZoomState z in _capturedResolution.curveResolutions) {
                    z.Curve.SetMinMaxValue(z.Min, z.Max);
                }
                this._timeScale.To = _capturedResolution.To;
                this._timeScale.Resolution = _capturedResolution.Resolution;
                this._timeScale.Online = oldOnline;
                this.EndInit();
            }
        }

        /// <summary>
        /// Starts zooming at the given mouse position and switches to the
        /// recorded view.
        /// </summary>
        /// <param name="e">Mouse data of the position where zooming starts.</param>
        protected virtual void OnBeginZooming(MouseEventArgs e) {
            // Stores the start point in screen coordinates for DrawReversibleFrame and switches
            // the time scale to the recorded view.
            _zoomStarted = true;
            _zoomRectangle.Location = PointToScreen(new Point(e.X, e.Y));
            this.TimeScale.Online = false;
        }

        /// <summary>
        /// Ends zooming at the given mouse position and applies the selected
        /// value and time range.
        /// </summary>
        /// <param name="e">Mouse data of the position where zooming ends.</param>
        protected virtual void OnEndZooming(MouseEventArgs e) {
            // Converts the selection back to client coordinates and maps it to value and time
            // ranges. When the end point equals the start point, only the zoom state is cleared.
            // The corner names only describe the start and end points: after an up or left drag
            // they are reversed, and Min/Max sorts the result.
            Point TempPoint = PointToScreen(new Point(e.X, e.Y));
            _zoomRectangle.Width = TempPoint.X - _zoomRectangle.X;
            _zoomRectangle.Height = TempPoint.Y - _zoomRectangle.Y;
            Point topLeft = PointToClient(new Point(_zoomRectangle.Left,
                _zoomRectangle.Top));
            Point bottomRight = PointToClient(new Point(_zoomRectangle.Right,
                _zoomRectangle.Bottom));
            if (topLeft != bottomRight) {
                this.BeginInit();
                // Each curve's range comes from the selection along its own value axis. Identical
                // min and max are skipped, which leaves that curve unzoomed instead of setting an
                // empty range.
                foreach (TrendCurve curve in this._curves) {
                    double value1 = 0;
                    double value2 = 0;
                    if (_timeScale.Orientation == TrendTimeScaleOrientations.LeftRight ||
                        _timeScale.Orientation == TrendTimeScaleOrientations.RightLeft) {
                        value1 = curve.Scale.PositionToValue(topLeft.Y);
                        value2 = curve.Scale.PositionToValue(bottomRight.Y);
                    } else {
                        value1 = curve.Scale.PositionToValue(topLeft.X);
                        value2 = curve.Scale.PositionToValue(bottomRight.X);
                    }
                    double min = Math.Min(value2, value1);
                    double max = Math.Max(value2, value1);
                    if (min != max) {
                        curve.SetMinMaxValue(min, max);
                    }
                }

                DateTime date1;
                DateTime date2;
                if (_timeScale.Orientation == TrendTimeScaleOrientations.LeftRight ||
                    _timeScale.Orientation == TrendTimeScaleOrientations.RightLeft) {
                    date1 = _timeScale.PositionToTime(topLeft.X);
                    date2 = _timeScale.PositionToTime(bottomRight.X);
                } else {
                    date1 = _timeScale.PositionToTime(topLeft.Y);
                    date2 = _timeScale.PositionToTime(bottomRight.Y);
                }
                // Example: corners mapping to 10:00:00 and 10:05:00 set To to 10:05:00 and
                // Resolution to five minutes, so the later time becomes the right end. A
                // zero-length selection leaves the time scale unchanged.
                DateTime datemax = date2 > date1 ? date2 : date1;
                DateTime datemin = date2 > date1 ? date1 : date2;
                if (datemax != datemin) {
                    _timeScale.To = datemax;
                    _timeScale.Resolution = (datemax - datemin);
                }
                this.EndInit();
            }
            // Reached on every path, so the next mouse action starts a new selection.
            _zoomStarted = false;
            _zoomRectangle = Rectangle.Empty;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.FontChanged"/>
        /// event.
        /// </summary>
        /// <param name="e">
        /// An <see cref="T:System.EventArgs"/> that contains the event data.
        /// </param>
        protected override void OnFontChanged(EventArgs e) {
            // A font change can alter label sizes from GetScaleMinSize, so layout is redone.
            base.OnFontChanged(e);
            Initialize();
        }

        /// <summary>
        /// Handles the base control padding; the hiding Padding property relayouts from its own
        /// setter.
        /// </summary>
        protected override void OnPaddingChanged(EventArgs e) {
            base.OnPaddingChanged(e);
            this.Initialize();
        }

        /// <summary>
        /// Raises the Resize event.
        /// </summary>
        /// <param name="e">An EventArgs containing event data.</param>
        protected override void OnResize(EventArgs e) {
            // Every size change recomputes all rectangles from the new client area.
            base.OnResize(e);
            Initialize();
        }

        /// <summary>
        /// Signals the object that initialization is starting.
        /// </summary>
        protected override void OnBeginInit() {
            // The marker's own init bracket is paired with the chart's.
            base.OnBeginInit();
            _marker.BeginInit();
        }

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        protected override void OnEndInit() {
            base.OnEndInit();
            _marker.EndInit();

            // The first completed initialization takes a baseline snapshot, so ResetResolution
            // works even if no capture was requested explicitly.
            if (_capturedResolution == null) {
                CaptureResolution();
            }

            this.Initialize();
        }

        /// <summary>
        /// Paints in layers: border, background, plot background, then with clipping to the plot
        /// area (1 px larger so the right and bottom edge lines show) the minor grids, major grids,
        /// curves and plot border. The clip is then widened to the area inside the border for the
        /// time scale and value scales. A SameValueException replaces the content with a centered
        /// red message. The marker is drawn after the try block on every path.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe) {
            Graphics g = pe.Graphics;

            // Reset to the full client area on each paint, because DrawBorder shrinks the
            // rectangle it receives by reference.
            this._rcBounds = this.ClientRectangle;

            Graphics graphics = pe.Graphics;
            try {

                _controlBorder.DrawBorder(graphics, ref _rcBounds);
                using (Brush bkgBrush = new SolidBrush(this.BackColor)) {
                    graphics.FillRectangle(bkgBrush, _rcBounds);
                }

                Rectangle rcOrgControlBounds = new Rectangle(_rcBounds.Left, _rcBounds.Top,
                    _rcBounds.Width, _rcBounds.Height);

                _plotArea.DrawBackground(graphics);

                Rectangle outerRect;
                outerRect = new Rectangle(_plotArea.OuterRect.X,
                    this._plotArea.OuterRect.Y,
                                            this._plotArea.OuterRect.Width + 1,
                    this._plotArea.OuterRect.Height + 1);

                graphics.Clip = new Region(outerRect);

                // The value grid lines come only from the first curve's scale; the time scale adds
                // the time grid lines.
                if (_curves.Count > 0) {
                    _curves[0].Scale.DrawMinorGrid(graphics, this._plotArea.OuterRect);
                }

                _timeScale.DrawMinorGrid(graphics, this._trendGrid, this._plotArea.OuterRect);

                if (_curves.Count > 0) {
                    _curves[0].Scale.DrawMajorGrid(graphics, this._plotArea.OuterRect);
                }

                _timeScale.DrawMajorGrid(graphics, this._trendGrid, this._plotArea.OuterRect);

                foreach (TrendCurve c in this._curves) {
                    c.Draw(graphics);
                }

                if (_plotArea.BorderStyle != TrendPlotAreaBorderStyles.None) {
                    _plotArea.DrawBorder(graphics);
                }

                graphics.Clip = new Region(rcOrgControlBounds);

                // timescale

                if (_timeScale.Visible) {
                    _timeScale.DrawScale(graphics, this._plotArea);
                }

                foreach (TrendCurve c in _curves) {
                    if (c.Scale.Visible) {
                        c.Scale.Draw(graphics, outerRect);
                    }
                }

            } catch (SameValueException) {
                DrawErrorMessage("Not Painted, caused by SameValueException: MinValue = MaxValue",
                    graphics);
            }

            _marker.Draw(g);
        }

        /// <summary>
        /// Clears the area inside the border and centers the text in it. Example: bounds from 0
        /// with width 400 and text 180 wide give X = 0 + 200 - 90 = 110.
        /// </summary>
        private void DrawErrorMessage(string errMsg, Graphics g) {
            using (Brush b = new SolidBrush(Color.Red)) {
                using (Brush bkgdBrush = new SolidBrush(this.BackColor)) {
                    g.FillRectangle(bkgdBrush, this._rcBounds);
                }
                SizeF sizef = g.MeasureString(errMsg, this.Font);
                g.DrawString(errMsg, this.Font, b, (float)(this._rcBounds.Left +
                    this._rcBounds.Width / 2 - (int)(sizef.Width / 2.0)),
                    (float)(this._rcBounds.Top + this._rcBounds.Height / 2 -
                    (int)(sizef.Height / 2.0)));
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseDown"/>
        /// event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the
        /// event data.
        /// </param>
        protected override void OnMouseDown(MouseEventArgs e) {
            // Scale dragging is armed only when enabled and in Manual layout. A zero-size
            // rectangle at the cursor serves as a point hit test. The loop does not stop at the
            // first hit, so where scales overlap the last one in collection order is dragged.
            base.OnMouseDown(e);
            if (_scaleDragDropEnabled && _scaleLayout == TrendChartScaleLayouts.Manual) {
                Rectangle rectangle = new Rectangle(e.X, e.Y, 0, 0);
                if (_timeScale.Orientation == TrendTimeScaleOrientations.LeftRight ||
                    _timeScale.Orientation == TrendTimeScaleOrientations.RightLeft) {
                    foreach (TrendCurve curve in _curves) {
                        if (!curve.Scale.ScaleImpl.OuterRect.IntersectsWith(rectangle)) {
                            continue;
                        }
                        this._dragScale = true;
                        this._dragStartPos = e.X;
                        this._dragScaleIndex = _curves.IndexOf(curve);
                        this.Cursor = Cursors.Hand;
                    }
                } else {
                    foreach (TrendCurve curve in _curves) {
                        if (!curve.Scale.ScaleImpl.OuterRect.IntersectsWith(rectangle)) {
                            continue;
                        }
                        this._dragScale = true;
                        this._dragStartPos = e.Y;
                        this._dragScaleIndex = _curves.IndexOf(curve);
                        this.Cursor = Cursors.Hand;
                    }
                }
            }

            // Rectangle zoom starts on the press; TwoClicks is handled on mouse-up instead.
            if (_zoomMode == ZoomModes.Rectangle) {
                OnBeginZooming(e);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseUp"/>
        /// event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the
        /// event data.
        /// </param>
        protected override void OnMouseUp(MouseEventArgs e) {
            // In Rectangle mode the last dashed frame is drawn once more to erase it, since a
            // reversible frame drawn twice restores the screen, and the zoom is then applied.
            base.OnMouseUp(e);
            if (_dragScale) {
                _dragScale = false;
            }

            if (_zoomMode == ZoomModes.Rectangle) {
                ControlPaint.DrawReversibleFrame(_zoomRectangle, this.PlotArea.BackColor, FrameStyle.Dashed);
                OnEndZooming(e);
            } else if (_zoomMode == ZoomModes.TwoClicks) {
                // In TwoClicks mode, alternate mouse-ups start and finish the zoom.
                if (this._zoomStarted == false) {
                    OnBeginZooming(e);
                } else {
                    OnEndZooming(e);
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseMove"/>
        /// event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the
        /// event data.
        /// </param>
        protected override void OnMouseMove(MouseEventArgs e) {
            // While dragging, the scale's Position changes by the mouse delta with the sign that
            // matches CalculateScaleLayoutManual. Example: on a horizontal time axis, moving right
            // by 5 px lowers Position from 40 to 35, which moves the scale's left edge right from
            // MarginLeft - 40 to MarginLeft - 35. When not dragging, the cursor shows a resize
            // shape over any scale.
            base.OnMouseMove(e);

            if (_scaleDragDropEnabled && _scaleLayout == TrendChartScaleLayouts.Manual) {
                if (_dragScale) {
                    if (this._timeScale.Orientation == TrendTimeScaleOrientations.LeftRight ||
                        this._timeScale.Orientation == TrendTimeScaleOrientations.RightLeft) {
                        int difference = e.X - _dragStartPos;
                        _curves[_dragScaleIndex].Scale.Position -= difference;
                        _dragStartPos = e.X;
                    } else {
                        int difference = e.Y - _dragStartPos;
                        _curves[_dragScaleIndex].Scale.Position += difference;
                        _dragStartPos = e.Y;
                    }
                    Invalidate();
                } else {
                    if (_timeScale.Orientation == TrendTimeScaleOrientations.LeftRight ||
                        _timeScale.Orientation == TrendTimeScaleOrientations.RightLeft) {
                        bool scaleOverMe = false;
                        Rectangle rectangle = new Rectangle(e.X, e.Y, 0, 0);
                        foreach (TrendCurve curve in _curves) {
                            if (curve.Scale.ScaleImpl.OuterRect.IntersectsWith(rectangle)) {
                                Cursor = Cursors.SizeWE;
                                scaleOverMe = true;
                            }
                        }
                        if (!scaleOverMe) {
                            Cursor = Cursors.Default;
                        }
                    } else {
                        bool scaleOverMe = false;
                        Rectangle rectangle = new Rectangle(e.X, e.Y, 0, 0);
                        foreach (TrendCurve curve in _curves) {
                            if (curve.Scale.ScaleImpl.OuterRect.IntersectsWith(rectangle)) {
                                Cursor = Cursors.SizeNS;
                                scaleOverMe = true;
                            }
                        }
                        if (!scaleOverMe) {
                            Cursor = Cursors.Default;
                        }
                    }
                }
            }

            // The dashed rubber band is erased by redrawing the old frame, resized to the current
            // mouse point, and drawn again.
            if (this._zoomMode == ZoomModes.Rectangle && this._zoomStarted == true) {
                // Hide the rectangle by redrawing it  
                ControlPaint.DrawReversibleFrame(_zoomRectangle, this.PlotArea.BackColor, FrameStyle.Dashed);
                Point TempPoint = PointToScreen(new Point(e.X, e.Y));
                _zoomRectangle.Width = TempPoint.X - _zoomRectangle.X;
                _zoomRectangle.Height = TempPoint.Y - _zoomRectangle.Y;
                // Draw the new rectangle by calling DrawReversibleFrame again.  
                ControlPaint.DrawReversibleFrame(_zoomRectangle, this.PlotArea.BackColor, FrameStyle.Dashed);
            }
        }

        /// <summary>
        /// Curve view changes affect scale sizes, so they trigger a full relayout.
        /// </summary>
        private void _curve_ViewChanged(object sender, EventArgs e) {
            Initialize();
        }

        private void _controlBorder_ViewChanged(object sender, EventArgs e) {
            Initialize();
        }

        private void _timeScale_ViewChanged(object sender, EventArgs e) {
            Initialize();
        }

        /// <summary>
        /// Color and visibility only need a repaint. A position change also flags the marker dirty.
        /// Slider changes relayout because the slider strip takes space in every layout.
        /// </summary>
        private void _marker_PropertyChanged(object sender, TrendMarker.Properties p) {
            switch (p) {
                case TrendMarker.Properties.LineColor:
                case TrendMarker.Properties.Visible:
                    Invalidate();
                    break;

                case TrendMarker.Properties.Position:
                    _marker.IsDirty = true;
                    Invalidate();
                    break;

                case TrendMarker.Properties.Slider:
                    Initialize();
                    break;
            }
        }

        private void _trendGrid_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            Invalidate();
        }

        /// <summary>
        /// Online changes flag every curve and raise OnlineChanged. From, Resolution and To flag
        /// every curve and raise TimeChanged without a repaint here. Whatever the property,
        /// TrendTimeScalePropertyChanged is raised last, with the time scale as sender.
        /// </summary>
        private void _timeScale_PropertyChanged(object sender, TrendTimeScale.Properties p) {
            switch (p) {
                case TrendTimeScale.Properties.ForeColor:
                    Invalidate();
                    break;

                case TrendTimeScale.Properties.Online:
                    foreach (TrendCurve curve in _curves) {
                        curve.OnlineChanged = true;
                    }
                    if (onlineChangedEvent != null) {
                        this.onlineChangedEvent.Invoke(this, EventArgs.Empty);
                    }
                    Invalidate();
                    break;

                case TrendTimeScale.Properties.From:
                case TrendTimeScale.Properties.Resolution:
                case TrendTimeScale.Properties.To:
                    foreach (TrendCurve curve in _curves) {
                        curve.TimeChanged = true;
                    }
                    if (timeChangedEvent != null) {
                        this.timeChangedEvent.Invoke(this, EventArgs.Empty);
                    }
                    break;

                case TrendTimeScale.Properties.Font:
                case TrendTimeScale.Properties.AutoAlignment:
                case TrendTimeScale.Properties.DateTimeFormat:
                case TrendTimeScale.Properties.Visible:
                    break;
            }
            if (trendTimeScalePropertyChangedHandler != null) {
                this.trendTimeScalePropertyChangedHandler(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Margin changes need a relayout because Manual layout and the scale positions are
        /// computed from the margins. Any other plot area property only repaints.
        /// </summary>
        private void _plotArea_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            switch (e.PropertyName) {
                case "MarginBottom":
                case "MarginLeft":
                case "MarginRight":
                case "MarginTop":
                    Initialize();
                    break;

                default:
                    Invalidate();
                    break;
            }
        }

        /// <summary>
        /// FileName changes raise FileChanged with the curve as sender; the other listed properties
        /// add nothing extra. Every change flags the marker dirty and repaints. Every change except
        /// NewData is reported through TrendCurvePropertyChanged, so arriving data alone does not
        /// raise it.
        /// </summary>
        private void _curve_PropertyChanged(object sender, TrendCurve.Properties p) {
            switch (p) {
                case TrendCurve.Properties.FileName:
                    if (fileChangedEvent != null) {
                        this.fileChangedEvent(sender, EventArgs.Empty);
                    }
                    break;

                case TrendCurve.Properties.ArchiveName:
                case TrendCurve.Properties.LineColor:
                case TrendCurve.Properties.LineStyle:
                case TrendCurve.Properties.LineWidth:
                case TrendCurve.Properties.MaxValue:
                case TrendCurve.Properties.MinValue:
                case TrendCurve.Properties.Scale:
                case TrendCurve.Properties.Style:
                case TrendCurve.Properties.TrendName:
                case TrendCurve.Properties.UnitConversion:
                    break;
            }
            this._marker.IsDirty = true;
            Invalidate();

            if (p != TrendCurve.Properties.NewData) {
                if (trendCurvePropertyChangedHandler != null) {
                    this.trendCurvePropertyChangedHandler(sender, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// A new curve is subscribed before the relayout, so later changes to it reach the chart.
        /// </summary>
        private void _curves_CurveInserted(object sender, int index) {
            TrendCurve curve = (TrendCurve)_curves[index];
            curve.PropertyChanged += new TrendCurve.PropertyChangedHandler(_curve_PropertyChanged);
            curve.ViewChanged +=new EventHandler(_curve_ViewChanged);
            Initialize();
        }

        /// <summary>
        /// Runs before the removal, while the index still refers to the curve. The chart detaches
        /// and disposes the removed curve itself.
        /// </summary>
        private void _curves_RemoveCurve(object sender, int index) {
            TrendCurve curve = (TrendCurve)_curves[index];
            curve.PropertyChanged -= new TrendCurve.PropertyChangedHandler(_curve_PropertyChanged);
            curve.ViewChanged -= new EventHandler(_curve_ViewChanged);
            curve.Dispose();
        }

        private void _curves_CurveRemoved(object sender, int index) {
            this.Initialize();
        }

        /// <summary>
        /// Same cleanup for every curve before the collection is emptied.
        /// </summary>
        private void _curves_ClearCurves() {
            foreach (TrendCurve curve in _curves) {
                curve.PropertyChanged -= new TrendCurve.PropertyChangedHandler(_curve_PropertyChanged);
                curve.ViewChanged -= new EventHandler(_curve_ViewChanged);
                curve.Dispose();
            }
        }

        private void _curves_CurvesCleared() {
            this.Initialize();
        }

        /// <summary>
        /// Occurs when the point's position on the marker is changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">
        /// <see cref="TrendMarkerPointsChangedEventArgs"/> that contains the event data.
        /// </param>
        private void _marker_MarkerPointsChanged(object sender, TrendMarkerPointsChangedEventArgs e) {
            // Re-raised with the chart, not the marker, as sender.
            if (markerPointsChangedEvent != null) {
                this.markerPointsChangedEvent(this, e);
            }
        }

        /// <summary>
        /// Occurs when the slider for the marker changes.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">
        /// <see cref="SliderScrollEventArgs"/> that contains the event data.
        /// </param>
        void _markerSlider_Scroll(object sender, SliderScrollEventArgs e) {
            if (this.sliderScrollEvent != null) {
                sliderScrollEvent.Invoke(this, e);
            }
        }

        /// <summary>
        /// Executes the <see cref="ICommand"/> specified by the command type.
        /// </summary>
        /// <param name="commandType">
        /// The <see cref="Type"/> of the command to execute.
        /// </param>
        public void ExecuteCommand(Type commandType) {
            // Commands are matched by the type's simple name only. Any type named ResetResolution
            // or CaptureResolution runs the action, and other names are ignored.
            if (commandType.Name == "ResetResolution") {
                this.ResetResolution();
            } else if (commandType.Name == "CaptureResolution") {
                this.CaptureResolution();
            }  
                
        }

        /// <summary>
        /// Returns the <see cref="ICommand"/> for the command type specified.
        /// </summary>
        /// <param name="commandType">
        /// The <see cref="Type"/> of the command to retrieve.
        /// </param>
        /// <returns>
        /// An instance of an implementation of <see cref="ICommand"/>.
        /// </returns>
        public ICommand GetCommand(Type commandType) {
            // Here the exact command types are compared. Each match returns a new command bound to
            // this chart, and any other type gives null.
            if (commandType.Equals(typeof(ResetResolution))) {
                return new ResetResolution(this);
            } else if (commandType.Equals(typeof(CaptureResolution))) {
                return new CaptureResolution(this);
            }
            return null; // Command eventually not found
        }

        /// <summary>
        /// Gets the types of supported commands.
        /// </summary>
        [Browsable(false)]
        public Type[] SupportedCommands {
            // A new array is returned on each read, so callers cannot change the chart's list.
            get {
                return new Type[] { typeof(ResetResolution),
                    typeof(CaptureResolution)};
            }
        }
    }
}
