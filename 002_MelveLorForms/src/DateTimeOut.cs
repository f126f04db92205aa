using System;

using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Reflection;

using MelveLor.LanguageSwitching;
using MelveLor.UserManagement;
using MelveLor.Project;

namespace MelveLor.Forms
{
	/// <summary>
	/// Ein Label zur Ausgabe von Datum und Uhrzeit
	/// </summary>
	[Description("Steuerelement zur Ausgabe von Datum und Uhrzeit")]
	[Designer("MelveLor.Forms.Design.DateTimeOutDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	[DefaultEvent("Change")]
	public class DateTimeOut : MelveLor.Forms.Internals.TextOutBase
	{

		#region "Member declaration"
			private System.ComponentModel.Container components;
			private DateTimeOutModes m_Mode;
			private DateTimeFormat m_DateTimeFormat = new DateTimeFormat();
			private Timer m_Timer = new Timer();
			private DateTime m_dtValue = new DateTime();
			protected LocalizedFont m_LocalizedFont = new LocalizedFont();
			private Localization m_Localization = new Localization();
		#endregion

		/// <summary>
		/// Draws itself double-buffered and repaints on resize; the timer only invalidates, and
		/// CurrentText supplies the text.
		/// </summary>
		public DateTimeOut()
			:base()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();

			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// Handlers are attached here and detached in Dispose; the timer is not started until
			// EndInit or a Mode change.
			m_Timer.Tick += new System.EventHandler(this.Timer_Tick);
			m_DateTimeFormat.PropertyChanged += new System.EventHandler(this.DateTimeFormat_PropertyChanged);
            m_Localization.LanguageChange += new LanguageChangeHandler(m_Localization_LanguageChange);
			// One tick per second makes a seconds field change each tick, e.g. 12:00:05 then
			// 12:00:06.
			m_Timer.Interval = 1000;
		}

		#region "Dispose"
		/// <summary>
		/// Timer, format and localization are released whether or not disposing is true; only the
		/// component container depends on the flag.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The timer is stopped before its handler is removed, so no tick arrives on a
			// half-disposed control.
			m_Timer.Enabled = false;
			m_Timer.Tick -= new System.EventHandler(this.Timer_Tick);
			m_DateTimeFormat.PropertyChanged -= new System.EventHandler(this.DateTimeFormat_PropertyChanged);
			m_Localization.LanguageChange -= new LanguageChangeHandler(m_Localization_LanguageChange);
			m_Localization.Dispose();
			m_DateTimeFormat.Dispose();
			m_Timer.Dispose();
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
		}

		protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}
		protected override void OnEndInit()
		{
			base.OnEndInit();
			// The timer stays off in design mode, so the designer does not repaint every second.
			if ((Mode == DateTimeOutModes.SystemTime) && (! ProjectInfo.IsInDesignMode))
			{
				m_Timer.Enabled = true;
			}
			// Applied after initialization, once the designer has assigned the font class.
			UpdateFont();
		}

		private String getFormatedTime()
		{
			string ret = m_DateTimeFormat.FormatDateTime(System.DateTime.Now);

			return ret;
		}

		
		#region "CurrentText"

		#region "CurrentText-Property-Info"
		/// <summary>
		/// Der aktuelle String, der im DTOut- Element angezeigt wird.
		/// </summary>
		#endregion
		protected override string CurrentText
		{
			// In design mode the stored value is shown even in SystemTime mode, so the designer
			// view stays fixed.
			get
			{
				if (ProjectInfo.IsInDesignMode)
					return m_DateTimeFormat.FormatDateTime(m_dtValue);
				if (m_Mode == DateTimeOutModes.Value)
					return m_DateTimeFormat.FormatDateTime(m_dtValue);
				else
					return getFormatedTime();
			}
		}
		#endregion

		#region "Properties and Methods"/"Eigenschaften und Methoden"
        #region "DateTimeFormat"

