/*
 * Draws a date/time scale with an optional text label above it. The control keeps almost no state
 * of its own: every property except Label passes through to a ScaleDateTimeImpl that it creates
 * and owns, and that object's LayoutChanged event is turned into a repaint. On each paint, a
 * non-empty label gets a strip at the top sized by its SizeRatio, and the rest of the client area
 * is handed to the scale through OuterRect before the scale's Draw is called. Changes to font,
 * back color and padding are copied into the scale object, followed by Invalidate. The designer's
 * init phase is forwarded to the scale object, and Dispose unhooks every event handler before
 * disposing the label and the scale object.
 */
#define TRACE

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using MelveLor.Forms.Internals;

namespace MelveLor.Forms
{
    /// <summary>
    /// Steuerelement, das eine Skala darstellt
    /// </summary>
    [Description("Steuerelement, das eine Skala darstellt")]
    public class ScaleDateTime : ControlBase
    {
        #region Member variables

        //Skalierung
        private MelveLor.Forms.Internals.ScaleDateTimeImpl _scaleImpl = null;

        //Label
        private TextRegion _Label = null;

        #endregion

        #region Object initialization/disposal

        //===========================
        // Konstruktor
        //===========================
        public ScaleDateTime() 
            : base()
        {
            //Initialize scale object
            _scaleImpl = new ScaleDateTimeImpl(this);

            // Set drawing styles for control.
            SetStyle(ControlStyles.UserPaint, true);
            // With UserPaint, AllPaintingInWmPaint and DoubleBuffer together, drawing happens only
            // in OnPaint into an off-screen buffer, which avoids flicker. ResizeRedraw matters
            // because the label strip and the scale rectangle are worked out from the current
            // Width and Height on every paint. Selectable set to false stops the control from
            // taking focus.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);

            //Label-Objekt erzeigen
            _Label = new TextRegion(); 
            // Both label handlers only call Invalidate. These subscriptions must be removed the
            // same way in Dispose so the label keeps no reference to this control.
            _Label.ViewChanged += new EventHandler(Label_ViewChanged);
            _Label.PropertyChanged += new TextRegion.PropertyChangedHandler(Label_PropertyChanged);

            //event handler
            _scaleImpl.LayoutChanged += new EventHandler(_scaleImpl_LayoutChanged);
        }
             
        #endregion Object initialization/disposal

        #region Public

        #region Parameterdefinition (Column)

        //==========================================================
        // Faktor Rasterlänge zu Skalenwertlänge
        [Category("Appearance")]
        [Description("Legt das Größenverhältnis zwischen Rasterlinien und Skalenwerten fest")]
        [DefaultValue(0.3)]
        public double ScaleSizeRatio
        {
            get
            {
                // Like most properties here, this only passes the value through. Storage and any
                // range checks live in the scale object, and the setter calls no Invalidate, so a
                // repaint after a change has to come from the scale object, for example through
                // LayoutChanged.
                return _scaleImpl.ScaleSizeRatio;
            }
            set
            {
                _scaleImpl.ScaleSizeRatio = value;
            }
        }

        //==========================================================
        // Textausrichtung
        [Category("Appearance")]
        [Description("Legt die Ausrichtung der Skalenwerte im Steuerelement fest")]
        [DefaultValue(HorizontalAlignment.Right)]
        public System.Windows.Forms.HorizontalAlignment TextAlign
        {
            get
            {
                // TextAlign is read and written directly on the scale object, and the control adds
                // no handling of its own.
                return _scaleImpl.TextAlign;
            }
            set
            {
                _scaleImpl.TextAlign = value;
            }
        }

        //==========================================================
        // Label
        [Description("Ermöglicht die Darstellung eines Textes im Steuerelement")]
        [Category("Appearance")]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        public TextRegion Label
        {
            // There is no setter. The designer serializes the content of the TextRegion created in
            // the constructor into that same instance, so the event subscriptions made there stay
            // valid for the whole life of the control.
            get
            {
                return _Label;
            }
        }

