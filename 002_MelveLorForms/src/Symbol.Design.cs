/*
 * Exposes the designer-facing properties of the Symbol control: the image, its fill colors and
 * mode, the size mode, the border and the two process-variable bindings. Most setters store the
 * value and call Invalidate, so the next paint picks it up through CurrentStateColor and
 * DrawImage. Image and ImageSizeMode also resize the control to the image when AutoSize is active,
 * but not while m_bLoading is set. BlinkOnFault ties Blink.Enabled to the fault item's state at
 * run time. The read-only collection, item and border properties are serialized as Content, so the
 * designer writes their members into the existing objects instead of replacing them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using MelveLor.DataAccess;

namespace MelveLor.Forms
{
	public partial class Symbol 
	{
		[Category("Appearance"),DefaultValue(false),
		Description("Schaltet das Blinken im Fehlerzustand ein oder aus")]
		public bool BlinkOnFault
		{
			get { return m_bBlinkOnFault; }
			set 
			{
				m_bBlinkOnFault = value;
				// While loading or designing, only the flag is stored. At run time turning blinking
				// off stops a running Blink.
				if( !DesignMode && !m_bLoading) 
				{
					// Blinking starts only if the fault item is already in its true state;
					// otherwise OnChangeFault enables it when the fault arrives.
					if( m_bBlinkOnFault )
						Blink.Enabled = m_ItemFault.State;
					else
					{
						// Stopping the blink alone would leave the last painted color on screen,
						// so the control is repainted right away.
						Blink.Enabled = false;
						Invalidate();
					}
				}
			}
		}

		[Category("Appearance"), DefaultValue(null), 
		Description("Legt die Grafik fest, die auf dem Steuerelement angezeigt werden soll")]
		public Image Image
		{
			get { return m_Image; }
			set 
			{
				m_Image = value;
				// During loading no resize is done, so the size is not changed while the designer
				// is still applying properties.
				if( m_eSizeMode == ImageSizeModes.AutoSize && !m_bLoading )
					FitToImageSize(m_Image);
				Invalidate();
			}
		}

		/// <summary>
		/// OnOffAndFault picks one of the four On/Off colors; any other mode uses VWItem.State as
		/// an index into MultiStateColors.
		/// </summary>
		[DefaultValue(SymbolMode.OnOffAndFault), Category("Appearance"),
		Description("Legt fest, welche Füllfarben in der Anzeige verwendet werden sollen")]
		public SymbolMode Mode
		{
			get {return m_eMode; }
			set 
			{
				m_eMode = value;
				Invalidate();
			}
		}

		[Category("Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Legt die Farben fest, die als Füllfarben verwendet werden, wenn die 'Mode'-Eigenschaft auf 'MultiState' eingestellt ist")]
		public ColorCollection MultiStateColors
		{
			// Only a getter is exposed; together with Content serialization, the designer fills
			// this same collection, whose CollectionChanged handler was hooked in the constructor.
			get { return m_StateColors; }
		}

		/// <summary>
		/// In DrawImage, pixels of exactly this color are remapped to the current fill color; no
		/// other colors in the image change.
		/// </summary>
		[Category("Appearance"),DefaultValue(typeof(Color),"White"),
		Description("Legt die Farbe fest, die in der Originalgrafik durch die in 'ColorOn', 'ColorOnFault', 'ColorOff', 'ColorOffFault' und 'MultiStateColors' festgelegten Farbwerte ersetzt werden"),
		Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public Color ColorReplace
		{
			get {return m_ColorReplace; }
			set 
			{
				m_ColorReplace = value;
				Invalidate();
			}
		}

		/// <summary>
		/// In OnOffAndFault mode, CurrentStateColor chooses among ColorOn, ColorOff, ColorOnFault
		/// and ColorOffFault: a non-zero item state selects the On pair, and a true fault state
		/// selects the Fault member of that pair.
		/// </summary>
		[Category("Appearance"),DefaultValue(typeof(Color),"Lime"),
		Description("Legt die Füllfarbe fest, die angezeigt wird, wenn die über 'VWItem' festgelegte Variable den Zustand '1' und die in 'VWItemFault' festgelegte Variablen den Zustand '0' einnimmt"),
		Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public Color ColorOn
		{
			get { return m_ColorOn; }
			set 
			{
				m_ColorOn = value;
				Invalidate();
			}
		}

		[Category("Appearance"),DefaultValue(typeof(Color),"Gray"),
		Description("Legt die Füllfarbe fest, die angezeigt wird, wenn die über 'VWItem' und 'VWItemFault' festgelegten Variablen den Zustand '0' einnehmen"),
		Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public Color ColorOff
		{
			get { return this.m_ColorOff; }
			set 
			{
				m_ColorOff = value;
				Invalidate();
			}
		}

		[Category("Appearance"),DefaultValue(typeof(Color),"Red"),
		Description("Legt die Füllfarbe fest, die angezeigt wird, wenn die über 'VWItem' festgelegte Variable den Zustand '1' und die in 'VWItemFault' festgelegte Variablen den Zustand '1' einnimmt"),
		Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public Color ColorOnFault
		{
			get { return m_ColorOnFault; }
			set 
			{
				m_ColorOnFault = value;
				Invalidate();
			}
		}

		[Category("Appearance"),DefaultValue(typeof(Color),"Red"),
		Description("Legt die Füllfarbe fest, die angezeigt wird, wenn die über 'VWItem' festgelegte Variable den Zustand '0' und die in 'VWItemFault' festgelegte Variablen den Zustand '1' einnimmt"),
		Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public Color ColorOffFault
		{
			get { return this.m_ColorOffFault; }
			set 
			{
				m_ColorOffFault = value;
				Invalidate();
			}
		}

		[Category("MelveLor"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Legt die Anbindung an eine Prozessvariable fest, deren Wert im Steuerelement als Farbumschlag dargestellt wird")]
		public StateItem	VWItem
		{
			get { return m_Item; }
		}

		[Category("MelveLor"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Legt die Anbindung an eine zweite Prozessvariable fest, deren Wert im Steuerelement als Farbumschlag dargestellt wird")]
		public DigitalItem VWItemFault
		{
			get { return m_ItemFault; }
		}

		[Category("Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Umrandung des Steuerelementes")]
		public ControlBorder Border
		{
			get { return m_Border; }
		}

		/// <summary>
		/// The designer finds this method by name and writes Border only if at least one of its
		/// five values differs from a freshly constructed ControlBorder.
		/// </summary>
		private bool ShouldSerializeBorder()
		{
			ControlBorder border = new ControlBorder();
			if( m_Border.Color1 == border.Color1 &&
				m_Border.Color2 == border.Color2 &&
				m_Border.Color3 == border.Color3 &&
				m_Border.Style  == border.Style  &&
				m_Border.Width  == border.Width )
				return false;
			return true;
		}

		[Category("Behavior"), DefaultValue(ImageSizeModes.Normal),
		Description("Legt fest, wie sich die Größe von Steuerelement und Grafik beim Laden eines neuen Bildes aneinander anpassen")]
		public ImageSizeModes ImageSizeMode
		{
			get { return m_eSizeMode; }
			set 
			{
				m_eSizeMode = value;

				// Switching to AutoSize resizes at once; switching to another mode leaves the
				// current size as it is.
				if( m_eSizeMode == ImageSizeModes.AutoSize && !m_bLoading )
					FitToImageSize(m_Image);
				Invalidate();
			}
		}

		/// <summary>
		/// A null image leaves the size unchanged.
		/// </summary>
		private void FitToImageSize(System.Drawing.Image image)
		{
			if( image != null )
			{
				// The border width is added on both sides. For example, a 32x24 image with
				// CalculatedWidth 2 gives w = 4 and a control of 36x28.
				int w = 2 * Border.CalculatedWidth;	
				Width = image.Size.Width+w;
				Height = image.Size.Height+w;
			}
		}
	}
}
