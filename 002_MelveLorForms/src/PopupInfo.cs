using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MelveLor;
using MelveLor.DataAccess;
using System.Runtime.InteropServices;

namespace MelveLor.Forms
{
	/// <summary>
	/// Diese Komponente dient zur Anzeige von weiteren Informationen zu VarIn
	/// </summary>
	[DescriptionAttribute("Komponente, die in einem Pop-Fenster zusätzliche Informationen zu VarIn-Steuerelementen anzeigt")]
	public class PopupInfo : System.ComponentModel.Component,
		MelveLor.Forms.IPopupInfo, 
		System.ComponentModel.ISupportInitialize
	{
		#region Win32

		[DllImport("user32")]
		private extern static bool ShowWindow(IntPtr hWnd,int nCmdShow);
		private const int SW_SHOWNOACTIVATE = 4;
		[DllImport("user32")]
		static private extern int SetWindowLong(IntPtr hWnd, int nIndex, uint dwNewLong);
		[DllImport("user32")]
		private static extern uint GetWindowLong(IntPtr hWnd, int nIndex);
		[DllImport("user32.dll")]
		static private extern bool SetWindowPos(
			IntPtr hWnd,				//window handle
			IntPtr hWndInsertAfter,		//placement-order handle
			int X,						//horizontal position
			int Y,						//vertical position
			int cx,						//width
			int cy,						//height
			uint uFlags);				//window positioning flags

		private const int GWL_STYLE = -16;
		private const int GWL_EXSTYLE = -20;
		private const UInt32 WS_POPUP = 0x80000000;
		private const UInt32 WS_EX_TOPMOST = 0x00000008;
		private const uint SWP_NOSIZE =		0x0001;
		private const uint SWP_NOMOVE =		0x0002;
		private const uint SWP_NOZORDER =	0x0004;
		private const uint SWP_NOREDRAW =	0x0008;
		private const uint SWP_NOACTIVATE =	0x0010;

		static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);

		#endregion

		private bool _Initialized = false;
		private System.Drawing.Color _BackColor = System.Drawing.SystemColors.Info;
		private System.Drawing.Color _ForeColor = System.Drawing.SystemColors.InfoText;
		private System.Drawing.Color _LimitColor = Color.Yellow;
		private System.Drawing.Font _Font;
		private MelveLor.LanguageSwitching.LocalizedFont _LocalizedFont = new MelveLor.LanguageSwitching.LocalizedFont();
		private PopupInfoPositions _PopupPosition = PopupInfoPositions.Beside;
		private PopupInfoActivationModes _ActivationMode = PopupInfoActivationModes.ClickAndGotFocus;
		private bool _ShowLimits = true;
		private bool _ShowDefault = false;
		private bool _ShowItemAlias = false;
        private bool _ShowItemID = false;
        private bool _ImagesVisible = true;
        private bool _LabelsVisible = false;

		private IPopupInfoForm _frmLimit = null;
		private object _Sender;
		private bool _Visible = true;

        private string _PopupInfoForm = "";

