using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using MelveLor.Project;
using System.Drawing.Design;

namespace MelveLor.Forms.Printing
{
    /// <summary>
    /// Klasse, die als Basisklasse für Steuerelemente verwendet wird, die auf Druckseiten platziert werden sollen.
    /// </summary>
    [ToolboxItemFilter("MelveLor.Forms.Printing", ToolboxItemFilterType.Require)]
    [Designer("MelveLor.Forms.Printing.Design.PageElementDesigner, MelveLor.Embedded.Design, " +
                      "Version=6.4.0.0, Culture=neutral, " +
                      "PublicKeyToken=3d70d0e64510241c")]
    public class PageElement : Control, IPageElement, ISupportInitialize
    {
        #region Fields (8) 
        protected bool _bLoading;
        private Rectangle _pageBounds;
        protected float _dpi = 96;
        private BorderStyle _borderStyle = new BorderStyle();
        protected Color _foreColor = Color.Black;
        protected Color _backColor = Color.Transparent;
        protected string _text = "";
        protected Font _font = new Font("Tahoma", 8.25f, FontStyle.Regular);
        private float _scaleX = 1;
        private float _scaleY = 1;
        private PropertyBindingCollection _propertyBindings = new PropertyBindingCollection();
        private bool _visible = true;
        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Initialisiert eine neue Instanz der PageElement-Klasse.
        /// </summary>
        public PageElement()
            : base()
        {
            // User painting plus transparent back color lets the element draw only its border and
            // fill over the page.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            base.BackColor = Color.Transparent;

            //Graphicobjekt des Formulares abfragen, um horizonatle und 
            //vertikale Auflösung zu ermitteln.
            Graphics graphics = this.CreateGraphics();
            if (graphics != null)
            {
                // The screen's horizontal DPI is stored once and later used to convert pixel
                // bounds to printer units. The default of 96 is kept if no Graphics is available.
                this._dpi = graphics.DpiX;
                graphics.Dispose();
            }
            this._borderStyle.PropertyChanged += new PropertyChangedEventHandler(OnBorderStyle_PropertyChanged);
        }

        #endregion Constructors 

        #region Delegates and Events (0)

        // No events


        #endregion Delegates and Events 

        #region Methods (9) 

        /// <summary>
        /// Gibt Ressourcen frei.
        /// </summary>
        /// <param name="disposing">WAHR, um verwaltete und nicht verwaltete Ressourcen freizugeben; FALSCH, um nur nicht verwaltete Ressourcen freizugeben.</param>
        protected override void Dispose(bool disposing)
        {
            // The bindings are disposed on every call, including the finalizer path, not only when
            // disposing is true.
            this._propertyBindings.Dispose();
            base.Dispose(disposing);
        }


        /// <summary>
        /// Fungiert als Vorverarbeitungsmechanismus für dieses Steuerelemente und unterstützt seine Ausführung durch Container-Elemente.
        /// </summary>
        public void BeginInit()
        {
            this._bLoading = true;
            this.OnBeginInit();
        }

        /// <summary>
        /// Fungiert als Nachverarbeitungsmechanismus für dieses Steuerelement und unterstützt die Ausführung durch Container-Elemente.
        /// </summary>
        public void EndInit()
        {
            this._bLoading = false;
            this.OnEndInit();
        }

        /// <summary>
        /// Wird aufgerufen, wenn die Initialisierungsphase des Steuerelements beginnt.
        /// Wird von Basisklasse nicht implementiert.
        /// </summary>
        protected virtual void OnBeginInit()
        {
            
        }

        /// <summary>
        /// Wird aufgerufen, wenn die Initialisierungsphase des Steuerelements endet.
        /// </summary>
        protected virtual void OnEndInit()
        {
            // Bindings are only connected at runtime, so the designer never attaches to live data.
            if(ProjectInfo.IsInRunMode)
            {
                this._propertyBindings.Initialize(this);
            }
        }

        /// <summary>
        /// Ruft die Anfangswerte der Eigenschaften des Elements ab.
        /// </summary>
        public virtual void Initialize()
        {
            this._foreColor = this.ForeColor;
            this._backColor = this.BackColor;
            this._text = this.Text;
            // The font is cloned, so disposing or changing the control font later does not affect
            // the value stored for printing.
            this._font = (Font)this.Font.Clone();
        }

        /// <summary>
        /// Gibt den Rahmen der PageElement-Instanz aus.
        /// </summary>
        /// <param name="graphics">GDI+-Graphics-Element, das für alle Grafikvorgänge benutzt wird.</param>
        /// <param name="bounds">Begrenzungsrechteck für den Rahmen.</param>
        public virtual void RenderOnPage(Graphics graphics, Rectangle bounds)
        {
            // In design mode the fill is skipped; the transparent control background shows
            // instead.
            if (!ProjectInfo.IsInDesignMode && this._backColor != Color.Transparent && this._backColor != Color.Empty)
            {
                Brush back = new SolidBrush(this._backColor);
                graphics.FillRectangle(back, bounds);
                back.Dispose();
            }
            PageElement.DrawBorder(graphics, this.BorderStyle, bounds, this._foreColor);
        }

        #endregion Methods 

        #region Properties (9) 

