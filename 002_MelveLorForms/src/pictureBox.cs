namespace MelveLor.Forms
{
	using MelveLor.DataAccess;
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using System.Drawing;
	using System.Windows.Forms;
	using MelveLor.Forms.Internals;


	/// <summary>
	/// Steuerelement, das verschiedene Grafiken in Abhängigkeit von einer Prozessvariablen(-bit) kontrolliert
	/// anzeigt.
	/// </summary>
	[DefaultEvent("Change"), Designer("MelveLor.Forms.Design.PictureBoxDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c"),
	Description("Steuerelement, das verschiedene Grafiken in Abhängigkeit von einem Variablenwert anzeigt")]
	public class PictureBox : ControlBase
	{

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="MelveLor.Forms.PictureBox"/>-Klasse.
		/// </summary>
		public PictureBox()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			// Double buffering together with painting only in WM_PAINT keeps the border, the fills
			// and the picture from flickering when the state changes often.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			// The control only displays values, so it never takes the keyboard focus.
			SetStyle(ControlStyles.Selectable, false);

			this.m_Border.ViewChanged += new EventHandler(OnViewChanged);
			this.m_imgList.CollectionChanged += new ImageCollectionChangedHandler(OnImageChanged);
		}

        
		#region Dispose
		protected override void Dispose(bool disposing)
		{
			// Only the border subscription is removed here. The image list subscription goes away
			// because the list itself is disposed just below.
			this.m_Border.ViewChanged -= new EventHandler(OnViewChanged);
			DisposeItem();
			this.m_Item.Dispose();
			this.m_imgList.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region OnBeginInit & OnEndInit
		protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}

		protected override void OnEndInit()
		{
			// OnEndInit can be reached more than once, for example when the control sits inside a
			// UserControl. The flag keeps the item from being attached a second time.
			if (!this.m_bInitialized)
			{
				// not already initialized (not in UserControl too)
				AttachItemLogic();
				
				base.OnEndInit();
			}
		}

		private void AttachItemLogic()
		{
			Form frm = this.FindForm();
			if ( (frm != null) && (frm is IVariableActivator) )
			{
				VariableActivationMode vm = ((IVariableActivator) frm).VariableActivationMode;
				// With a form that controls activation, the variable is attached at load only if
				// the form activates at startup or is already visible. Otherwise the form is
				// expected to attach it later through AttachItems.
				if ( (vm == VariableActivationMode.ActivateOnLoad) || (frm.Visible))
					AttachItem();
			}
			else
				AttachItem();
		}

		// Returns the color the control should have at the moment. This may depend on
		// the blink state.
		internal Color CurrentBackColor
		{
			get {
				if (this.m_bUseBlinkColor)
					return this.m_Blink.BlinkColor;
				else
					return this.BackColor;
			}
		}
	

		#endregion

		#region OnPaint
		/// <summary>
		/// An event that is raised when the control should re-paint itself. Thid routine
		/// computes and draws the background and then draws the selected picturebox item.
		/// </summary>
		/// <param name="pe">A <see cref="PaintEventArgs"/> with the event parameters.</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = null;
			g = pe.Graphics;
			// Wir zeichnen etwas in das Compact Frmaework Control : Der Rahmen muss berechnet werden.

			// Zeichne die Umrandung und erhalte das Rechteck, das für die Füllung zur Verfügung steht
			Rectangle rect = new Rectangle(0,0, Width, Height);
			// DrawBorder shrinks rect by the border width, so every fill and picture below is
			// drawn inside the border. Moving a fill above this call would paint over the border.
			m_Border.DrawBorder(g, ref rect, true);

			// Erstmal die final gültige Grafik ermitteln
			Image img = CurrentImage;

			// Display background color if blinking
			if (this.m_bUseBlinkColor)
			{
				// CurrentBackColor returns the blink colour while blinking. This fill makes the
				// blink colour visible even when there is no background picture.
				SolidBrush back = new SolidBrush(this.CurrentBackColor);
				g.FillRectangle(back, rect);
				back.Dispose();
			}

			if (this.BackgroundImage != null)
			{
				// if background image is available, color is drawn in any case to adapt transparency of jpeg images
				if (this.BackColor != Color.Transparent)
				{
					SolidBrush back = new SolidBrush(this.CurrentBackColor);
					g.FillRectangle(back, rect);
					back.Dispose();
				}

				// Compute background image drawing rectangle
				Rectangle backImageRectangle = CtrlPaint.CalculateBackgroundImageRectangle(rect, this.BackgroundImage, this.BackgroundImageLayout);
				// Draw background image
				CtrlPaint.DrawBackgroundImage(g, this.BackgroundImage, this.BackColor, this.BackgroundImageLayout, rect, backImageRectangle);
			}
			
			if (img != null)
			{
				CtrlPaint.DrawImage(g, img, rect, ImageSizeMode, m_TransparentColor);
			}
		}

		#endregion

		#region TransparentColor
		private System.Drawing.Color m_TransparentColor = System.Drawing.Color.Black;

		/// <summary>
		/// Legt die Farbe fest, die in der angezeigten Grafik als transparent gerendert wird.
		/// </summary>
		[Editor(
			"MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",
			typeof(System.Drawing.Design.UITypeEditor)
			),
		Category("Appearance"),
		DefaultValue(typeof(Color), "Black"),
		Description("Legt die Farbe fest, die in der angezeigten Grafik als Transparent dargestellt wird")]
		public System.Drawing.Color TransparentColor
		{
			get { return m_TransparentColor; }
			set
			{
				m_TransparentColor = value;
				Invalidate();
			}
		}
		#endregion

		#region Imagelist
		/// <summary>
		/// Liste aller im Steuerelement hinterlegten Grafikobjekte
		/// </summary>
		[
		Editor(
			"MelveLor.Forms.Design.ImageCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",
			typeof(System.Drawing.Design.UITypeEditor)
			),
		Category("Appearance"),
		Description("Auflistung der Grafikobjekte"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public ImageCollection Images
		{
			get { return m_imgList; }
		}

		private ImageCollection m_imgList = new ImageCollection();
		#endregion

		#region Item
		private StateItem m_Item = new StateItem();

		/// <summary>
		/// Prozessvariableniformationen
		/// </summary>
		[
		Category("MelveLor"),
		Description("Anbindung an eine Prozessvariable"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public MelveLor.DataAccess.StateItem VWItem
		{
			get { return this.m_Item; }
		}

		/// <summary>
		/// Wird bei Änderung der Prozessvariableneigenschaften ausgelöst
		/// </summary>
		[Category("MelveLor"),
		Description("Wird ausgelöst, wenn sich der Wert der angebundenen Variablen ändert")]
		public event MelveLor.DataAccess.StateChangeHandler Change;
		/// <summary>
		/// Wird bei Änderung der Prozessvariablenbitswerte ausgelöst
		/// </summary>
		[Category("MelveLor"),
		Description("Wird ausgelöst, wenn sich das in 'VWItem' festgelegte Bit der Prozessvariablen ändert")]
		public event MelveLor.DataAccess.BitChangeHandler BitChange;
		#endregion

		#region Border
		private ControlBorder m_Border = new ControlBorder();

		/// <summary>
		/// Umrandung des Steuerelementes
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"),
		Description("Umrandung des Steuerelementes")
		]
		public ControlBorder Border
		{
			get { return this.m_Border; }
		}

		private bool ShouldSerializeBorder()
		{
			ControlBorder dflt = new ControlBorder();
			// The border is written to the designer file only when one of these five values
			// differs from a freshly made default border.
			if (
				(this.m_Border.Color1 == dflt.Color1) &&
				(this.m_Border.Color2 == dflt.Color2) &&
				(this.m_Border.Color3 == dflt.Color3) &&
				(this.m_Border.Style  == dflt.Style)  &&
				(this.m_Border.Width  == dflt.Width)
				)
				return false;
			else
				return true;
		}
		#endregion

		#region ImageSizeMode
		private ImageSizeModes m_eSizeMode;

		/// <summary>
		/// Legt fest, wie sich die Größe von Steuerelement und Grafik beim Laden eines neuen Bildes
		/// aneinander anpassen.
		/// </summary>
		[DefaultValue(ImageSizeModes.Normal),
		Description("Legt fest, wie sich die Größe von Steuerelement und Grafik beim Laden eines neuen Bildes aneinander anpassen"),
		Category("Behavior")]
		public ImageSizeModes ImageSizeMode
		{
			get { return m_eSizeMode; }
			set
			{
				m_eSizeMode = value;
				// AutoSize resizes only when the mode is set outside of loading. During loading
				// the size is kept as stored, because the size and the picture may not be final
				// yet.
				if ((m_eSizeMode == ImageSizeModes.AutoSize) && (!this.m_bLoading))
					FitToImageSize(this.CurrentImage);
				Invalidate();
			}
		}

		private void FitToImageSize(Image image)
		{
			if (image != null)
			{
				// The border is on both sides, so it is counted twice. For example, a 32x24
				// picture with a 2-pixel border gives a 36x28 control.
				int twice = 2 * this.Border.CalculatedWidth;
				this.Width = image.Size.Width + twice;
				this.Height = image.Size.Height+ twice;
			}
		}
		#endregion

		#region private Item handling
		private void AttachItem()
		{
			if (this.m_Item == null)
				return;

			this.m_Item.Change -= new MelveLor.DataAccess.StateChangeHandler(this.OnChange);
			this.m_Item.BitChange -= new MelveLor.DataAccess.BitChangeHandler(this.OnBitChange);
			this.m_Item.Change += new MelveLor.DataAccess.StateChangeHandler(this.OnChange);
			this.m_Item.BitChange += new MelveLor.DataAccess.BitChangeHandler(this.OnBitChange);
			// Handlers are removed before being added so that repeated attach calls never register
			// OnChange or BitChange twice, which would raise Change twice per update.
			if(!this.m_Item.IsAttached)
				this.m_Item.Attach();
		}

		private void DisposeItem()
		{
			if (this.m_Item == null)
				return;
			// DetachItem already calls Detach, so Detach runs twice here. The item must accept a
			// second Detach call without failing.
			DetachItem();
			this.m_Item.Detach();
		}

		private void DetachItem()
		{
			if (this.m_Item == null)
				return;
			this.m_Item.Change -= new MelveLor.DataAccess.StateChangeHandler(this.OnChange);
			this.m_Item.BitChange -= new MelveLor.DataAccess.BitChangeHandler(this.OnBitChange);
			this.m_Item.Detach();
		}
		#endregion
		/// <summary>
		/// Die aktuell anzuzeigende Grafik
		/// </summary>
		[Browsable(false)]
		public virtual Image CurrentImage
		{
			get
			{
				Image retVal = null;
				if (Images.Count > 0)
				{
					try
					{
						// The stored state is cast straight to a list index, so state 0 selects
						// the first picture. A state that is negative or past the end of the list
						// throws; the catch turns that into no picture, so an out-of-range state
						// just leaves the picture area empty.
						retVal = Images[(int)this.VWItem.State];
					}
					catch(Exception)
					{
						retVal = null;
					}
				}
				return retVal;
			}
		}

		#region OnChange, OnViewChanged & OnImageChanged
		/// <summary>
		/// Reaktion auf Änderung der Prozessvariablenwertes
		/// </summary>
		protected virtual void OnChange(object sender, StateChangeEventArgs e)
		{
			// A new state can pick a different picture from the list, so the control must repaint
			// before the Change event is passed on.
			Invalidate();
			if (Change != null)
				Change(this, e);
		}

		/// <summary>
		/// Reaktion auf Änderung eines konfigurierten Bits
		/// </summary>
		protected virtual void OnBitChange(object sender, BitChangeEventArgs e)
		{
			if (BitChange != null)
				BitChange(this, e);
		}

		/// <summary>
		/// Handler bei Änderung von Eigenschaften, die * nur * Optik betreffen
		/// </summary>
		protected virtual void OnViewChanged(object sender, EventArgs e)
		{
			// Changes that arrive during loading do not repaint, which avoids a series of redraws
			// while the stored properties are applied one at a time.
			if (!m_bLoading)
				Invalidate();
		}
		/// <summary>
		/// Handler bei Änderung der Image-Liste
		/// </summary>
		protected virtual void OnImageChanged(object sender, int index)
		{
			if (!m_bLoading)
			{
				Invalidate();
			}
		}
		#endregion

		#region GetSupportedEventAgents & GetDefaultEvent
		/// <summary>
		/// Ermittelt die vom Steuerelement unterstützten EventAgents
		/// </summary>
		/// <returns>Typen der unterstützten EventAgents</returns>
		public override Type[] GetSupportedEventAgents()
		{
			return new Type[] { typeof(ControlEventAgent),typeof(StateItemEventAgent) };
		}

		/// <summary>
		/// Ermittelt das vom Steuerelement unterstützte default Eventagent
		/// </summary>
		/// <returns>Name des default EventAgents</returns>
		public override string GetDefaultEvent()
		{
			return "Change";
		}
		#endregion

		#region IDataAccess
		/// <summary>
		/// Aktiviert die Steuerelement - Datenbindung
		/// </summary>
		public override void AttachItems()
		{
			base.AttachItems ();
			// The check keeps attach and detach balanced when the screen calls AttachItems or
			// DetachItems more than once.
			if (!this.m_Item.IsAttached)
				AttachItem();
		}

		/// <summary>
		/// Deaktiviert die Steuerelement - Datenbindung
		/// </summary>
		public override void DetachItems()
		{
			base.DetachItems();
			if (this.m_Item.IsAttached)
				DetachItem();
		}
		#endregion
	}
}