        //==========================================================
        // Breite Hauptraster
        [Category("Appearance")]
        [Description("Legt die Breite der Skalenlinien des Hauptrasters fest")]
        [DefaultValue(1)]
        public int LineWidthMajor
        {
            get
            {
                // The major and minor line widths go to the scale object unchecked; zero or
                // negative values are passed on as they are.
                return _scaleImpl.LineWidthMajor;
            }
            set
            {
                _scaleImpl.LineWidthMajor = value;
            }
        }

        //==========================================================
        // Breite Unterraster
        [Description("Legt die Breite der Skalenlinien des Unterrasters fest")]
        [Category("Appearance")]
        [DefaultValue(1)]
        public int LineWidthMinor
        {
            get
            {
                return _scaleImpl.LineWidthMinor;
            }
            set
            {
                _scaleImpl.LineWidthMinor = value;
            }
        }

        //==========================================================
        // minimaler Skalenwert
        [Category("Behavior")]
        [Description("Legt den minimalen Skalenwert fest")]
        public System.DateTime MinValue
        {
            get
            {
                // MinValue and MaxValue have no DefaultValue attribute and no ShouldSerialize
                // method, so the designer always writes them out. Nothing here checks that
                // MinValue is less than MaxValue.
                return _scaleImpl.MinValue;
            }
            set
            {
                _scaleImpl.MinValue = value;
            }
        }

        //==========================================================
        // maximaler Skalenwert
        [Description("Legt den maximalen Skalenwert fest")]
        [Category("Behavior")]
        public System.DateTime MaxValue
        {
            get
            {
                return _scaleImpl.MaxValue;
            }
            set
            {
                _scaleImpl.MaxValue = value;
            }
        }

