/*
 * Holds the text, font, colors, border, alignment and visibility of one rectangular text area and
 * paints it into a Graphics; the owning control sets its geometry. Setters for appearance
 * properties raise the internal PropertyChanged with a TextRegionProperties value first and then
 * the public ViewChanged. The owner can use that value to tell a layout change from a repaint-only
 * change. Text comes from a LocalizedText whose change events are forwarded the same way. A
 * language switch re-resolves the font from the font class. Font-class resolution waits until
 * OnEndInit clears the loading flag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

using MelveLor.Forms.Internals;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms.Printing {
	/// <summary>
	/// Listed as an expandable node in a property grid, so its public properties are edited as a
	/// nested group of the owning control.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class TextRegion {
		private Font m_Font;
		private Rectangle m_rcClient;
		/// <summary>
		/// Read by IsVisible; only the Never and Always values override the text-based rule.
		/// </summary>
		private Visibilities _Visibility;
		private LocalizedText m_Text = new LocalizedText();
		private LocalizedFont m_LocalizedFont = new LocalizedFont();
		private Color m_BackColor = Color.Transparent;
		private Color m_ForeColor = SystemColors.ControlText;
		private HorizontalAlignment m_eAlign = HorizontalAlignment.Center;
		private BorderStyle m_Border = new BorderStyle();
		/// <summary>
		/// Share of the owner's inner height or width this region takes; the setter clamps it to
		/// 0.0 through 1.0.
		/// </summary>
		private double m_dblSizeRatio = 0.5;
		/// <summary>
		/// Starts true so that setting FontClass while properties are being loaded only stores the
		/// class name; OnEndInit clears it and resolves the font once.
		/// </summary>
		private bool m_bLoading = true;
		private InternalFont _internalFont = new InternalFont();
		/// <summary>
		/// Points to the same object as _internalFont whenever the InternalFont setter is used.
		/// </summary>
		internal InternalFont _Font = new InternalFont();

		[Description("Wird ausgelöst, wenn sich die Anzeige ändert")]
		public event EventHandler ViewChanged;

		/// <summary>
		/// Carries which property changed, so a subscriber can decide whether a relayout is needed
		/// or only a repaint.
		/// </summary>
		internal event PropertyChangedHandler PropertyChanged;

		/// <summary>
		/// Subscribes to text changes so edits and language switches reach the region's own events.
		/// It also hooks the internal font's FontChanged, which replaces Font.
		/// </summary>
		public TextRegion()
		{
			m_Text.TextChange += new TextChangeHandler(OnTextChange);
			m_Font = CtrlPaint.DefaultFont;
			_internalFont.FontChanged += new EventHandler(_internalFont_FontChanged);
		}

		/// <summary>
		/// Goes through the Font setter, so both PropertyChanged and ViewChanged fire.
		/// </summary>
		private void _internalFont_FontChanged(object sender, EventArgs e)
		{
			Font = _internalFont.GetFont();
		}

		public override string ToString()
		{
			return m_Text.DisplayText;
		}

		/// <summary>
		/// Must run after all properties are loaded. Until then a FontClass assigned during loading
		/// has not been applied.
		/// </summary>
		public virtual void OnEndInit()
		{
			m_bLoading = false;
			UpdateFont();
		}

		/// <summary>
		/// Disposes the current font as well, including the default one (CtrlPaint.DefaultFont
		/// makes a new font on each read, owned by this region) or a font taken from a font class.
		/// </summary>
		public virtual void Dispose()
		{
			_internalFont.FontChanged -= new EventHandler(_internalFont_FontChanged);
			m_Text.Dispose();
			m_Font.Dispose();
		}

		/// <summary>
		/// Paints in three layers: an optional background fill, then the border in the fore color,
		/// then the display text clipped to the client rectangle.
		/// </summary>
		public virtual void Draw(Graphics g)
		{
			Rectangle rcClient = m_rcClient;
			if (BackColor != Color.Transparent)
			{
				SolidBrush brush = new SolidBrush(BackColor);
				g.FillRectangle(brush, rcClient);
				brush.Dispose();
			}
			PageElement.DrawBorder(g, m_Border, rcClient, m_ForeColor);
			CtrlPaint.DrawText(g, this.Text.DisplayText, Font, ForeColor, rcClient, TextAlign);
		}

		/// <summary>
		/// The text argument overrides the region's own text, and an empty string means the region
		/// uses its own display text. With drawText false only the border and background are
		/// painted.
		/// </summary>
		public virtual void DrawRegion(Graphics g, string text, bool drawText)
		{
			Rectangle rcClient = m_rcClient;
			PageElement.DrawBorder(g, m_Border, rcClient, m_ForeColor);
			if (BackColor != Color.Transparent)
			{
				SolidBrush brush = new SolidBrush(BackColor);
				g.FillRectangle(brush, rcClient);
				brush.Dispose();
			}
			if (!drawText)
			{
				return;
			}
			string displayText = "";
			if (text == "")
			{
				displayText = this.Text.DisplayText;
			}
			else
			{
				displayText = text;
			}
			// Skips the text call when both the override and the region's own text are empty.
			if (!displayText.Equals(""))
			{
				CtrlPaint.DrawText(g, displayText, Font, ForeColor, rcClient, TextAlign);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Ermöglicht die Einblendung eines festen Textes oder eines sprachumschaltbaren Textes aus der Gruppe \"Benutzertexte\"")]
		public LocalizedText Text
		{
			get
			{
				return m_Text;
			}
		}

		[Description("Gibt das Größenverhältnis von Ausgabebereich und Steuerelement an")]
		[DefaultValue(0.5)]
		public double SizeRatio
		{
			get
			{
				return m_dblSizeRatio;
			}
			set
			{
				// Clamps the value, so 1.7 is stored as 1.0 and -0.2 as 0.0. Both events then
				// fire, even when the value is unchanged.
				m_dblSizeRatio = value;
				if (m_dblSizeRatio < 0.0)
				{
					m_dblSizeRatio = 0.0;
				}
				if (m_dblSizeRatio > 1.0)
				{
					m_dblSizeRatio = 1.0;
				}
				FirePropertyChanged(TextRegionProperties.SizeRatio);
				FireViewChanged();
			}
		}

		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Description("Legt die Hintergrundfarbe des Ausgabebereiches fest")]
		[DefaultValue(typeof(Color), "Transparent")]
		public Color BackColor
		{
			get
			{
				return m_BackColor;
			}
			set
			{
				m_BackColor = value;
				FirePropertyChanged(TextRegionProperties.BackColor);
				FireViewChanged();
			}
		}

		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Description("Legt die Textfarbe im Ausgabebereich fest")]
		[DefaultValue(typeof(Color), "ControlText")]
		public Color ForeColor
		{
			get
			{
				return m_ForeColor;
			}
			set
			{
				m_ForeColor = value;
				FirePropertyChanged(TextRegionProperties.ForeColor);
				FireViewChanged();
			}
		}

		[Description("Legt die Schriftart fest oder gibt sie zurück")]
		public Font Font
		{
			get
			{
				return m_Font;
			}
			set
			{
				m_Font = value;
				FirePropertyChanged(TextRegionProperties.Font);
				FireViewChanged();
			}
		}

		[Description("Legt die horizontale Ausrichtung des Textes im Ausgabebereich fest")]
		[DefaultValue(HorizontalAlignment.Center)]
		public HorizontalAlignment TextAlign
		{
			get
			{
				return m_eAlign;
			}
			set
			{
				m_eAlign = value;
				FirePropertyChanged(TextRegionProperties.TextAlign);
				FireViewChanged();
			}
		}

		[Description("Umrandung des Steuerelementes")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BorderStyle Border
		{
			get
			{
				return m_Border;
			}
		}

		/// <summary>
		/// Decides whether the owner reserves space for this region.
		/// </summary>
		public bool IsVisible
		{
			get
			{
				switch (_Visibility)
				{
					case Visibilities.Never:
						return false;
					case Visibilities.Always:
						return true;
					// In Automatic mode, and for any value outside the enum, the region is visible
					// only while its text is not empty.
					case Visibilities.Automatic:
					default:
						return m_Text.Text.Length != 0;
				}
			}
		}

		[DefaultValue(Visibilities.Automatic)]
		[Description("Legt fest, wie die Sichtbarkeit des Textfeldes im Steuerelement gesteuert werden soll")]
		public Visibilities Visibility
		{
			get
			{
				return _Visibility;
			}
			set
			{
				// Only this setter skips events when the value is unchanged.
				if (_Visibility != value)
				{
					_Visibility = value;
					FirePropertyChanged(TextRegionProperties.Visibility);
					FireViewChanged();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Gibt ein 'Rectangle'-Objekt zurück, dass Abmessungen und Position des zur Verfügung stehenden Ausgabebereiches enthält")]
		[Browsable(false)]
		public Rectangle ClientRect
		{
			get
			{
				return m_rcClient;
			}
			set
			{
				m_rcClient = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Gibt die Höhe des 'TextRegion'-Objektes zurück")]
		public int Height
		{
			get
			{
				return m_rcClient.Height;
			}
			set
			{
				m_rcClient.Height = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Description("Gibt die Breite des 'TextRegion'-Objektes zurück")]
		public int Width
		{
			get
			{
				return m_rcClient.Width;
			}
			set
			{
				m_rcClient.Width = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Gibt die Koordinaten der linken oberen Ecke des 'TextRegion'-Objektes bezogen auf das verwendende Steuerelement zurück")]
		public Point Location
		{
			get
			{
				return m_rcClient.Location;
			}
			set
			{
				m_rcClient.Location = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal int X
		{
			get
			{
				return m_rcClient.X;
			}
			set
			{
				m_rcClient.X = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal int Y
		{
			get
			{
				return m_rcClient.Y;
			}
			set
			{
				m_rcClient.Y = value;
			}
		}

		private void FireViewChanged()
		{
			// Copies the delegate first, so a handler removed between the null check and the call
			// cannot cause a null invocation.
			EventHandler handler = ViewChanged;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}

		private void FirePropertyChanged(TextRegionProperties property)
		{
			PropertyChangedHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(property));
			}
		}

		/// <summary>
		/// A language switch can change which font the font class resolves to, so the font is
		/// refreshed before the text change is announced.
		/// </summary>
		private void OnTextChange(object sender, TextChangeEventArgs e)
		{
			if (e.Cause == TextChangedBy.LanguageSwitch)
			{
				UpdateFont();
			}
			FirePropertyChanged(TextRegionProperties.Text);
			FireViewChanged();
		}

		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[DefaultValue("")]
		[Description("Legt einen Satz von Schriftarten fest")]
		public string FontClass
		{
			get
			{
				return m_LocalizedFont.FontClass;
			}
			set
			{
				m_LocalizedFont.FontClass = value;
				// While loading, only the class name is stored; OnEndInit applies it.
				if (!m_bLoading)
				{
					UpdateFont();
				}
				FirePropertyChanged(TextRegionProperties.FontClass);
				FireViewChanged();
			}
		}

		/// <summary>
		/// An empty font class, or a class that yields no font, leaves the current Font in place.
		/// </summary>
		private void UpdateFont()
		{
			if (!string.IsNullOrEmpty(m_LocalizedFont.FontClass))
			{
				Font tmp = m_LocalizedFont.GetFont();
				if (tmp != null)
				{
					Font = tmp;
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual InternalFont InternalFont
		{
			get
			{
				return _internalFont;
			}
			// Moves the FontChanged subscription from the old object to the new one, so only the
			// assigned font object drives Font. Null is accepted and then no object is subscribed.
			set
			{
				if (_internalFont != null)
				{
					_internalFont.FontChanged -= new EventHandler(_internalFont_FontChanged);
				}
				_internalFont = value;
				_Font = value;
				if (_internalFont != null)
				{
					_internalFont.FontChanged += new EventHandler(_internalFont_FontChanged);
				}
			}
		}

		/// <summary>
		/// Event data naming the single TextRegionProperties value that changed.
		/// </summary>
		internal class PropertyChangedEventArgs : EventArgs
		{
			private TextRegionProperties m_eProperty;

			public PropertyChangedEventArgs()
			{
			}

			public PropertyChangedEventArgs(TextRegionProperties property)
			{
				m_eProperty = property;
			}

			public TextRegionProperties Property
			{
				get
				{
					return m_eProperty;
				}
				set
				{
					m_eProperty = value;
				}
			}
		}

		internal delegate void PropertyChangedHandler(object sender, PropertyChangedEventArgs e);
	}
}