		/// <summary>
		/// Initialisiert eine neue Instanz der PopupInfo-Klasse
		/// </summary>
		public PopupInfo()
		{
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der PopupInfo-Klasse
		/// </summary>
		/// <param name="container">Container</param>
		public PopupInfo(System.ComponentModel.IContainer container)
		{
			// Registers the component with the designer container so the container disposes it
			// together with the form.
			container.Add(this);
		}

		/// <summary>
		/// Gibt Ressourcen frei
		/// </summary>
		/// <param name="disposing">WAHR, um die von Managed Objekten belegten Ressourcen freizugeben</param>
		protected override void Dispose( bool disposing )
		{
			// The popup form is only touched when disposing is true; on the finalizer path managed
			// objects must not be accessed.
			if(disposing)
			{
				if (this._frmLimit != null)
				{
					((System.Windows.Forms.Form)this._frmLimit).Dispose();
				}
				// The reference to the last sending control is dropped here, so the component does
				// not keep a disposed control alive.
				this._Sender = null;
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Legt die Hintergrundfarbe für den Infodialog fest.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "Info")]
		[Description("Legt die Hintergrundfarbe im Infofenster fest")]
		public Color BackColor
		{
			get
			{
				return this._BackColor;
			}
			set
			{
				if (this._BackColor != value)
				{
					this._BackColor = value;
					// Before EndInit the value is only stored. CreateLimitForm copies the stored
					// colors when it builds the form, so no form is created while the designer
					// code is still running.
					if (this._Initialized)
					{
						CreateLimitForm();
						((System.Windows.Forms.Form)this._frmLimit).BackColor = this._BackColor;
					}
				}
			}
		}

		/// <summary>
		/// Legt die Vordergrundfarbe für den Infodialog fest.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "InfoText")]
		[Description("Legt die Texfarbe im Steuerelement fest")]
		public Color ForeColor
		{
			get
			{
				return this._ForeColor;
			}
			set
			{
				if (this._ForeColor != value)
				{
					this._ForeColor = value;
					if (this._Initialized)
					{
						CreateLimitForm();
						((System.Windows.Forms.Form)this._frmLimit).ForeColor = this._ForeColor;
					}
				}
			}
		}

		/// <summary>
		/// Legt die Farbe für die Anzeige einer Grenzwertüberschreitung im Infodialog fest.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "Yellow")]
		[Description("Legt fest, in welcher Farbe die Überschreitung eines Grenzwertes dargestellt wird")]
		public Color LimitColor
		{
			get
			{
				return this._LimitColor;
			}
			set
			{
				if (this._LimitColor != value)
				{
					this._LimitColor = value;
					if (this._Initialized)
					{
						CreateLimitForm();
						this._frmLimit.LimitColor = this._LimitColor;
					}
				}
			}
		}
		/// <summary>
		/// Legt die Schriftart für den Infodialog fest.
		/// </summary>
		[Category("Appearance")]
		[Description("Legt die Schriftart im Infofenster fest")]
		public Font Font
		{
			get
			{
				// With a font class set, each read pulls the current font from the language
				// switching, so a language change shows up without an explicit notification.
				if (!string.IsNullOrEmpty(this._LocalizedFont.FontClass))
				{
					UpdateFont();
				}
				if (_Font != null)
				{
					return _Font;
				}
				else
				{
					// With no font set, the Windows Forms default font is reported, so callers
					// never get null from this property.
					return System.Windows.Forms.Control.DefaultFont;
				}
			}
			set
			{
				if (!object.ReferenceEquals(this._Font, value))
				{
					this._Font = value;
					if (this._Initialized)
					{
						CreateLimitForm();
						((System.Windows.Forms.Form)this._frmLimit).Font = this._Font;
					}
				}
			}
		}

		/// <summary>
		/// Gibt an, ob die Eigenschaft Font serialisiert werden soll
		/// </summary>
		/// <returns>WAHR, um die Eigenschaft zu serialisieren</returns>
		private bool ShouldSerializeFont()
		{
			// An explicitly set font is only serialized when no font class drives it; otherwise
			// the font class alone is persisted and the font is restored from it.
			return this._Font != null && string.IsNullOrEmpty(this._LocalizedFont.FontClass);
		}

		/// <summary>
		/// Setzt den Wert der Eigenschaft Font auf den ursprünglichen Wert
		/// </summary>
		private void ResetFont()
		{
			if (string.IsNullOrEmpty(this._LocalizedFont.FontClass))
			{
				this._Font = null;
			}
			else
			{
				UpdateFont();
			}
		}
		/// <summary>
		/// Legt die Fontklasse der Sprachumschaltung für den Infodialog fest.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Legt den Bezug zu einer Fontklasse aus der Sprachumschaltung fest")]
		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontClass
		{
			get
			{
				return this._LocalizedFont.FontClass;
			}
			set
			{
				if (this._LocalizedFont.FontClass != value)
				{
					this._LocalizedFont.FontClass = value;
					// UpdateFont goes through the Font setter, so with the component initialized
					// the new font also reaches an existing popup form.
					UpdateFont();
				}
			}
		}


		/// <summary>
		/// Legt die Position des PopUp-Fensters fest
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(PopupInfoPositions.Beside)]
		[Description("Legt die Position des Infofensters fest")]
		public PopupInfoPositions PopupPosition
		{
			get
			{
				return this._PopupPosition;
			}
			set
			{
				if (this._PopupPosition != value)
				{
					this._PopupPosition = value;
				}
			}
		}


