using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using MelveLor.Forms.Internals;
using System.Drawing.Design;
using MelveLor.Project;
using MelveLor.DataAccess;
using MelveLor.Trend;

namespace MelveLor.Forms.Trend
{
    /// <summary>
    /// Stellt eine Skala für TrendChart und TrendCurve zur Verfügung
    /// </summary>
    [TypeConverter("MelveLor.Forms.Trend.TrendScaleConverter")]
    public class TrendScale : IDisposable
    {
        /// <summary>
        /// Parent ist ein Trend
        /// </summary>
        private TrendChart _trendChart;

        /// <summary>
        /// Parent ist eine Kurve
        /// </summary>
        private TrendCurve _trendCurve;

        /// <summary>
        /// Created in the constructor and never replaced, so it is non-null after construction even
        /// though most members still check for null.
        /// </summary>
        private ScaleImpl _scaleImpl;

        internal event EventHandler ViewChanged;

        private void FireViewChanged()
        {
            if (ViewChanged != null)
                ViewChanged(this, new EventArgs());
        }

        /// <summary>
        /// Identifies which setting changed in PropertyChanged; only some setters also raise
        /// ViewChanged, which signals a layout change.
        /// </summary>
        internal enum Properties
        {
            AutoAlignment,
            ClickArea,
            DecPoint,
            Font,
            ForeColor,
            MajorAlignment,
            MinorAlignment,
            OuterRect,
            Position,
            Visible,
            Logarithm,
            UnitLayout,
            UnitConversion,
            LimitsVisibility,
            Format
        }

        internal delegate void PropertyChangedHandler(object sender, Properties p);

        internal event PropertyChangedHandler PropertyChanged;

