/*
 * Holds the ruler and scale settings of a parent control for the designer's property grid, keeping
 * almost all state in a ScaleImpl built for that parent and forwarding each property to it. Change
 * notices reach subscribers through ViewChanged: ScaleImpl's LayoutChanged is relayed, and the
 * SizeRatio and Font setters raise it themselves. A FontChanged from the InternalFont object is
 * pushed through the Font setter. The private ShouldSerialize/Reset pairs tell the designer which
 * values differ from their defaults and how to restore them. BeginInit/EndInit bracket batch
 * loading, and Dispose detaches the handlers and disposes the ScaleImpl.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace MelveLor.Forms
{
	/// <summary>
	/// Provides the settings of ruler and scale
	/// </summary>
	[Serializable, TypeConverter(typeof (System.ComponentModel.ExpandableObjectConverter))]
	public class ControlScale : ISupportInitialize, IDisposable
	{
        /// <summary>
        /// Created once in the constructor and not replaced by any code in this class; nearly every
        /// property reads and writes through it, so it must exist before any property is used.
        /// </summary>
        internal Internals.ScaleImpl _scaleImpl;

		/// <summary>
		/// Occurs, when a value of a class property changes
		/// </summary>
		[Description("Wird ausgelöst, wenn sich eine Eigenschaft der Klasse geändert hat")]
		public event System.EventHandler ViewChanged;
		
		/// <summary>
		/// Property variable
		/// </summary>
		private double _SizeRatio=0.5;

		/// <summary>
		/// Kept only to hand to the ScaleImpl constructor; this class draws nothing with it.
		/// </summary>
		private System.Windows.Forms.Control _parent;


        /// <summary>
        /// Field initializers run before this body, so _internalFont already holds its initial
        /// object when the handler at the end is attached. The ScaleImpl is created before its
        /// event is subscribed, because the subscription needs the instance.
        /// </summary>
        internal ControlScale(System.Windows.Forms.Control parent)
		{
			_parent = parent;
            _scaleImpl = new Internals.ScaleImpl(_parent);
            _scaleImpl.LayoutChanged += new System.EventHandler(_scaleImpl_LayoutChanged);

            _internalFont.FontChanged += new EventHandler(_internalFont_FontChanged);
		}

        /// <summary>
        /// Removing a handler through a new delegate works because delegates with the same target
        /// and method compare equal. Only the ScaleImpl is disposed here, not the InternalFont
        /// object.
        /// </summary>
        public void Dispose()
        {
            _scaleImpl.LayoutChanged -= new System.EventHandler(_scaleImpl_LayoutChanged);
            _scaleImpl.Dispose();

            _internalFont.FontChanged -= new EventHandler(_internalFont_FontChanged);
        }

        /// <summary>
        /// Goes through the Font setter rather than straight to ScaleImpl, so ViewChanged is raised
        /// only when the new font differs from the current one.
        /// </summary>
        private void _internalFont_FontChanged(object sender, EventArgs e)
        {
            Font = _internalFont.GetFont();
        }		

		//
		// ToString
		//
		public override string ToString()
		{
			// An empty text means the collapsed entry of this expandable object in the property
			// grid shows no summary.
			return "";
		}
		//
		// PROPERTIES
		//
		[Description("Legt fest, wo der Einheitentext in der Skala angezeigt wird"), Category("Appearance")]
		public MelveLor.Forms.Internals.UnitLayouts UnitLayout
		{
			get
			{
				return _scaleImpl.UnitLayout;
			}

			set
			{
				_scaleImpl.UnitLayout = value;
			}
		}

		/// <summary>
		/// Designer convention: the property is written to generated code only while it differs
		/// from AtMaxValue, and the matching Reset method restores that value. The later pairs
		/// follow the same pattern with their own defaults.
		/// </summary>
		private bool ShouldSerializeUnitLayout()
		{
			return _scaleImpl.UnitLayout != MelveLor.Forms.Internals.UnitLayouts.AtMaxValue;
		}

		private void ResetUnitLayout()
		{
            UnitLayout = Internals.UnitLayouts.AtMaxValue;
		}


		[Description("Legt das Aussehen des Bereiches fest, der den Einheitentext darstellt")
		, Category("Appearance")
		, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public TextRegion Unit
		{
			get
			{
				return _scaleImpl.Unit;
			}
		}


		[Description("Legt fest, wie die Grenzen des Wertebereiches auf der Skala aufgeführt werden"), Category("Appearance")]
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

		/// <summary>
		/// Default is SpaceAvailable; any other value is serialized.
		/// </summary>
		private bool ShouldSerializeLimitsVisibility()
		{
			return _scaleImpl.LimitsVisibility != MelveLor.Forms.LimitsVisibilities.SpaceAvailable;
		}

		private void ResetLimitsVisibility()
		{
            LimitsVisibility = LimitsVisibilities.SpaceAvailable;
		}

		[Description("Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt"), Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Internals.ScaleAutoAlignment AutoAlignment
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
		/// Serialized only when the current object is not Equal to a newly constructed
		/// ScaleAutoAlignment, so the default is whatever that constructor produces.
		/// </summary>
		private bool ShouldSerializeAutoAlignment()
		{
            return !(new Internals.ScaleAutoAlignment()).Equals(_scaleImpl.AutoAlignment);
		}

		/// <summary>
		/// Assigns a new default instance instead of changing fields of the existing one.
		/// </summary>
		private void ResetAutoAlignment()
		{
            _scaleImpl.AutoAlignment = new Internals.ScaleAutoAlignment();
		}

		[Description("Legt die Größe der Skala im Steuerelement fest"), Category("Appearance"), DefaultValue(0.5)]
		public double SizeRatio
		{
			get
			{
				return _SizeRatio;
			}
			// Only values strictly between 0 and 1 are stored, yet ViewChanged fires for any value
			// different from the stored one. Example: with 0.5 stored, setting 1.5 leaves 0.5 in
			// place but still raises the event; setting 0.5 again raises nothing. Both 0 and 1 are
			// rejected.
			set
			{
				if (_SizeRatio != value)
				{
                    if (value > 0 && value < 1)
                    {
                        _SizeRatio = value;
                    }
					
                    FireViewChanged();
				}

			}
		}

		/// <summary>
		/// Unlike SizeRatio, this value is neither checked nor does it raise an event here; any
		/// range check or notice comes from ScaleImpl.
		/// </summary>
		[Description("Legt das Größenverhältnis zwischen Rasterlinien und Skalenwerten fest"), Category("Appearance"), DefaultValue(0.5)]
		public double ScaleSizeRatio
		{
			get
			{
				return _scaleImpl.ScaleSizeRatio;
			}

			set
			{
                _scaleImpl.ScaleSizeRatio = value;
			}

		}

		[Description("Legt die Anordnung von Skala und Skalenwerten fest"), Category("Appearance"), DefaultValue(Forms.ScalePositions.Primary), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ScalePositions Position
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

        [Description("Legt die Breite der Skalenlinien des Hauptrasters fest"), Category("Appearance"), DefaultValue(1)]
        public int LineWidthMajor
        {
            get
            {
                return _scaleImpl.LineWidthMajor;
            }
            set
            {
                _scaleImpl.LineWidthMajor = value;
            }
        }

        [Description("Legt die Breite der Skalenlinien des Unterrasters fest"), Category("Appearance"), DefaultValue(1)]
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

		[Description("Legt die Schriftart für die Skalenwerte fest")]
		public Font Font
		{
			get
			{
                return _scaleImpl.Font;
			}
			// The comparison skips redundant notices: assigning an equal font changes nothing and
			// raises no ViewChanged.
			set
			{
                if (!_scaleImpl.Font.Equals(value))
				{
                    _scaleImpl.Font = value;
					FireViewChanged();
				}
			}
		}

        /// <summary>
        /// Hidden from the property grid and from designer serialization, so it only travels in
        /// code that sets it directly.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Forms.Internals.InternalFont InternalFont
        {
            get { return _internalFont; }
            set { _internalFont = value; }
        }
        private Forms.Internals.InternalFont _internalFont = new Forms.Internals.InternalFont();

        [Description("Legt die Farbe des Lineals und der Skalenstriche fest"), Category("Appearance"), DefaultValue(typeof(System.Drawing.Color), "ControlText"), Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public Color ForeColorRuler
		{
			get
			{
                return _scaleImpl.ForeColorRuler;
			}
			set
			{
                _scaleImpl.ForeColorRuler = value;
			}
		}

		[Description("Legt die Farbe der Skalenwerte fest"), Category("Appearance"), DefaultValue(typeof(System.Drawing.Color), "ControlText"), Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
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

		[System.ComponentModel.Description("Legt fest, welche Bestandteile der Skala gezeichnet werden")]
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

		private bool ShouldSerializeRulerType()
		{
			return _scaleImpl.RulerType != RulerType.Complete;
		}

		private void ResetRulerType()
		{
			this.RulerType = RulerType.Complete;
		}

		[Description("Legt fest, welche Bestandteile im Steuerelement dargestellt werden")]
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

		private bool ShouldSerializeDisplay()
		{
			return _scaleImpl.Display != ScaleDisplay.Both;
		}

		private void ResetDisplay()
		{
            Display = ScaleDisplay.Both;
		}

        [Description("Legt fest, ob die Skala im Steuerelement sichtbar sein soll"), DefaultValue(true)]
        public bool Visible
        {
            get
            {
                return _scaleImpl.Visible;
            }
            set
            {
                _scaleImpl.Visible = value;
            }
        }   

        /// <summary>
        /// <b>Obsolete: </b>Property has no function anymore.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		[Obsolete("Property has no function anymore. 'VWItem.DecPoint' is used instead.")]
		public int DecPoint
		{
			// Always reports 0 and ignores writes, so old code that sets it still compiles and
			// runs without effect.
			get { return 0; }
			set { }
		}


		[Description("Gibt die Schrittweite der Skalenlinien des Hauptrasters an")]
		public double RulerMajorAlign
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

		/// <summary>
		/// While automatic alignment is enabled the step is not serialized at all. Example: auto on
		/// with a step of 25 writes nothing; auto off with 25 writes it; auto off with 20 writes
		/// nothing because 20 is the default.
		/// </summary>
		private bool ShouldSerializeRulerMajorAlign()
		{
			return (!_scaleImpl.AutoAlignment.Enabled) && (_scaleImpl.RulerMajorAlign != 20.0);
		}

		private void ResetRulerMajorAlign()
		{
            RulerMajorAlign = 20;
		}


		[Description("Gibt die Schrittweite der Skalenwerte an")]
		public double ScaleAlign
		{
			get
			{
                return _scaleImpl.ScaleAlign;
			}

			set
			{
                _scaleImpl.ScaleAlign = value;
			}
		}

		/// <summary>
		/// Same rule as the major ruler step: default 20, skipped while automatic alignment is
		/// enabled.
		/// </summary>
		private bool ShouldSerializeScaleAlign()
		{
			return (!_scaleImpl.AutoAlignment.Enabled) && (_scaleImpl.ScaleAlign != 20.0);
		}

		private void ResetScaleAlign()
		{
            ScaleAlign = 20;
		}


		[Description("Gibt die Schrittweite der Skalenlinien des Unterrasters an")]
		public double RulerMinorAlign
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

		/// <summary>
		/// Same rule with a default of 10, matching the value ResetRulerMinorAlign assigns.
		/// </summary>
		private bool ShouldSerializeRulerMinorAlign()
		{
			return (!_scaleImpl.AutoAlignment.Enabled) && (_scaleImpl.RulerMinorAlign != 10.0);
		}

		private void ResetRulerMinorAlign()
		{
            RulerMinorAlign = 10;
		}

		[Description("Legt fest, ob ein Pfeil am Ende des Lineals angezeigt wird"), DefaultValue(false)]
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

		[Description("Legt die Größe des Pfeils am Ende des Lineals fest"), DefaultValue(11)]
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

		[Description("Legt die Ausrichtung der Skalenwerte in der Skala fest"), DefaultValue(typeof(System.Windows.Forms.HorizontalAlignment), "Right")]
		public HorizontalAlignment TextAlign
		{
			get
			{
                return _scaleImpl.TextAlign;
			}
			set
			{
                _scaleImpl.TextAlign = value;
			}
		}

		/// <summary>
		/// Internal and hidden, so only code in this assembly reads or sets it.
		/// </summary>
		[Browsable(false), DefaultValue(0.0)]
		internal double OtherScaleAt
		{
			get
			{
                return _scaleImpl.OtherScaleAt;
			}

			set
			{
                _scaleImpl.OtherScaleAt = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal bool IsXYScale
		{
			get
			{
                return _scaleImpl.IsXYScale;
			}

			set
			{
                _scaleImpl.IsXYScale = value;
			}
		}

		[Description("Legt fest, ob die Skalenaufteilung logarithmisch oder linear eingeteilt werden soll")
		, Category("Behavior")
		, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public Internals.LogarithmProperties Logarithm
		{
			get
			{
                return _scaleImpl.Logarithm;
			}
			set
			{
                _scaleImpl.Logarithm = value;
			}
		}

        /// <summary>
        /// Like AutoAlignment, the default is defined by a newly constructed LogarithmProperties,
        /// compared with Equals.
        /// </summary>
        private bool ShouldSerializeLogarithm()
        {
            return !(new Internals.LogarithmProperties()).Equals(_scaleImpl.Logarithm);
		}

        private void ResetLogarithm()
        {
            _scaleImpl.Logarithm = new Internals.LogarithmProperties();
        }

        [Category("Appearance")]
        public Format Format
        {
            get
            {
                return _scaleImpl.Format;
            }
            set
            {
                _scaleImpl.Format = value;
            }
        }

        /// <summary>
        /// Default is Format.Number; only other formats are written by the designer.
        /// </summary>
        private bool ShouldSerializeFormat()
        {
            return _scaleImpl.Format != Format.Number;
        }

        private void ResetFormat()
        {
            Format = Format.Number;
        }

        /// <summary>
        /// Relays ScaleImpl layout changes so subscribers listen to a single ViewChanged instead of
        /// reaching into ScaleImpl.
        /// </summary>
        private void _scaleImpl_LayoutChanged(object sender, EventArgs e)
        {
            FireViewChanged();
        }

		/// <summary>
		/// Fires ViewChanged
		/// </summary>
		private void FireViewChanged()
		{
			// With no subscribers the delegate is null and nothing is invoked; a new EventArgs is
			// created on each call.
			if (ViewChanged != null)
				ViewChanged(this, new System.EventArgs());
		}

        /// <summary>
        /// ISupportInitialize entry point used by the designer before a batch of property
        /// assignments; ScaleImpl is told first, then its Unit text region.
        /// </summary>
        public void BeginInit()
        {
            _scaleImpl.BeginInit();
            _scaleImpl.Unit.OnBeginInit();
        }

        /// <summary>
        /// Closes the batch in the same order as BeginInit: ScaleImpl first, then the Unit text
        /// region.
        /// </summary>
        public void EndInit()
        {
            _scaleImpl.EndInit();
			_scaleImpl.Unit.OnEndInit();
        }
	}
}
