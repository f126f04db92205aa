using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using MelveLor.DataAccess;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms
{
	[DefaultEvent("Change")]
	[Designer("MelveLor.Forms.Design.SliderDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	[Description("Steuerelement, das einen Schieberegler ohne Hintergrund darstellt")]
	public class Slider : ControlBase
	{
		private System.ComponentModel.Container components = null;

		#region Events
		/// <summary>
		/// Occurs when the value of a process variable changed.
		/// </summary>
		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn sich der Wert der Prozessvariablen ändert.\n")]
		public event AnalogChangeHandler Change;

		/// <summary>
		/// Occurs when the maximum value (property 'MaxValue') has changed.
		/// </summary>
		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn sich der maximal anzuzeigende Wert (Eigenschaft 'MaxValue') ändert")]
		public event AnalogValueChangeEventHandler MaxValueChange;

		/// <summary>
		/// Occurs when the minimum value (property 'MinValue') has changed.
		/// </summary>
		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn sich der minimal anzuzeigende Wert (Eigenschaft 'MinValue') ändert")]
		public event AnalogValueChangeEventHandler MinValueChange;

		/// <summary>
		/// Occurs when the process value is verified.
		/// </summary>
		[Category("MelveLor")]
		[Description("Ereignis zur Überprüfung des Eingabewertes.\n")]
		public event VerifyAnalogEditValueHandler VerifyEditValue;

		/// <summary>
		/// Occurs when the edit state of an item has changed.
		/// </summary>
		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn das Objekt den Editierstatus ändert.\n")]
		public event EditStateChangeHandler EditStateChange;
		#endregion

		#region Properties/Methoden
		#region Member
		private AnalogItem m_Item = new AnalogItem() ;
		#endregion

		#region Properties/Methoden/Ereignisse zur Prozessankopplung
		/// <summary>
		/// Gets the item that this control is bound to.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Prozessvariable, die die Verschiebung des Schiebereglers bewirkt oder deren Wert durch die Bewegung des Schiebereglers manipuliert wird")]
		[Category("MelveLor")]
		public AnalogItem VWItem
		{
			get	{ return m_Item ; }
		}

		/// <summary>
		/// Wird aufgerufen, wenn die angekoppelte Prozessvariable ihren Wert ändert.
		/// </summary>
		/// <param name="sender">Referenz auf das auslösende Objekt</param>
		/// <param name="e">Ereignisparameter</param>
		protected virtual void OnChange( object sender, AnalogChangeEventArgs e )
		{
			// Only reposition from outside while the knob is idle. During a drag or an open edit
			// copy, an incoming process value would otherwise pull the knob away from where the
			// operator is placing it.
			if (!m_bMouseMove && !IsEditing())
			{
				m_dblValue = Convert.ToDouble(e.Value);
				// Clamp first, so the stored value always matches a position between the end
				// points.
				ControlValue(ref m_dblValue);

				// This flag makes MoveToValuePosition move the knob even in LButtonUp mode, where
				// moves caused by user input are held back until the button is released.
				m_bExternalValueChange = true;
				MoveToValuePosition(m_dblValue);
				m_bExternalValueChange = false;
			}

			// Event ausloesen
			if (Change != null)		
				Change(this, e) ;

			// Change by editing
			if (e.Source == ChangeSources.ValueProperty || e.Source == ChangeSources.StopEdit)
				OnChangedByEditing(this, e);
		}

		/// <summary>
		/// Occurs when the value of the process variable is changed within the control.
		/// </summary>
		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird")]
		public event AnalogChangeHandler ChangedByEditing;

		/// <summary>
		/// Is called when the value of the attached process variable is changed within the control.
		/// </summary>
		/// <param name="sender">Object that has raised sthe event</param>
		/// <param name="e">event arguments</param>
		protected virtual void OnChangedByEditing( object sender, AnalogChangeEventArgs e )
		{
			// Event ausloesen
			if (ChangedByEditing != null)		
				ChangedByEditing(this, e) ;
		}

		/// <summary>
		/// Wird aufgerufen, wenn die Anzeigeeigenschaften des Steuerelementes verändert wurden. 
		/// Veranlasst durch Design- oder Layoutänderung.
		/// </summary>
		/// <param name="sender">Referenz auf das auslösende Objekt</param>
		/// <param name="e">Ereignisparameter</param>
		protected virtual void OnViewChanged( object sender, EventArgs e )
		{
			// While loading, several properties change one after another, so repainting waits
			// until OnEndInit clears the flag.
			if (!m_bLoading)
			{
				Invalidate() ;
			}
		}

		/// <summary>
		/// Verknuepft die Prozessvariable mit den Funktionen des Steuerelementes.
		/// </summary>
		internal void AttachItem()
		{
			// Remove the handlers first, so calling AttachItem again never subscribes the same
			// handler twice and never raises events twice.
			if (m_Item == null)	return;

			m_Item.Change -= new AnalogChangeHandler( OnChange ) ; 
			m_Item.VerifyEditValue -= new VerifyAnalogEditValueHandler( Item_VerifyEditValue ) ; 
			m_Item.EditStateChange -= new EditStateChangeHandler( Item_EditStateChange ) ; 

			m_Item.Change += new AnalogChangeHandler( OnChange ) ; 
			m_Item.VerifyEditValue += new VerifyAnalogEditValueHandler(Item_VerifyEditValue);
			m_Item.EditStateChange += new EditStateChangeHandler(Item_EditStateChange);

			// Attach only once. AttachItems calls this method as well.
			if (!m_Item.IsAttached)
				m_Item.Attach();

			// Start from the edit copy of the item, so an open edit keeps its value when the
			// control attaches.
			m_dblValue = m_Item.EditableValue;
		}

		/// <summary>
		/// Trennt die Prozessvariable von den Funktionen des Steuerelementes.
		/// </summary>
		internal void DetachItem()
		{
			if (m_Item == null)	return;

			m_Item.Change -= new AnalogChangeHandler( OnChange ) ; 
			m_Item.VerifyEditValue -= new VerifyAnalogEditValueHandler( Item_VerifyEditValue ) ; 
			m_Item.EditStateChange -= new EditStateChangeHandler( Item_EditStateChange ) ; 

			m_Item.Detach();
		}
		
		/// <summary>
		/// Trennt die Prozessvariable von den Funktionen des Steuerelementes, 
		/// und gibt sie frei.
		/// </summary>
		internal void DisposeItem()
		{
			// Detach before disposing, so the item never calls back into this control after it is
			// freed.
			if (m_Item == null)	return;

			DetachItem();
			m_Item.Dispose();
		}

		/// <summary>
		/// Verknuepfte Prozessvariable: OnVerifyEditValue
		/// </summary>
		/// <param name="sender">Referenz auf das auslösende Objekt</param>
		/// <param name="e">Ereignisparameter</param>
		private void Item_VerifyEditValue( object sender, VerifyAnalogEditValueEventArgs e )
		{
			if (VerifyEditValue != null)
				VerifyEditValue(this, e);
		}

		/// <summary>
		/// Verknuepfte Prozessvariable: OnEditStateChange
		/// </summary>
		/// <param name="sender">Referenz auf das auslösende Objekt</param>
		/// <param name="e">Ereignisparameter</param>
		private void Item_EditStateChange( object sender, EditStateChangeEventArgs e )
		{
			// raise event
			if (EditStateChange != null)
				EditStateChange(this, e);
		}
		#endregion

		private AnalogValue m_MaxValue = new AnalogValue();
		private AnalogValue m_MinValue = new AnalogValue();

		private Image m_imgImage;
		private Image m_ImageDisabled;

		/// <summary>
		/// The value shown by the knob. After clamping it lies between MinValue and MaxValue.
		/// </summary>
		private double m_dblValue;						// aktueller Wert
		private double m_dblMouseChange;				// bei Änderung per MouseMove
		private double m_dblKeyChange;					// bei Änderung per KeyDown
		/// <summary>
		/// Restore point for cancel and lost focus, taken when an edit starts or the left button
		/// goes down.
		/// </summary>
		private double m_dblLastEditValue;				// Wert zu Beginn der Edit-Phase
		/// <summary>
		/// Pixel travel from the base location. The sign sets the direction: positive moves up when
		/// vertical and right when horizontal, negative moves the other way.
		/// </summary>
		private int m_iDistance;						//Distanz der Schiebereglerbewegung
		private bool m_bMouseMove;
		private bool m_bSetEndPosition;					//Schiebereglerendpositionen anzeigen
		private bool m_bEditControl;					//soll das Steuerelement mit dem effektiven 
														//Wert oder mit einer Kopie arbeiten
		private bool m_bAcceptControlKeys;
		private bool m_bRestoreOnLostFocus;
		private bool m_bFocusRect;
		private bool m_bFocus;
		private bool m_bFocusOnClick;

		/// <summary>
		/// Knob position that stands for MinValue. All value and position conversions are measured
		/// from here.
		/// </summary>
		private Point ControlBaseLocation;				//Nullposition des Schiebereglerknopfes
		private Point LastControlLocation;				//letzte Position des Schiebereglerknopfes
		private Point mouseLastLocation;				//letzte Mausposition
		private Point ControlLastEditLocation;			//Position bei Beginn des Editvorgangs

		private SliderMouseWriteMode m_eMouseWrite;
		private SliderDirections m_eSlideDir;
		private ImageSizeModes m_eSizeMode;
		private SliderStyles m_eSliderStyle;
		private StyleDirections m_eStyleDir;
		/// <summary>
		/// Set only around repositioning caused by outside changes. It makes MoveToValuePosition
		/// act even in LButtonUp mode.
		/// </summary>
		private bool m_bExternalValueChange;			//Positionierung wegen externer Wertänderung
		#endregion Properties/Methoden

		#region Konstruktoren/Destruktoren
		/// <summary>
		/// Constructor of the class.
		/// </summary>
		public Slider()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Setzt den Style Bits fuer die Optimierung
			SetStyle(ControlStyles.UserPaint | 
				ControlStyles.ResizeRedraw | 
				ControlStyles.Selectable | 
				ControlStyles.SupportsTransparentBackColor | 
				ControlStyles.AllPaintingInWmPaint | 
				ControlStyles.DoubleBuffer, true) ;

			UpdateStyles() ;

			// properties for autarchic behavior
			m_dblValue =	0;
			m_dblMouseChange = 1;
			m_dblKeyChange = 1;
			m_dblLastEditValue = m_dblValue;
			m_iDistance = 100;
			m_bSetEndPosition = false;
			m_bEditControl = false;
			m_bAcceptControlKeys = true;
			m_bRestoreOnLostFocus = true;
			m_bFocusRect = false;
			m_bFocus = false;
			m_bFocusOnClick = false;

			m_eSizeMode = ImageSizeModes.Normal;
			// Set through the property so the default is stored the same way as a designer value.
			MouseWrite = SliderMouseWriteMode.Move;
			m_imgImage = null;
			ControlLastEditLocation = this.Location;
			LastControlLocation = this.Location;

			// Forward limit changes as events of this control, with the control as sender.
			m_MaxValue.Change += new AnalogValueChangeEventHandler(MaxValue_Change);
			m_MinValue.Change += new AnalogValueChangeEventHandler(MinValue_Change);
		}

		/// <summary> 
		/// Release resources of the control. 
		/// </summary>
		/// <param name="disposing">Release managed resources if <b>true</b></param>
		protected override void Dispose( bool disposing )
		{
			// Make sure that the item will be freed
			DisposeItem();
			m_MaxValue.Dispose();
			m_MinValue.Dispose();

			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Konstruktoren/Destruktoren

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion Component Designer generated code

		#region Initialisierung
		/// <summary>
		/// Is called when the initialization of the control starts.
		/// </summary>
		protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}

		/// <summary>
		/// Is called when the initialization of the control is finished.
		/// Stores the start positions, attaches the process variable and positions the slider.
		/// </summary>
		protected override void OnEndInit()
		{
			// OnEndInit may run more than once. The base location must be taken only the first
			// time, because later the control sits at a value position and not at the MinValue
			// position.
			if (!m_bInitialized)
			{
				// The location set in the designer is the MinValue position.
				ControlBaseLocation = this.Location;
				LastControlLocation = this.Location;
				ControlLastEditLocation = this.Location;
				m_dblLastEditValue = m_dblValue;
				mouseLastLocation = new Point(ControlBaseLocation.X, ControlBaseLocation.Y);

				AttachItemLogic();
				// Clear the loading flag before positioning. MoveToValuePosition does nothing
				// while loading.
				m_bLoading = false;

				// The start position counts as an outside change, so it is applied in LButtonUp
				// mode too.
				m_bExternalValueChange = true;
				ControlValue(ref m_dblValue);
				MoveToValuePosition(m_dblValue);
				m_bExternalValueChange = false;

				base.OnEndInit();
			}
		}

		/// <summary>
		/// Verknuepft die Prozessvariable abhängig vom Aktivierungsmodus des Formulars.
		/// </summary>
		private void AttachItemLogic()
		{
			// A form that implements IVariableActivator can postpone attaching until it is shown,
			// unless its mode is Immediately. Any other form attaches at once.
			Form form = FindForm();
			if (form != null && form is IVariableActivator)
			{
				if (((IVariableActivator)form).VariableActivationMode == VariableActivationMode.ActivateOnLoad || form.Visible)
					AttachItem();
			}
			else
				AttachItem();
		}
		#endregion Initialisierung

		#region GUI Logik
		//#############################################################################
		// GUI Logik
		//#############################################################################
		#region Properties/Methoden/Ereignisse

		/// <summary>
		/// Gets or sets an image that is displayed on the button control.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(null)]
		[Description("Legt die Grafik auf dem Steuerelement fest")]
		public Image Image
		{ 
			get { return m_imgImage; }
			set
			{
				m_imgImage = value ;
				// AutoSize resizes the control to the image only for the Image style, and not
				// while loading, where the designer sets the size itself.
				if(m_eSizeMode == ImageSizeModes.AutoSize && !this.m_bLoading)
				{
					if (this.m_eSliderStyle == SliderStyles.Graphical)
						FitToImageSize(m_imgImage);
				}
				Invalidate();
			}
		}

		/// <summary>
		/// Sets the image that will be displayed when the control is disabled.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(null)]
		[Description("Legt die Grafik für den Status \"deaktiviert\" fest")]
		public Image ImageDisabled
		{ 
			get { return m_ImageDisabled; }
			set
			{
				m_ImageDisabled = value ;
				// The disabled image decides the size only while the control is disabled, because
				// only then is it drawn.
				if(m_eSizeMode == ImageSizeModes.AutoSize &&
				   !this.m_bLoading &&
				   (this.m_eSliderStyle == SliderStyles.Graphical) &&
				   !this.Enabled)
				{
					FitToImageSize(m_ImageDisabled);
				}
				if (!this.Enabled)
					Invalidate();
			}
		}

		/// <summary>
		/// Sets the graphical interface of the control - independent from the current theme.
		/// </summary>
		[Category("Appearance")]
		[Description("Legt die grafische Oberfläche des Steuerelementes fest")]
		public SliderStyles SliderStyle
		{ 
			get { return m_eSliderStyle; }
			set
			{
				m_eSliderStyle = value ;
				if(m_eSizeMode == ImageSizeModes.AutoSize && 
				   !this.m_bLoading &&
				   (this.m_eSliderStyle == SliderStyles.Graphical))
				{
					FitToImageSize(m_imgImage);
				}
				Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating how an image is positioned within a control.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(ImageSizeModes.Normal)]
		[Description("Legt fest, wie sich die Größe von Steuerelement und Grafik beim Laden eines neuen Bildes aneinander anpassen")]
		public ImageSizeModes ImageSizeMode
		{
			get {return m_eSizeMode ; }
			set
			{
				m_eSizeMode = value;
				if(m_eSizeMode == ImageSizeModes.AutoSize && 
				   !this.m_bLoading &&
				   (this.m_eSliderStyle == SliderStyles.Graphical))
				{
					FitToImageSize(m_imgImage);
				}
				Invalidate() ;
			}
		}
		
		/// <summary>
		/// Sets the direction of movement for the slider. It is either horizontal or
		/// vertical.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(SliderDirections.Vertical)]
		[Description("Legt die Bewegungsrichtung des Schiebereglers fest")]
		public SliderDirections Direction
		{
			set
			{
				m_eSlideDir = value ;
				Invalidate() ;
			}
			get{return m_eSlideDir ; }
		}
		
		/// <summary>
		/// Sets the direction of control style - only for SystemStyles 'Arrow'.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(StyleDirections.Primary)]
		[Description("Legt fest, in welche Richtung der Schiebereglerknopf zeigt, wenn er als Pfeil dargestellt wird")]
		public StyleDirections StyleDirection
		{
			set
			{
				m_eStyleDir = value ;
				Invalidate() ;
			}
			get{return m_eStyleDir ; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the control receives input focus when it is clicked.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(false)]
		[Description("Legt fest, ob das Steuerelement die Eingabemarke (Fokus) erhalten soll, wenn es per Tastatur oder Maus betätigt wird.\n")]
		public bool FocusOnClick
		{
			get { return m_bFocusOnClick; }
			set { m_bFocusOnClick = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether the FocusRect should be shown on the Button
		/// </summary>
		/// <value>True to show a FocusRect at the current location of the control, otherwise false.</value>
		[Category("Appearance")]
		[DefaultValue(false)]
		[Description("Legt fest, ob die Eingabemarke (Fokus) durch ein gestricheltes Rechteck innerhalb des Steuerelementes angezeigt werden soll")]
		public bool FocusRect
		{
			set {m_bFocusRect = value; }
			get { return m_bFocusRect; }
		}
		#endregion Properties/Methoden/Ereignisse

		#region Properties/Ereignisse
		/// <summary>
		/// Gets the minimum value for the slider.
		/// </summary>
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Legt den Wert fest, bei dem der Schieberegler an der ursprünglichen Position angezeigt wird")]
		public AnalogValue MinValue
		{
			get	{ return m_MinValue; }
		}

		/// <summary>
		/// Gets the maximum value for the slider.
		/// </summary>
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Legt den Wert fest, bei dem der Schieberegler den maximalen Ausschlag zeigt")]
		public AnalogValue MaxValue
		{
			get	{ return m_MaxValue; }
		}

		/// <summary>
		/// Gets or sets the distance of the slider movement.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(100)]
		[Description("Legt den maximalen Ausschlag der Schiebereglerbewegung fest")]
		public int Distance
		{
			set 
			{
				m_iDistance = value;
				// The designer places the knob by hand, so it is not moved there.
				if (!this.DesignMode)
				{
					// A changed travel counts as an outside change, so the knob jumps to the new
					// position of the same value.
					m_bExternalValueChange = true;
					MoveToValuePosition(m_dblValue);
					m_bExternalValueChange = false;
				}
				Invalidate();
			}
			get{ return m_iDistance; }
		}

		/// <summary>
		/// Gets or sets the MouseChange. If any number, the changes in the value of 
		/// the process variable havs this count.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(1d)]
		[Description("Legt die Schrittweite der Wertänderung fest, wenn das Steuerelement über die Maus bedient wird")]
		public double MouseChange
		{
			set { m_dblMouseChange = value; Invalidate(); }
			get{ return m_dblMouseChange; }
		}

		/// <summary>
		/// Gets or sets the KeyChange. If any number, the changes in the value of 
		/// the process variable havs this count.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(1d)]
		[Description("Legt die Schrittweite der Wertänderung fest, wenn das Steuerelement über die Tastatur bedient wird")]
		public double KeyChange
		{
			set { m_dblKeyChange = value; Invalidate(); }
			get{ return m_dblKeyChange; }
		}

		/// <summary>
		/// Gets or sets the MouseWrite mode of the slider.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(SliderMouseWriteMode.Move)]
		[Description("Legt fest, wann der Wert in die angebundene Prozessvariable geschrieben wird, wenn das Steuerelement über die Maus bedient wird")]
		public SliderMouseWriteMode MouseWrite
		{
			set { m_eMouseWrite = value; }
			get{ return m_eMouseWrite; }
		}
		
		/// <summary>
		/// Gets or sets the EditControl mode of the slider.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt oder ob eine Editierkopie angelegt wird")]
		public bool EditControl
		{
			set 
			{
				m_bEditControl = value;
				// Switching back to direct writing drops an open edit copy. Value and knob return
				// to the state from before the edit, and the item edit stops without writing.
				if (!m_bEditControl && !m_bLoading && !this.DesignMode)
				{
					// Control in 'real time' -> stop edit if it is active.
					m_dblValue = m_dblLastEditValue;
					this.Location = ControlLastEditLocation;
					if (VWItem.IsAttached)
						VWItem.StopEdit(false);
					Invalidate();
				}
			}
			get	{ return m_bEditControl; }
		}
		
		/// <summary>
		/// Gets or sets the start/stop mode of the slider.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Hilfseigenschaft zum Setzen der Bewegungsendpunkte")]
		public bool SetEndPosition
		{
			set
			{
				// Design time only. Setting true stores the current location as the MinValue
				// position. The designer then drags the control to the MaxValue end, and setting
				// false measures that drag as Distance.
				if (!this.DesignMode)	return;	
				m_bSetEndPosition = value;
				if(m_bSetEndPosition)
					ControlBaseLocation = this.Location;
				if(!m_bSetEndPosition)
				{
					// Position korrigieren
					if(m_eSlideDir == SliderDirections.Vertical)
						m_iDistance = ControlBaseLocation.Y - this.Location.Y;
					else
						m_iDistance = (int)(this.Location.X - ControlBaseLocation.X);
					// Return the control to the MinValue position after measuring.
					this.Location = ControlBaseLocation;
				}
			}
			get{ return m_bSetEndPosition; }
		}
		
		/// <summary>
		/// Gets or sets the RestoreOnLostFocus flag.
		/// </summary>
		[Category("Focus")]
		[DefaultValue(true)]
		[Description("Legt fest, ob die Schiebereglerposition zurückgestellt werden soll, wenn das Steuerelement die Eingabemarke verliert, ohne dass die Eingabe beendet wurde")]
		public bool RestoreOnLostFocus
		{
			get{ return m_bRestoreOnLostFocus; }
			set{ m_bRestoreOnLostFocus = value; }
		}

		/// <summary>
		/// Gets the value of the control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[Description("Legt den Wert der angebundenen Prozessvariable fest oder gibt ihn zurück")]
		public double Value
		{
			get{ return m_dblValue; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the control should accept cursor keys as input.
		/// </summary>
		/// <value>Enable processing of cursor keys for the control (default: true).</value>
		[DefaultValue(true)]
		[Category("Behavior")]
		[Description("Legt fest, ob der Schieberegler über die Navigationstasten zu bedienen ist")]
		public bool AcceptControlKeys
		{
			get { return m_bAcceptControlKeys; }
			set { m_bAcceptControlKeys = value; }
		}
		
		/// <summary>
		/// Gets or sets the Locationproperty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[Description("Gibt den Ausgangspunkt der Schiebereglerbewegung zurück")]
		public Point ControlLocation
		{
			set 
			{
				// Moves the MinValue reference point. The knob is then set again relative to it
				// for the current value.
				ControlBaseLocation = value;
				if (!m_bLoading)
				{
					m_bExternalValueChange = true;
					MoveToValuePosition(m_dblValue);
					m_bExternalValueChange = false;
				}
				Invalidate();
			}
			get
			{
				return ControlBaseLocation;
			}
		}
		#endregion Properties/Ereignisse


		#region Methoden
		/// <summary>
		/// Repositions the slider control.
		/// </summary>
		/// <param name="val">Current value of the process variable</param>
		/// <returns>True, if successful</returns>
		internal bool MoveToValuePosition(double val)
		{
			// While loading, the limits and base location may not all be set yet.
			if (m_bLoading)	return true;

			// hier nichts tun, falls Edit per MouseUp
			if(m_eMouseWrite == SliderMouseWriteMode.LButtonUp && !m_bExternalValueChange)
			{
				LastControlLocation = this.Location;
				return true;
			}

			// Position des Steuerelementes verrechnen
			int pos=0;

			// Clamp to the limits so the knob never leaves the travel range.
			if(val<m_MinValue.Value)
				val=m_MinValue.Value;
			if(val>m_MaxValue.Value)
				val=m_MaxValue.Value;

			// ValueToPos returns false when Distance is zero or when MinValue equals MaxValue. The
			// knob then stays put.
			if(ValueToPos(val, ref pos))
			{
				Point loc = new Point(ControlBaseLocation.X, ControlBaseLocation.Y);

				// Only the axis of movement changes. The other coordinate always comes from the
				// base location.
				if(m_eSlideDir == SliderDirections.Vertical)
					loc.Y = pos;
				else
					loc.X = (int)pos;

				// Skip the move if nothing changed, to avoid a needless relayout.
				if(this.Location == loc)	return true;

				this.Location = loc;
				LastControlLocation = loc;
				
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Stops the edit phase.
		/// </summary>
		/// <param name="transmitEditResult">Write edit value back into the connected process variable</param>
		public void StopEdit(bool transmitEditResult)
		{
			// Outside an edit there is nothing to confirm or cancel. Only a repaint follows.
			if (IsEditing())
			{
				VWItem.StopEdit(transmitEditResult);
				if (!transmitEditResult)
				{
					//ControlLastEditLocation muss nach Empfang einer Änderung entsprechend dem letzten Wert sein
					this.Location = ControlLastEditLocation;
					LastControlLocation = ControlLastEditLocation;
					m_dblValue = m_dblLastEditValue;
				}
			}
			Invalidate();
		}
		#endregion Methoden
		//#############################################################################
		//#############################################################################
		#endregion GUI Logik


		#region Zeichen- und Fokusroutinen
		/// <summary>
		/// Draws the control.
		/// </summary>
		/// <param name="pe">event data</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;
			Rectangle interior = new Rectangle(0, 0, this.Width, this.Height);

			// Focus can be lost without OnLostFocus being seen here, so the flag is checked again
			// on every paint.
			if (!Focused)
				m_bFocus = false;

			// Hintergrund zeichnen
			SolidBrush brush = new SolidBrush(BackColor);
			g.FillRectangle(brush, interior);
			brush.Dispose();

			// Style
			if (m_eSliderStyle == SliderStyles.Thumb || m_eSliderStyle == SliderStyles.Arrow)
				DrawPreparedSlider(g);
			else if (m_eSliderStyle == SliderStyles.Graphical && m_imgImage == null)
				DrawTextSlider(g);
			else
				DrawImageSlider(g);

			// Fokusrechteck
			if (m_bFocus && m_bFocusRect)
			{
				// Inset by 3 pixels so the focus frame lies inside the knob border.
				Rectangle focusRect = interior;
				focusRect.Inflate(-3, -3);
				CtrlPaint.DrawFocusRectangle(g, focusRect);
			}
			base.OnPaint(pe);
		}

		/// <summary>
		/// Is called when the control loses the input focus.
		/// </summary>
		/// <param name="e">event data</param>
		protected override void OnLostFocus(EventArgs e)
		{
			// With RestoreOnLostFocus, leaving the control ends the drag and cancels the edit
			// copy. The knob and value then go back to the item value.
			if (m_bRestoreOnLostFocus)
			{
				m_bMouseMove = false;
				StopEdit(false);
				MoveToValuePosition(VWItem.Value);
				m_dblValue = VWItem.Value;
				Invalidate();
			}
			m_bFocus = false;
			base.OnLostFocus(e);
		}

		/// <summary>
		/// Is called when the control was clicked.
		/// </summary>
		/// <param name="e">event data</param>
		protected override void OnClick(EventArgs e)
		{
			if (m_bFocusOnClick)
				Focus();
			base.OnClick(e);
		}

		/// <summary>
		/// Is called when the control receives the input focus.
		/// </summary>
		/// <param name="e">event data</param>
		protected override void OnGotFocus(EventArgs e)
		{
			m_bFocus = true;
			Invalidate();
			base.OnGotFocus(e);
		}
		#endregion Zeichen- und Fokusroutinen


		#region Mouse management functions 
		//#############################################################################
		// Mausroutinen
		//#############################################################################
		/// <summary>
		/// Is called when one mouse button was pressed down.
		/// </summary>
		/// <param name="e">event data</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Left-button presses always take the focus below, because keyboard confirm and cancel
			// need it. This line also covers the other buttons.
			if (this.m_bFocusOnClick)
				Focus();

			if(e.Button == MouseButtons.Left)
			{
				Focus();
				mouseLastLocation.X = e.X;
				mouseLastLocation.Y = e.Y;
				m_bMouseMove = true;
				Cursor = Cursors.Hand;
				// Take a restore point at the start of the drag, so losing focus can put the knob
				// back.
				if (m_bRestoreOnLostFocus)
				{
					m_dblLastEditValue = m_dblValue;
					ControlLastEditLocation = this.Location;
				}
			}
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Is called when a mouse button is released.
		/// </summary>
		/// <param name="e">event data</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				m_bMouseMove = false;
			}

			// In LButtonUp mode the value is written once, when the button is released, instead of
			// on every move.
			if(this.m_eMouseWrite == SliderMouseWriteMode.LButtonUp && this.VWItem.IsAttached)
			{
				StartEdit();
				this.VWItem.EditableValue = m_dblValue;
			}

			// In LButtonUp mode this only records the knob location.
			MoveToValuePosition(m_dblValue);
			Cursor = Cursors.Default;
			// Scroll reports the value at the restore point together with the current value.
			this.OnScroll(new SliderScrollEventArgs(this.m_dblLastEditValue, this.m_dblValue)) ;
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Is called when the mouse pointer moved.
		/// </summary>
		/// <param name="e">event data</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Moves count only while the left button is held, and only with an attached item, so
			// an unbound slider cannot be dragged.
			if(!m_bMouseMove)	return;

			if(!VWItem.IsAttached)	return;

			this.ProcessMouseMove(e);

			this.OnScroll(new SliderScrollEventArgs(this.m_dblLastEditValue, this.m_dblValue)) ;
			base.OnMouseMove(e);
		}
		
		/// <summary>
		/// Berechnet bei wirksamer Mausbewegung die neue Position des Schiebers und zeichnet 
		/// das Steuerelement neu.
		/// </summary>
		/// <param name="e">Ereignisdaten</param>
		/// <returns>True, falls Berechnung erfolgt ist</returns>
		private bool ProcessMouseMove(MouseEventArgs e)
		{
			if (m_bLoading)	return true;

			// Für das Feststellen von Mausbewegungen
			Point posMousenew = new Point(e.X, e.Y);
			// für die neue Position	
			Point posControlnew = new Point(ControlBaseLocation.X, ControlBaseLocation.Y);

			// Movement across the travel axis is ignored.
			if((m_eSlideDir == SliderDirections.Vertical) && posMousenew.Y == mouseLastLocation.Y)	return false;
			if((m_eSlideDir == SliderDirections.Horizontal) && posMousenew.X == mouseLastLocation.X)	return false;
	
			// Neue Position bestimmen	
			if(m_eSlideDir == SliderDirections.Vertical)
			{
				// New knob position = last knob position + mouse offset from the press point. It
				// is then held between the base location and base - Distance.
				int distX=posMousenew.Y-mouseLastLocation.Y;
				posControlnew.X=ControlBaseLocation.X;
				posControlnew.Y=LastControlLocation.Y+distX;
				if (m_iDistance >= 0)
				{
					if(posControlnew.Y > ControlBaseLocation.Y)
						posControlnew.Y = ControlBaseLocation.Y;
					else if(posControlnew.Y < ControlBaseLocation.Y-m_iDistance)
						posControlnew.Y = ControlBaseLocation.Y - Convert.ToInt32(m_iDistance);
				}
				else
				{
					// With negative Distance the range lies below the base, so the bounds swap.
					if(posControlnew.Y < ControlBaseLocation.Y)
						posControlnew.Y = ControlBaseLocation.Y;
					else if(posControlnew.Y > ControlBaseLocation.Y-m_iDistance)
						posControlnew.Y = ControlBaseLocation.Y - Convert.ToInt32(m_iDistance);
				}
			}
			else
			{
				int distY=posMousenew.X-mouseLastLocation.X;
				posControlnew.Y=ControlBaseLocation.Y;
				// Horizontal travel counts rightward: the range is base.X to base.X + Distance,
				// and the bounds swap when Distance is negative.
				posControlnew.X=(int)(LastControlLocation.X+distY);
				if (m_iDistance >= 0)
				{
					if(posControlnew.X < ControlBaseLocation.X)
						posControlnew.X = ControlBaseLocation.X;
					else if(posControlnew.X > ControlBaseLocation.X+m_iDistance)
						posControlnew.X = ControlBaseLocation.X + Convert.ToInt32(m_iDistance);
				}
				else
				{
					if(posControlnew.X > ControlBaseLocation.X)
						posControlnew.X = ControlBaseLocation.X;
					else if(posControlnew.X < ControlBaseLocation.X+m_iDistance)
						posControlnew.X = ControlBaseLocation.X + Convert.ToInt32(m_iDistance);
				}
			}
			// The knob did not move, so the value is left unchanged.
			if (this.Location == posControlnew)	return true;
			this.Location = posControlnew;
			LastControlLocation = posControlnew;
			
			//Änderung der Prozessvariablen feststellen
			double valnew = m_dblValue;
			// Convert the clamped pixel position back to a value.
			if(m_eSlideDir == SliderDirections.Vertical) 
				PosToValue(posControlnew.Y, ref valnew);
			else 
				PosToValue((int)(posControlnew.X), ref valnew);
			
			// MouseChange aktiv?
			if(m_bMouseMove && (m_dblMouseChange>0))
			{
				double valanz=0;
				double valitem=0;
		
				// Veraenderung in 'MouseChange'-Schritte unterbrechen
				valitem=(int)(0.5+(m_dblValue-m_MinValue.Value)/(m_dblMouseChange));
				valanz=(int)(0.5+(valnew-m_MinValue.Value)/m_dblMouseChange);
				// Same step with a raw value at or below the current value: the value is kept,
				// although the knob has already moved.
				if((valitem == valanz) && ((m_dblValue-valnew)>=0))	return true;
				
				// Otherwise take the snapped step. In the example this gives 0 + 2 * 5 = 10. A
				// step past MaxValue is cut back to MaxValue.
				valnew=m_MinValue.Value+(double)(valanz*m_dblMouseChange);
				if(valnew > m_MaxValue.Value)	valnew=m_MaxValue.Value;
			}
			m_dblValue=valnew;

			// Prozessvariable schreiben
			if(this.VWItem.IsAttached == true)
			{
				// In Move mode every effective drag step is written to the item. In EditControl
				// mode it goes into the edit copy, opened by the first step.
				if(m_eMouseWrite == SliderMouseWriteMode.Move)
				{
					StartEdit();
					this.VWItem.EditableValue = m_dblValue;
				}
			}

			return true;
		}

		#endregion Mouse management functions

		#region Keyboard management functions 
		//#############################################################################
		// Tastaturroutinen
		//#############################################################################
		/// <summary>
		/// Process all input keys
		/// </summary>
		/// <param name="keyData">Keys</param>
		protected override bool IsInputKey(Keys keyData)
		{
			// Arrow keys are reported as input keys, so Windows Forms passes them to OnKeyDown
			// instead of moving the focus to the next control.
			if (m_bAcceptControlKeys)
			{
				switch (keyData)
				{
					case Keys.Left:
					case Keys.Up:
					case Keys.Right:
					case Keys.Down:
						return true;
				}
			}
			return base.IsInputKey(keyData);
		}
		
		/// <summary>
		/// Is called, when a key was depressed.
		/// </summary>
		/// <param name="e">event data</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Keyboard use shows the focus frame even if no focus event set the flag.
			if (m_bFocusRect)
				m_bFocus = true;

			double val=m_dblValue;
			// With control keys off, even Enter and Escape are ignored, and neither Scroll nor the
			// base KeyDown is raised.
			if (!m_bAcceptControlKeys)
				return;

			switch (e.KeyData)
			{
				case Keys.Enter:   
					if (m_bAcceptControlKeys)
						StopEdit(true);
					break; 
				// Escape cancels the edit copy and puts knob and value back to the item value.
				case Keys.Escape: 
					if (m_bAcceptControlKeys)
					{
						StopEdit(false);
						MoveToValuePosition(VWItem.Value);
						m_dblValue = VWItem.Value;
						Invalidate();
					}
					break; 
				case Keys.Up: 
					// Up and Down act only on vertical sliders, Left and Right only on horizontal
					// ones. A negative Distance reverses the step, so the key still follows the
					// knob direction on screen.
					if(m_eSlideDir != SliderDirections.Horizontal)
					{
						if (m_iDistance > 0) 
							val = m_dblValue + this.KeyChange; 
						else 
							val = m_dblValue - this.KeyChange; 
						// Example: MaxValue 10, value 9.5, KeyChange 1 gives 10.5, clamped to 10.
						ControlValue(ref val);
					}
					break; 
				case Keys.Down: 
					if(m_eSlideDir != SliderDirections.Horizontal)
					{
						if (m_iDistance > 0) 
							val = m_dblValue - this.KeyChange; 
						else 
							val = m_dblValue + this.KeyChange; 
						ControlValue(ref val);
					}
					break; 
				case Keys.Left:
					if(m_eSlideDir != SliderDirections.Vertical)
					{
						if (m_iDistance > 0) 
							val = m_dblValue - this.KeyChange; 
						else 
							val = m_dblValue + this.KeyChange; 
						ControlValue(ref val);
					}
					break;
				case Keys.Right:
					if(m_eSlideDir != SliderDirections.Vertical)
					{
						if (m_iDistance > 0) 
							val = m_dblValue + this.KeyChange; 
						else 
							val = m_dblValue - this.KeyChange; 
						ControlValue(ref val);
					}
					break;
			}
			
			// Write only on a real change, so a key at a limit opens no edit.
			if(m_dblValue!=val)
			{
				{
					// Positioning uses the new value before m_dblValue is updated. In LButtonUp
					// mode this only records the location.
					MoveToValuePosition(val); // Schieber an entsp. Position
					if (VWItem.IsAttached)
					{
						StartEdit();
						VWItem.EditableValue = val;
					}
				}
			}
			m_dblValue=val;
			this.OnScroll(new SliderScrollEventArgs(this.m_dblLastEditValue, this.m_dblValue)) ;
			base.OnKeyDown(e);
		}
		#endregion Keyboard management functions

		#region Privates
		//#############################################################################
		// Interne Hilfsfunktionen
		//#############################################################################

		/// <summary>
		/// Determines, if the process variable is in edit state (EditState.Editing).
		/// </summary>
		/// <returns>True, if in edit state</returns>
		private bool IsEditing()
		{
			return VWItem.EditState == EditStates.Editing;
		}
		
		/// <summary>
		/// Changes the edit state of the process variable if in automatik mode. 
		/// (EditState: Editable --> Editing)
		/// </summary>
		private void StartEdit()
		{
			// Without EditControl the item takes values directly and no edit state is opened.
			if (!this.EditControl)
				return;

			// Take the restore point only on the first change of an edit, so cancel returns to the
			// value from before the edit and not to an intermediate step.
			if (!this.IsEditing())
			{
				//Wert für mögl. Settback merken
				ControlLastEditLocation = this.Location;
				m_dblLastEditValue = m_dblValue;
				VWItem.StartEdit();
			}
		}

		/// <summary>
		/// Berechnet aus dem aktuellen Wert des Schiebereglers die Position des Steuerelementes auf der Maske.
		/// Vorhandene Skaliergrenzen werden bei der Berechnung beruecksichtigt.
		/// </summary>
		/// <param name="val">Wert der angekoppelten Prozessvariablen</param>
		/// <param name="nPos">berechnete Position des Steuerelementes auf der Maske in Pixeln</param>
		/// <returns>true, wenn 'nPos' verwendbar ist, ansonsten false</returns>
		private bool ValueToPos(double val,ref int nPos)
		{
			//Einstellung vorhanden?
			if(m_iDistance == 0)	return false;
			// Equal limits would divide by zero.
			if(m_MaxValue.Value-m_MinValue.Value == 0)	return false;
			
			// Berechnung der Position
			int posC=0;
			// Position from value. Example: Distance 100, MinValue 0, MaxValue 50, value 25 gives
			// (100 / 50) * 25 = 50 pixels. With MinValue -10 and MaxValue 10, value 0 gives (100 /
			// 20) * (0 + 10) = 50 pixels.
			if(m_MinValue.Value<0)
				posC=(int)((m_iDistance/Math.Abs(m_MaxValue.Value-m_MinValue.Value))*(val+Math.Abs(m_MinValue.Value)));
			else
				posC=(int)((m_iDistance/Math.Abs(m_MaxValue.Value-m_MinValue.Value))*(val-Math.Abs(m_MinValue.Value)));
			
			// Vertical offsets are subtracted from the base, so higher values sit higher.
			// Horizontal offsets are added, so higher values sit further right.
			if(m_eSlideDir == SliderDirections.Vertical)
				nPos = ControlBaseLocation.Y - posC;
			else
				nPos = ControlBaseLocation.X + posC;

			return true;
		}

		/// <summary>
		/// Calculates the process value from the positions of the slider control used in the 
		/// current window.
		/// </summary>
		/// <param name="nPos">Current position of the control</param>
		/// <param name="val">Corresponding process value</param>
		/// <returns>true, wenn Werte zurückgeliefert werden, ansonsten false</returns>
		private bool PosToValue(int nPos,ref double val)
		{
			//Einstellung vorhanden?
			if(m_iDistance == 0)	return false;

			// Berechnung des Wertes
			if(m_eSlideDir == SliderDirections.Vertical)
				val = Math.Abs(m_MaxValue.Value-m_MinValue.Value)/m_iDistance*(ControlBaseLocation.Y-nPos)+m_MinValue.Value;
			else
				val = Math.Abs(m_MaxValue.Value-m_MinValue.Value)/m_iDistance*(nPos-ControlBaseLocation.X)+m_MinValue.Value;

			return true;
		}

		/// <summary>
		/// Corrects the value of the process variable corresponding to the limits attached.
		/// </summary>
		/// <param name="newValue">Process value</param>
		private void ControlValue(ref double newValue)
		{
			// Clamp into [MinValue, MaxValue]. MaxValue is checked last, so it wins if the limits
			// are crossed.
			if (newValue < m_MinValue.Value) newValue = m_MinValue.Value;
			if (newValue > m_MaxValue.Value) newValue = m_MaxValue.Value;
		}
		
		/// <summary>
		/// Zeichnet einen Schieberegler mit Text.
		/// </summary>
		/// <param name="g">Grafics object</param>
		private void DrawTextSlider(Graphics g)
		{
			// The text style appears only for the Image style without an image. White fill and a
			// black border make it visible at design time.
			Rectangle interior = new Rectangle(0, 0, this.Width, this.Height);  
			SolidBrush brush = new SolidBrush(Color.White);

			// Draw over the background (erases it!)
			g.FillRectangle(brush, interior);
			brush.Dispose();
			Pen penL = new Pen(Color.Black);
			g.DrawRectangle(penL, interior.Left, interior.Top, interior.Width - 1, interior.Height - 1);
			penL.Dispose();

			// Draw the text
			CtrlPaint.DrawText(g, this.Text, this.Font, Color.Black, interior, HorizontalAlignment.Center);
		}

		/// <summary>
		/// Zeichnet einen Schieberegler entsprechend der voreingestellten Formen.
		/// </summary>
		/// <param name="g">Grafics object</param>
		private void DrawPreparedSlider(Graphics g)
		{
			Rectangle interior = new Rectangle(0, 0, this.Width, this.Height);  
			Color backColor = Color.Transparent;
			// Filling with a transparent brush draws nothing visible. The background painted in
			// OnPaint stays.
			SolidBrush brush = new SolidBrush(backColor);

			// Paint over the background
			g.FillRectangle(brush, interior);
			brush.Dispose();

			// Style
			if(m_eSliderStyle == SliderStyles.Thumb)
				DrawThumbSlider(g);
			else
				DrawArrowSlider(g);
		}

		/// <summary>
		/// Zeichnet einen Schieberegler als Pfeilform.
		/// </summary>
		/// <param name="g">Grafics object</param>
		private void DrawArrowSlider(Graphics g)
		{
			Rectangle interior = new Rectangle(0, 0, this.Width, this.Height);
			Rectangle orginalInterior = interior;
			Point[] pathPoints = new Point[5];		// Pfeilpositionen
			Point[] effectPathPoints = new Point[3];// Effektpositionen

			// The arrow head is built on a square cut from the short side of the control. The rest
			// of the control forms the shaft.
			if (Direction == SliderDirections.Vertical)
				interior.Width = interior.Height;
			else
				interior.Height = interior.Width;

			if(Direction != SliderDirections.Vertical)
			{
				// Horizontal slider: Primary points the head up, otherwise down.
				if (m_eStyleDir == StyleDirections.Primary)
				{
					pathPoints[0].X = orginalInterior.X;
					pathPoints[0].Y = interior.Height/2;

					pathPoints[1].X = orginalInterior.Width/2;
					pathPoints[1].Y = orginalInterior.Top;

					pathPoints[2].X = orginalInterior.Right - 1;
					pathPoints[2].Y = interior.Height/2 - 1;

					pathPoints[3].X = orginalInterior.Right - 1;
					pathPoints[3].Y = orginalInterior.Bottom - 1;

					pathPoints[4].X = orginalInterior.X;
					pathPoints[4].Y = orginalInterior.Bottom - 1;

					// clear the area inside the path.
					SolidBrush sbrush = new SolidBrush(SystemColors.Control);
					g.FillPolygon(sbrush, pathPoints);
					sbrush.Dispose();

					// create a line cap object for the border pen.
					Pen pen = new Pen(SystemColors.ControlLightLight);
					g.DrawPolygon(pen, pathPoints);

					// upper layer
					pen.Color = SystemColors.ControlLight;

					effectPathPoints[0].X = pathPoints[4].X + 1;
					effectPathPoints[0].Y = pathPoints[4].Y - 1;
 
					effectPathPoints[1].X = pathPoints[0].X + 1;
					effectPathPoints[1].Y = pathPoints[0].Y;
  
					effectPathPoints[2].X = pathPoints[1].X;
					effectPathPoints[2].Y = pathPoints[1].Y + 1;

					for (int i = 0; i <= (effectPathPoints.Length - 2); i++)
						g.DrawLine(pen, effectPathPoints[i].X, effectPathPoints[i].Y, 
							effectPathPoints[i + 1].X, effectPathPoints[i + 1].Y);

					// lower layer
					pen.Color = SystemColors.ControlDarkDark;

					effectPathPoints[0].X = pathPoints[2].X;
					effectPathPoints[0].Y = pathPoints[2].Y;
 
					effectPathPoints[1].X = pathPoints[3].X;
					effectPathPoints[1].Y = pathPoints[3].Y;
  
					effectPathPoints[2].X = pathPoints[4].X;
					effectPathPoints[2].Y = pathPoints[4].Y;

					for (int i = 0; i <= (effectPathPoints.Length - 2); i++)
						g.DrawLine(pen, effectPathPoints[i].X, effectPathPoints[i].Y, 
							effectPathPoints[i + 1].X, effectPathPoints[i + 1].Y);

					g.DrawLine(pen, pathPoints[1].X, pathPoints[1].Y, pathPoints[2].X + 1, pathPoints[2].Y + 1);
 
					// normal layer
					pen.Color = SystemColors.ControlDark;

					effectPathPoints[0].X = pathPoints[2].X - 1;
					effectPathPoints[0].Y = pathPoints[2].Y + 1;
 
					effectPathPoints[1].X = pathPoints[3].X - 1;
					effectPathPoints[1].Y = pathPoints[3].Y - 1;
  
					effectPathPoints[2].X = pathPoints[4].X + 1;
					effectPathPoints[2].Y = pathPoints[4].Y - 1;

					for (int i = 0; i <= (effectPathPoints.Length - 2); i++)
						g.DrawLine(pen, effectPathPoints[i].X, effectPathPoints[i].Y, 
							effectPathPoints[i + 1].X, effectPathPoints[i + 1].Y);

					g.DrawLine(pen, pathPoints[1].X - 1, pathPoints[1].Y, pathPoints[2].X - 1, pathPoints[2].Y);

					pen.Dispose();
				}
				else
				{
					pathPoints[0].X = orginalInterior.X;
					pathPoints[0].Y = orginalInterior.Height - interior.Height/2 - 1;

					pathPoints[1].X = orginalInterior.Width/2;
					pathPoints[1].Y = orginalInterior.Bottom - 1;

					pathPoints[2].X = orginalInterior.Right - 1;
					pathPoints[2].Y = orginalInterior.Height - interior.Height/2;

					pathPoints[3].X = orginalInterior.Right - 1;
					pathPoints[3].Y = orginalInterior.Top;

					pathPoints[4].X = orginalInterior.X;
					pathPoints[4].Y = orginalInterior.Top;

					// clear the area inside the path.
					SolidBrush sbrush = new SolidBrush(SystemColors.Control);
					g.FillPolygon(sbrush, pathPoints);
					sbrush.Dispose();

					// create a line cap object for the border pen.
					Pen pen = new Pen(SystemColors.ControlLightLight);
					g.DrawPolygon(pen, pathPoints);

					// upper layer
					pen.Color = SystemColors.ControlLight;

					effectPathPoints[0].X = pathPoints[0].X + 1;
					effectPathPoints[0].Y = pathPoints[0].Y;
 
					effectPathPoints[1].X = pathPoints[4].X + 1;
					effectPathPoints[1].Y = pathPoints[4].Y + 1;
  
					effectPathPoints[2].X = pathPoints[3].X - 1;
					effectPathPoints[2].Y = pathPoints[3].Y + 1;

					for (int i = 0; i <= (effectPathPoints.Length - 2); i++)
						g.DrawLine(pen, effectPathPoints[i].X, effectPathPoints[i].Y, 
							effectPathPoints[i + 1].X, effectPathPoints[i + 1].Y);

					// lower layer
					pen.Color = SystemColors.ControlDarkDark;

					effectPathPoints[0].X = pathPoints[0].X;
					effectPathPoints[0].Y = pathPoints[0].Y;
 
					effectPathPoints[1].X = pathPoints[1].X;
					effectPathPoints[1].Y = pathPoints[1].Y;
  
					effectPathPoints[2].X = pathPoints[2].X;
					effectPathPoints[2].Y = pathPoints[2].Y;

					for (int i = 0; i <= (effectPathPoints.Length - 2); i++)
						g.DrawLine(pen, effectPathPoints[i].X, effectPathPoints[i].Y, 
							effectPathPoints[i + 1].X, effectPathPoints[i + 1].Y);

					g.DrawLine(pen, pathPoints[2].X, pathPoints[2].Y, pathPoints[3].X, pathPoints[3].Y);
 
					// normal layer
					pen.Color = SystemColors.ControlDark;

					effectPathPoints[0].X = pathPoints[0].X + 1;
					effectPathPoints[0].Y = pathPoints[0].Y;
 
					effectPathPoints[1].X = pathPoints[1].X;
					effectPathPoints[1].Y = pathPoints[1].Y - 1;
  
					effectPathPoints[2].X = pathPoints[2].X - 1;
					effectPathPoints[2].Y = pathPoints[2].Y;

					for (int i = 0; i <= (effectPathPoints.Length - 2); i++)
						g.DrawLine(pen, effectPathPoints[i].X, effectPathPoints[i].Y, 
							effectPathPoints[i + 1].X, effectPathPoints[i + 1].Y);

					g.DrawLine(pen, pathPoints[2].X - 1, pathPoints[2].Y, pathPoints[3].X - 1, pathPoints[3].Y + 1);

					pen.Dispose();
				}
			}
			else
			{
				// Vertical slider: Primary points the head left, otherwise right.
				if (m_eStyleDir == StyleDirections.Primary)
				{
					pathPoints[0].X = interior.Left;
					pathPoints[0].Y = orginalInterior.Top + interior.Height/2;

					pathPoints[1].X = interior.Width/2;
					pathPoints[1].Y = interior.Height - 1;

					pathPoints[2].X = orginalInterior.Width - 1;
					pathPoints[2].Y = interior.Height - 1;

					pathPoints[3].X = orginalInterior.Width - 1;
					pathPoints[3].Y = interior.Top;

					pathPoints[4].X = interior.Width/2;
					pathPoints[4].Y = interior.Top;

					// clear the area inside the path.
					SolidBrush sbrush = new SolidBrush(SystemColors.Control);
					g.FillPolygon(sbrush, pathPoints);
					sbrush.Dispose();

					// create a line cap object for the border pen.
					Pen pen = new Pen(SystemColors.ControlLightLight);
					g.DrawPolygon(pen, pathPoints);

					// upper layer
					pen.Color = SystemColors.ControlLight;

					effectPathPoints[0].X = pathPoints[0].X + 1;
					effectPathPoints[0].Y = pathPoints[0].Y;
 
					effectPathPoints[1].X = pathPoints[4].X;
					effectPathPoints[1].Y = pathPoints[4].Y + 1;
  
					effectPathPoints[2].X = pathPoints[3].X - 1;
					effectPathPoints[2].Y = pathPoints[3].Y + 1;

					for (int i = 0; i <= (effectPathPoints.Length - 2); i++)
						g.DrawLine(pen, effectPathPoints[i].X, effectPathPoints[i].Y, 
							effectPathPoints[i + 1].X, effectPathPoints[i + 1].Y);

					// lower layer
					pen.Color = SystemColors.ControlDarkDark;

					effectPathPoints[0].X = pathPoints[0].X;
					effectPathPoints[0].Y = pathPoints[0].Y;
 
					effectPathPoints[1].X = pathPoints[1].X - 1;
					effectPathPoints[1].Y = pathPoints[1].Y;
  
					effectPathPoints[2].X = pathPoints[2].X;
					effectPathPoints[2].Y = pathPoints[2].Y;

					for (int i = 0; i <= (effectPathPoints.Length - 2); i++)
						g.DrawLine(pen, effectPathPoints[i].X, effectPathPoints[i].Y, 
							effectPathPoints[i + 1].X, effectPathPoints[i + 1].Y);

					g.DrawLine(pen, pathPoints[2].X, pathPoints[2].Y, pathPoints[3].X, pathPoints[3].Y);
 
					// normal layer
					pen.Color = SystemColors.ControlDark;

					effectPathPoints[0].X = pathPoints[0].X + 1;
					effectPathPoints[0].Y = pathPoints[0].Y;
 
					effectPathPoints[1].X = pathPoints[1].X - 1;
					effectPathPoints[1].Y = pathPoints[1].Y - 1;
  
					effectPathPoints[2].X = pathPoints[2].X - 1;
					effectPathPoints[2].Y = pathPoints[2].Y - 1;

					for (int i = 0; i <= (effectPathPoints.Length - 2); i++)
						g.DrawLine(pen, effectPathPoints[i].X, effectPathPoints[i].Y, 
							effectPathPoints[i + 1].X, effectPathPoints[i + 1].Y);

					g.DrawLine(pen, pathPoints[2].X - 1, pathPoints[2].Y - 1, pathPoints[3].X - 1, pathPoints[3].Y + 1);

					pen.Dispose();
				}
				else
				{
					pathPoints[0].X = orginalInterior.Right - 1;
					pathPoints[0].Y = interior.Top + interior.Height/2;

					pathPoints[1].X = orginalInterior.Width - interior.Width/2;
					pathPoints[1].Y = interior.Height - 1;

					pathPoints[2].X = orginalInterior.Left;
					pathPoints[2].Y = interior.Height - 1;

					pathPoints[3].X = orginalInterior.Left;
					pathPoints[3].Y = interior.Top;

					pathPoints[4].X = orginalInterior.Width - interior.Width/2 - 1;
					pathPoints[4].Y = interior.Top;

					// clear the area inside the path.
					SolidBrush sbrush = new SolidBrush(SystemColors.Control);
					g.FillPolygon(sbrush, pathPoints);
					sbrush.Dispose();

					// create a line cap object for the border pen.
					Pen pen = new Pen(SystemColors.ControlLightLight);
					g.DrawPolygon(pen, pathPoints);

					// upper layer
					pen.Color = SystemColors.ControlLight;

					effectPathPoints[0].X = pathPoints[2].X + 1;
					effectPathPoints[0].Y = pathPoints[2].Y - 1;
 
					effectPathPoints[1].X = pathPoints[3].X + 1;
					effectPathPoints[1].Y = pathPoints[3].Y + 1;
  
					effectPathPoints[2].X = pathPoints[4].X - 1;
					effectPathPoints[2].Y = pathPoints[4].Y + 1;

					for (int i = 0; i <= (effectPathPoints.Length - 2); i++)
						g.DrawLine(pen, effectPathPoints[i].X, effectPathPoints[i].Y, 
							effectPathPoints[i + 1].X, effectPathPoints[i + 1].Y);

					// lower layer
					pen.Color = SystemColors.ControlDarkDark;

					effectPathPoints[0].X = pathPoints[4].X;
					effectPathPoints[0].Y = pathPoints[4].Y;
 
					effectPathPoints[1].X = pathPoints[0].X;
					effectPathPoints[1].Y = pathPoints[0].Y;
  
					effectPathPoints[2].X = pathPoints[1].X;
					effectPathPoints[2].Y = pathPoints[1].Y;

					for (int i = 0; i <= (effectPathPoints.Length - 2); i++)
						g.DrawLine(pen, effectPathPoints[i].X, effectPathPoints[i].Y, 
							effectPathPoints[i + 1].X, effectPathPoints[i + 1].Y);

					g.DrawLine(pen, pathPoints[1].X, pathPoints[1].Y, pathPoints[2].X, pathPoints[2].Y);
 
					// normal layer
					pen.Color = SystemColors.ControlDark;

					effectPathPoints[0].X = pathPoints[4].X;
					effectPathPoints[0].Y = pathPoints[4].Y + 1;
 
					effectPathPoints[1].X = pathPoints[0].X;
					effectPathPoints[1].Y = pathPoints[0].Y - 1;
  
					effectPathPoints[2].X = pathPoints[1].X;
					effectPathPoints[2].Y = pathPoints[1].Y - 1;

					g.DrawLine(pen, effectPathPoints[0].X, effectPathPoints[0].Y, 
						effectPathPoints[1].X - 2, effectPathPoints[1].Y);

					g.DrawLine(pen, effectPathPoints[1].X - 1, effectPathPoints[1].Y + 1, 
						effectPathPoints[2].X, effectPathPoints[2].Y);
 
					g.DrawLine(pen, pathPoints[1].X, pathPoints[1].Y - 1, 
						pathPoints[2].X - 1, pathPoints[2].Y - 1);

					pen.Dispose();
				}
			}
		}

		/// <summary>
		/// Zeichnet einen Schieberegler mit grafischen Effekt.
		/// </summary>
		/// <param name="g">Grafics object</param>
		private void DrawThumbSlider(Graphics g)
		{
			Rectangle slider = new Rectangle(0, 0, Width, Height);  
			// Drawing slider
			Pen pen = new Pen(Color.Black);

			// Thumb style: a button face with a grip line across the travel axis in the middle.
			// When disabled, only the middle line is drawn, in a lighter shade.
			CtrlPaint.DrawButton(g, slider, SystemColors.Control, false, false);
			if(Direction == SliderDirections.Vertical)
			{
				// Linien auf der Slidertaste
				pen.Color = SystemColors.ControlLightLight;
				if(Enabled)
					g.DrawLine(pen, 2, slider.Height/2-2, slider.Width-4, slider.Height/2-2);
				if(Enabled)
					pen.Color = SystemColors.ControlDarkDark;
				else
					pen.Color = SystemColors.ControlDark;
				g.DrawLine(pen, 2, slider.Height/2-1, slider.Width-4, slider.Height/2-1);

				pen.Color = SystemColors.ControlDark;
				if(Enabled)
					g.DrawLine(pen, 2, slider.Height/2, slider.Width-4, slider.Height/2);
			}
			else
			{
				// Linien auf der Slidertaste
				pen.Color = SystemColors.ControlLightLight;
				if(Enabled)
					g.DrawLine(pen, slider.Width/2-2, 2, slider.Width/2-2, slider.Height-4);
				if(Enabled)
					pen.Color = SystemColors.ControlDarkDark;
				else
					pen.Color = SystemColors.ControlDark;
				g.DrawLine(pen, slider.Width/2-1, 2, slider.Width/2-1, slider.Height-4);

				pen.Color = SystemColors.ControlDark;
				if(Enabled)
					g.DrawLine(pen, slider.Width/2, 2, slider.Width/2, slider.Height-4);
			}
			pen.Dispose();
		}

		/// <summary>
		/// Zeichnet einen eigenen Schieberegler.
		/// </summary>
		/// <param name="g">Grafics object</param>
		private void DrawImageSlider(Graphics g)
		{
			Rectangle interior = new Rectangle(0, 0, this.Width, this.Height);  
			if(Enabled)
				CtrlPaint.DrawImage(g, Image, interior, ImageSizeMode);
			else
			{
				// Without a disabled image, the normal image is drawn in its disabled form.
				if (ImageDisabled == null)
					CtrlPaint.DrawImage(g, Image, interior, ImageSizeMode, false);
				else
					CtrlPaint.DrawImage(g, ImageDisabled, interior, ImageSizeMode, false);
			}
		}
		
		/// <summary>
		/// Corrects the size of the control to fit the size of the image.
		/// </summary>
		/// <param name="image"></param>
		private void FitToImageSize(Image image)
		{
			// A null image leaves the size unchanged.
			if ( image != null)
				this.Size = image.Size;
		}
		#endregion Privates

		#region Scroll related declarations and methods
		/// <summary>
		/// Occurs when the slider is changed through user input
		/// </summary>
		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn der Schieberegler durch Benutzereingaben bewegt wird")]
		public event SliderScrollEventHandler Scroll;
		/// <summary>
		/// This function will fire the Scroll event if it is defined
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnScroll(SliderScrollEventArgs e)
		{
			if(this.Scroll != null)
				Scroll(this, e);
		}
		#endregion Scroll related declarations and methods

		#region Maximum value related events
		/// <summary>
		/// Underlying event from property MaxValue AnalogValue object.
		/// </summary>
		/// <param name="sender">Referenz on the object raising the event</param>
		/// <param name="e">event data</param>
		private void MaxValue_Change(object sender, AnalogValueChangeEventArgs e)
		{
			if (this.MaxValueChange != null)
				this.MaxValueChange(this, e);
		}
		#endregion

		#region Minimum value related events
		/// <summary>
		/// Underlying event from property MinValue AnalogValue object.
		/// </summary>
		/// <param name="sender">Referenz on the object raising the event</param>
		/// <param name="e">event data</param>
		private void MinValue_Change(object sender, AnalogValueChangeEventArgs e)
		{
			if (this.MinValueChange != null)
				this.MinValueChange(this, e);
		}
		#endregion

		#region Property control declarations and methods
		/// <summary>
		/// Gets the agent types for this control.
		/// </summary>
		/// <returns>Array of types (derived from MelveLor.Forms.BaseEventAgent)</returns>
		public override Type[] GetSupportedEventAgents() 
		{
			// Event agents offered for this control: general input handling and the bound analog
			// item.
			Type[] types = new Type[2] ;

			types[0] = typeof(InputControlEventAgent) ;
			types[1] = typeof(AnalogItemEventAgent) ;

			return types ;
		}
		
		/// <summary>
		/// Gets the default event to navigate to.
		/// </summary>
		/// <returns></returns>
		public override string GetDefaultEvent()
		{
			return "Change";
		}

		/// <summary>
		/// Attaches the items refered to this control.
		/// </summary>
		public override void AttachItems()
		{
			base.AttachItems ();

			// Attach the item and both limits only if not attached yet, so repeated calls never
			// attach twice.
			if (!m_Item.IsAttached)
				this.AttachItem();
			if (!m_MinValue.IsAttached)
				m_MinValue.Attach();
			if (!m_MaxValue.IsAttached)
				m_MaxValue.Attach();
		}

		/// <summary>
		/// Detaches the items refered to this control.
		/// </summary>
		public override void DetachItems()
		{
			base.DetachItems ();

			// Detaches the item directly, without removing this control's handlers. AttachItem
			// later removes and adds them again.
			if (m_Item.IsAttached)
				m_Item.Detach();
			if (m_MinValue.IsAttached)
				m_MinValue.Detach();
			if (m_MaxValue.IsAttached)
				m_MaxValue.Detach();
		}
		#endregion
	} //end class
} //end namespace
