/*
 * Shows an on-screen keyboard form for input controls: controls report clicks through the static
 * ControlClicked and ControlDoubleClicked methods, and those calls are routed to the first
 * TouchKeyboard ever constructed. Show picks one of four pads (numeric, hexadecimal, binary,
 * alphanumeric) from the control's data type and format. Each pad is created lazily on first use
 * and kept for later calls. A pad is built from a project form named in its PadSettings, or else
 * from a built-in default. Each PadSettings object raises ResetPad when its class name or key size
 * changes, which disposes the cached pad so the next show rebuilds it with the new settings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;

using MelveLor.Forms;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms
{
	/// <summary>
	/// Component that shows the on-screen keyboard for input controls.
	/// </summary>
	[Description("Komponente zum Aufruf der Bildschirmtastatur")]
	public class TouchKeyboard : System.ComponentModel.Component, ISupportInitialize
	{
		#region Members

		/// <summary>
		/// Shared by all static members; only the first constructed component is stored here, so
		/// settings on any later instance never affect what the static methods show.
		/// </summary>
		static TouchKeyboard m_Instance;

		/// <summary>
		/// Cached pad objects, null until their Create method runs and reset to null by the
		/// ResetPad handlers or DisposePads.
		/// </summary>
		IInputPad m_NumPad,
				m_HexPad,
				m_AlphaPad,
                m_BinaryPad;

		/// <summary>
		/// Read by ControlClicked and ControlDoubleClicked to decide which gesture opens a pad.
		/// </summary>
		TouchKeyboardActivationMode m_ActivationMode;
		/// <summary>
		/// Backing values for the hidden legacy properties; setting them also copies the value into
		/// all four PadSettings objects.
		/// </summary>
		TouchKeyboardPosition		m_Position;

		Point m_Location = new Point(0,0);

		/// <summary>
		/// Per-pad settings exposed to the designer; each is created once in the constructor and
		/// never replaced, so the ResetPad subscriptions stay valid for the component's lifetime.
		/// </summary>
		PadSettings _numPadSettings;
		PadSettings _hexPadSettings;
		PadSettings _binaryPadSettings;
		PadSettings _alphaPadSettings;

		bool m_bModal = true;

		bool m_bLoading = true;

		bool m_Enabled = true;

		float m_fKeySize = 1;

		#endregion Members

		#region Cunstruction

		/// <summary>
		/// Designer constructor: registers with the container, then performs the same setup as the
		/// parameterless constructor.
		/// </summary>
		public TouchKeyboard(IContainer container)
		{
			//
			// Windows.Forms-Klassenkompositions-Designerunterstützung erforderlich
			//
			container.Add(this);
			// The first instance wins; any later instance keeps its own settings but is ignored by
			// the static entry points.
			if (m_Instance == null)
			{
				m_Instance = this;
			}
			m_NumPad = null;
			m_HexPad = null;
			m_AlphaPad = null;
            m_BinaryPad = null; 

			_numPadSettings = new PadSettings();
			_hexPadSettings = new PadSettings();
            _binaryPadSettings = new PadSettings(); 
			_alphaPadSettings = new PadSettings();
			// Each subscription lets a change of ClassName or KeySize throw away the matching
			// cached pad.
			_alphaPadSettings.ResetPad	+= new EventHandler(_alphaPadSettings_ResetPad);
            _binaryPadSettings.ResetPad += new EventHandler(_binaryPadSettings_ResetPad); 
			_hexPadSettings.ResetPad	+= new EventHandler(_hexPadSettings_ResetPad);
			_numPadSettings.ResetPad	+= new EventHandler(_numPadSettings_ResetPad);
		}
		public TouchKeyboard()
		{
			// Für Visual C#-Designer erforderlich.
			if (m_Instance == null)
			{
				m_Instance = this;
				//Pads werden nur einmal geladen
			}
			m_NumPad			= null;
			m_HexPad			= null;
			m_AlphaPad			= null;
            m_BinaryPad         = null;

			_numPadSettings		= new PadSettings();
			_hexPadSettings		= new PadSettings();
            _binaryPadSettings  = new PadSettings(); 
			_alphaPadSettings	= new PadSettings();
			
			_alphaPadSettings.ResetPad	+= new EventHandler(_alphaPadSettings_ResetPad);
            _binaryPadSettings.ResetPad += new EventHandler(_binaryPadSettings_ResetPad); 
			_hexPadSettings.ResetPad	+= new EventHandler(_hexPadSettings_ResetPad);
			_numPadSettings.ResetPad	+= new EventHandler(_numPadSettings_ResetPad);
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Handlers are removed on every instance, but pads are only disposed by the registered
			// instance, because only that one ever creates them.
			if( disposing )
			{
				if (_alphaPadSettings!=null)
				{
					_alphaPadSettings.ResetPad-=new EventHandler(_alphaPadSettings_ResetPad);
				}
                if (_binaryPadSettings != null)
                {
                    _binaryPadSettings.ResetPad -= new EventHandler(_binaryPadSettings_ResetPad);
                }
				if (_hexPadSettings!=null)
				{
					_hexPadSettings.ResetPad-=new EventHandler(_hexPadSettings_ResetPad);
				}
				if (_numPadSettings!=null)
				{
					_numPadSettings.ResetPad-=new EventHandler(_numPadSettings_ResetPad);
				}
				if( m_Instance == this )
				{
					DisposePads();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Cunstruction

		#region Methods
		/// <summary>
		/// Begins the initialization.
		/// </summary>
		public void BeginInit()
		{
			m_bLoading = true;
		}
		/// <summary>
		/// Ends the initialization.
		/// </summary>
		public void EndInit()
		{
			m_bLoading = false;
		}
		
		#region automatisches Einblenden
		/// <summary>
		/// Called when the editing control is clicked.
		/// </summary>
		/// <param name="editControl">The edit control.</param>
		public static void ControlClicked(Control editControl)
		{
			// Opens a pad only when a registered instance exists, is enabled and is set to react
			// to single clicks; otherwise the call does nothing.
			if (m_Instance != null
				&& m_Instance.m_Enabled
				&& m_Instance.ActivationMode == TouchKeyboardActivationMode.OnClick
				)
			{
				Show(editControl);
			}
		}
		/// <summary>
		/// Called when the editing control is double clicked.
		/// </summary>
		/// <param name="editControl">The edit control.</param>
		public static void ControlDoubleClicked(Control editControl)
		{
			// Same as ControlClicked, but for the double-click activation mode.
			if (m_Instance != null
				&& m_Instance.m_Enabled
				&& m_Instance.ActivationMode == TouchKeyboardActivationMode.OnDoubleClick
				)
			{
				Show(editControl);
			}
		}
		/// <summary>
		/// Chooses the pad: a VarIn with a numeric data type gets the hex, binary or numeric pad
		/// according to its Format; a string type gets the alphanumeric pad; any other data type
		/// shows nothing. Controls that are not VarIn always get the alphanumeric pad.
		/// </summary>
		private static void Show(Control editControl)
		{
			if (m_Instance!=null
				&& m_Instance.m_Enabled
				&& editControl!=null)
			{
				if (editControl is VarIn)
				{
					VarIn vi = editControl as VarIn;
					switch (vi.VWItem.DataType)
					{
						case DataAccess.DataTypes.VT_UI1:		// 1 Byte
						case DataAccess.DataTypes.VT_I1:		// 1 Byte
						case DataAccess.DataTypes.VT_INT:		// 4 Byte
						case DataAccess.DataTypes.VT_UINT:		// 4 Byte
						case DataAccess.DataTypes.VT_R4:		// 4 Byte Float nach DIN
						case DataAccess.DataTypes.VT_I2:		// 2 Byte
						case DataAccess.DataTypes.VT_R8:		// 8 Byte Float nach DIN
						case DataAccess.DataTypes.VT_I4:		// 4 Byte
						case DataAccess.DataTypes.VT_UI4:		// 4 Byte
						case DataAccess.DataTypes.VT_UI2:		// 2 Byte
							{
								// Example: a VT_I4 value with Format.Hex opens the hex pad, while
								// the same value with any format other than Hex or Binary opens
								// the numeric pad.
								if (vi.Format==Format.Hex)
									m_Instance.ShowHexPad(editControl);
								else if (vi.Format==Format.Binary)
									m_Instance.ShowBinaryPad(editControl);
								else
									m_Instance.ShowNumPad(editControl);
								break;
							}
						case DataAccess.DataTypes.VT_BSTR:		//beliebig viele Bytes
							{
								m_Instance.ShowAlphaPad(editControl);
								break;
							}
						default:
							{
								// Unlisted data types leave the method without showing any pad.
								return; //nicht weiter überprüfen
							}
					}
				}
				else
				{
					m_Instance.ShowAlphaPad(editControl);
				}
			}
		}
		#endregion automatisches Einblenden
		
		#endregion Methods

		#region Properties

		/// <summary>
		/// Gets the indicator value.
		/// </summary>
		/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
		[Category("Behavior")]
		[Description("Legt fest, ob die Bildschirmtastatur angezeigt werden soll")]
		[DefaultValue(true)]
		public static bool Enabled
		{
			get
			{
				// Reads false when no instance is registered, so callers get false rather than an
				// exception before the component exists.
				return m_Instance != null && m_Instance.m_Enabled;
			}
			set
			{
				// Without a registered instance the assignment is silently dropped.
				if (m_Instance != null)
				{
					m_Instance.m_Enabled = value;
				}
			}
		}
		/// <summary>
		/// Gets a value indicating whether the pads are visible.
		/// </summary>
		/// <value><c>true</c> if pad visible; otherwise, <c>false</c>.</value>
		public static bool PadVisible
		{
			get
			{
				// True if any pad that has already been created is visible; pads not yet created
				// count as hidden. The casts rely on every pad object also being a Form.
				if (m_Instance != null)
				{
					bool value=false;
					if (m_Instance.m_AlphaPad != null)
					{
						value |= ((Form)m_Instance.m_AlphaPad).Visible;
					}
					if (m_Instance.m_NumPad != null)
					{
						value |= ((Form)m_Instance.m_NumPad).Visible;
					}
					if (m_Instance.m_HexPad != null)
					{
						value |= ((Form)m_Instance.m_HexPad).Visible;
					}
                    if (m_Instance.m_BinaryPad != null)
                    {
                        value |= ((Form)m_Instance.m_BinaryPad).Visible;
                    }
					return value;
				}
				return false;
			}
		}

		/// <summary>
		/// Content serialization makes the designer write the inner PadSettings properties rather
		/// than replacing the object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description ("Legt Eigenschaften für die numerische Tastatur fest\n")]
		[Category ("Behavior")]
		public PadSettings NumericalPad
		{
			get
			{
				return _numPadSettings;
			}
		}

		/// <summary>
		/// Follows the designer's ShouldSerialize naming convention: the settings are written to
		/// designer code only when they differ from the values checked in PadSettings.IsDefault.
		/// </summary>
		private bool ShouldSerializeNumericalPad()
		{
			return !_numPadSettings.IsDefault();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Legt Eigenschaften für die Hexadezimaltastatur fest")]
		[Category ("Behavior")]
		public PadSettings HexadecimalPad
		{
			get
			{
				return _hexPadSettings;
			}
		}

		private bool ShouldSerializeHexadecimalPad()
		{
			return !_hexPadSettings.IsDefault();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Legt Eigenschaften für die Binärtastatur fest")]
		[Category ("Behavior")]
		public PadSettings BinaryPad
		{
			get
			{
				return _binaryPadSettings;
			}
		}

		private bool ShouldSerializeBinaryPad()
		{
			return !_binaryPadSettings.IsDefault();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description ("Legt Eigenschaften für die alfanumerische Tastatur fest")]
		[Category ("Behavior")]
		public PadSettings AlphaNumericalPad
		{
			get
			{
				return _alphaPadSettings;
			}
		}

		private bool ShouldSerializeAlphaNumericalPad()
		{
			return !_alphaPadSettings.IsDefault();
		}

		
		/// <summary>
		/// Gets or sets the activation mode.
		/// </summary>
		/// <value>The activation mode.</value>
		[Description("Legt fest, auf welche Aktion in einem Steuerelement die Bildschirmtastatur aufgerufen wird")]
		[Category("Behavior")]
		public TouchKeyboardActivationMode ActivationMode
		{
			get
			{
				return this.m_ActivationMode;
			}
			set
			{
				this.m_ActivationMode = value;
			}
		}

		/// <summary>
		/// OnClick counts as the default here, so only other modes are written to designer code,
		/// and ResetActivationMode restores OnClick.
		/// </summary>
		private bool ShouldSerializeActivationMode ()
		{
			return (this.m_ActivationMode != TouchKeyboardActivationMode.OnClick);
		}

		private void ResetActivationMode ()
		{
			this.ActivationMode = TouchKeyboardActivationMode.OnClick;
		}

		#region alte Properties
		/// <summary>
		/// Hidden legacy property that reads and writes the numeric pad's class name; setting a
		/// different name disposes any cached numeric pad.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable (false)]
		public string NumPad
		{
			set
			{
				NumericalPad.ClassName =value;
			}
			get
			{
				return NumericalPad.ClassName;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable (false)]
		public string AlphaPad
		{
			set
			{
				AlphaNumericalPad.ClassName =value;
			}
			get
			{
				return AlphaNumericalPad.ClassName;
			}
		}
		/// <summary>
		/// Hidden legacy property: the setter copies the value into all four pad settings, but the
		/// getter returns only the last value set here, which can differ from the per-pad values if
		/// those were changed individually.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable (false)]
		public TouchKeyboardPosition Position
		{
			get
			{
				return m_Position;
			}
			set
			{
				m_Position = value;
				AlphaNumericalPad.Position = value;
				NumericalPad.Position = value;
				HexadecimalPad.Position = value;
				BinaryPad.Position = value;
			}
		}
		/// <summary>
		/// Like Position, the setter copies the point into every pad's settings and the getter
		/// returns only the locally stored copy.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable (false)]
		public Point Location
		{
			get
			{
				return m_Location;
			}
			set
			{
				m_Location = value;
				AlphaNumericalPad.Location = value;
				NumericalPad.Location = value;
				HexadecimalPad.Location = value;
				BinaryPad.Location = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable (false)]
		public bool Modal
		{
			set
			{
				m_bModal = value;
				AlphaNumericalPad.Modal =value;
				NumericalPad.Modal = value;
				HexadecimalPad.Modal = value;
				BinaryPad.Modal = value;
			}
			get
			{
				return m_bModal;
			}
		}

		/// <summary>
		/// Setting this changes every pad's KeySize; for each pad whose size actually changes, the
		/// cached pad is disposed so it is rebuilt with the new scale.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable (false)]
		public float KeySize
		{
			get
			{
				return m_fKeySize;
			}
			set
			{
				m_fKeySize = value;
				AlphaNumericalPad.KeySize = value;
				NumericalPad.KeySize = value;
				HexadecimalPad.KeySize = value;
				BinaryPad.KeySize = value;
			}
		}
		/// <summary>
		/// Legacy shortcut that reads and writes only the alphanumeric pad's key size.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable (false)]
		public float KeySizeAlphaPad
		{
			get
			{
				return AlphaNumericalPad.KeySize;
			}
			set
			{
				AlphaNumericalPad.KeySize =value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable (false)]
		public float KeySizeNumPad
		{
			get
			{
				return NumericalPad.KeySize;
			}
			set
			{
				NumericalPad.KeySize =value;
			}
		}
		#endregion
		/// <summary>
		/// Gets a value indicating whether this instance is available.
		/// </summary>
		/// <value><c>true</c> if available; otherwise, <c>false</c>.</value>
		public static bool IsAvailable
		{
			// True once any TouchKeyboard has been constructed.
			get
			{
				return m_Instance!=null;
			}
		}
		#endregion Properties


		#region private

		/// <summary>
		/// Drops the cached pad so the next ShowBinaryPad call runs CreateBinaryPad again with the
		/// current settings; the other three handlers below do the same for their pads.
		/// </summary>
		private void _binaryPadSettings_ResetPad(object sender, EventArgs e)
        {
            if (m_BinaryPad != null)
                m_BinaryPad.Dispose();
            m_BinaryPad = null;
        }

        private void _alphaPadSettings_ResetPad(object sender, EventArgs e)
		{
			if (m_AlphaPad!=null)
				m_AlphaPad.Dispose();
			m_AlphaPad=null;
		}

		private void _hexPadSettings_ResetPad(object sender, EventArgs e)
		{
			if (m_HexPad!=null)
				m_HexPad.Dispose();
			m_HexPad=null;
		}

		private void _numPadSettings_ResetPad(object sender, EventArgs e)
		{
			if (m_NumPad!=null)
				m_NumPad.Dispose();
			m_NumPad=null;
		}
		
		#region Load
		/// <summary>
		/// Builds the numeric pad. A configured class name is loaded through ProjectForms and used
		/// only if the loaded form implements IInputPad; otherwise a built-in pad is chosen by
		/// screen mode.
		/// </summary>
		private void CreateNumPad()
		{
			//class name defined?
			if (!string.IsNullOrEmpty(NumericalPad.ClassName) 
				&& ProjectForms.Load(NumericalPad.ClassName)!=null)
			{
				// The form is fetched from LoadedForms by the same name after Load succeeded; if
				// it does not implement IInputPad, m_NumPad stays null and the built-in fallback
				// below is used.
				Form padForm = ProjectForms.LoadedForms[NumericalPad.ClassName];
				if (padForm!=null && padForm is IInputPad)
				{
					m_NumPad = padForm as IInputPad;
				}
			}
			//if nothing loaded load standard pad
			if (m_NumPad==null)
			{
				// In 320-pixel mode a fixed-size pad matching landscape or portrait orientation is
				// used; otherwise the standard pad is used.
				if (DialogScreenHelper.Use320)
				{
					if (DialogScreenHelper.Landscape)
					{
						m_NumPad = new FNumPad320x240();
					}
					else
					{
						m_NumPad = new FNumPad240x320();
					}
				}
				else
				{
					m_NumPad = new NumPad();
				}
			}
			// Scaling is skipped in 320-pixel mode and for non-positive sizes; for example KeySize
			// 1.5 calls Scale(1.5), while KeySize 0 leaves the pad unscaled.
			if (m_NumPad!=null
				&& NumericalPad.KeySize>0
				&& !DialogScreenHelper.Use320)
			{
				m_NumPad.Scale(NumericalPad.KeySize);
			}
		}
		/// <summary>
		/// Same load-or-fallback sequence as CreateNumPad, but the built-in fallback is HexPad in
		/// every screen mode.
		/// </summary>
		private void CreateHexPad()
		{
			//class name defined?
			if (!string.IsNullOrEmpty(HexadecimalPad.ClassName) 
				&& ProjectForms.Load(HexadecimalPad.ClassName)!=null)
			{
				Form padForm = ProjectForms.LoadedForms[HexadecimalPad.ClassName];
				if (padForm!=null && padForm is IInputPad)
				{
					m_HexPad = padForm as IInputPad;
				}
			}
			//if nothing loaded load standard pad
			if (m_HexPad==null)
			{
				if (DialogScreenHelper.Use320)
				{
					if (DialogScreenHelper.Landscape)
					{
						m_HexPad = new HexPad(); //Klassen existiert noch nicht
					}
					else
					{
						m_HexPad = new HexPad(); //Klassen existiert noch nicht
					}
				}
				else
				{
					m_HexPad = new HexPad();
				}
			}
			if (m_HexPad!=null
				&& HexadecimalPad.KeySize>0
				&& !DialogScreenHelper.Use320)
			{
				m_HexPad.Scale(HexadecimalPad.KeySize);
			}
		}
        /// <summary>
        /// Same load-or-fallback sequence as CreateNumPad; the built-in fallback is the internal
        /// BinaryPad in every screen mode.
        /// </summary>
        private void CreateBinaryPad()
        {
            //class name defined?
            if (!string.IsNullOrEmpty(BinaryPad.ClassName)
                && ProjectForms.Load(BinaryPad.ClassName) != null)
            {
                Form padForm = ProjectForms.LoadedForms[BinaryPad.ClassName];
                if (padForm != null && padForm is IInputPad)
                {
                    m_BinaryPad = padForm as IInputPad;
                }
            }
            //if nothing loaded load standard pad
            if (m_BinaryPad == null)
            {
                if (DialogScreenHelper.Use320)
                {
                    if (DialogScreenHelper.Landscape)
                    {
                        m_BinaryPad = new MelveLor.Forms.Internals.BinaryPad(); //Klassen existiert noch nicht
                    }
                    else
                    {
                        m_BinaryPad = new MelveLor.Forms.Internals.BinaryPad(); //Klassen existiert noch nicht
                    }
                }
                else
                {
                    m_BinaryPad = new MelveLor.Forms.Internals.BinaryPad();
                }
            }
            if (m_BinaryPad != null
                && BinaryPad.KeySize > 0
                && !DialogScreenHelper.Use320)
            {
                m_BinaryPad.Scale(BinaryPad.KeySize);
            }
        }

		/// <summary>
		/// Same load-or-fallback sequence as CreateNumPad, with fixed-size alphanumeric pads in
		/// 320-pixel mode.
		/// </summary>
		private void CreateAlphaPad()
		{
			//class name defined?
			if (!string.IsNullOrEmpty(AlphaNumericalPad.ClassName) 
				&& ProjectForms.Load(AlphaNumericalPad.ClassName)!=null)
			{
				Form padForm = ProjectForms.LoadedForms[AlphaNumericalPad.ClassName];
				if (padForm!=null && padForm is IInputPad)
				{
					m_AlphaPad = padForm as IInputPad;
				}
			}
			//if nothing loaded load standard pad
			if (m_AlphaPad==null)
			{
				if (DialogScreenHelper.Use320)
				{
					if (DialogScreenHelper.Landscape)
					{
						m_AlphaPad = new FAlphaPad320x240();
					}
					else
					{
						m_AlphaPad = new FAlphaPad240x320();
					}
				}
				else
				{
					m_AlphaPad = new AlphaPad();
				}
			}
			if (m_AlphaPad!=null
				&& AlphaNumericalPad.KeySize>0
				&& !DialogScreenHelper.Use320)
			{
				m_AlphaPad.Scale(AlphaNumericalPad.KeySize);
			}
		}
		#endregion Load
		
		#region Show

		/// <summary>
		/// Creates the pad on first use, then shows it for the edit control; the other three Show
		/// methods follow the same steps for their pads.
		/// </summary>
		private void ShowNumPad(Control editControl)
		{
			if (m_NumPad == null)
			{
				CreateNumPad();
			}
			if (m_NumPad!= null)
			{
				//beachten: Positon von VWFControl aus berechnen, keine Info für FormTransparent
				//=> erst OnLoad
				if (NumericalPad.Position==TouchKeyboardPosition.Manual)
				{
					m_NumPad.Location = NumericalPad.Location;
				}
				// Modal shows the pad with ShowDialog and passes the same arguments as the
				// non-modal Show call.
				if (NumericalPad.Modal)
				{
					m_NumPad.ShowDialog(editControl, NumericalPad.Position);
				}
				else
				{
					m_NumPad.Show(editControl,NumericalPad.Position);
				}
			}
		}
		private void ShowHexPad(Control editControl)
		{
			if (m_HexPad == null)
			{
				CreateHexPad();
			}
			if (m_HexPad!= null)
			{
				//beachten: Positon von VWFControl aus berechnen, keine Info für FormTransparent
				//=> erst OnLoad
				if (HexadecimalPad.Position==TouchKeyboardPosition.Manual)
				{
					m_HexPad.Location = HexadecimalPad.Location;
				}
				if (HexadecimalPad.Modal)
				{
					m_HexPad.ShowDialog(editControl, HexadecimalPad.Position);
				}
				else
				{
					m_HexPad.Show(editControl,HexadecimalPad.Position);
				}
			}
		}
        private void ShowBinaryPad(Control editControl)
        {
            if (m_BinaryPad == null)
            {
                CreateBinaryPad();
            }
            if (m_BinaryPad != null)
            {
                //beachten: Positon von VWFControl aus berechnen, keine Info für FormTransparent
                //=> erst OnLoad
                if (BinaryPad.Position == TouchKeyboardPosition.Manual)
                {
                    m_BinaryPad.Location = BinaryPad.Location;
                }
                if (BinaryPad.Modal)
                {
                    m_BinaryPad.ShowDialog(editControl, BinaryPad.Position);
                }
                else
                {
                    m_BinaryPad.Show(editControl, BinaryPad.Position);
                }
            }
        }
        private void ShowAlphaPad(Control editControl)
		{
			if (m_AlphaPad == null)
			{
				CreateAlphaPad();
			}
			if (m_AlphaPad!= null)
			{
				//beachten: Positon von VWFControl aus berechnen, keine Info für FormTransparent
				//=> erst OnLoad
				if (AlphaNumericalPad.Position==TouchKeyboardPosition.Manual)
				{
					m_AlphaPad.Location = AlphaNumericalPad.Location;
				}
				if (AlphaNumericalPad.Modal)
				{
					m_AlphaPad.ShowDialog(editControl, AlphaNumericalPad.Position);
				}
				else
				{
					m_AlphaPad.Show(editControl,AlphaNumericalPad.Position);
				}
			}
		}
        #endregion Show

        /// <summary>
        /// Disposes and clears every created pad; it works on the registered instance's fields,
        /// which are the same as this instance's because Dispose calls it only when m_Instance ==
        /// this.
        /// </summary>
        private void DisposePads()
		{
			if (m_Instance.m_AlphaPad != null)
			{
				m_Instance.m_AlphaPad.Dispose();
				m_Instance.m_AlphaPad = null;
			}
			if (m_Instance.m_NumPad != null)
			{
				m_Instance.m_NumPad.Dispose();
				m_Instance.m_NumPad = null;
			}
			if (m_Instance.m_HexPad != null)
			{
				m_Instance.m_HexPad.Dispose();
				m_Instance.m_HexPad = null;
			}
            if (m_Instance.m_BinaryPad != null)
            {
                m_Instance.m_BinaryPad.Dispose();
                m_Instance.m_BinaryPad = null;
            }
        }
        #endregion private

    }

	#region PadSettings

	/// <summary>
	/// ExpandableObjectConverter lets the property grid show these settings as an expandable nested
	/// object.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PadSettings
	{
		#region Members
		/// <summary>
		/// These initial values are the same values that IsDefault checks for.
		/// </summary>
		private string _ClassName = "";
		private TouchKeyboardPosition _Position;
		private Point _Location = new Point(0, 0);
		private bool _Modal = true;
		private float _KeySize = 1.0f;

		/// <summary>
		/// Raised only by ClassName and KeySize changes, the two settings that affect how the pad
		/// is built; the owning TouchKeyboard handles it by disposing its cached pad.
		/// </summary>
		internal event EventHandler ResetPad;
		#endregion Members

		#region Construction

		public PadSettings()
		{
		}

		#endregion Construction


		#region Properties
        
        [RefreshProperties(RefreshProperties.All)]
		[Category ("Behavior")]
		[Description ("Legt den Namen des Formulars fest, das als Bildschirmtastatur für Zeichenketten verwendet werden soll")]
		[DefaultValue("")]
		public string ClassName 
		{
			get
			{
				return _ClassName;
			}
			set
			{
				// Assigning the same name again does not raise ResetPad, so the cached pad
				// survives.
				if (_ClassName != value)
				{
					_ClassName = value;
					OnResetPad();
				}
			}
		}

        [RefreshProperties(RefreshProperties.All)]
		[Category ("Behavior")]
		[Description ("Legt den Positionierungsmodus der Bildschirmtastatur fest")]
		public TouchKeyboardPosition Position
		{
			get
			{
				return _Position;
			}
			set
			{
				_Position = value;
			}
		}
		/// <summary>
		/// AtControl is treated as the default, both here and in ResetPosition.
		/// </summary>
		private bool ShouldSerializePosition()
		{
			return !(_Position == TouchKeyboardPosition.AtControl);
		}
		private void ResetPosition()
		{
			Position = TouchKeyboardPosition.AtControl;
		}
        
        [RefreshProperties(RefreshProperties.All)]
		[Category ("Behavior")]
		[Description ("Legt die Position der Bildschirmtastatur fest, wenn der Positionierungsmodus auf 'Manual' eingestellt ist")]
		public Point Location 
		{
			get
			{
				return _Location;
			}
			set
			{
				_Location = value;
			}
		}

		private bool ShouldSerializeLocation()
		{
			return _Location != new Point (0, 0);
		}

		private void ResetLocation()
		{
			_Location = new Point (0,0);
		}

        
        [RefreshProperties(RefreshProperties.All)]
		[Category ("Behavior")]
		[Description ("Legt fest, ob die Bildschirmtastatur modal aufgerufen werden soll")]
		[DefaultValue(true)]
		public bool Modal 
		{
			get
			{
				return _Modal;
			}
			set
			{
				_Modal = value;
			}
		}

		
        /// <summary>
        /// Passed to the pad's Scale method when the pad is created; values of 0 or less disable
        /// scaling.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
		[Category ("Appearance")]
		[Description ("Legt die Größe der Bildschirmtastatur fest")]
		[DefaultValue(1f)]
		public float KeySize 
		{
			get
			{
				return _KeySize;
			}
			set
			{
				// Only a real change raises ResetPad, because the scale is applied only while a
				// pad is being created.
				if (_KeySize != value)
				{
					_KeySize = value;
					OnResetPad();
				}
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Summary text for the property grid; example: class "MyPad", size 1.5, modal, Manual at
		/// (10,20) gives "MyPad; 1.5; Modal; Manual at (10; 20)". The size is formatted with the
		/// current culture.
		/// </summary>
		public override string ToString()
		{
			string result = (!string.IsNullOrEmpty(_ClassName)?_ClassName+"; ":"")+_KeySize.ToString ()+ "; " +	(_Modal?"Modal; ":"Non Modal; ")+_Position;
			if (_Position == TouchKeyboardPosition.Manual)
			{
				result += string.Format (" at ({0}; {1})", _Location.X, _Location.Y);
			}
			return result;
		}
		#endregion Methods

		#region private
		/// <summary>
		/// True only when all five fields match their initial values; the owning component uses
		/// this to decide whether to serialize the settings.
		/// </summary>
		internal bool IsDefault()
		{
			return (
				_ClassName =="" &&
                _KeySize == 1f &&
				_Location == new Point(0,0)&&
				_Modal == true &&
				_Position ==TouchKeyboardPosition.AtControl
				);
		}
		private void OnResetPad()
		{
			if (ResetPad != null)
			{
				ResetPad (this, new EventArgs ());
			}
		}
		#endregion private
	}
	#endregion PadSettings
}
