using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MelveLor.Project;

using MelveLor;
using MelveLor.DataAccess;
using MelveLor.Forms.Internals;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms
{
	/// <summary>
	/// Implementiert ein Steuerelement zur alphanumerischen Ausgabe von Prozesswerten
	/// </summary>
	[DescriptionAttribute("Steuerelement zur alphanumerischen Ausgabe von Prozesswerten")]
	[DefaultEvent("Change")]
	[Designer("MelveLor.Forms.Design.VarOutDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	public class VarOut : ControlBase
	{
		///////////////////////////////////////////////////////////////
		// region						Members						 //
		///////////////////////////////////////////////////////////////

		private int					m_nMargin = 0;
		private ControlBorder		m_Border = new ControlBorder();
		private ControlBorder		m_DataBorder = new ControlBorder();
		private Rectangle			m_rcData;
		private HorizontalAlignment m_eAlign = HorizontalAlignment.Right;
		private TextRegion			m_LabelRegion;
		private TextRegion			m_UnitRegion;
		private VarOutRegionLayouts m_eLayout = VarOutRegionLayouts.LabelTop;
		private string				m_strFontClass = "";
		private Format				m_eFormat = Format.Number;
		
		private Item				m_Item = new Item();
		private bool				m_bUseItemUnit = false;
		private bool				m_bUseItemText = false;

		private int					m_nPadding = 2;
		private Color				m_DataBackColor = SystemColors.Control;

		#region events
		/// <summary>
		/// Wird ausgelöst wenn sich eine Variable ändert
		/// </summary>
		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn sich der Wert der Prozessvariablen ändert.\n")]
		public event ChangeHandler Change;		
		#endregion

		private MelveLor.LanguageSwitching.Localization m_Localization = new MelveLor.LanguageSwitching.Localization();

		///////////////////////////////////////////////////////////////
		// endregion					Members						 //
		///////////////////////////////////////////////////////////////

		///////////////////////////////////////////////////////////////
		// region						Construction				 //
		///////////////////////////////////////////////////////////////

		/// <summary>
		/// Standardkonstruktor des VarOut Steuerelementes.
		/// </summary>
		public VarOut()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Selectable, false);

			// Beim der Umrandung müssen Änderungen im Eigenschaftsdialog übernommen werden
			m_Border._parent = ControlBorder.RaldeRenControlType.VarOut;

			m_DataBorder._parent = ControlBorder.RaldeRenControlType.VarOut;

			// Umrandungsänderungen müssen ein "OnResize" erfahren
			m_Border.ViewChanged += new EventHandler(OnViewChanged);
			m_DataBorder.ViewChanged += new EventHandler(OnViewChanged);

			m_LabelRegion = new TextRegion();
			m_LabelRegion.ViewChanged += new EventHandler(OnViewChanged);
			m_LabelRegion.PropertyChanged += new TextRegion.PropertyChangedHandler(OnLabelRegionPropertyChanged);

			m_UnitRegion = new TextRegion();
			m_UnitRegion.ViewChanged += new EventHandler(OnViewChanged);
			m_UnitRegion.PropertyChanged += new MelveLor.Forms.TextRegion.PropertyChangedHandler(OnUnitRegionPropertyChanged);

			m_Localization.LanguageChange += new LanguageChangeHandler(OnLanguageChange);
			// ConfigureLayout returns early while loading, so this call only takes effect when the
			// control is created outside designer initialization.
			ConfigureLayout();
		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The item is detached and disposed first, so no value change can reach the control
			// after its regions have been disposed.
			DisposeItem();
			m_Localization.Dispose();
			m_LabelRegion.Dispose();
			m_UnitRegion.Dispose();
			base.Dispose(disposing);
		}
		#endregion


		#region Designer Initialisierung

		/// <summary>
		/// Methode vom Interface "ISupportInitialize"
		/// wird vom InitializeComponent der übergeordneten Designerklasse angesprungen.
		/// </summary>
		protected override void OnBeginInit()
		{
			m_UnitRegion.OnBeginInit();
			m_LabelRegion.OnBeginInit();
			base.OnBeginInit();
		}


		/// <summary>
		/// Methode vom Interface "ISupportInitialize"
		/// wird vom InitializeComponent der übergeordneten Designerklasse angesprungen.
		/// </summary>
		protected override void OnEndInit()
		{
			// OnEndInit can be reached more than once, so this guard ensures the item texts, the
			// font, the layout and the item attachment are set up only on the first call.
			if (!m_bInitialized)
			{
				base.OnEndInit();

				// The item texts are pushed into the regions before their own OnEndInit runs, so
				// each region finishes its initialization with its final text.
				if (m_bUseItemText)
				{
					m_LabelRegion.ExternalText = VWItem.Text;
				}
				m_LabelRegion.OnEndInit();

				if (m_bUseItemUnit)
				{
					m_UnitRegion.ExternalText = VWItem.UnitText;
				}
				m_UnitRegion.OnEndInit();

				// The item is attached before the initial text is formatted, so the first value
				// shown already comes from the bound variable.
				AttachItemLogic();

				UpdateFont();
				ConfigureLayout();

				base.Text = NumToStringConverter.FormatValueString(VWItem, this.Format, this.ProjectDesignMode);
			}
		}
		#endregion

		private void AttachItemLogic()
		{
			Form form = FindForm();
			if (form != null && form is IVariableActivator)
			{
				// On a form that implements IVariableActivator, the item is linked now only when
				// activation is automatic or the form is already visible. Otherwise AttachItems
				// links it when the screen is shown. Controls on any other form, or with no form,
				// are always linked here.
				if (((IVariableActivator)form).VariableActivationMode == VariableActivationMode.ActivateOnLoad || form.Visible)
				{
					AttachItem();
				}
			}
			else
			{
				AttachItem();
			}
		}

		#region Event- und virtuelle Methoden
		
		/// <summary>
		/// Neuzeichnen des Steuerelementes.
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaint( PaintEventArgs pe )
		{
			Graphics g = null;
			g = pe.Graphics;

			Rectangle rcThis = new Rectangle(0, 0, this.Width, this.Height);

			// Umrandung zeichnen
			m_Border.DrawBorder(g, ref rcThis, true);

			// Hintergrund zeichnen
			SolidBrush brBackground = new SolidBrush(this.BackColor);
			g.FillRectangle(brBackground, rcThis);

			// Evtl. ein Hintergrundbild zeichnen
			if (this.BackgroundImage != null)
			{
				CtrlPaint.DrawImage(g, this.BackgroundImage, rcThis, ImageSizeModes.StretchImage);
			}

			// Bereiche zeichnen
			if (m_LabelRegion.IsVisible)
			{
				m_LabelRegion.Draw(g);
			}
			if (m_UnitRegion.IsVisible)
			{
				m_UnitRegion.Draw(g);
			}

			Rectangle rcData = m_rcData;
			// Hintergrund des Datenbereiches zeichnen			
			brBackground.Color = m_bUseBlinkColor ? m_Blink.BlinkColor : this.DataBackColor;
			g.FillRectangle(brBackground, m_rcData);

			// Umrandung vom Datenbereich
			m_DataBorder.DrawBorder(g, ref rcData, true);

			// Inhalt zeichnen (nur das nötigste zeichnen)
			if (this.ProjectDesignMode && VWItem.Name.Length == 0)
			{
				//	ohne Datenanbindung im Designmodus: den Edittext anzeigen
				string strText = "";
				if (this.Site != null)
				{
					strText = this.Site.Name;
				}
				CtrlPaint.DrawText(g, strText, this.Font, this.ForeColor, rcData, TextAlign);
			}
			else if (m_Item.DataType == DataTypes.VT_BSTR)
			{
				CtrlPaint.DrawText(g, this.Text, this.Font, this.ForeColor, rcData, TextAlign, false);
			}
			else
			{
				CtrlPaint.DrawText(g, this.Text, this.Font, this.ForeColor, rcData, TextAlign, true);
			}
			brBackground.Dispose();
		}


		/// <summary>
		/// Call this method once after construction and whenever the owner resizes the class
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			ConfigureLayout ();
			base.OnResize (e);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gibt die Hintergrundfarbe der Variablenwertausgabe an
		/// </summary>
		[Category("Appearance")]
		[Description("Gibt die Hintergrundfarbe der Variablenwertanzeige an")]
		[DefaultValueAttribute(typeof(Color), "Control")]
		[EditorAttribute("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",
			 typeof(System.Drawing.Design.UITypeEditor))]
		public Color DataBackColor
		{
			get { return m_DataBackColor;}
			set 
			{ 
				m_DataBackColor = value;
				Invalidate();
			}
		}

		
		/// <summary>
		/// Gibt den Freiraum zwischen des Ein- und Ausgabefeldern an
		/// </summary>
		[Category("Appearance")]
		[Description("Legt einen Abstand zwischen den einzelnen Ausgabebereichen des Steuerelementes fest")]
		[DefaultValueAttribute(2)]
		public int Padding
		{
			get { return m_nPadding; }
			set
			{
				m_nPadding = value;
				// While the control is loading, only the field is stored. The layout is computed
				// once in OnEndInit.
				if (m_bLoading == false)
				{
					ConfigureLayout();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gibt an, ob der Text des Items im Einheitenbereich angezeigt werden soll
		/// </summary>
		[Category("Behavior")]
		[Description("Legt fest, ob als Einheitentext der Text der aktiven Einheitenumrechnung angezeigt werden soll")]
		[DefaultValueAttribute(false)]
		public bool UseItemUnit
		{
			get { return m_bUseItemUnit; }
			set
			{	
				m_bUseItemUnit = value;
				if (m_bLoading == false)
				{
					if (m_bUseItemUnit)
					{
						m_UnitRegion.ExternalText = VWItem.UnitText;
					}
					else
					{
						m_UnitRegion.ExternalText = null;
					}
					ConfigureLayout();
					Invalidate();
				}
			}
		}


		/// <summary>
		/// Gibt an, ob der Text des Items als Label verwendet werden soll
		/// </summary>
		[Category("Behavior")]
		[Description("Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll")]
		[DefaultValueAttribute(false)]
		public bool UseItemText
		{
			get { return m_bUseItemText; }
			set
            {
				m_bUseItemText = value;
				if (m_bLoading == false)
				{
					if (m_bUseItemText)
					{
						m_LabelRegion.ExternalText = VWItem.Text;
					}
					else
					{
						m_LabelRegion.ExternalText = null;
					}
					ConfigureLayout();
					Invalidate();
				}
			}
		}


		[Category("Appearance")]
		[Description("Legt das Aussehen des Bereiches fest, der den Einheitentext darstellt")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextRegion Unit
		{
			get { return m_UnitRegion; }
		}


		[Category("Appearance")]
		[Description("Legt das Aussehen des Bereiches fest, der die Itembeschreibung darstellt")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextRegion Label
		{
			get { return m_LabelRegion; }
		}


		/// <summary>
		/// Gibt den Abstand zwischen der Anzeige und den Rändern des Steuerelementes an.
		/// </summary>
		[Category("Appearance")]
		[Description("Legt den Abstand zwischen den Ein-/Ausgabebereichen und den äußeren Abmessungen des Steuerelementes fest")]
		[DefaultValueAttribute(0)]
		public int InnerMargin
		{
			get { return m_nMargin; }
			set 
			{ 
				m_nMargin = value;
				// Negative margins are clamped to 0.
				if (m_nMargin < 0)
				{
					m_nMargin = 0;
				}
				ConfigureLayout();
				Invalidate();
			}
		}

		/// <summary>
		/// Kapselt den Font. Der "normale" Font wird vom Desinger generiert ausgeblendet
		/// und der von RaldeRen stammende Font wird angezeigt.
		/// </summary>
		public new Font Font
		{
			get	{return base.Font;}
			set {base.Font = value;}
		}


		/// <summary>
		/// Liefert informationen ob eine Eigenschaft serialisiert wird.
		/// </summary>
		/// <returns>
		/// Liefert <c>false</c> falls die Eigenschaft nicht seriallisiert wird,
		/// <c>true</c> sonst.
		/// </returns>
		private bool ShouldSerializeFont()
		{
			System.Type	type = typeof(System.Windows.Forms.Control);
			System.Windows.Forms.Control ctrl  = this as System.Windows.Forms.Control;
			// This calls the non-public Control.ShouldSerializeFont through reflection. A font
			// that comes from a font class is never serialized, because UpdateFont restores it
			// from the class.
			bool   bShould = (bool)type.InvokeMember("ShouldSerializeFont",
				System.Reflection.BindingFlags.InvokeMethod |
				System.Reflection.BindingFlags.Instance |
				System.Reflection.BindingFlags.NonPublic,
				null, ctrl, null);

			return (bShould && String.IsNullOrEmpty(m_strFontClass));
		}


		/// <summary>
		/// Gibt die Schriftartklasse an
		/// siehe auch "Hilfe/Referenz.../Kapsel LanguageSwitching/Appearance"
		/// </summary>
		[Category("Appearance")]
		[Description("Legt einen Satz von unterschiedlichen Schriftarten fest")]
		[DefaultValueAttribute("")]
		[EditorAttribute("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",
			typeof(System.Drawing.Design.UITypeEditor))]
		public string FontClass
		{
			get {return m_strFontClass;}
			set 
			{
				m_strFontClass = value;
				if(!m_bLoading)
				{
					UpdateFont();
				}
				Invalidate();
			}
		}


		private void UpdateFont()
		{
			if(!String.IsNullOrEmpty(m_strFontClass))
			{			// Falls eine Schriftklasse gesetzt ist, wird der Font von der Schriftklasse benutzt
				Font appearFont = Localization.GetFont(m_strFontClass);
				// If the font class yields no font, the current font is kept.
				if(appearFont != null)
				{
					Font = appearFont;
				}
			}
		}


		[Category("Appearance")]
		[Description("Gibt die horizontale Ausrichtung der Variablenwertanzeige an")]
		[DefaultValueAttribute(HorizontalAlignment.Right)]
		public HorizontalAlignment TextAlign
		{
			get	{return m_eAlign;}
			set 
			{
				m_eAlign = value;
				if (!m_bLoading)
				{
					ConfigureLayout();
				}
				Invalidate();
			}
		}


		/// <summary>
		/// Nur lesender Zugriff
		/// </summary>
		public override string Text
		{
			// Text is read-only here. The control writes it only through base.Text, using the
			// item's value formatted with the current Format.
			get { return base.Text; }
		}


		/// <summary>
		/// Eigenschaft zur Umrahmung von VarOut.
		/// </summary>
		[Category("Appearance")]
		[Description("Umrandung des Steuerelementes")]				
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ControlBorder Border
		{
			get {return m_Border;}
		}

		
		/// <summary>
		/// Liefert informationen ob eine Eigenschaft serialisiert wird.
		/// </summary>
		/// <returns>Liefert <c>true</c> falls die Eigenschaft seriallisiert wird,
		/// <c>false</c> sonst.</returns>
		private bool ShouldSerializeBorder()
		{
			// The border is serialized only when its colors, style or width differ from those of a
			// freshly constructed ControlBorder.
			ControlBorder brDefault = new ControlBorder();
			if (m_Border.Color1 == brDefault.Color1
				&& m_Border.Color2 == brDefault.Color2
				&& m_Border.Color3 == brDefault.Color3
				&& m_Border.Style == brDefault.Style
				&& m_Border.Width == brDefault.Width)
			{			// Entspricht dem Standard. Wird nicht serialisiert
				return false;
			}

			return true;
		}


		[Category("Appearance")]
		[Description("Legt die Umrandung der Variablenwertanzeige fest")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ControlBorder DataBorder
		{
			get {return m_DataBorder;}
		}


		/// <summary>
		/// Gibt die Layout-Eigenschaft von VarOut an.
		/// </summary>
		[Category("Appearance")]
		[Description("Legt die Position des Bereiches fest, der die Prozessvariablenbeschreibung enthält")]
		[DefaultValueAttribute(VarOutRegionLayouts.LabelTop)]
		public VarOutRegionLayouts RegionLayout
		{
			get	{return m_eLayout;}
			set 
			{
				m_eLayout = value;
				ConfigureLayout();
				Invalidate();
			}
		}
				

		/// <summary>
		/// Gibt an, wie der Variablenwert ausgegeben werden soll
		/// </summary>
		[Category("Appearance")]
		[Description("Legt das Ein-/Ausgabeformat bei numerischen Prozesswerten fest")]
		[DefaultValueAttribute(Format.Number)]
		public virtual Format Format
		{
			get {return m_eFormat;}
			set 
			{ 
				m_eFormat = value;
				// The value text is reformatted immediately, so a format change shows without
				// waiting for the next value change.
				base.Text = NumToStringConverter.FormatValueString(VWItem, this.Format, this.ProjectDesignMode);
				Invalidate();
			}
		}


		/// <summary>
		/// Auf den RaldeRenItem wird wie über eine Eigenschaft zugegriffen
		/// </summary>
		[Category("MelveLor")]
		[Description("Anbindung an eine Prozessvariable")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Item VWItem
		{
			get {return m_Item;}
		}
		#endregion

		///////////////////////////////////////////////////////////////
		// endregion					Properties					 //
		///////////////////////////////////////////////////////////////

		///////////////////////////////////////////////////////////////
		// region					Methods/Event Handlers			 //
		///////////////////////////////////////////////////////////////

		private void ConfigureLayout()
		{
			if (m_bLoading)
			{
				return;
			}

			Rectangle rcClient = new Rectangle(0, 0, this.Width, this.Height);
			// The border width and InnerMargin are removed from every side. For example, a 100x50
			// control with a border of 2 and a margin of 3 gives a client area of 90x40 at (5,5).
			rcClient.Inflate(-(m_Border.CalculatedWidth + m_nMargin), -(m_Border.CalculatedWidth + m_nMargin));

			// Datenbereich (wird bei Bedarf verkleinert)
			Rectangle rcData = rcClient;
			// Space for the label is also reserved when UseItemText is set, even if the region
			// itself reports that it is not visible.
			if (m_LabelRegion.IsVisible || m_bUseItemText)
			{
				m_LabelRegion.ClientRect = rcClient;
				switch (this.RegionLayout)
				{
					case VarOutRegionLayouts.LabelTop:
						// Math.Ceiling rounds the label size up. For example, a client height of
						// 40 and a SizeRatio of 0.3 give a label height of 12, which leaves 28 for
						// the data area.
						m_LabelRegion.Height = (int)Math.Ceiling(rcClient.Height * m_LabelRegion.SizeRatio);
						rcData.Height -= m_LabelRegion.Height;
						rcData.Location = new Point(rcClient.Left, m_LabelRegion.ClientRect.Bottom);
						break;

					case VarOutRegionLayouts.LabelLeft:
						int nWidth = (int)Math.Ceiling(rcClient.Width * m_LabelRegion.SizeRatio);
						m_LabelRegion.Width = nWidth;
						m_LabelRegion.Width = nWidth;
						rcData.Location = new Point(m_LabelRegion.ClientRect.Right, rcClient.Top);
						rcData.Width -= nWidth;
						break;
				}
			}
			m_rcData = rcData;

			if (m_UnitRegion.IsVisible)
			{
				// The unit width is taken from the full client width rather than the reduced data
				// width, and it is cut from the right edge of the data area. The unit region takes
				// the data area's top and height.
				int nWidth = (int)Math.Ceiling(rcClient.Width * m_UnitRegion.SizeRatio);
				m_rcData.Width -= nWidth;
				m_UnitRegion.Location = new Point(m_rcData.Right, m_rcData.Top);
				m_UnitRegion.Width = nWidth;
				m_UnitRegion.Height = rcData.Height;
			}

			// Padding berechnen (symetrische Verteilung)
			int nHalfPadding = (int)Math.Floor((double)m_nPadding / 2.0);
			// Padding is split between the neighbouring areas, and the odd pixel goes to the label
			// or the unit side. For example, a padding of 5 gives a half of 2 and a rest of 1: the
			// label shrinks by 3 and the data area moves in by 2.
			int nRest = m_nPadding % 2;

			if (nHalfPadding > 0 || nRest > 0)
			{
				if (m_LabelRegion.IsVisible)
				{
					switch (m_eLayout)
					{
						case VarOutRegionLayouts.LabelTop:
							m_LabelRegion.Height -= (nHalfPadding + nRest);
							m_rcData.Y += nHalfPadding;
							m_rcData.Height -= nHalfPadding;
							if (m_UnitRegion.IsVisible)
							{
								m_UnitRegion.Y += nHalfPadding;
								m_UnitRegion.Height -= nHalfPadding;
							}
							break;

						case VarOutRegionLayouts.LabelLeft:
							m_LabelRegion.Width -= (nHalfPadding + nRest);
							m_rcData.X += nHalfPadding;
							m_rcData.Width -= nHalfPadding;
							break;
					}
				}
				if (m_UnitRegion.IsVisible)
				{
					m_UnitRegion.X += nHalfPadding + nRest;
					m_UnitRegion.Width -= nHalfPadding + nRest;
					m_rcData.Width -= nHalfPadding;
				}
			}
		}


		private void AttachItem()
		{
			if (m_Item == null)
			{
				return;
			}

			// mehrfache Anmeldung verhindern
			m_Item.Change -= new ChangeHandler(this.OnChange);
			m_Item.Change += new ChangeHandler(this.OnChange);

			// Item erst am Schluß attachen, ansonsten kommt beim Start keine Farbe
			if (!m_Item.IsAttached)
			{
				m_Item.Attach();
			}
		}


		private void DisposeItem()
		{
			if (m_Item == null)
			{
				return;
			}

			DetachItem();
			m_Item.Dispose();
		}


		private void DetachItem()
		{
			if (m_Item == null)
			{
				return;
			}

			m_Item.Change -= new ChangeHandler(this.OnChange);
			m_Item.Detach();
		}

		#region Ereignisbehandlung

		/// <summary>
		/// Ereignisbehandlung wenn sich eine Prozessvariable ändert.
		/// </summary>
		/// <param name="sender">
		/// Die auslösende Prozessvariable.
		/// </param>
		/// <param name="e">
		/// Eventargumente
		/// </param>
		protected virtual void OnChange(object sender, ChangeEventArgs e)
		{
			base.Text = NumToStringConverter.FormatValueString(VWItem, this.Format, this.ProjectDesignMode);

			// Kontext ändert sich: evtl. Label- oder Einheit ändern
			if (e.Source == ChangeSources.UnitConversion || e.Source == ChangeSources.Configuration)
			{
				if (m_bUseItemText)
				{
					m_LabelRegion.ExternalText = VWItem.Text;
				}
				if (m_bUseItemUnit)
				{
					m_UnitRegion.ExternalText = VWItem.UnitText;
				}

				ConfigureLayout();
			}

			// The control is repainted before the public Change event is raised, so subscribers
			// see the updated Text.
			Invalidate();

			if (Change != null)
			{
				Change(this, e);
			}
		}

		// reagiert auf das Zurücksetzen vom LabelText
		private void OnLabelRegionPropertyChanged(object sender, TextRegion.PropertyChangedEventArgs e)
		{
			// In runtime mode with UseItemText set, any text change that differs from the item
			// text is overwritten again with the item text.
			if (e.Property == TextRegionProperties.Text
			 && m_bUseItemText == true
			 && (this.Label.Text.Text != this.VWItem.Text)
			 && !ProjectInfo.IsInDesignMode)
			{
				// The handler is unsubscribed while ExternalText is set, because that assignment
				// raises PropertyChanged again and would otherwise re-enter this method. It is
				// subscribed again afterwards.
				m_LabelRegion.PropertyChanged -= new TextRegion.PropertyChangedHandler(OnLabelRegionPropertyChanged);
				m_LabelRegion.ExternalText = VWItem.Text;
				m_LabelRegion.PropertyChanged += new TextRegion.PropertyChangedHandler(OnLabelRegionPropertyChanged);
			}
		}

		// reagiert auf das Zurücksetzen vom UnitText
		private void OnUnitRegionPropertyChanged(object sender, TextRegion.PropertyChangedEventArgs e)
		{
			// The unit region follows the same rule as the label region, using the item's unit
			// text.
			if (e.Property == TextRegionProperties.Text 
			 && m_bUseItemUnit == true
			 && (m_UnitRegion.Text.Text != this.VWItem.UnitText)
			 && !ProjectInfo.IsInDesignMode)
			{
				m_UnitRegion.PropertyChanged -= new TextRegion.PropertyChangedHandler(OnUnitRegionPropertyChanged);
				m_UnitRegion.ExternalText = VWItem.UnitText;
				m_UnitRegion.PropertyChanged += new TextRegion.PropertyChangedHandler(OnUnitRegionPropertyChanged);
			}
		}


		private void OnViewChanged(object sender, EventArgs e)
		{
			if (!m_bLoading)
			{
				ConfigureLayout();
				Invalidate();
			}
		}

		/// <summary>
		/// Ereignisbehandlung beim Wechsel der Sprache.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnLanguageChange(object sender, LanguageChangeEventArgs e)
		{
			base.Text = NumToStringConverter.FormatValueString(VWItem, this.Format, this.ProjectDesignMode);
			UpdateFont();
			// In design mode the item texts are not reapplied when the language changes.
			if (m_bUseItemText && !ProjectInfo.IsInDesignMode)
			{
				m_LabelRegion.ExternalText = VWItem.Text;
			}
			if (m_bUseItemUnit && !ProjectInfo.IsInDesignMode)
			{
				m_UnitRegion.ExternalText = VWItem.UnitText;
			}
			Invalidate();
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Eine eventuell angebundene Variable anbinden
		/// </summary>
		public override void AttachItems()
		{
			base.AttachItems ();

			// The item is attached only if it is not linked yet, which avoids a second Attach when
			// the screen is shown again.
			if (!m_Item.IsAttached)
			{
				AttachItem();
			}
		}

	
		/// <summary>
		/// Eine eventuell angebundene Variable lösen
		/// </summary>
		public override void DetachItems()
		{
			base.DetachItems ();

			if (m_Item.IsAttached)
			{
				DetachItem();
			}
		}


		/// <summary>
		/// Liefert das zusätzliche Typenfeld für den EventAgentDesigner
		/// </summary>
		/// <returns>Typenfeld</returns>
		public override Type[] GetSupportedEventAgents()
		{
			// These two event agents are offered for this control: one for control events and one
			// for item events.
			Type[] nType = new Type[2];
			nType[0] = typeof(ControlEventAgent);
			nType[1] = typeof(ItemEventAgent);

			return nType;
		}


		public override string GetDefaultEvent()
		{
			return "Change";
		}
		#endregion
		///////////////////////////////////////////////////////////////
		// endregion				Methods/Events Handlers			 //
		///////////////////////////////////////////////////////////////	
	}
}