        //==========================================================
        //Vordergrundfarbe Rasterlinien
        [Category("Appearance")]
        [Description("Legt die Farbe des Lineals und der Skalenstriche fest")]
        [DefaultValue(typeof(Color), "ControlText")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        public Color ForeColorRuler
        {
            get
            {
                // The ruler and scale colors use the DefaultValue "ControlText", which the
                // property grid compares against to decide whether the value shows as changed and
                // what Reset restores.
                return _scaleImpl.ForeColorRuler;          
            }
            set
            {
                _scaleImpl.ForeColorRuler = value;
            }
        }

        //==========================================================
        // Vordergrundfarbe Skalenwerte
        [Category("Appearance")]
        [Description("Legt die Farbe der Skalenwerte fest")]
        [DefaultValue(typeof(Color), "ControlText")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        public Color ForeColorScale
        {
            get
            {
                return _scaleImpl.ForeColorScale;
            }
            set
            {
                _scaleImpl.ForeColorScale = value;
            }
        }

        //======================================================================
        // Lineal anzeigen?
        [Category("Appearance")]
        [Description("Legt fest, welche Bestandteile der Skala gezeichnet werden")]
        [DefaultValue(RulerType.Complete)]
        public RulerType RulerType
        {
            get
            {
                return _scaleImpl.RulerType;
            }
            set
            {
                _scaleImpl.RulerType = value;
            }
        }   

        //==========================================================
        // welche Bestandteile der Skala darstellen?
        [Category("Appearance")]
        [Description("Legt fest, welche Bestandteile im Steuerelement dargestellt werden")]
        [DefaultValue(ScaleDisplay.Both)]
        public ScaleDisplay Display
        {
            get
            {
                return _scaleImpl.Display;
            }
            set
            {
                _scaleImpl.Display = value;
            }
        }

        //==========================================================
        // Richtung
        [Description("Legt die Ausrichtung des Steuerelementes fest")]
        [Category("Appearance")]
        [DefaultValue(Direction.Up)]
        public Direction Direction
        {
            get
            {
                // Direction is also read back in OnPaint to choose how the label strip is cut out
                // of the client area.
                return _scaleImpl.Direction;
            }
            set
            {
                _scaleImpl.Direction = value;
            }
        }

        //==========================================================
        // Skalenposition
        [Category("Appearance")]
        [Description("Legt die Anordnung von Skala und Skalenwerten fest")]
        [DefaultValue(ScalePositions.Primary)]
        public ScalePositions ScalePosition
        {
            get
            {
                return _scaleImpl.Position;
            }
            set
            {
                _scaleImpl.Position = value;
            }
        }

        //==========================================================
        // Einheit für Hauptraster
        public DateTimeUnit MajorUnit
        {
            // MajorUnit and MinorUnit have no Category, Description or DefaultValue attributes, so
            // the property grid lists them under Misc and the designer always serializes them. The
            // matching step counts are MajorAlign and MinorAlign.
            get
            {
                return _scaleImpl.RulerMajorUnit;
            }
            set
            {
                _scaleImpl.RulerMajorUnit = value;
            }
        }

        //==========================================================
        // Inkrement des Hauptrasters
        [Category("Appearance")]
        [Description("Gibt die Schrittweite der Skalenlinien des Hauptrasters an")]
        [DefaultValue(5)]
        public int MajorAlign
        {
            get
            {
                return _scaleImpl.RulerMajorAlign;
            }
            set
            {
                _scaleImpl.RulerMajorAlign = value;
            }
        }

        //==========================================================
        // Einheit für Unterraster
        public DateTimeUnit MinorUnit
        {
            get
            {
                return _scaleImpl.RulerMinorUnit;
            }
            set
            {
                _scaleImpl.RulerMinorUnit = value;
            }
        }

        //==========================================================
        // Inkrement für Unterraster
        [Category("Appearance")]
        [Description("Gibt die Schrittweite der Skalenlinien des Unterrasters an")]
        [DefaultValue(1)]
        public int MinorAlign
        {
            get
            {
                return _scaleImpl.RulerMinorAlign;
            }
            set
            {
                _scaleImpl.RulerMinorAlign = value;
            }
        }

        //==========================================================
        // Endpfeil anzeigen?
        [Category("Appearance")]
        [Description("Legt fest, ob ein Pfeil am Ende des Lineals angezeigt wird")]
        [DefaultValue(false)]
        public bool EndArrow
        {
            get
            {
                return _scaleImpl.EndArrow;
            }
            set
            {
                _scaleImpl.EndArrow = value;
            }
        }

        //==========================================================
        // Endpfeil-Größe
        [Description("Legt die Größe des Pfeils am Ende des Lineals fest")]
        [Category("Appearance")]
        [DefaultValue(11)]
        public int EndArrowSize
        {
            get
            {
                return _scaleImpl.EndArrowSize;
            }
            set
            {
                _scaleImpl.EndArrowSize = value;
            }
        }

        #endregion Parameterdefinition (Column)

        #region Property AutoAlignment

        /// <summary>
        /// The setter replaces the whole object on the scale object, while the designer writes its
        /// members as content. The ShouldSerialize and Reset methods below are found by the
        /// designer through their naming pattern.
        /// </summary>
        [Category("Appearance")]
        [Description("Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ScaleDateTimeAutoAlignment AutoAlignment
        {
            get
            {
                return _scaleImpl.AutoAlignment;
            }
            set
            {
                _scaleImpl.AutoAlignment = value;
            }
        }

        /// <summary>
        /// A freshly constructed ScaleDateTimeAutoAlignment serves as the default for comparison,
        /// so code is generated only when the current object differs from it. Whether an unchanged
        /// copy counts as equal depends on how ScaleDateTimeAutoAlignment implements Equals.
        /// </summary>
        private bool ShouldSerializeAutoAlignment()
        {
            ScaleDateTimeAutoAlignment DefaultAutoAlignment = new ScaleDateTimeAutoAlignment();
            bool bShould;

            bShould = (!DefaultAutoAlignment.Equals(_scaleImpl.AutoAlignment));

            return bShould;
        }

        /// <summary>
        /// Reset in the property grid assigns a new default instance instead of changing the
        /// current one, so after a reset ShouldSerializeAutoAlignment compares two default objects.
        /// </summary>
        private void ResetAutoAlignment()
        {
            _scaleImpl.AutoAlignment = new ScaleDateTimeAutoAlignment();
        }
 
        #endregion Property AutoAlignment

        #region LimitsVisibility

        //==========================================================
        // Legt fest, wie die Grenzen des Wertebereichs auf der Skala angezeigt werden.
        //==========================================================
        [Description("Legt fest, wie die Grenzen des Wertebereiches auf der Skala aufgeführt werden")]
        [DefaultValue(LimitsVisibilities.SpaceAvailable)]
        [Category("Appearance")]
        public LimitsVisibilities LimitsVisibility
        {
            get
            {
                return _scaleImpl.LimitsVisibility;
            }
            set
            {
                _scaleImpl.LimitsVisibility = value;
            }
        }

        #endregion LimitsVisibility Set-/Get-Functions

        #endregion

        #region Protected

        /// <summary>
        /// The cleanup runs whatever the value of disposing. Each field is set to null after use,
        /// so a second call skips both blocks and only reaches base.Dispose. Removing handlers with
        /// a new delegate works because delegates compare equal when they have the same target and
        /// method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_Label != null) 
            {
                _Label.ViewChanged -= new EventHandler(Label_ViewChanged);
                _Label.PropertyChanged -= new TextRegion.PropertyChangedHandler(Label_PropertyChanged);
                _Label.Dispose();
                _Label = null;
            }

            if (_scaleImpl != null)
            {
                // LayoutChanged is detached before the scale object is disposed, so no repaint
                // request can reach this control during or after that disposal.
                _scaleImpl.LayoutChanged -= new EventHandler(_scaleImpl_LayoutChanged);
                _scaleImpl.Dispose();
                _scaleImpl = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Beginnt eine Initialisierungsphase für das Steuerelement.
        /// </summary>
        protected override void OnBeginInit()
        { 
            // The scale object enters its init phase before the base class does, so property
            // values the designer assigns afterwards find it already in init mode.
            _scaleImpl.BeginInit();   

            base.OnBeginInit();            
        }
    
        /// <summary>
        /// Beendet die Initialisierungsphase für das Steuerelement.
        /// </summary>
        protected override void OnEndInit()
        {
            // m_bInitialized comes from ControlBase. Once it is true, neither the scale object's
            // EndInit nor base.OnEndInit runs again, so a repeated EndInit does nothing here.
            if (m_bInitialized == false)
            {
                _scaleImpl.EndInit();

                base.OnEndInit();
            }      
        }   
    
        /// <summary>
        /// Erzeugt einen Paint-Event.
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            // The scale starts with the whole client area. The label branch below may shrink it
            // before it is passed to OuterRect.
            Rectangle rctOuter = new Rectangle( 0, 0, this.Width, this.Height );
            Rectangle rectScaleLabel;
            rectScaleLabel = new Rectangle();

            //========================
            // Label zeichnen...
            //========================

            if (_Label.Text.Text != "")
            {
                // Only reached when the label text is not empty; otherwise the scale gets the full
                // area. Example: Height 200 and SizeRatio 0.2 give a label strip 40 high, and the
                // scale then gets Y 40 and Height 160.
                switch(_scaleImpl.Direction)
	            {
		            //==========================
		            case Direction.Up:
		            case Direction.Down:
			            // For Up and Down the label spans the full width at the top, with its
			            // height being SizeRatio times the control height, cast to int and so
			            // truncated.
			            rectScaleLabel.X = rctOuter.X;
			            rectScaleLabel.Y = rctOuter.Y;
			            rectScaleLabel.Width  = rctOuter.Width;
			            rectScaleLabel.Height = (int)(_Label.SizeRatio * rctOuter.Height);
			            //Rechteck für Lineal anpassen.
			            //von Außenansicht-Rectangle subtrahieren.
  			            rctOuter.Y = rectScaleLabel.Height;
			            // Setting Y to the label height works only because rctOuter started at Y
			            // 0. Shrinking the height by the same amount makes the label and the scale
			            // fill the control without overlap.
			            rctOuter.Height -= rectScaleLabel.Height;
			            break;
    
		            //==========================
		            case Direction.Right:
		            case Direction.Left:
			            // The Right and Left case computes the same rectangles as Up and Down, so
			            // the label sits at the top whatever the direction.
			            rectScaleLabel.Width  = rctOuter.Width;
			            rectScaleLabel.X = rctOuter.X;
			            rectScaleLabel.Y = rctOuter.Y;
			            rectScaleLabel.Height = (int)(_Label.SizeRatio * rctOuter.Height);
			            //top rectangle for ruler
			            //von Außenansicht-Rectangle subtrahieren.
			            rctOuter.Y = rectScaleLabel.Height;
			            rctOuter.Height -= rectScaleLabel.Height;
			            break;
	            }

                // The label's rectangle is set again on every paint, right before it is drawn, so
                // it follows resizes. After this, the scale receives whatever rectangle remains
                // through OuterRect.
                _Label.ClientRect = rectScaleLabel;
                _Label.Draw(g);
            }

            //============================
            // Skala zeichnen...
            //============================
            _scaleImpl.OuterRect = rctOuter;

            // Render the control.
            _scaleImpl.Draw(g);

            // base.OnPaint is called after the label and the scale are drawn, so handlers of the
            // Paint event draw on top of them.
            base.OnPaint(pe);
        }

        /// <summary>
        /// Wird bei Änderung der Hintergrundfarbe ausgeführt.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            // The scale object keeps its own copy of the back color, so it is updated before the
            // repaint is requested and before the base class raises BackColorChanged.
            _scaleImpl.BackColor = BackColor;

            Invalidate();

            base.OnBackColorChanged(e);
        }

        #endregion


        #region Privat
        #region Font externals

        /// <summary>
        /// Wird bei Änderung der Schriftart ausgeführt.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFontChanged(EventArgs e)
        {
            // The font is handed on to the scale object in the same way, before Invalidate and
            // before the base raises FontChanged.
            _scaleImpl.Font = Font;

            Invalidate();

            base.OnFontChanged(e);
        }

        #endregion Font externals

        protected override void OnPaddingChanged(EventArgs e)
        {
            // Unlike the font and back color handlers, this one calls the base class first. The
            // control's Padding then becomes the scale object's inner exclusion zone, and the
            // repaint is requested last.
            base.OnPaddingChanged(e);

            //Skalierung interne Auschlusszone
            _scaleImpl.Padding = Padding;

            Invalidate();
        }

        /// <summary>
        /// Wird aufgerufen, wenn sich das Layout verändert hat.
        /// </summary>
        /// <param name="e"></param>
        private void _scaleImpl_LayoutChanged(object sender, EventArgs e)
        {
            // This only asks for a repaint. The layout itself is applied during the next OnPaint,
            // when OuterRect is set and Draw is called.
            Invalidate();
        }

        //============================================================================================
        /// <summary>
        /// Wird bei einer Änderung am TextRegion-Objekt ausgeführt.
        /// </summary>
        /// <param name="e"></param>
        private void Label_ViewChanged(object sender, EventArgs e)
        {
            // Any visible change to the label only requests a repaint; its rectangle is recomputed
            // in OnPaint.
            Invalidate();
        }

        //============================================================================================
        /// <summary>
        /// Wird bei einer Änderung der Eigenschaften am TextRegion-Objekt ausgeführt.
        /// </summary>
        /// <param name="e"></param>
        private void Label_PropertyChanged(object sender, TextRegion.PropertyChangedEventArgs e)
        {
            // The event arguments are not looked at: every property change of the label causes a
            // full repaint.
            Invalidate();
        }

        #endregion Privat

    }   //--- class ScaleDateTime -

} //--- namespace MelveLor.Forms -----
