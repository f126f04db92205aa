/*
 * Models a rectangular text area that a host control embeds and paints through Draw or DrawRegion.
 * It holds the text (localized, or an externally set override), colors, font, alignment, border,
 * visibility mode and a client rectangle. The appearance setters raise the internal
 * PropertyChanged with a TextRegionProperties value and then the public ViewChanged, so the host
 * can repaint. Border and text changes are forwarded in the same way. The font is set directly,
 * resolved from a font class through LocalizedFont, or replaced whenever InternalFont reports a
 * change. OnBeginInit and OnEndInit bracket loading, and the font class is resolved when loading
 * ends.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using MelveLor.Forms.Internals;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Serializable()]
	public class TextRegion
	{
		#region CONSTRUCTOR / DESTRUCTION
		/// <summary>
		/// Subscribes to the border, text and internal-font events that Dispose later removes;
		/// m_bLoading starts true, so a FontClass set before OnEndInit is only stored.
		/// </summary>
		public TextRegion()
		{
			m_Border.ViewChanged += new EventHandler(OnViewChanged);
			m_Border._parent = ControlBorder.RaldeRenControlType.TextRegion;
			m_Text.TextChange += new TextChangeHandler(OnTextChange);
			m_Font = CtrlPaint.DefaultFont;
			_internalFont.FontChanged += new EventHandler(_internalFont_FontChanged);
		}

		/// <summary>
		/// Assigning through the Font setter means every InternalFont change also raises
		/// PropertyChanged and ViewChanged.
		/// </summary>
		void _internalFont_FontChanged(object sender, EventArgs e)
		{
			this.Font = _internalFont.GetFont();
		}

		public override string ToString()
		{
			return m_Text.DisplayText;
		}

		public virtual void OnBeginInit()
		{
			m_bLoading = true;
		}

		/// <summary>
		/// Applies a font class that was set during loading; when FontClass is empty, Font stays
		/// unchanged.
		/// </summary>
		public virtual void OnEndInit()
		{
			m_bLoading = false;
			UpdateFont();
		}

		/// <summary>
		/// Removing a newly created delegate works because delegates with the same target and
		/// method compare equal; the handler is removed from whichever InternalFont is current.
		/// </summary>
		public virtual void Dispose()
		{
			_internalFont.FontChanged -= new EventHandler(_internalFont_FontChanged);
			m_Text.TextChange -= new TextChangeHandler(OnTextChange);
			m_Border.ViewChanged -= new EventHandler(OnViewChanged);
			m_Text.Dispose();
			m_Font.Dispose();
		}
		#endregion

		#region PROPERTIES
		[Description("Ermöglicht die Einblendung eines festen Textes oder eines sprachumschaltbaren Textes aus der Gruppe \"Benutzertexte\"")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LocalizedText Text
		{
			get { return m_Text; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ExternalText
		{
			get { return _ExternalText; }
			set
			{
				// Events fire only on a real change; null and "" count as different values.
				if (_ExternalText != value)
				{
					_ExternalText = value;
					FirePropertyChanged((TextRegionProperties.ExternalText));
					FireViewChanged();
				}
			}
		}

		[Browsable(false)]
		public string DisplayText
		{
			get
			{
				// Null means "no override": an empty string still replaces the localized text,
				// with empty text.
				if (_ExternalText == null)
					return m_Text.DisplayText;
				else
					return _ExternalText;
			}
		}

		[Description("Gibt das Größenverhältnis von Ausgabebereich und Steuerelement an")]
		[DefaultValue(0.5)]
		public double SizeRatio
		{
			get { return m_dblSizeRatio; }
			set
			{
				// The value is clamped to 0..1, for example 1.3 becomes 1 and -0.2 becomes 0;
				// events fire even when the value did not change.
				m_dblSizeRatio = value;
				if (m_dblSizeRatio < 0)
					m_dblSizeRatio = 0;
				if (m_dblSizeRatio > 1)
					m_dblSizeRatio = 1;
				FirePropertyChanged((TextRegionProperties.SizeRatio));
				FireViewChanged();
			}
		}

		[Description("Legt die Hintergrundfarbe des Ausgabebereiches fest")]
		[DefaultValue(typeof(Color), "Transparent")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public Color BackColor
		{
			get { return m_BackColor; }
			set
			{
				m_BackColor = value;
				FirePropertyChanged((TextRegionProperties.BackColor));
				FireViewChanged();
			}
		}

		[Description("Legt die Textfarbe im Ausgabebereich fest")]
		[DefaultValue(typeof(Color), "ControlText")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public Color ForeColor
		{
			get { return m_ForeColor; }
			set
			{
				m_ForeColor = value;
				FirePropertyChanged((TextRegionProperties.ForeColor));
				FireViewChanged();
			}
		}

		[Description("Legt die Schriftart fest oder gibt sie zurück")]
		public Font Font
		{
			get { return m_Font; }
			set
			{
				m_Font = value;
				FirePropertyChanged((TextRegionProperties.Font));
				FireViewChanged();
			}
		}

		[Description("Legt die horizontale Ausrichtung des Textes im Ausgabebereich fest")]
		[DefaultValue(HorizontalAlignment.Center)]
		public HorizontalAlignment TextAlign
		{
			get { return m_eAlign; }
			set
			{
				m_eAlign = value;
				FirePropertyChanged((TextRegionProperties.TextAlign));
				FireViewChanged();
			}
		}

		[Description("Umrandung des Steuerelementes")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ControlBorder Border
		{
			get { return m_Border; }
		}

		/// <summary>
		/// The designer looks for ShouldSerialize plus the property name; Border is written out
		/// only if one of these five values differs from a freshly constructed ControlBorder.
		/// </summary>
		private bool ShouldSerializeBorder()
		{
			var border = new ControlBorder();
			if (m_Border.Color1 == border.Color1 &&
					m_Border.Color2 == border.Color2 &&
					m_Border.Color3 == border.Color3 &&
					m_Border.Style == border.Style &&
					m_Border.Width == border.Width)
			{
				return false;
			}
			return true;
		}

		[Browsable(false)]
		public bool IsVisible
		{
			get
			{
				// Any value other than Never or Always, including Automatic, makes the region
				// visible only when the external or the localized text is non-empty.
				switch (_Visibility)
				{
					case Visibilities.Never:
						return false;
					case Visibilities.Always:
						return true;
					default:
					case Visibilities.Automatic:
						if (string.IsNullOrEmpty(_ExternalText) &&
								string.IsNullOrEmpty(m_Text.DisplayText))
							return false;
						else
							return true;
				}
			}
		}

		[DefaultValue(Visibilities.Automatic)]
		[Description(
				"Legt fest, wie die Sichtbarkeit des Textfeldes im Steuerelement gesteuert werden soll")]
		public Visibilities Visibility
		{
			get { return _Visibility; }
			set
			{
				if (_Visibility != value)
				{
					_Visibility = value;
					FirePropertyChanged((TextRegionProperties.Visibility));
					FireViewChanged();
				}
			}
		}

		[Description(
				"Gibt ein 'Rectangle'-Objekt zurück, dass Abmessungen und Position des zur Verfügung stehenden Ausgabebereiches enthält")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle ClientRect
		{
			get { return m_rcClient; }
			set { m_rcClient = value; }
		}

		[Description(
				"Gibt die Höhe des 'TextRegion'-Objektes zurück")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Height
		{
			// These size and position setters change the rectangle directly and raise no events;
			// the host sets them during its own layout.
			get { return m_rcClient.Height; }
			set { m_rcClient.Height = value; }
		}

		[Description(
				"Gibt die Breite des 'TextRegion'-Objektes zurück")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Width
		{
			get { return m_rcClient.Width; }
			set { m_rcClient.Width = value; }
		}

		[Description(
				"Gibt die Koordinaten der linken oberen Ecke des 'TextRegion'-Objektes bezogen auf das verwendende Steuerelement zurück")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point Location
		{
			get { return m_rcClient.Location; }
			set { m_rcClient.Location = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal int X
		{
			get { return m_rcClient.X; }
			set { m_rcClient.X = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal int Y
		{
			get { return m_rcClient.Y; }
			set { m_rcClient.Y = value; }
		}
		#endregion

		#region METHODS
		public virtual void Draw(Graphics g)
		{
			// A local copy is used so that DrawBorder, which takes the rectangle by ref, can
			// adjust it without changing m_rcClient.
			Rectangle rc = m_rcClient;

			m_Border.DrawBorder(g, ref rc, true);

			// Transparent skips the fill entirely; the brush is disposed right after use.
			if (BackColor != Color.Transparent)
			{
				var brush = new SolidBrush(BackColor);
				g.FillRectangle(brush, rc);
				brush.Dispose();
			}

			CtrlPaint.DrawText(g, DisplayText, Font, ForeColor, rc, TextAlign);
		}

		/// <summary>
		/// Draws like Draw, but can draw a caller-supplied text in place of DisplayText, or skip
		/// the text when drawText is false.
		/// </summary>
		public virtual void DrawRegion(Graphics g, string text, bool drawText)
		{
			Rectangle rc = m_rcClient;

			m_Border.DrawBorder(g, ref rc, true);
			if (BackColor != Color.Transparent)
			{
				var brush = new SolidBrush(BackColor);
				g.FillRectangle(brush, rc);
				brush.Dispose();
			}

			// With drawText false, only the border and background are painted.
			if (drawText == false)
				return;

			string sText = "";
			// An empty or null text argument means the region shows its own DisplayText.
			if (string.IsNullOrEmpty(text))
				sText = DisplayText;
			else
				sText = text;

			// Nothing is drawn if the resulting text is null or empty.
			if (!string.IsNullOrEmpty(sText))
			{
				CtrlPaint.DrawText(g, sText, Font, ForeColor, rc, TextAlign);
			}
		}
		#endregion

		#region EVENTS
		[Description("Wird ausgelöst, wenn sich die Anzeige ändert")]
		public event EventHandler ViewChanged;
		internal event PropertyChangedHandler PropertyChanged;

		/// <summary>
		/// Any border view change is reported as a change of the Border property.
		/// </summary>
		private void OnViewChanged(object sender, EventArgs e)
		{
			FirePropertyChanged((TextRegionProperties.Border));
			FireViewChanged();
		}

		private void FireViewChanged()
		{
			if (ViewChanged != null)
				ViewChanged.Invoke(this, new EventArgs());
		}

		private void FirePropertyChanged(TextRegionProperties property)
		{
			if (PropertyChanged != null)
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(property));
		}

		private void OnTextChange(object sender, TextChangeEventArgs e)
		{
			// Only a user-triggered change reapplies the font class; other causes only raise the
			// events.
			if (e.Cause == TextChangedBy.UserChangeNow)
			{
				UpdateFont();
			}
			FirePropertyChanged((TextRegionProperties.Text));
			FireViewChanged();
		}
		#endregion

		#region Editor Properties
		[Description("Legt einen Satz von Schriftarten fest")]
		[DefaultValue("")]
		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public string FontClass
		{
			get { return m_LocalizedFont.FontClass; }
			set
			{
				m_LocalizedFont.FontClass = value;
				// While loading, the class is only stored; OnEndInit resolves it later.
				if (m_bLoading == false)
				{
					UpdateFont();
				}
				FirePropertyChanged((TextRegionProperties.FontClass));
				FireViewChanged();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public InternalFont InternalFont
		{
			get { return this._internalFont; }
			set
			{
				// The handler moves from the old font to the new one, and null is allowed; the new
				// font's value is not applied until it raises FontChanged.
				if (this._internalFont != null)
					this._internalFont.FontChanged -= new EventHandler(_internalFont_FontChanged);
				this._internalFont = value;
				if (this._internalFont != null)
					this._internalFont.FontChanged += new EventHandler(_internalFont_FontChanged);
			}
		}

		private void UpdateFont()
		{
			// A null or empty class, or a class that yields no font, leaves Font unchanged;
			// otherwise the assignment raises both events.
			if (m_LocalizedFont.FontClass != null && m_LocalizedFont.FontClass.Length != 0)
			{
				Font TempFont = m_LocalizedFont.GetFont();

				if (TempFont != null)
				{
					Font = TempFont;
				}
			}
		}
		#endregion

		#region PRIVATE DATA
		private Font m_Font;
		private string _ExternalText;
		private Visibilities _Visibility;
		private LocalizedText m_Text = new LocalizedText();
		private LocalizedFont m_LocalizedFont = new LocalizedFont();
		private Color m_BackColor = Color.Transparent;
		private Color m_ForeColor = SystemColors.ControlText;
		private HorizontalAlignment m_eAlign = HorizontalAlignment.Center;
		private ControlBorder m_Border = new ControlBorder();
		private Rectangle m_rcClient;
		private double m_dblSizeRatio = 0.5;
		private bool m_bLoading = true;
		private InternalFont _internalFont = new InternalFont();
		#endregion

		#region EVENT HANDLER DEFINITION AND PROTOTYPE
		/// <summary>
		/// Carries which TextRegionProperties value changed, so a host can react to specific
		/// properties.
		/// </summary>
		internal delegate void PropertyChangedHandler(object sender, PropertyChangedEventArgs e);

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
				get { return m_eProperty; }
				set { m_eProperty = value; }
			}
		}
		#endregion
	}
}