        private void FirePropertyChanged(Properties p)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, p);
        }

        #region Shadow Fields
        
        private bool _Visible = true;
        private int _Position = 10;
        private double _MajorAlignment = 20;
        private double _MinorAlignment = 10;
        private int _DecPoint;
        private System.Drawing.Font _Font;
        private MelveLor.Forms.Internals.InternalFont _InternalFont = new MelveLor.Forms.Internals.InternalFont();
        private System.Drawing.Color _ForeColor = Color.Black;
        private MelveLor.Forms.Internals.ScaleAutoAlignment _AutoAlignment;
        private MelveLor.Forms.Internals.LogarithmProperties _Logarithm;
        private TrendScaleUnitLayouts _UnitLayout;
        private Format _Format;
        private LimitsVisibilities _LimitsVisibility = LimitsVisibilities.Always;
        #endregion
        #region Public instance constructors

        /// <summary>
        /// Erzeugt ein Skala
        /// </summary>
        public TrendScale()
        {
            // Goes through the private setters so the PropertyChanged handlers of the sub-objects
            // are attached.
            AutoAlignment = new MelveLor.Forms.Internals.ScaleAutoAlignment();
            Logarithm = new MelveLor.Forms.Internals.LogarithmProperties();
            // Created without a parent; SetReference attaches it to the chart later.
            _scaleImpl = new ScaleImpl(null);
            _scaleImpl.LayoutChanged += new EventHandler(_scaleImpl_LayoutChanged);
            this._InternalFont.FontChanged += new EventHandler(_internalFont_FontChanged);
        }

        /// <summary>
        /// Erzeugt eine Skala
        /// </summary>
        /// <param name="decPoint">Legt die Anzahl der Nachkommastellen fest oder verschiebt ganzzahlige Werte um die angegebene Anzahl von Dezimalstellen</param>
        /// <param name="font">Legt die Schriftart für die Skalenwerte fest</param>
        /// <param name="foreColor">Legt die Schriftfarbe für die Skalenwerte fest</param>
        /// <param name="majorAlignment">Legt die Schrittweite der Skalenwerte fest</param>
        /// <param name="minorAlignment">Legt die Schrittweite der Nebengitternetzlinien im Diagramm fest</param>
        /// <param name="position">Legt die Position der Skala fest</param>
        /// <param name="visible">Legt fest, ob die Skala sichtbar sein soll</param>
        public TrendScale(int decPoint, Font font, Color foreColor,
            double majorAlignment, double minorAlignment,
            int position, bool visible) : this( 
                decPoint, font, foreColor, majorAlignment, minorAlignment, 
                position, visible, new MelveLor.Forms.Internals.ScaleAutoAlignment())
        {
        }

        /// <summary>
        /// Erzeugt eine Skala
        /// </summary>
        /// <param name="decPoint">Legt die Anzahl der Nachkommastellen fest oder verschiebt ganzzahlige Werte um die angegebene Anzahl von Dezimalstellen</param>
        /// <param name="font">Legt die Schriftart für die Skalenwerte fest</param>
        /// <param name="foreColor">Legt die Schriftfarbe für die Skalenwerte fest</param>
        /// <param name="majorAlignment">Legt die Schrittweite der Skalenwerte fest</param>
        /// <param name="minorAlignment">Legt die Schrittweite der Nebengitternetzlinien im Diagramm fest</param>
        /// <param name="position">Legt die Position der Skala fest</param>
        /// <param name="visible">Legt fest, ob die Skala sichtbar sein soll</param>
        /// <param name="autoAlignment">Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt</param>
        public TrendScale(int decPoint, Font font, Color foreColor,
            double majorAlignment, double minorAlignment,
            int position, bool visible, MelveLor.Forms.Internals.ScaleAutoAlignment autoAlignment)
            : this(decPoint, font, foreColor, majorAlignment, minorAlignment,
                position, visible, autoAlignment,
                new MelveLor.Forms.Internals.LogarithmProperties())
        {
        }

        /// <summary>
        /// Erzeugt eine Skala
        /// </summary>
        /// <param name="decPoint">Legt die Anzahl der Nachkommastellen fest oder verschiebt ganzzahlige Werte um die angegebene Anzahl von Dezimalstellen</param>
        /// <param name="font">Legt die Schriftart für die Skalenwerte fest</param>
        /// <param name="foreColor">Legt die Schriftfarbe für die Skalenwerte fest</param>
        /// <param name="majorAlignment">Legt die Schrittweite der Skalenwerte fest</param>
        /// <param name="minorAlignment">Legt die Schrittweite der Nebengitternetzlinien im Diagramm fest</param>
        /// <param name="position">Legt die Position der Skala fest</param>
        /// <param name="visible">Legt fest, ob die Skala sichtbar sein soll</param>
        /// <param name="autoAlignment">Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt</param>
        /// <param name="logarithm">Legt fest, ob die Skalenaufteilung logarithmisch oder linear eingeteilt werden soll</param>
        public TrendScale(int decPoint, Font font, Color foreColor,
            double majorAlignment, double minorAlignment,
            int position, bool visible, MelveLor.Forms.Internals.ScaleAutoAlignment autoAlignment,
            MelveLor.Forms.Internals.LogarithmProperties logarithm)
            : this(decPoint, font, foreColor, majorAlignment, minorAlignment,
                position, visible, autoAlignment, logarithm, TrendScaleUnitLayouts.None,
                MelveLor.Forms.Format.Number, LimitsVisibilities.Always)
        {
        }


        /// <summary>
        /// Erzeugt eine Skala
        /// </summary>
        /// <param name="decPoint">Legt die Anzahl der Nachkommastellen fest oder verschiebt ganzzahlige Werte um die angegebene Anzahl von Dezimalstellen</param>
        /// <param name="font">Legt die Schriftart für die Skalenwerte fest</param>
        /// <param name="foreColor">Legt die Schriftfarbe für die Skalenwerte fest</param>
        /// <param name="majorAlignment">Legt die Schrittweite der Skalenwerte fest</param>
        /// <param name="minorAlignment">Legt die Schrittweite der Nebengitternetzlinien im Diagramm fest</param>
        /// <param name="position">Legt die Position der Skala fest</param>
        /// <param name="visible">Legt fest, ob die Skala sichtbar sein soll</param>
        /// <param name="autoAlignment">Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt</param>
        /// <param name="logarithm">Legt fest, ob die Skalenaufteilung logarithmisch oder linear eingeteilt werden soll</param>
        /// <param name="unitLayout">Legt die Position des Einheitstextes fest</param>
        public TrendScale(int decPoint, Font font, Color foreColor,
            double majorAlignment, double minorAlignment,
            int position, bool visible, MelveLor.Forms.Internals.ScaleAutoAlignment autoAlignment,
            MelveLor.Forms.Internals.LogarithmProperties logarithm, TrendScaleUnitLayouts unitLayout)
            : this(decPoint, font, foreColor, majorAlignment, minorAlignment,
                position, visible, autoAlignment, logarithm)
        {
            // Runs after the chained constructor has already set UnitLayout to None, so this value
            // overrides it. It only updates the field; the layout is applied later through
            // SetScaleUnitLayout.
            this._UnitLayout = unitLayout;
        }


        /// <summary>
        /// Erzeugt eine Skala
        /// </summary>
        /// <param name="decPoint">Legt die Anzahl der Nachkommastellen fest oder verschiebt ganzzahlige Werte um die angegebene Anzahl von Dezimalstellen</param>
        /// <param name="font">Legt die Schriftart für die Skalenwerte fest</param>
        /// <param name="foreColor">Legt die Schriftfarbe für die Skalenwerte fest</param>
        /// <param name="majorAlignment">Legt die Schrittweite der Skalenwerte fest</param>
        /// <param name="minorAlignment">Legt die Schrittweite der Nebengitternetzlinien im Diagramm fest</param>
        /// <param name="position">Legt die Position der Skala fest</param>
        /// <param name="visible">Legt fest, ob die Skala sichtbar sein soll</param>
        /// <param name="autoAlignment">Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt</param>
        /// <param name="logarithm">Legt fest, ob die Skalenaufteilung logarithmisch oder linear eingeteilt werden soll</param>
        /// <param name="format">Das Format, in dem die Anzeige erfolgen soll</param>
        /// <param name="unitLayout">Legt die Position des Einheitstextes fest</param>
        /// <param name="limitsVisibility">Legt fest, ob die Skalengrenzen angezeigt werden sollen oder nicht</param>
        public TrendScale(int decPoint, Font font, Color foreColor,
            double majorAlignment, double minorAlignment,
            int position, bool visible, MelveLor.Forms.Internals.ScaleAutoAlignment autoAlignment,
            MelveLor.Forms.Internals.LogarithmProperties logarithm, TrendScaleUnitLayouts unitLayout,
            Format format, LimitsVisibilities limitsVisibility)
            : this()
        {
            // Writes fields directly so no change events fire and ScaleImpl is not updated here;
            // SetReference copies these values into ScaleImpl later.
            this._DecPoint = decPoint;
            this._Font = font;
            this._ForeColor = foreColor;
            this._MajorAlignment = majorAlignment;
            this._MinorAlignment = minorAlignment;
            this._AutoAlignment = autoAlignment;
            this._Logarithm = logarithm;
            this._Visible = visible;
            this._Position = position;
            // The fields were just assigned, so these setters work with the same object: the
            // old-handler detach and the new-handler attach both hit it, and it ends up with one
            // subscription.
            this.AutoAlignment = autoAlignment;
            this.Logarithm = logarithm;
            this._UnitLayout = unitLayout;
            this._Format = format;
            this._LimitsVisibility = limitsVisibility;
        }

        /// <summary>
        /// Erzeugt eine Skala auf Basis einer anderen Skala
        /// </summary>
        /// <param name="rTrendScale">Die Skala auf deren Basis eine Neue erstellt wird</param>
        public TrendScale(TrendScale rTrendScale) :
            this(
                rTrendScale.DecPoint,
                rTrendScale.Font,
                rTrendScale.ForeColor,
                rTrendScale.MajorAlignment,
                rTrendScale.MinorAlignment,
                rTrendScale.Position,
                rTrendScale.Visible,
                new MelveLor.Forms.Internals.ScaleAutoAlignment(rTrendScale.AutoAlignment.Enabled, rTrendScale.AutoAlignment.DivisionType, rTrendScale.AutoAlignment.ScaleSpacing, rTrendScale.AutoAlignment.RulerSpacing),
                new MelveLor.Forms.Internals.LogarithmProperties(rTrendScale.Logarithm.Enabled, rTrendScale.Logarithm.LogBase, rTrendScale.Logarithm.ShowLines),
                rTrendScale.UnitLayout,
                rTrendScale.Format,
                rTrendScale.LimitsVisibility)
        {
        }

        #endregion // Public instance constructors

        /// <summary>
        /// ScaleImpl is disposed only in run mode; in design mode it is left alone.
        /// </summary>
        public void Dispose()
        {
            if (ProjectInfo.IsInRunMode)
            {
                if (_scaleImpl != null)
                {
                    _scaleImpl.Dispose();
                }
            }
        }


        /// <summary>
        /// Legt fest, ob die Skala sichtbar sein soll
        /// </summary>
        [DefaultValue(true)]
        [Description("Legt fest, ob die Skala sichtbar sein soll")]
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                if (_Visible != value)
                {
                    _Visible = value;
                    if (_scaleImpl != null)
                    {
                        _scaleImpl.Visible = value;
                    }
                    FirePropertyChanged(Properties.Visible);
                    FireViewChanged();
                }
            }
        }

        /// <summary>
        /// Legt die Position der Skala fest 
        /// </summary>
        [DefaultValue(10)]
        [Description("Legt die Position der Skala fest")]
        public int Position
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
                    FirePropertyChanged(Properties.Position);
                    FireViewChanged();
                }
            }
        }

        /// <summary>
        /// Legt die Anzahl der Nachkommastellen fest oder verschiebt ganzzahlige Werte
        /// um die angegebene Anzahl von Dezimalstellen
        /// </summary>
        /// <remarks>
        /// <para>
        /// Negative Werte für DecPoint legen fest, dass ganzzahlige Skalenwerte um die angegebene Anzahl von Dezimalstellen
        /// verschoben werden. Dies wird wird z.B. für die Skalierung von Datenpunkten verwendet, die mit dem Datentyp
        /// <see cref="DataType.Int" /> vom Server geliefert werden. Datenpunkte, deren Wert in Zehntel oder 100stel gespeichert werden,
        /// können mit dieser Eigenschaft als Fließkommazahlen in der Skala angezeigt werden. Dabei bewirkt jede Zahl kleiner Null um die der Wert
        /// bei DecPoint verkleinert wird, dass die ganzzahligen Skaleneinteilungen um den entsprechenden Faktor verschoben werden.
        /// Dieser Faktor ist zehn hoch den Wert von DecPoint, d.h. bei DecPoint gleich -2 werden alle ganzzahligen Skalenwerte durch 100 geteilt.
        /// </para>
        /// </remarks>
        [DefaultValue(0)]
        [Description("Legt die Anzahl der Nachkommastellen fest oder verschiebt ganzzahlige Werte um die angegebene Anzahl von Dezimalstellen")]
        public int DecPoint
        {
            get
            {
                return _DecPoint;
            }
            set
            {
                if (_DecPoint != value)
                {
                    _DecPoint = value;
                    if (_scaleImpl != null)
                    {
                        _scaleImpl.ItemDecPoint = value;
                    }
                    FirePropertyChanged(Properties.DecPoint);
                }
            }
        }

        /// <summary>
        /// Legt die Schrittweite der Skalenwerte fest
        /// </summary>
        [Description("Legt die Schrittweite der Skalenwerte fest")]
        public double MajorAlignment
        {
            get
            {
                if (_scaleImpl != null)
                {
                    return _scaleImpl.RulerMajorAlign;
                }
                return _MajorAlignment;
            }
            set
            {
                // Negative step sizes are ignored without error. Because the getter reads from
                // ScaleImpl, the value compared here can differ from the one returned.
                if (_MajorAlignment != value && value >= 0)
                {
                    _MajorAlignment = value;
                    if (_scaleImpl != null)
                    {
                        _scaleImpl.RulerMajorAlign = value;
                        // The label step follows the major grid step, so labels and major lines
                        // stay aligned.
                        _scaleImpl.ScaleAlign = value;
                    }
                    FirePropertyChanged(Properties.MajorAlignment);
                }
            }
        }

        private bool ShouldSerializeMajorAlignment()
        {
            // When automatic alignment is on, the step sizes are computed, so they are not saved
            // by the designer. 20 and 10 are the field defaults.
            return _AutoAlignment.Enabled == false && _MajorAlignment != 20;
        }

        private void ResetMajorAlignment()
        {
            this.MajorAlignment = 20;
        }

        /// <summary>
        /// Legt die Schrittweite der Nebengitternetzlinien im Diagramm fest
        /// </summary>
        [Description("Legt die Schrittweite der Nebengitternetzlinien im Diagramm fest")]
        public double MinorAlignment
        {
            get
            {
                if (_scaleImpl != null)
                {
                    return _scaleImpl.RulerMinorAlign;
                }
                return _MinorAlignment;
            }
            set
            {
                if (_MinorAlignment != value && value >= 0)
                {
                    _MinorAlignment = value;
                    if (_scaleImpl != null)
                    {
                        _scaleImpl.RulerMinorAlign = value;
                    }
                    FirePropertyChanged(Properties.MinorAlignment);
                }
            }
        }

        private bool ShouldSerializeMinorAlignment()
        {
            return _AutoAlignment.Enabled == false && _MinorAlignment != 10;
        }

        private void ResetMinorAlignment()
        {
            this.MinorAlignment = 10;
        }

        /// <summary>
        /// Legt die Schriftart für die Skalenwerte fest
        /// </summary>
        [Description("Legt die Schriftart für die Skalenwerte fest")]
        public Font Font
        {
            // Fallback order: own font, then the chart font, then the Windows Forms default. Only
            // an explicitly set font is saved (see ShouldSerializeFont).
            get
            {
                if (_Font != null)
                {
                    return _Font;
                }
                else
                {
                    if (_trendChart != null)
                    {
                        return _trendChart.Font;
                    }

                    return Control.DefaultFont;
                }
            }
            set
            {
                if (!object.ReferenceEquals(_Font, value))
                {
                    _Font = value;
                    if (_scaleImpl != null)
                    {
                        _scaleImpl.Font = value;
                        _scaleImpl.Unit.Font = value;
                    }

                    // The InternalFont wrapper is rebuilt for every new font; the old one is
                    // unsubscribed first so its changes no longer write back to this scale.
                    if (_InternalFont != null)
                        _InternalFont.FontChanged -= new EventHandler(_internalFont_FontChanged);
                    // A null font also nulls InternalFont, so anything reading InternalFont must
                    // allow for null.
                    _InternalFont = (object.ReferenceEquals(_Font, null)) ? null : new MelveLor.Forms.Internals.InternalFont(_Font);
                    if (_InternalFont != null)
                        _InternalFont.FontChanged += new EventHandler(_internalFont_FontChanged);

                    FirePropertyChanged(Properties.Font);
                }
            }
        }

        private bool ShouldSerializeFont()
        {
            return !object.ReferenceEquals(_Font, null);
        }

        private void ResetFont()
        {
            this.Font = null;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual MelveLor.Forms.Internals.InternalFont InternalFont
        {
            get
            {
                return _InternalFont;
            }
            set
            {
                this.Font = (value == null) ? null : value.GetFont();
            }
        }

        private bool ShouldSerializeInternalFont()
        {
            return false;
        }

        /// <summary>
        /// Editing the wrapper creates a new Font through the Font setter, which then replaces the
        /// wrapper.
        /// </summary>
        private void _internalFont_FontChanged(object sender, EventArgs e)
        {
            this.Font = _InternalFont.GetFont();
        }

        /// <summary>
        /// Legt die Schriftfarbe für die Skalenwerte fest
        /// </summary>
        [Description("Legt die Schriftfarbe für die Skalenwerte fest")]
        [DefaultValue(typeof(Color), "Black")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public Color ForeColor
        {
            get
            {
                return _ForeColor;
            }
            set
            {
                if (_ForeColor != value)
                {
                    _ForeColor = value;
                    if (_scaleImpl != null)
                    {
                        _scaleImpl.ForeColorScale = value;
                        _scaleImpl.Unit.ForeColor = value;
                    }
                    FirePropertyChanged(Properties.ForeColor);
                }
            }
        }

        /// <summary>
        /// Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt")]
        public MelveLor.Forms.Internals.ScaleAutoAlignment AutoAlignment
        {
            get
            {
                return _AutoAlignment;
            }
            private set
            {
                if (_AutoAlignment != null)
                {
                    _AutoAlignment.PropertyChanged -= new PropertyChangedEventHandler(AutoAlignment_PropertyChanged);
                }
                _AutoAlignment = value;
                if (_AutoAlignment != null)
                {
                    _AutoAlignment.PropertyChanged += new PropertyChangedEventHandler(AutoAlignment_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// Legt fest, ob die Skalenaufteilung logarithmisch oder linear eingeteilt werden soll
        /// </summary>
        [Description("Legt fest, ob die Skalenaufteilung logarithmisch oder linear eingeteilt werden soll")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MelveLor.Forms.Internals.LogarithmProperties Logarithm
        {
            get
            {
                return _Logarithm;
            }
            private set
            {
                if (_Logarithm != null)
                {
                    _Logarithm.PropertyChanged -= new PropertyChangedEventHandler(Logarithm_PropertyChanged);
                }
                _Logarithm = value;
                if (_Logarithm != null)
                {
                    _Logarithm.PropertyChanged += new PropertyChangedEventHandler(Logarithm_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// Legt fest, ob die Skalengrenzen angezeigt werden sollen oder nicht
        /// </summary>
        public LimitsVisibilities LimitsVisibility
        {
            get
            {
                return _LimitsVisibility;
            }
            set
            {
                if (_LimitsVisibility != value)
                {
                    _LimitsVisibility = value;
                    // Uses ScaleImpl without a null check; it always exists after construction.
                    _scaleImpl.LimitsVisibility = value;
                    FirePropertyChanged(Properties.LimitsVisibility);
                }
            }
        }

        private bool ShouldSerializeLimitsVisibility()
        {
            return this._LimitsVisibility != LimitsVisibilities.Always;
        }

        private void ResetLimitsVisibility()
        {
            this.LimitsVisibility = LimitsVisibilities.Always;
        }

        internal MelveLor.Forms.Internals.ScaleImpl ScaleImpl
        {
            get
            {
                return _scaleImpl;
            }
        }

        /// <summary>
        /// Legt fest, wo der Einheitentext in der Skala angezeigt wird
        /// </summary>
        [Category("Appearance")]
        [Description("Legt fest, wo der Einheitentext in der Skala angezeigt wird")]
        public TrendScaleUnitLayouts UnitLayout
        {
            get
            {
                return this._UnitLayout;
            }
            set
            {
                if (this._UnitLayout != value)
                {
                    this._UnitLayout = value;
                    SetScaleUnitLayout();
                    FirePropertyChanged(Properties.UnitLayout);
                }
            }
        }

        private bool ShouldSerializeUnitLayout()
        {
            return this._UnitLayout != TrendScaleUnitLayouts.None;
        }

        private void ResetUnitLayout()
        {
            this.UnitLayout = TrendScaleUnitLayouts.None;
        }

        private void SetScaleUnitLayout()
        {
            if (_scaleImpl != null)
            {
                switch (this._UnitLayout)
                {
                    case TrendScaleUnitLayouts.AtMaxValue:
                        _scaleImpl.UnitLayout = MelveLor.Forms.Internals.UnitLayouts.AtMaxValue;
                        _scaleImpl.Unit.Visibility = Visibilities.Always;
                        break;
                    case TrendScaleUnitLayouts.AtMinValue:
                        _scaleImpl.UnitLayout = MelveLor.Forms.Internals.UnitLayouts.AtMinValue;
                        _scaleImpl.Unit.Visibility = Visibilities.Always;
                        break;
                    case TrendScaleUnitLayouts.BehindScaleValues:
                        _scaleImpl.UnitLayout = MelveLor.Forms.Internals.UnitLayouts.BehindScaleValues;
                        _scaleImpl.Unit.Visibility = Visibilities.Always;
                        break;
                    // None and any unknown value hide the unit text but keep the previous
                    // ScaleImpl.UnitLayout.
                    default:
                        _scaleImpl.Unit.Visibility = Visibilities.Never;
                        break;
                }
            }
        }

        /// <summary>
        /// UnitClass, die von der Skala genutzt wird.
        /// </summary>
        internal UnitClass UnitClass
        {
            get
            {
                if (_scaleImpl != null &&
                    _scaleImpl.UnitClass != null)
                {
                    return _scaleImpl.UnitClass;
                }
                return null;
            }
        }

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
                    _scaleImpl.Format = value;
                    FirePropertyChanged(Properties.Format);
                }
            }
        }

        private bool ShouldSerializeFormat()
        {
            // Checks ScaleImpl.Format rather than the field; the two are the same only once
            // SetReference or the setter has copied the value.
            return (_scaleImpl.Format != Format.Number);
        }

        private void ResetFormat()
        {
            this.Format = Format.Number;
        }


        /// <summary>
        /// Maximaler Wert, der auf der Skala angezeigt wird.
        /// </summary>
        [Browsable(false)]
        public double MaxValue
        {
            get
            {
                // At least two scale points are needed for a range; with fewer, 0 or an empty
                // string is returned.
                if (_scaleImpl != null &&
                    _scaleImpl.ScalePoints.Count > 1)
                {
                    return _scaleImpl.ScalePoints[_scaleImpl.ScalePoints.Count - 1].Value;
                }
                return 0.0;
            }
        }

        /// <summary>
        /// Kleinster Wert, der auf der Skala angezeigt wird.
        /// </summary>
        [Browsable(false)]
        public double MinValue
        {
            get
            {
                if (_scaleImpl != null &&
                    _scaleImpl.ScalePoints.Count > 1)
                {
                    return _scaleImpl.ScalePoints[0].Value;
                }
                return 0.0;
            }
        }

        /// <summary>
        /// Formatierter Wert am Ende der Skala
        /// </summary>
        [Browsable(false)]
        public string FormattedMaxValue
        {
            get
            {
                if (_scaleImpl != null &&
                    _scaleImpl.ScalePoints.Count > 1)
                {
                    return _scaleImpl.ScalePoints[_scaleImpl.ScalePoints.Count - 1].Text;
                }
                return "";
            }
        }

        /// <summary>
        /// Formatierter Wert am Anfang der Skala
        /// </summary>
        [Browsable(false)]
        public string FormattedMinValue
        {
            get
            {
                if (_scaleImpl != null &&
                    _scaleImpl.ScalePoints.Count > 1)
                {
                    return _scaleImpl.ScalePoints[0].Text;
                }
                return "";
            }
        }

        /// <summary>
        /// Einheitenbezeichnung der Skala.
        /// </summary>
        [Browsable(false)]
        public string UnitText
        {
            get
            {
                if (_scaleImpl != null)
                {
                    return _scaleImpl.Unit.DisplayText;
                }
                return "";
            }
        }

        /// <summary>
        /// Must run before Initialize, ValueToPosition or drawing, which use _trendChart and
        /// _trendCurve without null checks. pCurve must not be null because its min and max are
        /// read here.
        /// </summary>
        internal void SetReference(TrendChart pTrend, TrendCurve pCurve)
        {
            _trendChart = pTrend;
            _trendCurve = pCurve;

            // Between BeginInit and EndInit, the many property changes can lead to a single
            // relayout instead of one per assignment.
            _scaleImpl.BeginInit();
            _scaleImpl.Parent = pTrend;
            _scaleImpl.AutoSizeUnit = true;
            _scaleImpl.BackColor = Color.Transparent;
            // Overwritten further down with Right, which is the value in effect at EndInit.
            _scaleImpl.TextAlign = HorizontalAlignment.Center;
            _scaleImpl.Display = ScaleDisplay.ScaleOnly;
            
            // Skaleinheit
            this.SetScaleUnitLayout();

            // DecPoint
            _scaleImpl.ItemDecPoint = _DecPoint;
            // Runs after ItemDecPoint is set and before the value range is set; it may change the
            // item data type and unit class used when formatting values.
            CalculateUnitClass();

            // Darstellung
            _scaleImpl.Font = this._Font;
            _scaleImpl.ForeColorScale = this._ForeColor;

            // Position
            this._scaleImpl.RulerMajorAlign = _MajorAlignment;
            this._scaleImpl.RulerMinorAlign = _MinorAlignment;
            this._scaleImpl.ScaleAlign = _MajorAlignment;
            
            // Autom. Alignment
            _scaleImpl.AutoAlignment = this._AutoAlignment;
            
            // Logarithmus
            _scaleImpl.Logarithm = this._Logarithm;

            // Wertebereich
            this._scaleImpl.SetMinMaxValue(_trendCurve.MinValue, _trendCurve.MaxValue);

            // Visible
            this._scaleImpl.Visible = this._Visible;

            // Skalengrenzen
            _scaleImpl.LimitsVisibility = this.LimitsVisibility;

            // Format
            _scaleImpl.Format = this._Format;

            // Einheitentext
            _scaleImpl.TextAlign = HorizontalAlignment.Right;
            // Uses the Font property, not the field, so the unit text gets the inherited fallback
            // font when none is set; a copy, since the unit text disposes its font with itself.
            _scaleImpl.Unit.Font = (Font)Font.Clone();
            _scaleImpl.Unit.ForeColor = _ForeColor;
            _scaleImpl.Unit.Border.Style = BorderStyle.None;
            // Works together with AutoSizeUnit so the unit box is sized by its text, not by a
            // fixed share of the scale.
            _scaleImpl.Unit.SizeRatio = 0.01;
            _scaleImpl.Unit.TextAlign = HorizontalAlignment.Right;

            _scaleImpl.EndInit();
        }

        void _scaleImpl_LayoutChanged(object sender, EventArgs e)
        {
            FireViewChanged();
        }

        private void Logarithm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FirePropertyChanged(Properties.Logarithm);
        }

        private void AutoAlignment_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_scaleImpl != null)
            {
                _scaleImpl.AutoAlignment = _AutoAlignment;
                // Only alignment and points are recomputed, because changing auto alignment does
                // not alter the value range or the layout.
                _scaleImpl.Initialize(ScaleImpl.InitModes.AlignmentAndPoints);
            }
            FirePropertyChanged(Properties.AutoAlignment);
        }

        internal void Initialize()
        {
            _scaleImpl.BeginInit();
            _scaleImpl.AutoSizeUnit = true;
            CalculateUnitClass();
            _scaleImpl.SetMinMaxValue(_trendCurve.MinValue, _trendCurve.MaxValue);
            // For LeftRight or RightLeft time axes, values run vertically (Direction.Up); otherwise
            // they run horizontally. ValueToPosition and the grid methods use the same test.
            if (_trendChart.TimeScale.Orientation == TrendTimeScaleOrientations.LeftRight
                || _trendChart.TimeScale.Orientation == TrendTimeScaleOrientations.RightLeft)
            {
                _scaleImpl.Direction = Direction.Up;
                _scaleImpl.EndInit();
            }
            else
            {
                _scaleImpl.Direction = Direction.Left;
                _scaleImpl.EndInit();
            }
        }

        /// <summary>
        /// Ermittelt die UnitClass und setzt diese in ScaleImpl
        /// </summary>
        internal void CalculateUnitClass()
        {
            if (_trendCurve == null)
                return;

            // In design mode no archive is opened; a placeholder unit text is shown instead.
            if (ProjectInfo.IsInDesignMode)
            {
                if (_trendCurve.UnitConversion)
                {
                    // In design mode with conversion enabled, the unit class is left unchanged.
                    _scaleImpl.Unit.ExternalText = "[Unit]";
                }
                else
                {
                    _scaleImpl.UnitClass = null;
                }
                return;
            }

            MelveLor.Trend.Trend trend = new MelveLor.Trend.Trend(_trendCurve.Archive, _trendCurve.Trend);
            if (trend == null)
                return;

            string sVWItem = "";
            if (trend.Parameters != null)
            {
                sVWItem = trend.Parameters.VWItem;
            }

            // Without a linked item, the data type and unit class from earlier stay in place.
            if (!string.IsNullOrEmpty(sVWItem))
            {
                ItemInfo item = new ItemInfo(sVWItem);
                if (item != null)
                {
                    _scaleImpl.ItemDataType = item.DataType;
                    if (_trendCurve.UnitConversion)
                    {
                        _scaleImpl.UnitClass = item.UnitClass;
                        if (_scaleImpl.UnitClass != null)
                        {
                            _scaleImpl.Unit.ExternalText = _scaleImpl.UnitClass.UnitName;
                        }
                        else
                        {
                            _scaleImpl.Unit.ExternalText = "";
                        }
                    }
                    else
                    {
                        _scaleImpl.UnitClass = null;
                    }
                }
            }
        }

        /// <summary>
        /// Turns the position relative to ValueRect into control coordinates by adding Top on a
        /// vertical scale or Left on a horizontal one.
        /// </summary>
        internal double ValueToPosition(double d)
        {
            double fRet;
            int x = _scaleImpl.ValueRect.Left;
            int y = _scaleImpl.ValueRect.Top;

            fRet = _scaleImpl.ValueToAccuratePosition(d);
            if (_trendChart.TimeScale.Orientation == TrendTimeScaleOrientations.RightLeft
                || _trendChart.TimeScale.Orientation == TrendTimeScaleOrientations.LeftRight)
            {
                fRet += y;
            }
            else
            {
                fRet += x;
            }
            return fRet;
        }

        /// <summary>
        /// Linear inverse found from the pixel positions of Min and Max. Example: Min 0 at 300 px
        /// and Max 100 at 100 px give a scale of 100/-200 = -0.5, so 200 px maps to 0 +
        /// (200-300)·-0.5 = 50. Does not follow logarithmic scaling. A zero-size rectangle always
        /// yields MinValue.
        /// </summary>
        internal double PositionToValue(double dPosition)
        {
            double fChartScale = 0.0;
            double fRectPos1 = ValueToPosition(_scaleImpl.MaxValue);
            double fRectPos2 = ValueToPosition(_scaleImpl.MinValue);
            double fRectSize = fRectPos1 - fRectPos2;
            double fValueSize = _scaleImpl.MaxValue - _scaleImpl.MinValue;
            if (fRectSize != 0.0)
            {
                fChartScale = fValueSize / fRectSize;
            }
            double fDev;
            fDev = dPosition - fRectPos2;
            double fRetVal;
            fRetVal = _scaleImpl.MinValue + (fDev * (fChartScale));
            return fRetVal;
        }

        internal void DrawMinorGrid(Graphics g, Rectangle rcPlotArea)
        {
            using (Pen penMinorLines = new Pen(_trendChart.Grid.ColorYMinor))
            {
                int x = _scaleImpl.ValueRect.Left;
                int y = _scaleImpl.ValueRect.Top;

                // RulerPoints holds both major and minor ticks; this method draws only the minor
                // ones, and DrawMajorGrid draws the major ones over them.
                foreach (ScalePoint pt in _scaleImpl.RulerPoints)
                {
                    if (_trendChart.TimeScale.Orientation == TrendTimeScaleOrientations.RightLeft
                        || _trendChart.TimeScale.Orientation == TrendTimeScaleOrientations.LeftRight)
                    {
                        if (pt.Major == false)
                        {
                            g.DrawLine(
                                penMinorLines,
                                rcPlotArea.X, pt.Pos + y,
                                rcPlotArea.Right, pt.Pos + y);
                        }
                    }
                    else
                    {
                        if (pt.Major == false)
                        {
                            g.DrawLine(
                                penMinorLines,
                                pt.Pos + x, rcPlotArea.Bottom,
                                pt.Pos + x, rcPlotArea.Top);
                        }
                    }
                }

            }
        }

        internal void DrawMajorGrid(Graphics g, Rectangle rcPlotArea)
        {
            using (Pen penMajorLines = new Pen(_trendChart.Grid.ColorYMajor))
            {
                int x = _scaleImpl.ValueRect.Left;
                int y = _scaleImpl.ValueRect.Top;

                foreach (ScalePoint pt in _scaleImpl.RulerPoints)
                {
                    if (_trendChart.TimeScale.Orientation == TrendTimeScaleOrientations.RightLeft
                        || _trendChart.TimeScale.Orientation == TrendTimeScaleOrientations.LeftRight)
                    {
                        if (pt.Major == true)
                        {
                            g.DrawLine(
                                penMajorLines,
                                rcPlotArea.X, pt.Pos + y,
                                rcPlotArea.Right, pt.Pos + y);
                        }
                    }
                    else
                    {
                        if (pt.Major == true)
                        {
                            g.DrawLine(
                                penMajorLines,
                                pt.Pos + x, rcPlotArea.Bottom,
                                pt.Pos + x, rcPlotArea.Top);
                        }
                    }
                }

            }
        }

        internal void Draw(Graphics g, Rectangle rcPlotArea)
        {
            // The plot background colour is passed so the transparent scale can paint on a
            // matching background.
            _scaleImpl.Draw(g, rcPlotArea, _trendChart.PlotArea.BackColor);
        }
    }
}
