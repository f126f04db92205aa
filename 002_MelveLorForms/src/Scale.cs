/*
 * Draws a scale made of a ruler, tick marks, values and unit text, with an optional label band
 * above it. Nearly every property, and the font, back color, padding and drawing, are passed to
 * one ScaleImpl instance. The control owns the label and the two AnalogValue limit objects. A
 * Change on either limit goes into _scaleImpl and is raised again as MinValueChange or
 * MaxValueChange, and LimitsChanged from _scaleImpl copies both limits back. CalculateRects splits
 * the area between label and scale on EndInit, on resize and on every label property change.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using MelveLor.DataAccess;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms
{
	/// <summary>
	/// Steuerelement, das eine Skala darstellt
	/// </summary>
	[DesignerAttribute("MelveLor.Forms.Design.ScaleDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	[DescriptionAttribute("Steuerelement, das eine Skala darstellt")]
	public class Scale : ControlBase
	{

		#region Private Fields

		/// <summary>
		/// Holds the state that most public properties read and write. It is created in the
		/// constructor and disposed together with the control.
		/// </summary>
		ScaleImpl _scaleImpl;
		/// <summary>
		/// The name last assigned to UnitClass, kept apart from the resolved class because the
		/// lookup can yield null. UseUnitText then shows this raw name as the unit text.
		/// </summary>
		string _unitClassName = "";
		bool _useUnitText;
		/// <summary>
		/// The limit objects exposed as MinValue and MaxValue. Their Change events feed _scaleImpl,
		/// and LimitsChanged writes the limits back into them.
		/// </summary>
		private AnalogValue _MinValue = new AnalogValue();
		private AnalogValue _MaxValue = new AnalogValue();
		/// <summary>
		/// The label is kept outside _scaleImpl. CalculateRects reserves a band for it at the top
		/// of the control.
		/// </summary>
		private TextRegion _Label = null;

		#endregion Private Fields
		#region Events
		
		/// <summary>
		/// Wird ausgelöst, wenn sich der maximal anzuzeigende Wert (Eigenschaft 'MaxValue') ändert
		/// </summary> 
		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn sich der maximal anzuzeigende Wert (Eigenschaft 'MaxValue') ändert")]
		public event AnalogValueChangeEventHandler MaxValueChange;

		/// <summary>
		/// Wird ausgelöst, wenn sich der minimal anzuzeigende Wert (Eigenschaft 'MinValue') ändert
		/// </summary> 
		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn sich der minimal anzuzeigende Wert (Eigenschaft 'MinValue') ändert")]
		public event AnalogValueChangeEventHandler MinValueChange;

		#endregion Events

		public Scale()
		{
			_scaleImpl = new ScaleImpl(this);
			// VT_R8 is the VARIANT type for an 8-byte floating point value, so the scale handles
			// its values as doubles.
			_scaleImpl.ItemDataType = DataTypes.VT_R8;			
			
			// The control paints itself entirely in WM_PAINT into a double buffer and repaints on
			// every resize. It is not selectable, so it never takes focus.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Selectable, false);

			_MaxValue.Change += new AnalogValueChangeEventHandler(OnChangeEventMax);
			_MinValue.Change += new AnalogValueChangeEventHandler(OnChangeEventMin);

			_Label = new TextRegion();
			_Label.ViewChanged += new EventHandler(Label_ViewChanged);
			_Label.PropertyChanged += new TextRegion.PropertyChangedHandler(Label_PropertyChanged);

			// These two events are how _scaleImpl reports back to the control. They are removed
			// again in Dispose.
			_scaleImpl.LimitsChanged += new System.ComponentModel.PropertyChangedEventHandler(_scaleImpl_LimitsChanged);
			_scaleImpl.LayoutChanged += new EventHandler(_scaleImpl_LayoutChanged);
		}

		#region Properties

		[Category("Appearance")]
		[Description("Legt fest, wo der Einheitentext in der Skala angezeigt wird")]
		public UnitLayouts UnitLayout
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
		/// For this and the other ShouldSerialize/Reset pairs below, the designer writes the
		/// property only when it differs from the value that Reset restores. Here that value is
		/// AtMaxValue.
		/// </summary>
		private bool ShouldSerializeUnitLayout()
		{
			return (_scaleImpl.UnitLayout != UnitLayouts.AtMaxValue);
		}

		private void ResetUnitLayout()
		{
			this.UnitLayout = UnitLayouts.AtMaxValue;
		}


		[Category("Appearance")]
		[Description("Legt das Aussehen des Bereiches fest, der den Einheitentext darstellt")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextRegion Unit
		{
			get
			{
				return _scaleImpl.Unit;
			}
		}

		[Category("Behavior")]
		[Description("Legt den Namen der Einheitenklassendefinition fest, die eine Einheitenumschaltung definiert")]
		[Editor("MelveLor.DataAccess.Design.UnitClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[DefaultValue("")]
		public string UnitClass
		{
			get
			{
				return _unitClassName;
			}
			set
			{
				// An unchanged name returns early, so the unit class is not looked up again and
				// the unit text is left alone.
				if(_unitClassName != value)
				{
					_unitClassName = value;

					// UnitClass zuweisen
					_scaleImpl.UnitClass = MelveLor.DataAccess.UnitClass.GetDisplayUnitClass(_unitClassName);

					// The unit text comes from the resolved class only while UseUnitText is on. If
					// the lookup yields null or the option is off, ExternalText is cleared.
					if(_scaleImpl.UnitClass != null && _useUnitText == true)
					{
						// Text von Unitklasse übernehmen
						_scaleImpl.Unit.ExternalText = _scaleImpl.UnitClass.UnitName;
					}
					else
					{
						// Text löschen
						_scaleImpl.Unit.ExternalText = null;
					}
				}
			}
		}

		[Category("Appearance")]
		[Description("Legt fest, ob als Einheitentext der Text der aktiven Einheitenumrechnung angezeigt werden soll")]
		[DefaultValue(false)]
		public bool UseUnitText
		{
			get
			{
				return _useUnitText;
			}
			set
			{
				if(_useUnitText != value)
				{
					_useUnitText = value;

					// Turning the option off clears the text. Turning it on shows the resolved
					// class's UnitName, or the raw UnitClass string when no class was resolved.
					if(_useUnitText == false)
					{
						_scaleImpl.Unit.ExternalText = null;
					}
					else
					{
						if(_scaleImpl.Unit != null && _scaleImpl.UnitClass != null)
						{
							_scaleImpl.Unit.ExternalText = _scaleImpl.UnitClass.UnitName;
						}
						else
						{
							_scaleImpl.Unit.ExternalText = _unitClassName;
						}
					}
				}
			}
		}

		[Category("Appearance")]
		[Description("Legt das Größenverhältnis zwischen Rasterlinien und Skalenwerten fest")]
		[DefaultValue((double)0.3)] 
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

		[Category("Appearance")]
		[Description("Legt die Ausrichtung der Skalenwerte im Steuerelement fest")]
		[DefaultValue(HorizontalAlignment.Right)] 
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

		[Category("Appearance")]
		[Description("Ermöglicht die Darstellung eines Textes im Steuerelement")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextRegion Label
		{
			get
			{ 
				return _Label;
			}
		}

		[Category("Appearance")]
		[Description("Legt die Breite der Skalenlinien des Hauptrasters fest")]
		[DefaultValue((int)1)] 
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

		[Category("Appearance")]
		[Description("Legt die Breite der Skalenlinien des Unterrasters fest")]
		[DefaultValue((int)1)] 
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

		[Category("Behavior")]
		[Description("Legt den minimalen Skalenwert fest")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AnalogValue MinValue
		{
			get
			{
				return this._MinValue;
			}
		}

		[Category("Behavior")]
		[Description("Legt den maximalen Skalenwert fest")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AnalogValue MaxValue
		{
			get
			{
				return this._MaxValue;
			}
		}

		[Description("Legt die Farbe des Lineals und der Skalenstriche fest")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Category("Appearance")]
		[DefaultValue( typeof(Color), "ControlText")]
		public Color ForeColorRuler
		{
			get
			{
				return _scaleImpl.ForeColorRuler;
			}
			set
			{
				_scaleImpl.ForeColorRuler = value;
				return;
			}
		}

		[Description("Legt die Farbe der Skalenwerte fest")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Category("Appearance")]
		[DefaultValue( typeof(Color), "ControlText")]
		public Color ForeColorScale
		{
			get
			{
				return _scaleImpl.ForeColorScale;
			}
			set
			{
				_scaleImpl.ForeColorScale = value;
				return;
			}
		}

		[Category("Appearance")]
		[Description("Legt fest, welche Bestandteile der Skala gezeichnet werden")]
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
			return (_scaleImpl.RulerType != MelveLor.Forms.RulerType.Complete);
		}

		private void ResetRulerType()
		{
			this.RulerType = MelveLor.Forms.RulerType.Complete;
		}

		[Category("Appearance")]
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
			return (_scaleImpl.Display != ScaleDisplay.Both);
		}

		private void ResetDisplay()
		{
			Display = ScaleDisplay.Both;
		}

		[Category("Appearance")]
		[Description("Legt die Ausrichtung des Steuerelementes fest")]
		public Direction Direction
		{
			get
			{
				return _scaleImpl.Direction;
			}
			set
			{
				_scaleImpl.Direction = value;
			}
		}

		private bool ShouldSerializeDirection()
		{
			return (_scaleImpl.Direction != MelveLor.Forms.Direction.Up);
		}

		private void ResetDirection()
		{
			this.Direction = MelveLor.Forms.Direction.Up;
		}

		[Category("Appearance")]
		[Description("Legt die Anordnung von Skala und Skalenwerten fest")]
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

		private bool ShouldSerializeScalePosition()
		{
			return (_scaleImpl.Position != ScalePositions.Primary);
		}

		private void ResetScalePosition()
		{
			ScalePosition = ScalePositions.Primary;
		}

		[Category("Appearance")]
		[Description("Legt die Anzahl der Nachkommastellen fest oder verschiebt ganzzahlige Werte um die angegebene Anzahl von Dezimalstellen")]
		[DefaultValue((int)0)]
		public int DecPoint
		{
			get
			{
				return _scaleImpl.ItemDecPoint;
			}
			set
			{
				_scaleImpl.ItemDecPoint = value;
			}
		}

		[Category("Appearance")]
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

		private bool ShouldSerializeRulerMajorAlign()
		{
			// While AutoAlignment is enabled this step is never written, whatever its value.
			// Otherwise it is written when it differs from 20.0. The same rule holds for
			// ScaleAlign (20.0) and RulerMinorAlign (10.0) below.
			return (_scaleImpl.AutoAlignment.Enabled == false) && (_scaleImpl.RulerMajorAlign != 20.0);
		}

		private void ResetRulerMajorAlign()
		{
			RulerMajorAlign = 20.0;
		}

		[Category("Appearance")]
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

		private bool ShouldSerializeScaleAlign()
		{
			return (_scaleImpl.AutoAlignment.Enabled == false) && (_scaleImpl.ScaleAlign != 20.0);
		}

		private void ResetScaleAlign()
		{
			ScaleAlign = 20.0;
		}

		[Category("Appearance")]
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

		private bool ShouldSerializeRulerMinorAlign()
		{
			return (_scaleImpl.AutoAlignment.Enabled == false) && (_scaleImpl.RulerMinorAlign != 10.0);
		}

		private void ResetRulerMinorAlign()
		{
			RulerMinorAlign = 10.0;
		}

		[Category("Appearance")]
		[Description("Legt fest, ob ein Pfeil am Ende des Lineals angezeigt wird")]
		[DefaultValue((bool)false)]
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

		[Category("Appearance")]
		[Description("Legt die Größe des Pfeils am Ende des Lineals fest")]
		[DefaultValue((int)11)]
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

		[Category("Appearance")]
		[Description("Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ScaleAutoAlignment AutoAlignment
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

		private bool ShouldSerializeAutoAlignment()
		{
			// A freshly created instance serves as the default. The property is written whenever
			// Equals reports a difference from it.
			return (new ScaleAutoAlignment().Equals(_scaleImpl.AutoAlignment) == false);
		}

		private void ResetAutoAlignment()
		{
			// Reset assigns a new instance instead of changing the current object.
			_scaleImpl.AutoAlignment = new ScaleAutoAlignment();
		}

		[Category("Appearance")]
		[Description("Legt fest, wie die Grenzen des Wertebereiches auf der Skala aufgeführt werden")]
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

		private bool ShouldSerializeLimitsVisibility()
		{
			return (_scaleImpl.LimitsVisibility != LimitsVisibilities.SpaceAvailable);
		}
		private void ResetLimitsVisibility()
		{
			LimitsVisibility = LimitsVisibilities.SpaceAvailable;
		}

		[Category("Layout")]
		[Description("Legt fest, ob der Bereich der Skalenwerte automatisch vergrößert wird, damit alle Zahlen sichtbar sind")]
		[DefaultValue(true)]
		public bool AutoLayout
		{
			get
			{
				return _scaleImpl.AutoLayout;
			}
			set
			{				
				_scaleImpl.AutoLayout = value;
			}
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

		private bool ShouldSerializeFormat()
		{
			return (_scaleImpl.Format != Format.Number);
		}
		private void ResetFormat()
		{
			this.Format = Format.Number;
		}

		[Category("Behavior")]
		[Description("Legt fest, ob die Skalenaufteilung logarithmisch oder linear eingeteilt werden soll")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LogarithmProperties Logarithm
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

		private bool ShouldSerializeLogarithm()
		{
			// This works like AutoAlignment: it compares with a new LogarithmProperties, and Reset
			// assigns a new one.
			return (new LogarithmProperties().Equals(_scaleImpl.Logarithm) == false);
		}
		private void ResetLogarithm()
		{
			_scaleImpl.Logarithm = new LogarithmProperties();
		}

		#endregion Properties
		#region Protected / Internal Methods

        /// <summary>
        /// Handlers are removed before the owned objects are disposed, so nothing those objects
        /// raise during disposal reaches this control. Removing with a new delegate works because
        /// delegates compare equal by target and method.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			_MaxValue.Change -= new AnalogValueChangeEventHandler(OnChangeEventMax);
			_MinValue.Change -= new AnalogValueChangeEventHandler(OnChangeEventMin); 
			_Label.ViewChanged -= new EventHandler(Label_ViewChanged);
			_Label.PropertyChanged -= new TextRegion.PropertyChangedHandler(Label_PropertyChanged);

			_scaleImpl.LimitsChanged -= new System.ComponentModel.PropertyChangedEventHandler(_scaleImpl_LimitsChanged);
			_scaleImpl.LayoutChanged -= new EventHandler(_scaleImpl_LayoutChanged);

			this._MaxValue.Dispose();
			this._MinValue.Dispose();
			this._Label.Dispose();
			this._scaleImpl.Dispose();

			base.Dispose(disposing);
		}

		protected override void OnBeginInit()
		{
			base.OnBeginInit();
			// _scaleImpl is put into init mode after the base, and in OnEndInit it leaves init
			// mode before the base, so its init phase lies inside the control's own.
			_scaleImpl.BeginInit();
		}
		protected override void OnEndInit()
		{
			// The rectangles are computed before _scaleImpl.EndInit, so _scaleImpl leaves init
			// mode already holding the final OuterRect.
			CalculateRects();
			_scaleImpl.EndInit();
			base.OnEndInit();
		}

		/// <summary>
		/// Splits the control area into a label band and the scale area, which goes to
		/// _scaleImpl.OuterRect. If the label's display text is null or empty, the scale gets the
		/// whole control and the label's ClientRect keeps its previous value.
		/// </summary>
		private void CalculateRects()
		{
			Rectangle outer = new Rectangle(0,0,this.Width,this.Height);
			Rectangle text = new Rectangle();

			if(string.IsNullOrEmpty(_Label.Text.DisplayText) == false)
			{
				// Both branches do the same thing: the label band takes the full width at the top
				// in every direction. For example, at 200 by 100 with SizeRatio 0.25, the label
				// gets (0,0,200,25) and the scale gets (0,25,200,75). The int cast truncates, so
				// 0.25 of 102 gives 25.
				switch(_scaleImpl.Direction)
				{
					case Direction.Up:
					case Direction.Down:
						text.X = outer.X;
						text.Y = outer.Y;
						text.Width = outer.Width;
						text.Height = (int) (this._Label.SizeRatio * outer.Height);
						outer.Y = text.Height;
						outer.Height -= text.Height;
						break;
					case Direction.Right:
					case Direction.Left:
						text.Width = outer.Width;
						text.X = outer.X;
						text.Y = outer.Y;
						text.Height = (int) (this._Label.SizeRatio * outer.Height);
						outer.Y = text.Height;
						outer.Height -= text.Height;
						break;
				}
				this._Label.ClientRect = text;
			}

			this._scaleImpl.OuterRect = outer;
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics gc = pe.Graphics;
			
			// The label is drawn first and the scale second, both on the same Graphics.
			// base.OnPaint comes last, so Paint event handlers draw over both.
			if(_Label.IsVisible == true)
			{
				_Label.Draw(gc);
			}
			_scaleImpl.Draw(gc);
			base.OnPaint(pe);
		}

		protected override void OnResize(System.EventArgs e)
		{
			// The rectangles are recalculated before the base raises Resize, so handlers already
			// see the new split. ResizeRedraw triggers the repaint.
			CalculateRects();
			base.OnResize(e);
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			// The new color is copied into _scaleImpl and a repaint is requested explicitly.
			this._scaleImpl.BackColor = BackColor;
			Invalidate();
			base.OnBackColorChanged(e);
		}
		protected override void OnFontChanged(EventArgs e)
		{
			this._scaleImpl.Font = this.Font;
			base.OnFontChanged(e);
		}

		protected virtual void OnChangeEventMin(object sender, AnalogValueChangeEventArgs e)
		{
			// The value goes into _scaleImpl before MinValueChange is raised, so subscribers see
			// the scale already updated. A derived override replaces this unless it calls the
			// base.
			_scaleImpl.MinValue = e.Value;
			if (MinValueChange != null)
			{
				MinValueChange(this, e);
			}
		}

		protected virtual void OnChangeEventMax(object sender, AnalogValueChangeEventArgs e)
		{
			// This works like the minimum: _scaleImpl first, then MaxValueChange with the same
			// arguments.
			_scaleImpl.MaxValue = e.Value;
			if (MaxValueChange != null)
			{
				MaxValueChange(this, e);
			}
		}

		protected override void OnPaddingChanged(EventArgs e)
		{
			base.OnPaddingChanged (e);
			// The padding is copied after the base handling. Nothing here recomputes the layout or
			// repaints.
			this._scaleImpl.Padding = this.Padding;
		}

		#endregion Protected / Internal Methods
		#region Private Methods

		private void Label_ViewChanged(object sender, EventArgs e)
		{
			// A view change of the label only needs a repaint, not a new layout.
			Invalidate();
		}

		private void Label_PropertyChanged(object sender, TextRegion.PropertyChangedEventArgs e)
		{
			// A label property change can alter its text or SizeRatio, and so the split of the
			// area. Layout is therefore recomputed before the repaint.
			CalculateRects();
			Invalidate();
		}

		private void _scaleImpl_LimitsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{						
			// The limits are copied back, maximum first. Any Change these assignments raise runs
			// OnChangeEventMax or OnChangeEventMin. Those write the value into _scaleImpl again
			// and raise the public events.
			this._MaxValue.Value = _scaleImpl.MaxValue;
			this._MinValue.Value = _scaleImpl.MinValue;
		}

		private void _scaleImpl_LayoutChanged(object sender, EventArgs e)
		{
			// A layout change inside _scaleImpl only needs a repaint here, because the outer
			// rectangles do not change.
			Invalidate();
		}

		#endregion Private Methods

	}
}
