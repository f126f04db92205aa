/*
 * Groups the extra designer-visible settings of a DateTimeIn control into one expandable object
 * that stores nothing itself. Every public property reads from and writes to the DateTimeIn held
 * in m_DateTimeIn, and each setter then raises DateTimeInPropertyChanged. The owner must assign
 * m_DateTimeIn before any property is read or written. A nested InternalFont feeds font changes
 * back through the Font setter, so they reach the control and the event the same way a direct edit
 * does. WritePropertiesTo copies the settings onto another instance, and the private
 * ShouldSerialize/Reset pairs tell the designer which values differ from their defaults.
 */
using System;

using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using MelveLor.Forms.Internals;
using MelveLor.LanguageSwitching;
using MelveLor.UserManagement;
using MelveLor.Project;

namespace MelveLor.Forms
{
	/// <summary>
	/// Klasse, die die zusätzlichen Properties von DateTimeIn kapselt.
	/// </summary>
	[Serializable()]
	[Description("Steuerelement, dass die Eingabe von (sprachabhängig) formatierten Eingaben von Datums-/Zeitwerten ermöglicht")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class DateTimeInProperties
	{

		#region "Anzeige Blink Settings"

		/// <summary>
		/// Backing delegate of DateTimeInPropertyChanged. Setters test it for null before invoking
		/// it, so with no subscribers a change is still applied to the control and nothing is
		/// raised.
		/// </summary>
		private EventHandler m_PropertyChanged;
		/// <summary>
		/// The control whose properties this object exposes. Every getter and setter below
		/// dereferences it, so it has to be set before the first access, including the designer
		/// reading values for the property grid.
		/// </summary>
		internal DateTimeIn m_DateTimeIn;
		/// <summary>
		/// Raised after a setter has pushed its value into m_DateTimeIn, with this object as sender
		/// and empty EventArgs. It says that something changed, not which property changed.
		/// </summary>
		internal event EventHandler DateTimeInPropertyChanged
		{
			// MethodImplOptions.Synchronized locks on this instance, so concurrent add and remove
			// calls cannot lose each other's combined delegate.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_PropertyChanged += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_PropertyChanged -= value;
			}
		}
		#endregion
			
		#region "IDisposable Support"

		/// <summary>
		/// The field initializer has already created _internalFont when this body runs, so the
		/// first instance can be subscribed here. Later instances are subscribed by the
		/// InternalFont setter.
		/// </summary>
		public DateTimeInProperties()
		{

			_internalFont.FontChanged += new EventHandler(_internalFont_FontChanged);
		}

		 /// <summary>
		 /// Forwards a changed InternalFont into Font. Going through the setter means the control
		 /// receives the new font and DateTimeInPropertyChanged fires, just as for a direct edit.
		 /// </summary>
		 void _internalFont_FontChanged(object sender, EventArgs e)
		{
			 Font = _internalFont.GetFont();
		}

		protected void Dispose(bool disposing)
		{

			// InternalFont has a public setter that moves the subscription to the new instance,
			// so this unsubscribes from whichever instance is current.
			_internalFont.FontChanged -= new EventHandler(_internalFont_FontChanged);
		}
		#endregion

		#region Serialize


		/// <summary>
		/// Copies each setting through the target's setters. The format's settings go into the
		/// target's own format, since each control disposes the format it holds when it gets another.
		/// </summary>
		internal void WritePropertiesTo(DateTimeInProperties anotherDateTimeInProperties)
		{
			// Each assignment uses the target's public setter, so the target pushes the value into
			// its own control and raises its own DateTimeInPropertyChanged. The ten top-level
			// assignments fire ten events. The three format lines go through the DateTimeFormat
			// getter instead, so they raise none from the target.
			anotherDateTimeInProperties.Value = Value;
			anotherDateTimeInProperties.UpDownStyle = UpDownStyle;
			anotherDateTimeInProperties.ShowUpDown = ShowUpDown;
			anotherDateTimeInProperties.ShowLeftRight = ShowLeftRight;
			anotherDateTimeInProperties.ShowEnter = ShowEnter;
			anotherDateTimeInProperties.LeftRightStyle = LeftRightStyle;
			anotherDateTimeInProperties.Font = Font;
			anotherDateTimeInProperties.FontClass = FontClass;
			anotherDateTimeInProperties.DateTimeFormat.FormatDate = DateTimeFormat.FormatDate;
			anotherDateTimeInProperties.DateTimeFormat.FormatTime = DateTimeFormat.FormatTime;
			anotherDateTimeInProperties.DateTimeFormat.Mode = DateTimeFormat.Mode;
			anotherDateTimeInProperties.ForeColor = ForeColor;
			anotherDateTimeInProperties.BackColor = BackColor;
		}
		#endregion


		#region DateTimeIn - Steuerelement
		#region "Properties and Methods"/"Eigenschaften und Methoden"

		#region "Value"

		/// <summary>
		/// DateTime Einstellung
		/// </summary>
		/// <value>DateTime</value>
		/// <returns>
		/// Aktueller Wert des <see cref="DateTimeIn">DateTimeIn</see>
		/// </returns>
		/// <remarks>
		/// <p>
		/// Die Value-Eigenschaft des <see cref="DateTimeIn">DateTimeIn</see>-Elements liefert den 
		/// DateTime-Wert den der Benutzer eingegben hat bzw. den die Applikation dem 
		/// DateTimeIn-Element mitgibt.            
		/// </p>
		/// </remarks>
		[Description("Legt den Wert der Datums-/Zeitangabe fest, der im Steuerelement zum Bearbeiten angezeigt wird")]
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appearance")]
		public DateTime Value
		{
			// Read live from the control, so user edits made in the control show up here without
			// any event. Browsable(false) and Hidden keep Value out of the property grid and out
			// of generated designer code, so it is set from code, for example by
			// WritePropertiesTo.
			get
			{
				return m_DateTimeIn.Value;
			}

			set
			{
				m_DateTimeIn.Value = value;
				// There is no comparison with the old value, so assigning the same value still
				// raises the event. The same holds for every setter in this class.
				if (m_PropertyChanged != null)
					m_PropertyChanged(this, new EventArgs());
			}
		}
		#endregion

		#region "Increment", "RightButtonAlignment"



        #region "UpDownStyle" / "oben/unten"

		/// <summary>
		/// Eigenschaft, die die Anordnung der Pfeilbuttons festlegt. (+) und (-)
		/// werden im DateTimeIn- Element als Buttons zum Inkrementieren/ Dekrementieren
		/// des Value-Wertes dargestellt.
		/// </summary>
		[Description("Legt die Anordnung der Schaltflächen fest, die zum inkrementieren/dekrementieren der Datums-/Zeitangaben im Steuerelement dienen")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Appearance")]
		public DateTimeInButtonStyle UpDownStyle
		{
			get
			{
				return m_DateTimeIn.UpDownStyle;
			}

			set
			{
				m_DateTimeIn.UpDownStyle = value;
				if (m_PropertyChanged != null)
					m_PropertyChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// The designer finds this private method by name. It writes UpDownStyle into generated
		/// code only when the style differs from Vertical, the default that ResetUpDownStyle
		/// restores.
		/// </summary>
		private Boolean ShouldSerializeUpDownStyle()
		{
			return (m_DateTimeIn.UpDownStyle != DateTimeInButtonStyle.Vertical);
		}


		/// <summary>
		/// Goes through the setter, so a reset from the property grid also updates the control and
		/// raises DateTimeInPropertyChanged.
		/// </summary>
		private void ResetUpDownStyle()
		{
			UpDownStyle = DateTimeInButtonStyle.Vertical;
		}
        #endregion

        #region "ShowUpDown" / "Anzeigen/Ausblenden"

		/// <summary>Eigenschaft zur Aktivierung des Increment/Decrement- Buttons</summary>
		[DefaultValue(true)]
		[Description("Legt fest, ob die Schaltflächen zum inkrementieren/dekrementieren der einzelnen Datums-/Zeitangaben angezeigt werden sollen")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Appearance")]
		public bool ShowUpDown
		{
			get
			{
				return m_DateTimeIn.ShowUpDown;
			}

			set
			{
				m_DateTimeIn.ShowUpDown = value;
				if (m_PropertyChanged != null)
					m_PropertyChanged(this, new EventArgs());
			}
		}
		#endregion

		#region "ShowLeftRight" / "anzeigen/ausblenden"
		/// <summary>
		/// The designer compares against this DefaultValue(false), and against DefaultValue(true)
		/// on ShowUpDown. A value equal to the default is not written to designer code and is shown
		/// unbolded in the grid.
		/// </summary>
		[Category("Appearance")]
		[Description("Legt fest, ob die Schaltflächen zum Verschieben der Eingabemarke im Steuerelement angezeigt werden sollen")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(false)]
		public bool ShowLeftRight
		{
			get
			{
				return m_DateTimeIn.ShowLeftRight;
			}

			set
			{
				m_DateTimeIn.ShowLeftRight = value;
				if (m_PropertyChanged != null)
					m_PropertyChanged(this, new EventArgs());
			}
		}
		#endregion

		#region "ShowEnter" / "anzeigen/ausblenden"

		/// <summary>
		/// Eigenschaft zur Aktivierung des Enter- Buttons
		/// </summary>
		[DefaultValue(false)]
		[Description("Legt fest, ob die Schaltfläche zum Bestätigen der Eingaben im Steuerelement angezeigt werden soll")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Appearance")]
		public bool ShowEnter
		{
			get
			{
				return m_DateTimeIn.ShowEnter;
			}

			set
			{
				m_DateTimeIn.ShowEnter = value;
				if (m_PropertyChanged != null)
					m_PropertyChanged(this, new EventArgs());
			}
		}
		#endregion

		#region "LeftRightStyle" / "waagerecht/senkrecht"
		/// <summary>
		/// Eigenschaft, die die Anordnung der Pfeilbuttons festlegt.
		/// </summary>
		[Description("Legt die Anordnung der Schaltflächen fest, die zum Verschieben der Eingabemarke im Steuerelement dienen")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Appearance")]
		public DateTimeInButtonStyle LeftRightStyle
		{
			get
			{
				return m_DateTimeIn.LeftRightStyle;
			}

			set
			{
				m_DateTimeIn.LeftRightStyle = value;
				if (m_PropertyChanged != null)
					m_PropertyChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Follows the same pattern as UpDownStyle but with Horizontal as the default, so only a
		/// non-Horizontal style is persisted.
		/// </summary>
		private Boolean ShouldSerializeLeftRightStyle()
		{
			return (m_DateTimeIn.LeftRightStyle != DateTimeInButtonStyle.Horizontal);
		}


		/// <summary>
		/// Restores Horizontal through the setter, so the control updates and the event fires.
		/// </summary>
		private void ResetLeftRightStyle()
		{
			LeftRightStyle = DateTimeInButtonStyle.Horizontal;
		}
		#endregion

		#endregion







		#region "Font"

		/// <summary>
		/// Font- Einstellung
		/// </summary>
		/// <value>System.Drawing.Font</value>
		/// <returns>
		/// aktuelle System.Drawing.Font des <see cref="DateTimeIn">DateTimeIn</see>
		/// </returns>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("Ruft die Schriftart für die Anzeige von Text im Steuerelement ab oder legt diese fest")]
		public Font Font
		{
			get
			{
				return m_DateTimeIn.Font;
			}

			set
			{
				m_DateTimeIn.Font = value;
				if (m_PropertyChanged != null)
					m_PropertyChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// A font class takes precedence in persistence. With any non-empty FontClass this returns
		/// false and the explicit Font is not written. With a null or empty FontClass the Font is
		/// always written, because there is no default value to compare it against.
		/// </summary>
		private Boolean ShouldSerializeFont()
		{
			// string.IsNullOrEmpty treats null and "" alike, so clearing FontClass either way
			// makes Font persist again.
			if (!string.IsNullOrEmpty(FontClass))
				return false;
			else
				return true;
		}

		/// <summary>
		/// Created eagerly so the constructor can subscribe to it. Replacing it through the
		/// InternalFont property moves the FontChanged subscription to the new object.
		/// </summary>
		private InternalFont _internalFont = new InternalFont();
		/// <summary>
		/// Hidden from the grid and from designer code. Its role here is to feed Font through
		/// _internalFont_FontChanged.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public InternalFont InternalFont
		{
			get { return this._internalFont; }
			set
			{
				// Detaching from the outgoing instance first means it can no longer overwrite
				// Font. Removing with a fresh delegate works because delegates with the same
				// target and method compare equal.
				if (this._internalFont != null)
					this._internalFont.FontChanged -= new EventHandler(_internalFont_FontChanged);
				// Null is accepted. The old instance is detached and nothing new is attached, so
				// font changes stop reaching Font until a non-null instance is assigned.
				this._internalFont = value;
				if (this._internalFont != null)
					this._internalFont.FontChanged += new EventHandler(_internalFont_FontChanged);
			}
		}
		#endregion

		#region "FontClass"

		/// <summary>
		/// Bezug auf eine Fontklassendefinition aus der Projektdatenbank
		/// </summary>
		[Description("Legt einen Satz von unterschiedlichen Schriftarten fest")]
		[DefaultValue("")]
		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string FontClass
		{
			// Stored on the control, not here. An empty or null value is what lets
			// ShouldSerializeFont persist Font.
			get
			{
				return m_DateTimeIn.FontClass;
			}

			set
			{
				m_DateTimeIn.FontClass = value;
				if (m_PropertyChanged != null)
					m_PropertyChanged(this, new EventArgs());
			}
		}
		#endregion

		#region "DateTimeFormat"

		/// <summary>
		/// Eigenschaft zur Festlegung des Formates der DateTimes
		/// </summary>
		/// <value>MelveLor.LanguageSwitching.DateTimeFormat</value>
		/// <returns>
		/// Aktuelle DateTimeFormat Einstellung des <see cref="DateTimeIn">DateTimeIn</see>
		/// </returns>
		[Description("Legt das Format der Datums-/Zeitwerte im Steuerelement fest")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public DateTimeFormat DateTimeFormat
		{
			// Returns the control's own format object. Edits to its members, as in
			// WritePropertiesTo, change the control directly without passing through the setter
			// below and without raising DateTimeInPropertyChanged.
			get
			{
				return m_DateTimeIn.DateTimeFormat;
			}
			set
			{
				// Replaces the control's whole format object and raises the event.
				// DesignerSerializationVisibility.Content makes generated code set the members of
				// the existing object rather than call this setter.
				m_DateTimeIn.DateTimeFormat = value;
                if (m_PropertyChanged != null)
                    m_PropertyChanged(this, new EventArgs());
			}
		}
		#endregion

		#region "ForeColor"

		/// <summary>
		/// Vordergrundfarbe des MelveLor-DateTimeIn
		/// </summary>
		/// <value>
		/// System.Drawing.Color
		/// </value>
		/// <returns>
		/// Aktuelle Vordergrundfarbe des <see cref="DateTimeIn">DateTimeIn</see>s
		/// </returns>
		[Description("Ruft die Vordergrundfarbe des Steuerelements ab oder legt diese fest")]
		[DefaultValue(typeof(Color), "WindowText")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        [RefreshProperties(RefreshProperties.Repaint)]
		public Color ForeColor
		{
			get
			{
				return m_DateTimeIn.ForeColor;
			}

			set
			{
				// The DefaultValue of WindowText here, and of Window on BackColor, decides when
				// the designer persists the colors. The colors themselves live on the control.
				m_DateTimeIn.ForeColor = value;
                if (m_PropertyChanged != null)
                    m_PropertyChanged(this, new EventArgs());
			}
		}

		#endregion

		#region "BackColor"
		/// <summary>
		/// Hintergrundfarbe des MelveLor.DateTimeIns
		/// </summary>
		/// <value>
		/// System.Drawing.Color
		/// </value>
		/// <returns>
		/// Aktuelle Hintergrundfarbe des DateTimeIns
		/// </returns>
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue(typeof(Color), "Window")]
		[RefreshProperties(RefreshProperties.Repaint)]
        [Description("Ruft die Hintergrundfarbe für das Steuerelement ab oder legt diese fest")]
		public Color BackColor
		{
			get
			{
				return m_DateTimeIn.BackColor;
			}

			set
			{
				m_DateTimeIn.BackColor = value;
                if (m_PropertyChanged != null)
                    m_PropertyChanged(this, new EventArgs());
			}
		}
		#endregion










		#endregion
		#endregion
	}
}