        /// <summary>
        /// Ruft die Hintergrundfarbe des Steuerelements ab oder legt sie fest.
        /// </summary>
        /// <returns>Die Hintergrundfarbe des Steuerelements.
        /// Der Standardwert ist <see cref="Color" />.Transparent.</returns>
        [DefaultValue(typeof(Color), "Transparent")]
        [Description("Legt die Hintergrundfarbe im Steuerelement fest")]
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

        /// <summary>
        /// Ruft das Begrenzungsrechteck des Steuerelements in Druckereinheiten (1/100 inch) ab oder legt es fest.
        /// </summary>
        [Browsable(false)]
        [Description("")]
        public Rectangle PageBounds
        {
            get
            {
                return this._pageBounds;
            }
            set
            {
                this._pageBounds = value;
            }
        }

        /// <summary>
        /// Ruft den horizontalen Skalierungsfaktor der Druckvorlage ab oder legt ihn fest.
        /// </summary>
        [Browsable(false)]
        [Description("")]
        public float ScaleX
        {
            get
            {
                return this._scaleX;
            }
            set
            {
                this._scaleX = value;
            }
        }

        /// <summary>
        /// Ruft den vertikalen Skalierungsfaktor der Druckvorlage ab oder legt ihn fest.
        /// </summary>
        [Browsable(false)]
        [Description("")]
        public float ScaleY
        {
            get
            {
                return this._scaleY;
            }
            set
            {
                this._scaleY = value;
            }
        } 

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Mono paints the elements of a printer form that no form shows, too, while the page
            // prints on another thread with the same elements: only an element on a form paints.
            if (FindForm() == null) return;
            // Width-1 and Height-1 keep the right and bottom border lines inside the client area,
            // which would otherwise clip them.
            this.RenderOnPage(e.Graphics, new Rectangle(0, 0, this.Width-1, this.Height-1));
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, height, specified);

            //Auf dem Druckerobjekt wird die Koordinate in PrinterUnit angegeben
            //Drucker arbeiten mit 1/100 Inch. Umrechnen mit Resolution des Druckerobjektes.
            if ((specified & BoundsSpecified.X) == BoundsSpecified.X)
            {
                // Only the parts named in specified are converted, so a partial bounds change
                // keeps the other page coordinates. These are in 1/100 inch, based on the screen
                // DPI taken in the constructor.
                this._pageBounds.X = Internals.PrinterUnitHelper.PixelToPrinterUnit(x, this._dpi);
            }

            if ((specified & BoundsSpecified.Y) == BoundsSpecified.Y)
            {
                this._pageBounds.Y = Internals.PrinterUnitHelper.PixelToPrinterUnit(y, this._dpi);
            }

            if ((specified & BoundsSpecified.Width) == BoundsSpecified.Width)
            {
                this._pageBounds.Width = Internals.PrinterUnitHelper.PixelToPrinterUnit(width, this._dpi);
            }

            if ((specified & BoundsSpecified.Height) == BoundsSpecified.Height)
            {
                this._pageBounds.Height = Internals.PrinterUnitHelper.PixelToPrinterUnit(height, this._dpi);
            }
        }

        /// <summary>
        /// Ruft die Eigenschaftenwertbindungen für dieses Element ab.
        /// </summary>
        [Description("Bindet Eigenschaftenwerte an Laufzeitdaten")]
        [Category("MelveLor")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PropertyBindingCollection PropertyBindings
        {
            get
            {
                return this._propertyBindings;
            }
        }

        /// <summary>
        /// Definiert den DesignMode - Zustand für dieses Element.
        /// </summary>
        [Browsable(false)]
        [Description("")]
        public bool ProjectDesignMode
        {
            get
            {
                return ProjectInfo.IsInDesignMode;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Legt den Rahmen des Steuerelementes fest")]
	    [Category("Appearance")]
        public BorderStyle BorderStyle
        {
            get
            {
                return this._borderStyle;
            }
        }

        #region Static Methods (1) 
        public static void DrawBorder(Graphics g, BorderStyle borderStyle, Rectangle bounds, Color color)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }

            if (borderStyle == null)
            {
                throw new ArgumentNullException("borderStyle");
            }

            // The pen is one device unit wide in the given color; each edge is drawn independently
            // as its flag allows.
            Pen pen = new Pen(color);

            if (borderStyle.LeftVisible)
            {
                g.DrawLine(pen, bounds.Location.X, bounds.Location.Y, bounds.Left, bounds.Bottom);
            }

            if (borderStyle.TopVisible)
            {
                g.DrawLine(pen, bounds.Location.X, bounds.Location.Y, bounds.Right, bounds.Top);
            }

            if (borderStyle.RightVisible)
            {
                //Koordinaten der rechten Unterkante
                g.DrawLine(pen, bounds.Right, bounds.Top, bounds.Right, bounds.Bottom);
            }

            if (borderStyle.BottomVisible)
            {
                //Koordinaten der unteren Rechtskante
                g.DrawLine(pen, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
            }
            pen.Dispose();
        }
        #endregion Static Methods 
        private void OnBorderStyle_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change to a border flag repaints the element at design time and at runtime.
            this.Invalidate();
        }

        /// <summary>
        /// This hides Control.Visible. The stored value is what the page reads, and it can differ
        /// from base.Visible, which also depends on the parent.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this._visible;
            }
            set
            {
                this._visible = value;
                base.Visible = value;
            }
        }
        #endregion Properties 
    }
}