		/// <summary>
		/// Legt fest, wann das popup angezeigt wird. Click, Gotfocus oder StartEditing.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(PopupInfoActivationModes.ClickAndGotFocus)]
		[Description("Legt fest, wann das Info-Fenster angezeigt werden soll")]
		public PopupInfoActivationModes ActivationMode
		{
			get
			{
				return _ActivationMode;
			}
			set
			{
				_ActivationMode = value;
			}
		}

		/// <summary>
		/// Gibt an, ob die Limits der verbundenen Variable im PopUp-Fenster angezeigt werden.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(true)]
		[Description("Legt fest, ob die über Minimum/Maximum angegebenen Grenzen der angebundenen Variable im Infofenster angezeigt werden")]
		public bool ShowLimits
		{
			get
			{
				return _ShowLimits;
			}
			set
			{
				_ShowLimits = value;
			}
		}

		/// <summary>
		/// Gibt an, ob der Defaultwert der verbundenen Variable im PopUp-Fenster angezeigt werden.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Legt fest, ob der Ersatzwert der angebundenen Variable im Infofenster angezeigt wird")]
		public bool ShowDefaultValue
		{
			get
			{
				return _ShowDefault;
			}
			set
			{
				_ShowDefault = value;
			}
		}

		/// <summary>
		/// Gibt an, ob das Item-Alias der verbundenen Variable im PopUp-Fenster angezeigt werden.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Legt fest, ob der Alias der angebundenen Variable im Infofenster angezeigt wird")]
		public bool ShowItemAlias
		{
			get
			{
				return _ShowItemAlias;
			}
			set
			{
				_ShowItemAlias = value;
			}
		}

		/// <summary>
		/// Gibt an, ob die Item-ID der verbundenen Variable im PopUp-Fenster angezeigt wird.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Legt fest, ob die ItemID (Adresse) der angebundenen Variable im Infofenster angezeigt wird")]
		public bool ShowItemID
		{
			get
			{
				return _ShowItemID;
			}
			set
			{
				_ShowItemID = value;
			}
		}