		#region "Increment", "RightButtonAlignment"
		#region "DateTimeFormat-Property-Info"
		/// <summary>
		/// Eigenschaft zur Festlegung des Formates der DateTimes
		/// </summary>
		/// <value>MelveLor.LanguageSwitching.DateTimeFormat</value>
		/// <returns>
		/// Aktuelle DateTimeFormat Einstellung des <see cref="DateTimeOut">DateTimeOut</see>
		/// </returns>
		#endregion
		[Description("Legt das Format der Datums-/Zeitangabe fest")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Appearance")]
        public DateTimeFormat DateTimeFormat
		{
			get
			{
				return m_DateTimeFormat;
			}


		}
		
		/// <summary>
		/// Compares a new default instance on date format, time format and mode; any difference
		/// makes the format serializable. The temporary instance is disposed after the comparison.
		/// </summary>
		private Boolean ShouldSerializeDateTimeFormat()
		{
			using(DateTimeFormat DateTimeFormatDefault = new DateTimeFormat())
				{
				if ((m_DateTimeFormat.FormatDate == DateTimeFormatDefault.FormatDate) && 
					(m_DateTimeFormat.FormatTime == DateTimeFormatDefault.FormatTime) &&
					(m_DateTimeFormat.Mode == DateTimeFormatDefault.Mode))
					return false;
				else
					return true;
				}
		}
		#endregion

		#region "Mode"

		#region "Mode-Property-Info"
		/// <summary>
		/// m_Mode has no initializer and so holds the enum's zero value; this matches the declared
		/// default only if SystemTime is that value.
		/// </summary>
		[DefaultValue(DateTimeOutModes.SystemTime)]
		#endregion
		[Description("Legt fest, welcher Datums-/Uhrzeit-Wert im Steuerelement dargestellt werden soll")]
		[Category("Appearance")]
		public DateTimeOutModes Mode
		{
			get
			{
				return m_Mode;
			}
			// The setter starts the timer even in design mode or before EndInit; only OnEndInit
			// checks design mode.
			set
			{
				m_Mode = value;
                if (m_Mode == DateTimeOutModes.Value)
                {
                    // Here are we in value mode -> no update necessary -> timer off
                    m_Timer.Enabled = false;
                    Invalidate();
                }
                else
                {
                    // Here we are not in value mode any more -> the time moves on -> update necessary -> timer on
                    if (! m_Timer.Enabled)
    					m_Timer.Enabled = true;
                }
			}
		}
        #endregion
		#endregion

		#region "Icon Properties"
		/// <summary>
		/// DateTime Eigenschaft, die den DateTimewert beinhaltet.
		/// </summary>
		/// <value>System.DateTime</value>
		/// <returns>
		/// Aktueller DateTimewert des <see cref="DateTimeOut">DateTimeOut</see>
		/// </returns>
		[Category("MelveLor")]
		[Description("Legt den Wert fest, der im Steuerelement angezeigt wird")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime Value
		{
			// Outside Value mode the getter returns the current time, not the stored value.
			get
			{
				if (m_Mode == DateTimeOutModes.Value)
					return m_dtValue;
				else
					return System.DateTime.Now;
			}

			// The value is stored in every mode, so switching to Value mode later shows the most
			// recent assignment.
			set
			{
				m_dtValue = value;
				if (m_Mode == DateTimeOutModes.Value)
					Invalidate();
			}
		}



		#region "Font"

		public override Font Font
		{
			get
			{
				return base.Font;
			}

			set
			{
				base.Font = value;
			}
		}

		/// <summary>
		/// Takes Control's own non-public decision by reflection, then also suppresses Font while a
		/// font class is set, because the class supplies the font.
		/// </summary>
		private Boolean ShouldSerializeFont()
		{
			Control oControl = this;
			Boolean bRet = (Boolean)typeof(Control).InvokeMember("ShouldSerializeFont",BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic,null, oControl, null);

			return bRet && (System.String.IsNullOrEmpty(m_LocalizedFont.FontClass));
		}



		#endregion

		#region "FontClasses Properties"
		/// <summary>
		/// Bezug auf eine Fontklassendefinition aus der Projektdatenbank
		/// </summary>
		/// <value>Zeichenfolge mit dem Namen der Fontklassendefinition aus der Projektdatenbank</value>
		/// <returns>
		/// Diese Eigenschaft gibt die Fontklassendefinition zurück, die im Steuerelement verwendet wird.
		/// </returns>
		/// <remarks>
		/// Navigationspfad:    Projektstruktur/Fontklassen
		/// </remarks>
		#endregion
		[DefaultValue("")]
		[Category("Appearance")]
		[Description("Bezug auf eine Fontklassendefinition aus der Projektdatenbank")]
		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontClass
		{
			get
			{
				return m_LocalizedFont.FontClass;
			}
			set
			{
				m_LocalizedFont.FontClass = value;
				// While loading, the font is resolved once in OnEndInit instead of here.
				if (! m_bLoading)
					UpdateFont();
				Invalidate();
			}
		}


		#region UpdateFont

		/// <summary>
		/// No font class, or no font for it, leaves the current Font unchanged.
		/// </summary>
		private void UpdateFont()
		{
			if (!System.String.IsNullOrEmpty(m_LocalizedFont.FontClass))
			{
				Font localizedFont = m_LocalizedFont.GetFont();
				if (!(localizedFont == null))
					Font = localizedFont;
			}
		}



		#endregion

		#endregion

		#region "BackColor"
		protected override Color CurrentBackColor
		{
			get
			{
				if (m_bUseBlinkColor)
					return m_Blink.BlinkColor;
				else
					return base.CurrentBackColor;
			}
		}

		/// <summary>
		/// A language switch can select another font from the same class, and the text format can
		/// change, so the font is reapplied and the control redrawn.
		/// </summary>
		void m_Localization_LanguageChange(object sender, LanguageChangeEventArgs e)
		{
			UpdateFont();
			Invalidate();
		}
		#endregion

		private void Timer_Tick(System.Object sender, System.EventArgs e)
			{
				Invalidate();
			}
		private void DateTimeFormat_PropertyChanged(System.Object sender, System.EventArgs e)
			{
				Invalidate();
			}
		#endregion

		#region "AGENTS"

		#region "GetSupportedEventAgents"
		
	#region "GetSupportedEventAgents-Methode Beschreibung"
/// <summary>
/// Diese Methode liefert die unterstützten <see cref="EventAgent" />-Objekte zurück.<br/>
/// EventAgenten stellen das dar, was RaldeRen-Benutzer als Eigenschaften in der Ereignisliste im Designer vorfinden. 
/// </summary>
#endregion
		public override Type[] GetSupportedEventAgents()
		{
			// Two agent types: the general control events and the item events.
			Type[] objRet = new Type[2];
			objRet[0] = typeof(ControlEventAgent);
			objRet[1] = typeof(ItemEventAgent);
			return objRet;
		}

		#endregion

		#region "GetDefaultEvent"

		/// <summary>
		/// Diese Methode liefert den Standardevent und somit den <see cref="EventAgent" />-Standardwert.
		/// </summary>
		/// <returns>
		/// Der Standardevent dieses MelveLor-Elements.
		/// </returns>
		/// <seealso cref="EventAgent" />
		public override string GetDefaultEvent()
		{
			// Must match the DefaultEvent attribute on this class.
			return "Change";
		}
		#endregion
		#endregion
	}
}
