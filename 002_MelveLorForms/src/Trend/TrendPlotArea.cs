/*
 * Holds the plot area's colors, border style and four margins, and derives the plotting rectangle
 * from the owning chart's client rectangle minus those margins. Each setter raises PropertyChanged
 * with the property's name, but only when the value actually changes. Margins are persisted by the
 * designer only while the chart's ScaleLayout is Manual. The marker code and the drawing methods
 * read OuterRect, so a change to a margin or to the control's size moves all of them together.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;


namespace MelveLor.Forms.Trend

{
    [Description("Legt das Aussehen der Diagrammfläche fest")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TrendPlotArea : INotifyPropertyChanged
    {
        #region Event-Deklarationen

        /// <summary>
        /// The argument carries the changed property's name as a string, for example "MarginLeft".
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        private void FirePropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Konstruktoren

        public TrendPlotArea(TrendChart trendChart)
        {
            _trendChart = trendChart;
        }

        /// <summary>
        /// Supplies the client rectangle and ScaleLayout that OuterRect and the margin
        /// serialization checks read, so it must not be null.
        /// </summary>
        private TrendChart _trendChart;

        #endregion

        #region Properties

        [Description("Legt die Hintergrundfarbe der Diagrammfläche fest")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        [DefaultValue(typeof(Color), "White")]
        public Color BackColor
        {
            get { return _BackColor; }
            set
            {
                if ((_BackColor != value))
                {
                    _BackColor = value;
                    FirePropertyChanged("BackColor");
                }
            }
        }

        private Color _BackColor = Color.White;

        [DefaultValue(typeof(Color), "Black")]
        [Description("Legt die Rahmenfarbe der Diagrammfläche fest")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public Color BorderColor
        {
            get { return _BorderColor; }
            set
            {
                if ((_BorderColor != value))
                {
                    _BorderColor = value;
                    FirePropertyChanged("BorderColor");
                }
            }
        }

        private Color _BorderColor = Color.Black;

        [Description("Legt den Rahmenart der Diagrammfläche fest")]
        public TrendPlotAreaBorderStyles BorderStyle
        {
            get { return _BorderStyle; }
            set
            {
                if ((_BorderStyle != value))
                {
                    _BorderStyle = value;
                    FirePropertyChanged("BorderStyle");
                }
            }
        }

        /// <summary>
        /// Has no DefaultValue attribute. ShouldSerializeBorderStyle and ResetBorderStyle treat
        /// None as the default instead.
        /// </summary>
        private TrendPlotAreaBorderStyles _BorderStyle;

        /// <summary>
        /// The designer writes BorderStyle to code only when it differs from None.
        /// </summary>
        private bool ShouldSerializeBorderStyle()
        {
            return !(_BorderStyle == TrendPlotAreaBorderStyles.None);
        }

        private void ResetBorderStyle()
        {
            // Goes through the setter, so resetting raises a change notification.
            this.BorderStyle = TrendPlotAreaBorderStyles.None;
        }

        /// <summary>
        /// Margins carry no DefaultValue, and their ShouldSerialize methods decide persistence
        /// instead. Repaint makes the property grid redraw after an edit.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("Legt den Abstand zwischen Diagrammfläche und linker Kante des Steuerelementes fest")]
        public int MarginLeft
        {
            get { return _MarginLeft; }
            set
            {
                if ((_MarginLeft != value))
                {
                    _MarginLeft = value;
                    FirePropertyChanged("MarginLeft");
                }
            }
        }

        private int _MarginLeft = 40;

        /// <summary>
        /// Persisted in manual scale layout even when the margin equals its initial value. In any
        /// other layout it is never written.
        /// </summary>
        private bool ShouldSerializeMarginLeft()
        {
            return _trendChart.ScaleLayout == TrendChartScaleLayouts.Manual;
        }

        [Description("Legt den Abstand zwischen Diagrammfläche und oberer Kante des Steuerelementes fest")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public int MarginTop
        {
            get { return _MarginTop; }
            set
            {
                if ((_MarginTop != value))
                {
                    _MarginTop = value;
                    FirePropertyChanged("MarginTop");
                }
            }
        }

        private int _MarginTop = 12;

        private bool ShouldSerializeMarginTop()
        {
            return _trendChart.ScaleLayout == TrendChartScaleLayouts.Manual;
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("Legt den Abstand zwischen Diagrammfläche und rechter Kante des Steuerelementes fest")]
        public int MarginRight
        {
            get { return _MarginRight; }
            set
            {
                if ((_MarginRight != value))
                {
                    _MarginRight = value;
                    FirePropertyChanged("MarginRight");
                }
            }
        }

        private int _MarginRight = 40;

        private bool ShouldSerializeMarginRight()
        {
            return _trendChart.ScaleLayout == TrendChartScaleLayouts.Manual;
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("Legt den Abstand zwischen Diagrammfläche und unterer Kante des Steuerelementes fest")]
        public int MarginBottom
        {
            get { return _MarginBottom; }
            set
            {
                if ((_MarginBottom != value))
                {
                    _MarginBottom = value;
                    FirePropertyChanged("MarginBottom");
                }
            }
        }

        private int _MarginBottom = 50;

        private bool ShouldSerializeMarginBottom()
        {
            return _trendChart.ScaleLayout == TrendChartScaleLayouts.Manual;
        }

        #endregion //Properties

        #region OuterRectangle
        /// <summary>
        /// Example: a 400 x 300 client with margins 40, 12, 40 and 50 gives a rectangle at (40, 12)
        /// sized 320 x 238. Margins larger than the client make the width or height negative.
        /// </summary>
        internal Rectangle OuterRect
        {
            get
            {
                Rectangle cRect = _trendChart.ClientRectangle;
                return new Rectangle(cRect.Left + _MarginLeft, _trendChart.ClientRectangle.Top + _MarginTop,
                    _trendChart.ClientRectangle.Width - _MarginLeft - _MarginRight, _trendChart.ClientRectangle.Height - _MarginBottom - _MarginTop);
            }
            // Writes the fields directly, so no PropertyChanged is raised. Left and top come from
            // the rectangle's own coordinates; right and bottom are distances from the client's
            // edges, so in a 400 x 300 client a rectangle ending at (330, 260) gives 70 and 40.
            set
            {
                this._MarginBottom = _trendChart.ClientRectangle.Bottom - value.Bottom;
                this._MarginLeft = value.Left;
                this._MarginRight = _trendChart.ClientRectangle.Right - value.Right;
                this._MarginTop = value.Top;
            }
        }
        #endregion //OuterRectangle
        #region Internal Methods
        internal void DrawBackground(Graphics g)
        {
            using (Brush b = new SolidBrush(this._BackColor))
            {
                g.FillRectangle(b, OuterRect);
            }
        }
        /// <summary>
        /// Uses the same OuterRect as the fill, but a GDI+ DrawRectangle covers one pixel more to
        /// the right and bottom than FillRectangle does.
        /// </summary>
        internal void DrawBorder(Graphics g)
        {
            using (Pen p = new Pen(this._BorderColor))
            {
                g.DrawRectangle(p, OuterRect);
            }
        }
        #endregion //Internal Methods

        #region Private Methods
        /// <summary>
        /// Summary for the property grid: the back color, in parentheses when it is not a named
        /// color. A FixedSingle border then adds the word FixedSingle and the border color in the
        /// same style, giving for example "White; FixedSingle Black". Other border styles add
        /// nothing.
        /// </summary>
        public override string ToString()
        {
            ColorConverter colCon = new ColorConverter();

            string plotArea = "";
            if (this._BackColor.IsNamedColor == true)
            {
                plotArea = plotArea + colCon.ConvertToString(this._BackColor);
            }
            else
            {
                plotArea = plotArea + String.Format("({0})", colCon.ConvertToString(this._BackColor));
            }

            if (this._BorderStyle == TrendPlotAreaBorderStyles.FixedSingle)
            {
                plotArea = plotArea + "; " + "FixedSingle" + " ";
                if (this._BorderColor.IsNamedColor == true)
                {
                    plotArea = plotArea + colCon.ConvertToString(this._BorderColor);
                }
                else
                {
                    plotArea = plotArea + String.Format("({0})", colCon.ConvertToString(this._BorderColor));
                }
            }
            return plotArea;
        }
        #endregion //Private Methods
    }
}