		/// <summary>
		/// Ermittelt, ob die Icons im Infofenster sichtbar sind
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(true)]
		[Description("Legt fest, ob die Symbole als Beschreibung für die Felder im Infofenster angezeigt werden sollen")]
		public bool ImagesVisible
		{
			get
			{
				return _ImagesVisible;
			}
			set
			{
				_ImagesVisible = value;
			}
		}

		/// <summary>
		/// Ermittelt, ob die Labels im Infofenster sichtbar sind
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Legt fest, ob sprachumschaltbare Texte als Beschreibung für die Felder im Infofenster angezeigt werden sollen\n")]
		public bool LabelsVisible
		{
			get
			{
				return _LabelsVisible;
			}
			set
			{
				_LabelsVisible = value;
			}
		}

		/// <summary>
		/// Ermittelt, ob Info sichtbar werden soll.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(true)]
		[Description("Legt fest, ob das Infofenster angezeigt wird")]
		public bool Visible
		{
			get
			{
				return _Visible;
			}
			set
			{
				if (this._Visible != value)
				{
					this._Visible = value;
					if (this._Initialized)
					{
						CreateLimitForm();
						// Only hiding acts at once. Setting Visible back to true shows nothing
						// until the next Click, Enter or start of editing.
						if (!this._Visible)
						{
							((System.Windows.Forms.Form)this._frmLimit).Hide();
						}
					}
				}
			}
		}

        /// <summary>
        /// Legt fest welches Formular von der Komponete genutzt wird
        /// </summary>
        [Category("Behavior")]
        [Description("Gibt den Namen eines alternativen Informationsformular aus der eigenen Anwendung an")]
        [DefaultValue("")]
        public string PopupInfoForm
        {
            get
            {
                return this._PopupInfoForm;
            }
            set
            {
                if (this._PopupInfoForm != value)
                {
                    this._PopupInfoForm = value;

                    // A different form type needs a new instance, so the old popup is disposed and
                    // set to null. Otherwise CreateLimitForm would keep reusing the old one.
                    if (this._Initialized)
                    {
                        if (this._frmLimit != null)
                        {
                            ((System.Windows.Forms.Form)this._frmLimit).Dispose();
                            this._frmLimit = null;
                        }
                        CreateLimitForm();
                    }
                }
            }
        }

		/// <summary>
		/// Wird aufgerufen, wenn Eingabewert überschritten wird.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Parameter</param>
		public void Limit(object sender, VarInLimitEventArgs e)
		{
			// Each notification records its sender, because ShowLimitForm positions the popup next
			// to whichever control reported last.
			this._Sender = sender;
			CreateLimitForm();
			this._frmLimit.LimitMax = e.FormattedLimitMax;
			this._frmLimit.LimitMin = e.FormattedLimitMin;
            this._frmLimit.LimitDirection = e.Direction;
		}

		/// <summary>
		/// Wird aufgerufen, wenn Eingabewert gültig ist.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Parameter</param>
		public void ValidInput(object sender, EventArgs e)
		{
			this._Sender = sender;
			CreateLimitForm();
			// Direction 0 clears any limit violation marking left from an earlier invalid input.
			this._frmLimit.LimitDirection = 0;
		}

		/// <summary>
		/// Wird aufgerufen, wenn auf ein VarIn-Steuerelement geklickt wird
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Parameter</param>
		public void Click(object sender, PopupInfoEventArgs e)
		{
            CreateLimitForm();
			// The limit marking belongs to one control. It is reset only when another control
			// takes over, so a violation stays marked while the same control is clicked again.
			if (this._Sender != sender)
			{
				this._frmLimit.LimitDirection = 0;
				this._Sender = sender;
			}

			this._frmLimit.LimitMax = e.LimitMax;
			this._frmLimit.LimitMin = e.LimitMin;
			this._frmLimit.DefaultValue = e.DefaultValue;
			this._frmLimit.ItemAlias = e.ItemAlias;
			this._frmLimit.ItemID = e.ItemID;

			// The data is copied into the form even when it is not shown, so a later display shows
			// current values.
			if (this._Visible)
			{
				if (this._ActivationMode == PopupInfoActivationModes.Click 
					|| this._ActivationMode == PopupInfoActivationModes.ClickAndGotFocus)
				{
					ShowLimitForm();
				}
			}
		}

		/// <summary>
		/// Wird aufgerufen, wenn Fokus auf ein VarIn-Steuerelement gesetzt wird.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Parameter</param>
		public void Enter(object sender, PopupInfoEventArgs e)
		{
            CreateLimitForm();
			if (this._Sender != sender)
			{
				this._frmLimit.LimitDirection = 0;
				this._Sender = sender;
			}
			
			this._frmLimit.LimitMax = e.LimitMax;
			this._frmLimit.LimitMin = e.LimitMin;
			this._frmLimit.DefaultValue = e.DefaultValue;
			this._frmLimit.ItemAlias = e.ItemAlias;
			this._frmLimit.ItemID = e.ItemID;

			if (this._Visible)
			{
				if (this._ActivationMode == PopupInfoActivationModes.GotFocus
					|| this._ActivationMode == PopupInfoActivationModes.ClickAndGotFocus)
				{
					ShowLimitForm();
				}
			}
		}

		/// <summary>
		/// Wird aufgerufen, wenn Fokus von einem VarIn-Steuerelement verloren geht.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Parameter</param>
		public void Leave(object sender, EventArgs e)
		{
			this._Sender = sender;
			CreateLimitForm();
			((System.Windows.Forms.Form)this._frmLimit).Hide();
		}
		/// <summary>
		/// Wird aufgerufen, wenn der Editierstatus des verbundenen VarIn-Controls geändert wird.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Parameter</param>
		public void EditStateChanged(object sender, EditStateChangeEventArgs e)
		{
			this._Sender = sender;
			// Only the start of editing computes limits from the VarIn itself: the raw LimitMax
			// and LimitMin values are converted through the item and formatted by the control. The
			// sender must therefore be a VarIn here, or the cast throws.
			if (e.EditState == EditStates.Editing)
			{
				CreateLimitForm();
				object oValue;
				VarIn varin = (VarIn)sender;
				varin.VWItem.CalculateValue(varin.LimitMax.Value, out oValue);
				this._frmLimit.LimitMax = varin.FormatValueString(oValue);
				varin.VWItem.CalculateValue(varin.LimitMin.Value, out oValue);
				this._frmLimit.LimitMin = varin.FormatValueString(oValue);


				if (this._Visible && this._ActivationMode == PopupInfoActivationModes.StartEditing)
				{
					ShowLimitForm();
				}
			}
			else
			{
				CreateLimitForm();
				// Hiding on end of editing is limited to StartEditing mode, so a popup opened by
				// click or focus stays visible while editing.
				if (_ActivationMode == PopupInfoActivationModes.StartEditing)
				{
					((System.Windows.Forms.Form)this._frmLimit).Hide();
				}
			}
		}

		/// <summary>
		/// Wird aufgerufen, wenn Ersatzwert geändert wird.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="defaultValue">Ersatzwert</param>
		public void SetDefaultValue(object sender, string defaultValue)
		{
			this._Sender = sender;
			CreateLimitForm();
			this._frmLimit.DefaultValue = defaultValue;
		}

		/// <summary>
		/// Wird aufgerufen, wenn Item-Alias geändert wird.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="itemAlias">Item-Alias</param>
		public void SetItemAlias(object sender, string itemAlias)
		{
			this._Sender = sender;
			CreateLimitForm();
			this._frmLimit.ItemAlias = itemAlias;
		}

		/// <summary>
		/// Wird aufgerufen, wenn Item-ID geändert wird.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="itemID">Item-ID</param>
		public void SetItemID(object sender, string itemID)
		{
			this._Sender = sender;
			CreateLimitForm();
			this._frmLimit.ItemID = itemID;
		}

		/// <summary>
		/// Wird aufgerufen, um anzuzeigen, dass die Initialisierungsphase des Steuerelements gestartet wird.
		/// </summary>
		public void BeginInit()
		{
			// While this flag is false, the property setters only store values and never create
			// the popup form.
			this._Initialized = false;
		}

		/// <summary>
		/// Wird aufgerufen, um anzuzeigen, dass die Initialisierungsphase des Steuerelements beendet wird.
		/// </summary>
		public void EndInit()
		{
			this._Initialized = true;
		}
		#region PrivateFunctions
		/// <summary>
		/// Erzeugt das PopUp-Fenster
		/// </summary>
		private void CreateLimitForm()
		{
			bool bCreate = false;

			if (this._frmLimit == null)
			{
				bCreate = true;
			}
			else
			{
				// Reading Handle throws once the form has been disposed (for example closed by the
				// user). The dead instance is then discarded and a new one is built.
				try
				{
					IntPtr handle = ((System.Windows.Forms.Form)this._frmLimit).Handle;
				}
				catch
				{
					((System.Windows.Forms.Form)this._frmLimit).Dispose();
					this._frmLimit = null;
					bCreate = true;
				}
			}

			if (bCreate)
			{
                if (string.IsNullOrEmpty(this._PopupInfoForm))
                {
                    this._frmLimit = new FPopupInfo();
                }
                else
                {
                    // Falls back to the built-in FPopupInfo when the named project form cannot be
                    // loaded or does not implement IPopupInfoForm.
                    System.Windows.Forms.Form frmDef = ProjectForms.Load(this._PopupInfoForm);
                    if (frmDef != null && frmDef is IPopupInfoForm)
                    {
                        this._frmLimit = (IPopupInfoForm)frmDef;
                    }
                    else
                    {
                        this._frmLimit = new FPopupInfo();
                    }
                }


				((System.Windows.Forms.Form)this._frmLimit).BackColor = this._BackColor;
				((System.Windows.Forms.Form)this._frmLimit).ForeColor = this._ForeColor;
				this._frmLimit.LimitColor = this._LimitColor;
				((System.Windows.Forms.Form)this._frmLimit).Font = this._Font;
				((System.Windows.Forms.Form)this._frmLimit).TopMost = false;

				//Set the window style to be a pop-up window
                uint WindowLongResult = GetWindowLong(((System.Windows.Forms.Form)this._frmLimit).Handle, GWL_STYLE);
				// The popup style is OR-ed into the existing style, so the other style bits stay
				// as they are.
				WindowLongResult |= WS_POPUP ;
                SetWindowLong(((System.Windows.Forms.Form)this._frmLimit).Handle, GWL_STYLE, WindowLongResult);

				//Set the window on top

				SetWindowPos(((System.Windows.Forms.Form)this._frmLimit).Handle,HWND_TOPMOST, 0,0,0,0,SWP_NOSIZE| SWP_NOMOVE| SWP_NOACTIVATE);
			}
		}

		/// <summary>
		/// Zeigt das PopUp-Fenster an.
		/// </summary>
		private void ShowLimitForm()
		{
			if (this._Visible)
			{
				// _Sender has to be a Control that has a parent. The position is computed from its
				// location in the parent's client coordinates.
				Control ctrl = (Control)this._Sender;
                this._frmLimit.SetAppearance(new PopupInfoAppearanceEventArgs(this._LabelsVisible, this._ImagesVisible, this._ShowLimits, this._ShowDefault, this._ShowItemAlias, this._ShowItemID));

				Screen scrEnv = Screen.FromControl(ctrl);
				Point locText = ctrl.Parent.PointToScreen(ctrl.Location);
				Point locInfo = locText;

				//Position errechnen
				switch (this._PopupPosition)
				{
					case PopupInfoPositions.Beside:
						// Example: control at screen X 100, width 80, gives popup X 183. If popup
						// X plus popup width goes past the screen's right edge, the popup moves to
						// the left side: 100 - 3 - width.
						locInfo.Offset(ctrl.Width+ 3, 0);

						if (locInfo.X + ((System.Windows.Forms.Form)this._frmLimit).Width > scrEnv.Bounds.Right)
						{
							locInfo.X = locText.X - 3 - ((System.Windows.Forms.Form)this._frmLimit).Width;
							// If the popup does not fit on the left side either, the Underneath
							// placement is used, starting again from the control's own position.
							if (locInfo.X < 0)
							{
								//Position unterhalb vom Steuerelement
								locInfo = locText;
								goto case PopupInfoPositions.Underneath;

							}
						}

						// If the popup would run past the screen bottom, it is shifted up so its
						// lower edge sits on the screen bottom.
						if (locInfo.Y + ((System.Windows.Forms.Form)this._frmLimit).Height > scrEnv.Bounds.Bottom)
						{
							Rectangle r = scrEnv.Bounds;
							locInfo.Y = r.Bottom - ((System.Windows.Forms.Form)this._frmLimit).Height;
						}
						break;
					case PopupInfoPositions.Underneath:
						locInfo.Offset(0, ctrl.Height + 3);

						if (locInfo.Y + ((System.Windows.Forms.Form)this._frmLimit).Height > scrEnv.Bounds.Bottom)
						{
							// If there is no room below, the popup goes above the control with the
							// same 3 pixel gap.
							locInfo.Y = locText.Y - 3 - ((System.Windows.Forms.Form)this._frmLimit).Height;
						}
						if (locInfo.X + ((System.Windows.Forms.Form)this._frmLimit).Width > scrEnv.Bounds.Right)
						{
							locInfo.X = scrEnv.Bounds.Right - ((System.Windows.Forms.Form)this._frmLimit).Width;
						}
						break;
				}

				((System.Windows.Forms.Form)this._frmLimit).Location = locInfo;

				string strCaption = "Info";
				((System.Windows.Forms.Form)this._frmLimit).Text = strCaption;
				((System.Windows.Forms.Form)this._frmLimit).Hide();
				ShowWindow(((System.Windows.Forms.Form)this._frmLimit).Handle, SW_SHOWNOACTIVATE);
			}
		}

		/// <summary>
		/// Passt die Schriftart an.
		/// </summary>
		private void UpdateFont()
		{
			if (!string.IsNullOrEmpty(this._LocalizedFont.FontClass))
			{
				Font font = this._LocalizedFont.GetFont();
				// A null font from the language switching leaves the current font in place.
				if (font != null)
				{
					this.Font = font;
				}
			}
		}
		#endregion
	}
	
	/// <summary>
	/// ParameterObjekt für VarIn.
	/// </summary>
	public class PopupInfoEventArgs
	{
		/// <summary>
		/// String für Maximum
		/// </summary>
		public string LimitMax;
		/// <summary>
		/// String für Minimum
		/// </summary>
		public string LimitMin;
		/// <summary>
		/// String für Default-Wert
		/// </summary>
		public string DefaultValue;
        /// <summary>
        /// String für den ItemAlias
        /// </summary>
        public string ItemAlias;
        /// <summary>
        /// String für Item-ID
        /// </summary>
        public string ItemID;
	    /// <summary>
		/// Initialisiert eine neue Instanz der PopupInfoEventArgs-Klasse
		/// </summary>
        public PopupInfoEventArgs()
		{
		}
       
		/// <summary>
		/// Initialisiert eine neue Instanz der PopupInfoEventArgs-Klasse
		/// </summary>
		/// <param name="limitMax">Maximalwert</param>
		/// <param name="limitMin">Minimalwert</param>
		/// <param name="defaultValue">Ersatzwert</param>
		/// <param name="itemAlias">Itemalias</param>
		/// <param name="itemID">itemID</param>
        public PopupInfoEventArgs(string limitMax, string limitMin, string defaultValue, string itemAlias, string itemID)
		{
			this.LimitMax = limitMax;
			this.LimitMin = limitMin;
			this.DefaultValue = defaultValue;
			this.ItemAlias = itemAlias;
			this.ItemID = itemID;
		}
	}
	
	/// <summary>
	/// ParameterObjekt für die Einstellungen der Textanzeige.
	/// </summary>
	public class PopupInfoAppearanceEventArgs
	{
		/// <summary>
		/// Einstellung, ob die Textanzeige im PopUp dargestellt werden soll.
		/// </summary>
		public bool LabelsVisible;
		
		/// <summary>
		/// Einstellung, ob Bilder im PopUp dargestellt werden sollen.
		/// </summary>
		public bool ImagesVisible;
		
		/// <summary>
		/// Einstellung, ob Grenzwerte im PopUp dargestellt werden sollen.
		/// </summary>
		public bool ShowLimits;
		
		/// <summary>
		/// Einstellung, ob Ersatzwerte im PopUp dargestellt werden sollen.
		/// </summary>
		public bool ShowDefaultValue;
		
		/// <summary>
		/// Einstellung, ob Item-Aliase im PopUp dargestellt werden sollen.
		/// </summary>
		public bool ShowItemAlias;
		
		/// <summary>
		/// Einstellung, ob Item-IDs im PopUp dargestellt werden sollen.
		/// </summary>
		public bool ShowItemID;
		
		/// <summary>
		/// Initialisiert eine neue Instanz der PopupInfoAppearanceEventArgs-Klasse
		/// </summary>
		/// <param name="labelsVisible">Texte anzeigen (WAHR) oder nicht (FALSCH)</param>
		/// <param name="imagesVisible">Bilder anzeigen (WAHR) oder nicht (FALSCH)</param>
		/// <param name="showLimits">Grenzwerte anzeigen (WAHR) oder nicht (FALSCH)</param>
		/// <param name="showDefaultValue">Ersatzwerte anzeigen (WAHR) oder nicht (FALSCH)</param>
		/// <param name="showItemAlias">Aliase anzeigen (WAHR) oder nicht (FALSCH)</param>
		/// <param name="showItemID">Item-IDs anzeigen (WAHR) oder nicht (FALSCH)</param>
		public PopupInfoAppearanceEventArgs(bool labelsVisible, bool imagesVisible, 
		                                    bool showLimits, bool showDefaultValue, bool showItemAlias, 
		                                    bool showItemID)
		{
			this.LabelsVisible = labelsVisible;
			this.ImagesVisible = imagesVisible;
			this.ShowLimits = showLimits;
			this.ShowDefaultValue = showDefaultValue;
			this.ShowItemAlias = showItemAlias;
			this.ShowItemID = showItemID;
		}
		
		/// <summary>
		/// Initialisiert eine neue Instanz der PopupInfoAppearanceEventArgs-Klasse
		/// </summary>
		public PopupInfoAppearanceEventArgs()
		{
		}
	}
}
