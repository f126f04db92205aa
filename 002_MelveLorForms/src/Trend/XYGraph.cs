/*
 * Draws an X/Y chart control from a set of curves, two scales, a grid, a plot area, a margin and a
 * border, and lets the user zoom with the mouse. Painting is double-buffered: the sub-objects
 * raise change events, the handlers set flags and invalidate, and OnPaint re-renders into an
 * off-screen bitmap only when the internal flag is set, running ReInitialize first when layout
 * must be recomputed. ReInitialize positions both scales from their intersection values, derives
 * the plot rectangle, then lays out the grid and curves. Scale ranges can be captured as a
 * snapshot and restored, and both operations are also exposed as commands.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace MelveLor.Forms.Trend {
  [Description("")]
  [ System.ComponentModel.Designer( "MelveLor.Forms.Trend.Design.XYGraphDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c" )]
  public class XYGraph : MelveLor.Forms.Internals.ControlBase, MelveLor.Commands.ICommandProvider {
    /// <summary>
    /// Every sub-object below is created in the constructor and receives this control, so each can
    /// call back into it.
    /// </summary>
    private MelveLor.Forms.Margin margin;
    private MelveLor.Forms.Trend.XYGraphPlotArea plotArea;
    private MelveLor.Forms.Trend.XYGraphGrid grid;
    private MelveLor.Forms.Trend.XYGraphScale xScale;
    private MelveLor.Forms.Trend.XYGraphScale yScale;
    private MelveLor.Forms.Trend.XYGraphCurveCollection curves;
    /// <summary>
    /// Plot rectangle in client pixels, set by ReInitialize and used by every later drawing step.
    /// </summary>
    private System.Drawing.Rectangle rcPlotArea;
    /// <summary>
    /// Client rectangle passed by reference to the border drawer in OnPaint, so the border can
    /// change it before the rest is drawn inside it.
    /// </summary>
    private System.Drawing.Rectangle rcBounds;
    /// <summary>
    /// Off-screen buffer; it is recreated on every resize and copied to the screen on every paint.
    /// </summary>
    private System.Drawing.Bitmap memBitmap;
    /// <summary>
    /// Set only by InternalInvalidate; it tells OnPaint to redraw the buffer, not just copy it.
    /// </summary>
    private bool internalInvalidate;
    private MelveLor.Forms.ControlBorder controlBorder = new ControlBorder();
    /// <summary>
    /// Stays true until OnEndInit, and while it is true every change handler ignores its event.
    /// </summary>
    private bool init = true;
    /// <summary>
    /// Makes the next buffered paint call ReInitialize before drawing.
    /// </summary>
    private bool reInitAllBeforePaint = false;
    /// <summary>
    /// True between the start and end of a zoom gesture; the rectangle holds the start point and
    /// the current size in screen coordinates.
    /// </summary>
    private bool zoomStarted;
    private System.Drawing.Rectangle zoomRectangle = new System.Drawing.Rectangle();
    private MelveLor.Forms.Trend.ZoomModes zoomMode;
    private MelveLor.Forms.Trend.ZoomScaleBehaviors zoomScaleBehavior;

    public XYGraph() {
      margin = new Margin();

      grid = new XYGraphGrid(this);

      curves = new XYGraphCurveCollection(this);

      plotArea = new XYGraphPlotArea(this);

      xScale = new XYGraphScale(this, XYGraphScale.Directions.Horizontal);
      yScale = new XYGraphScale(this, XYGraphScale.Directions.Vertical);

      // Curves get their handlers here only through collection events; curves added during
      // initialization are wired in OnEndInit.
      controlBorder.ViewChanged += new EventHandler(controlBorder_ViewChanged);

      curves.CurveInserted += new MelveLor.Forms.Trend.XYGraphCurveCollection.CollectionChangedHandler(curves_CurveInserted);
      curves.CurveRemove += new MelveLor.Forms.Trend.XYGraphCurveCollection.CollectionChangedHandler(curves_CurveRemove);
      curves.OnClearAll += new MelveLor.Forms.Trend.XYGraphCurveCollection.CollectionClearHandler(curves_OnClearAll);

      plotArea.ViewChanged += new System.EventHandler(plotArea_ViewChanged);

      margin.ViewChanged += new System.EventHandler(margin_ViewChanged);
      margin.PropertyChanged += new MelveLor.Forms.Margin.PropertyChangedChangedHandler(margin_PropertyChanged);

      xScale.ViewChanged += new System.EventHandler(xScale_ViewChanged);
      xScale.PropertyChanged += new MelveLor.Forms.Trend.XYGraphScale.PropertyChangedChangedHandler(xScale_PropertyChanged);

      yScale.ViewChanged += new System.EventHandler(yScale_ViewChanged);
      yScale.PropertyChanged += new MelveLor.Forms.Trend.XYGraphScale.PropertyChangedChangedHandler(yScale_PropertyChanged);

      grid.ViewChanged += new System.EventHandler(grid_ViewChanged);
    }
  
    /// <summary>
    /// Releases the buffer, each curve and both scale implementations before the base dispose; the
    /// curves are disposed before the collection is cleared.
    /// </summary>
    protected override void Dispose(bool disposing) {

      if (memBitmap != null) {
        memBitmap.Dispose();
      }

      foreach (XYGraphCurve c in curves) {
        c.Dispose();
      }

      if (curves.Count > 0) {
        this.Curves.Clear();
      }

      xScale.ScaleImpl.Dispose();
      yScale.ScaleImpl.Dispose();

      base.Dispose(disposing);
    }

    [Description("Umrandung des Steuerelementes")]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    [Category("Appearance")]
    public MelveLor.Forms.ControlBorder Border {
      get { return controlBorder; }
    }

    /// <summary>
    /// The designer finds this by its ShouldSerialize name pattern; the border is written out only
    /// when at least one of the five compared properties differs from a fresh ControlBorder.
    /// </summary>
    private bool ShouldSerializeBorder() {
      MelveLor.Forms.ControlBorder defaultControlBorder = new MelveLor.Forms.ControlBorder();

      if ((controlBorder.Color1 == defaultControlBorder.Color1) && (controlBorder.Color2 == defaultControlBorder.Color2) && (controlBorder.Color3 == defaultControlBorder.Color3) && (controlBorder.Style == defaultControlBorder.Style) && (controlBorder.Width == defaultControlBorder.Width)) {
        return (false);
      }

      return (true);
    }

    [Description("Legt die anzuzeigenden Kurven fest")]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    public MelveLor.Forms.Trend.XYGraphCurveCollection Curves {
      get { return curves; }
    }

    [Description("Legt die Farben für die Bereichslinien im Diagramm fest")]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    public MelveLor.Forms.Trend.XYGraphGrid Grid {
      get { return grid; }
    }

    [Description("Definiert einen Rand zwischen den Steuerelementeabmessungen und dem Bereich, der vom Steuerelement als Ausgabe verwendet wird")]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    public MelveLor.Forms.Margin InnerMargin {
      get { return margin; }
    }
  
    [Description("Legt das Aussehen der Diagrammfläche fest")]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    public MelveLor.Forms.Trend.XYGraphPlotArea PlotArea {
      get { return plotArea; }
    }

    [Description("Legt das Aussehen und die Skalierung der X-Achse fest")]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    public MelveLor.Forms.Trend.XYGraphScale XScale {
      get { return xScale; }
    }

    [Description("Legt das Aussehen und die Skalierung der Y-Achse fest")]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    public MelveLor.Forms.Trend.XYGraphScale YScale {
      get { return yScale; }
    }

    [Description("Legt fest, wie der Benutzer im Steuerelement einen Bereich vergrößern kann")]
    [Category("Behavior"), DefaultValue(ZoomModes.Disabled)]
    public MelveLor.Forms.Trend.ZoomModes ZoomMode {
      get { return zoomMode; }
      set { zoomMode = value; }
      }

      [Description("Legt fest, wo die Skalen dargestellt werden, wenn in das Steuerelement hineingezoomt wird. \n\n")]
      [Category("Behavior"), DefaultValue(ZoomScaleBehaviors.NonSpecific)]
      public MelveLor.Forms.Trend.ZoomScaleBehaviors ZoomScaleBehavior {
      get { return zoomScaleBehavior; }
      set { zoomScaleBehavior = value; }
      }

      /// <summary>
      /// Exposes the protected DesignMode flag to the chart's other classes in this assembly.
      /// </summary>
      internal bool Designmode { 
      get { return (this.DesignMode); }
    }

      internal bool Loading {
      get { return m_bLoading;}
    }
    
    /// <summary>
    /// Snapshot of both scale ranges and intersections; null until CaptureResolution runs, and
    /// ResetResolution does nothing while it is null.
    /// </summary>
    private MelveLor.Forms.Trend.XYGraph.XYGraphZoomState capturedResolution = null;

    private class XYGraphZoomState {
      public double ScaleX_MaxValue    = 0;
      public double ScaleX_MinValue    = 0;
      public double ScaleX_PointOfIntersection = 0;
      public double ScaleY_MaxValue    = 0;
      public double ScaleY_MinValue    = 0;
      public double ScaleY_PointOfIntersection = 0;
    }
      
    /// <summary>
    /// Bewirkt ein neuzeichnen des Graphen
    /// </summary>
    public void ApplyChanges() {
      // The flag also forces a layout pass, so a plain repaint is not enough here.
      reInitAllBeforePaint = true;
      InternalInvalidate();
    }

    internal void InternalInvalidate() {
      // Plain Invalidate calls from outside leave this false, and OnPaint then only copies the
      // cached bitmap.
      internalInvalidate = true;
      this.Invalidate();
    }

    /// <summary>
    /// The order matters: the scales must be initialized before their value-to-pixel mappings are
    /// used, and the plot rectangle must exist before the grid and curves are laid out from it.
    /// </summary>
    private void ReInitialize() {
      this.xScale.Initialize(rcBounds, this.margin);
      this.yScale.Initialize(rcBounds, this.margin);
      
      // The intersection keeps its relative place in the new range. Example: a captured X range of
      // 0..100 with intersection 25 gives 0.25; after zooming to 40..60 the intersection becomes
      // 0.25*20+40 = 45.
      if ((zoomScaleBehavior == MelveLor.Forms.Trend.ZoomScaleBehaviors.TranslateRelativ) && (capturedResolution != null)) {
        double ipX = (capturedResolution.ScaleX_PointOfIntersection - capturedResolution.ScaleX_MinValue) / (capturedResolution.ScaleX_MaxValue - capturedResolution.ScaleX_MinValue);
        double ipY = (capturedResolution.ScaleY_PointOfIntersection - capturedResolution.ScaleY_MinValue) / (capturedResolution.ScaleY_MaxValue - capturedResolution.ScaleY_MinValue);
        xScale.PointOfIntersection = ipX*(xScale.MaxValue - xScale.MinValue) + xScale.MinValue;
        yScale.PointOfIntersection = ipY*(yScale.MaxValue - yScale.MinValue) + yScale.MinValue;
      }
      
      // Calculate the upper scale position
      int newXValuePosRelY = this.yScale.ValueToPosition(this.yScale.PointOfIntersection) + this.xScale.ScaleImpl.ValuePadding.Top;
      // The x-scale is moved vertically so it sits at the pixel row of the y-scale's intersection
      // value; only Y changes.
      this.xScale.OuterRect = new Rectangle(this.xScale.OuterRect.X, newXValuePosRelY, this.xScale.OuterRect.Width, this.xScale.OuterRect.Height);

      // Calculate the right scale position
      int newYValuePosRelX = this.xScale.ValueToPosition(this.xScale.PointOfIntersection) + this.yScale.ScaleImpl.ValuePadding.Right - this.yScale.Bounds.Width;
      // The y-scale is moved left by its own width, so its right edge lands on the pixel column of
      // the x-intersection.
      this.yScale.OuterRect = new Rectangle(newYValuePosRelX, this.yScale.OuterRect.Y, this.yScale.OuterRect.Width, this.yScale.OuterRect.Height);

      // Calculate the plot area rectangle
      rcPlotArea = new Rectangle(this.xScale.ScaleImpl.ValueRect.X, this.yScale.ScaleImpl.ValueRect.Y, this.xScale.ScaleImpl.ValueRect.Width, this.yScale.ScaleImpl.ValueRect.Height);

      // When the intersection is zoomed out of view, each scale is pinned to the nearest plot edge
      // instead of leaving it, and the side its labels use is switched.
      if (zoomScaleBehavior == MelveLor.Forms.Trend.ZoomScaleBehaviors.HoldAtBorders) {
        if (this.xScale.OuterRect.Top < rcPlotArea.Top) {
          newXValuePosRelY = this.yScale.ValueToPosition(this.yScale.MaxValue) + this.xScale.ScaleImpl.ValuePadding.Top;
          this.xScale.OuterRect = new Rectangle(this.xScale.OuterRect.X, newXValuePosRelY, this.xScale.OuterRect.Width, this.xScale.OuterRect.Height);
        } 
        // Pinned to the bottom, the scale is moved up by its height minus one so it stays inside
        // the plot area, and it uses the primary side.
        if (this.xScale.OuterRect.Bottom > rcPlotArea.Bottom) {
          newXValuePosRelY = this.yScale.ValueToPosition(this.yScale.MinValue) + this.xScale.ScaleImpl.ValuePadding.Top - this.xScale.OuterRect.Height + 1;
          this.xScale.OuterRect = new Rectangle(this.xScale.OuterRect.X, newXValuePosRelY, this.xScale.OuterRect.Width, this.xScale.OuterRect.Height);
          this.xScale.ScaleImpl.Position = ScalePositions.Primary;
        } else {
          this.xScale.ScaleImpl.Position = ScalePositions.Secondary;
        }

        // Pinned to the left, the y-scale uses the secondary side; in every other case it uses the
        // primary side.
        if (this.yScale.OuterRect.Left < rcPlotArea.Left) {
          newYValuePosRelX = this.xScale.ValueToPosition(this.xScale.MinValue) + this.yScale.ScaleImpl.ValuePadding.Right;
          this.yScale.OuterRect = new Rectangle(newYValuePosRelX, this.yScale.OuterRect.Y, this.yScale.OuterRect.Width, this.yScale.OuterRect.Height);
          this.yScale.ScaleImpl.Position = ScalePositions.Secondary;
        } else {
          this.yScale.ScaleImpl.Position = ScalePositions.Primary;
        }
        if (this.yScale.OuterRect.Right > rcPlotArea.Right) {
          newYValuePosRelX = this.xScale.ValueToPosition(this.xScale.MaxValue) + this.yScale.ScaleImpl.ValuePadding.Right - this.yScale.Bounds.Width + 1;
          this.yScale.OuterRect = new Rectangle(newYValuePosRelX, this.yScale.OuterRect.Y, this.yScale.OuterRect.Width, this.yScale.OuterRect.Height);
        }
      }

      this.grid.Initialize(rcPlotArea);

      foreach (XYGraphCurve curve in this.Curves) {
        curve.Initialize();
      }
    }

    /// <summary>
    /// Centers the text in rcBounds with integer halves. Example: bounds 0,0,200,100 and a text
    /// size of 80x14 give x = 100-40 = 60 and y = 50-7 = 43. The brush and font are created and
    /// disposed on each call.
    /// </summary>
    private void DrawErrorMessage(string errMsg, System.Drawing.Graphics g) {
      System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.Red);
      System.Drawing.Font font = new System.Drawing.Font("Arial", 10f);
      System.Drawing.SizeF textSize = g.MeasureString(errMsg, font);
      g.DrawString(errMsg, font, brush, (float)(rcBounds.Left + rcBounds.Width / 2 - (int)textSize.Width / 2), (float)(rcBounds.Top + rcBounds.Height / 2 - (int)textSize.Height / 2));
      brush.Dispose();
      font.Dispose();
    }

    protected virtual void OnBeginZooming(System.Windows.Forms.MouseEventArgs e) {
      zoomStarted = true;
      // The start point is kept in screen coordinates because DrawReversibleFrame works in screen
      // space.
      zoomRectangle.Location = this.PointToScreen(e.Location);
    }

    protected virtual void OnEndZooming(System.Windows.Forms.MouseEventArgs e) {
      // The final size may be negative if the user dragged up or left; the Min/Max steps below
      // normalize that.
      System.Drawing.Point endPoint = this.PointToScreen(new System.Drawing.Point(e.X, e.Y));
      zoomRectangle.Width = endPoint.X - zoomRectangle.X;
      zoomRectangle.Height = endPoint.Y - zoomRectangle.Y;

      System.Drawing.Point topLeft = this.PointToClient(new System.Drawing.Point(zoomRectangle.Left, zoomRectangle.Top));
      System.Drawing.Point bottomRight = this.PointToClient(new System.Drawing.Point(zoomRectangle.Right, zoomRectangle.Bottom));

      // Converting both corners back to client pixels and then through each scale gives the zoom
      // range in data values.
      double xValue1 = xScale.PositionToValue(topLeft.X);
      double xValue2 = xScale.PositionToValue(bottomRight.X);
      double yValue1 = yScale.PositionToValue(topLeft.Y);
      double yValue2 = yScale.PositionToValue(bottomRight.Y);

      double xMin = Math.Min(xValue2, xValue1);
      double xMax = Math.Max(xValue2, xValue1);
      double yMin = Math.Min(yValue2, yValue1);
      double yMax = Math.Max(yValue2, yValue1);

      // A range is applied only if it has width, so a click without movement leaves that axis
      // unchanged instead of setting equal minimum and maximum.
      if (xMin != xMax) {
        xScale.SetMinMaxValue(xMin, xMax);
      }
      if (yMin != yMax) {
        yScale.SetMinMaxValue(yMin, yMax);
      }

      zoomStarted = false;
      zoomRectangle = new System.Drawing.Rectangle();
    }

    /// <summary>
    /// Stores the current ranges and intersections. OnEndInit calls this, so by default
    /// ResetResolution returns to the values set at initialization.
    /// </summary>
    public void CaptureResolution() {
      capturedResolution = new MelveLor.Forms.Trend.XYGraph.XYGraphZoomState();
      capturedResolution.ScaleX_MaxValue = xScale.MaxValue;
      capturedResolution.ScaleX_MinValue = xScale.MinValue;
      capturedResolution.ScaleX_PointOfIntersection = xScale.PointOfIntersection;
      capturedResolution.ScaleY_MaxValue = yScale.MaxValue;
      capturedResolution.ScaleY_MinValue = yScale.MinValue;
      capturedResolution.ScaleY_PointOfIntersection = yScale.PointOfIntersection;
    }

    public void ResetResolution() {
      if (capturedResolution != null) {
        // The ranges are restored before the intersections, so each intersection is set against
        // its restored range.
        xScale.SetMinMaxValue(capturedResolution.ScaleX_MinValue, capturedResolution.ScaleX_MaxValue);
        xScale.PointOfIntersection = capturedResolution.ScaleX_PointOfIntersection;
        yScale.SetMinMaxValue(capturedResolution.ScaleY_MinValue, capturedResolution.ScaleY_MaxValue);
        yScale.PointOfIntersection = capturedResolution.ScaleY_PointOfIntersection;
      }
    }

    /// <summary>
    /// Left empty without calling the base, so font and fore color changes neither raise their
    /// events nor trigger the base handling.
    /// </summary>
    protected override void OnFontChanged(System.EventArgs e) {
    }

    protected override void OnForeColorChanged(System.EventArgs e) {
    }

    protected override void OnResize(System.EventArgs e) {
      base.OnResize(e);

      if (memBitmap != null) {
        memBitmap.Dispose();
      }

      // A Bitmap cannot have a zero or negative size, so a collapsed control still gets a 1x1
      // buffer.
      int bitmapWidth = (this.Width <= 0) ? 1 : this.Width;
      int bitmapHeight = (this.Height <= 0) ? 1 : this.Height;
      memBitmap = new System.Drawing.Bitmap(bitmapWidth, bitmapHeight);

      // The new size changes every pixel mapping, so layout is recomputed on the next paint.
      reInitAllBeforePaint = true;
      InternalInvalidate();
    }

    protected override void OnBeginInit() {
      base.OnBeginInit();
    }

    protected override void OnEndInit() {
      base.OnEndInit();

      // Initialization finishes here: the handlers become active, curve events are wired, and the
      // initial ranges are captured.
      if (!m_bInitialized) {
        if (init) {
          init = false;
        }

        foreach (XYGraphCurve c in curves) {
          // Each handler is removed before it is added, so a curve already wired through
          // CurveInserted does not get a second subscription; removing a handler that was never
          // added does nothing.
          c.ViewChanged -= new System.EventHandler(curve_ViewChanged);
          c.PropertyChanged -= new MelveLor.Forms.Trend.XYGraphCurve.PropertyChangedChangedHandler(curve_PropertyChanged);
          c.ViewChanged += new System.EventHandler(curve_ViewChanged);
          c.PropertyChanged += new MelveLor.Forms.Trend.XYGraphCurve.PropertyChangedChangedHandler(curve_PropertyChanged);
        }

        this.CaptureResolution();
        reInitAllBeforePaint = true;
      }
    }

    /// <summary>
    /// Left empty so the background is not erased before OnPaint, which covers the whole client
    /// area with the bitmap.
    /// </summary>
    protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent) {
    }

    protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe) {
      System.Drawing.Graphics g = pe.Graphics;

      if (internalInvalidate) {
        // rcBounds is reset to the full client size on every redraw, because DrawBorder gets it by
        // reference and may change it.
        rcBounds = new System.Drawing.Rectangle(0, 0, this.Width, this.Height);
        System.Drawing.Graphics memGraphics = System.Drawing.Graphics.FromImage(memBitmap);

        try {
          try {
            controlBorder.DrawBorder(memGraphics, ref rcBounds);

            System.Drawing.Brush backBrush = new System.Drawing.SolidBrush(this.BackColor);
            memGraphics.FillRectangle(backBrush, rcBounds);
            backBrush.Dispose();

            // Clipping to the area inside the border keeps the scales and grid from drawing over
            // it.
            memGraphics.Clip = new System.Drawing.Region(rcBounds);

            if (reInitAllBeforePaint) {
              ReInitialize();
              reInitAllBeforePaint = false;
            }

            plotArea.DrawBackground(memGraphics, rcPlotArea);
            grid.Draw(memGraphics);

            if (plotArea.BorderStyle != XYGraphPlotArea.BorderStyles.None) {
              plotArea.DrawBorder(memGraphics, rcPlotArea);
            }

            xScale.Draw(memGraphics, rcPlotArea, plotArea.BackColor);
            yScale.Draw(memGraphics, rcPlotArea, plotArea.BackColor);

            // Curves are clipped to the plot rectangle so data outside the current range is not
            // drawn over the scales.
            memGraphics.Clip = new System.Drawing.Region(rcPlotArea);

            foreach (XYGraphCurve c in curves) {
              c.Draw(memGraphics);
            }
          } catch (MelveLor.Forms.Internals.SameValueException) {
            reInitAllBeforePaint = false;
            DrawErrorMessage("Not Painted, caused by SameValueException: MinValue = MaxValue", memGraphics);
          }
        } finally {
          // Runs on every path, so a later plain invalidate only copies the bitmap until
          // InternalInvalidate is called again.
          memGraphics.Dispose();
          internalInvalidate = false;
        }
      }

      // Copied on every paint, including ones started outside this class, where the cached image
      // is reused.
      g.DrawImage(memBitmap, 0, 0, this.Width, this.Height);
    }

    /// <summary>
    /// In TwoClicks mode the first click starts the zoom and the next click ends it; in other modes
    /// clicks only reach the base.
    /// </summary>
    protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e) {
      if (!zoomStarted) {
        if (zoomMode == ZoomModes.TwoClicks) {
          OnBeginZooming(e);
        }
      } else if (zoomMode == ZoomModes.TwoClicks) {
        OnEndZooming(e);
      }
      base.OnMouseClick(e);
    }

    protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
      if (zoomMode == ZoomModes.Rectangle) {
        OnBeginZooming(e);
      }
      base.OnMouseDown(e);
    }

    protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
      if (zoomMode == ZoomModes.Rectangle) {
        // Drawing the same reversible frame a second time erases it, so this removes the last
        // rubber band before zooming.
        System.Windows.Forms.ControlPaint.DrawReversibleFrame(zoomRectangle, this.PlotArea.BackColor, System.Windows.Forms.FrameStyle.Dashed);
        OnEndZooming(e);
      }
      base.OnMouseUp(e);
    }

    protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
      if (zoomStarted && (zoomMode == ZoomModes.Rectangle)) {
        // The old frame is erased, the size is updated from the cursor, and the new frame is
        // drawn. The first move erases a zero-size frame made at mouse down.
        System.Windows.Forms.ControlPaint.DrawReversibleFrame(zoomRectangle, this.PlotArea.BackColor, System.Windows.Forms.FrameStyle.Dashed);
        System.Drawing.Point currentPoint = this.PointToScreen(new System.Drawing.Point(e.X, e.Y));
        zoomRectangle.Width = currentPoint.X - zoomRectangle.X;
        zoomRectangle.Height = currentPoint.Y - zoomRectangle.Y;
        System.Windows.Forms.ControlPaint.DrawReversibleFrame(zoomRectangle, this.PlotArea.BackColor, System.Windows.Forms.FrameStyle.Dashed);
      }
      base.OnMouseMove(e);
    }

    /// <summary>
    /// Every ViewChanged handler below follows the same rule: ignore the event during
    /// initialization, otherwise request a buffered redraw.
    /// </summary>
    private void controlBorder_ViewChanged(object sender, System.EventArgs e) {
      if (!init) {
        InternalInvalidate();
      }
    }

    private void plotArea_ViewChanged(object sender, System.EventArgs e) {
      if (!init) {
        InternalInvalidate();
      }
    }

    private void xScale_ViewChanged(object sender, System.EventArgs e) {
      if (!init) {
        InternalInvalidate();
      }
    }

    private void yScale_ViewChanged(object sender, System.EventArgs e) {
      if (!init) {
        InternalInvalidate();
      }
    }

    private void margin_ViewChanged(object sender, System.EventArgs e) {
      if (!init) {
        InternalInvalidate();
      }
    }

    private void curve_ViewChanged(object sender, System.EventArgs e) {
      if (!init) {
        InternalInvalidate();
      }
    }

    private void grid_ViewChanged(object sender, System.EventArgs e) {
      if (!init) {
        InternalInvalidate();
      }
    }

    /// <summary>
    /// Only changes to the archive or trend sources make a curve reload; this is skipped in the
    /// designer, and other properties rely on ViewChanged.
    /// </summary>
    private void curve_PropertyChanged(object sender, MelveLor.Forms.Trend.XYGraphCurve.Properties p) {
      if (!init) {
        XYGraphCurve curve = (XYGraphCurve)sender;

        if ((p == XYGraphCurve.Properties.ArchiveX) || (p == XYGraphCurve.Properties.ArchiveY) || (p == XYGraphCurve.Properties.TrendX) || (p == XYGraphCurve.Properties.TrendY)) {
          if (!this.DesignMode) {
            curve.Initialize();
          }
        }
      }
    }

    /// <summary>
    /// Margin and scale property changes only flag a layout pass and do not invalidate; the layout
    /// runs on the next internal redraw.
    /// </summary>
    private void margin_PropertyChanged(object sender, MelveLor.Forms.Margin.Properties p) {
      if (!init) {
        reInitAllBeforePaint = true;
      }
    }

    private void xScale_PropertyChanged(object sender, MelveLor.Forms.Trend.XYGraphScale.Properties p) {
      if (!init) {
        reInitAllBeforePaint = true;
      }
    }

    private void yScale_PropertyChanged(object sender, MelveLor.Forms.Trend.XYGraphScale.Properties p) {
      if (!init) {
        reInitAllBeforePaint = true;
      }
    }

    private void curves_CurveInserted(object sender, int index) {
      if (!init) {
        // The index is used to find the new curve in the collection, so the curve is expected to
        // be in place when this event is raised.
        XYGraphCurve curve = curves[index];
        curve.ViewChanged += new System.EventHandler(curve_ViewChanged);
        curve.PropertyChanged += new MelveLor.Forms.Trend.XYGraphCurve.PropertyChangedChangedHandler(curve_PropertyChanged);
        InternalInvalidate();
      }
    }

    /// <summary>
    /// The curve is read at the index before it leaves the collection, so its handlers can still be
    /// removed.
    /// </summary>
    private void curves_CurveRemove(object sender, int index) {
      if (!init) {
        XYGraphCurve curve = curves[index];
        curve.ViewChanged -= new System.EventHandler(curve_ViewChanged);
        curve.PropertyChanged -= new MelveLor.Forms.Trend.XYGraphCurve.PropertyChangedChangedHandler(curve_PropertyChanged);
        InternalInvalidate();
      }
    }

    private void curves_OnClearAll() {
      if (!init) {
        // Handlers are removed from every curve still in the collection, so this depends on the
        // event being raised before the curves are removed.
        foreach (XYGraphCurve c in curves) {
          c.ViewChanged -= new System.EventHandler(curve_ViewChanged);
          c.PropertyChanged -= new MelveLor.Forms.Trend.XYGraphCurve.PropertyChangedChangedHandler(curve_PropertyChanged);
        }
        InternalInvalidate();
      }
    }

    /// <summary>
    /// Matches only on the type's simple Name; any other name does nothing.
    /// </summary>
    public void ExecuteCommand(System.Type commandType) {
      if (commandType.Name == "ResetResolution") {
        this.ResetResolution();
        return;
      }
      if (commandType.Name == "CaptureResolution") {
        this.CaptureResolution();
      }
    }

    /// <summary>
    /// Matches on exact type identity and returns null for any type this control does not support.
    /// </summary>
    public MelveLor.Commands.ICommand GetCommand(System.Type commandType) {
      if (commandType.Equals(typeof(ResetResolution))) {
        return new ResetResolution(this);
      }
      if (commandType.Equals(typeof(CaptureResolution))) {
        return new CaptureResolution(this);
      }
      return null;
    }

    [Description("")]
    [Browsable(false)]
    public System.Type[] SupportedCommands {
      get {
        // A new array is built on each read, so callers cannot change the control's list.
        System.Type[] commands = new System.Type[2];
        commands[0] = typeof(ResetResolution);
        commands[1] = typeof(CaptureResolution);
        return commands;
      }
    }
  }
}
