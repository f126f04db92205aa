#region Using directives

using System;
using System.ComponentModel;
using MelveLor;
using MelveLor.LanguageSwitching;

#endregion

namespace MelveLor.Forms 
{
	/// <summary>
	/// Komponente, die es ermöglicht, eine Applikation während der Laufzeit sprachabhängig umzuschalten
	/// </summary>
	[Description("Komponente zur Steuerung der Sprache in der Applikation")]
	[DefaultEvent("LanguageChange")]
	public class Language : System.ComponentModel.Component, ISupportInitialize
	{
		private bool m_bInitialized = false;
		private static readonly object LanguageChangeEvent = new object();

		/// <summary>
		/// Event das einen Wechsel der Sprache signalisiert
		/// </summary>
		[Description("Signalisiert einen Wechsel der im Projekt aktiven Sprache")] 
		[Category("MelveLor")]
		public event LanguageChangeHandler LanguageChange
	    {
		    // Handlers live in the component's shared EventHandlerList under a static key, so no
		    // per-instance delegate field is needed and Dispose of the component releases the
		    // list.
		    add{(Events).AddHandler(LanguageChangeEvent, (Delegate)value);}
		    remove{(Events).RemoveHandler(LanguageChangeEvent, (Delegate)value);}
	    }
		private Localization m_Localization = new Localization();

		#region Constructor

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="container">Container des Controls</param>
		public Language(System.ComponentModel.IContainer container):this()
		{
			///
			/// Erforderlich für die Unterstützung des Windows.Forms-Komponenten-Designers
			///
			container.Add(this);
		}

		/// <summary>
		/// Standardkonstruktor
		/// </summary>
		public Language()
		{
			///
			/// Erforderlich für die Unterstützung des Windows.Forms-Komponenten-Designers
			///
			InitializeComponent();
		}

		#endregion

		#region ISupportInitialize Members

		/// <summary>
		/// Methode zur Kennzeichnung des Anfang der Initialisierung
		/// </summary>
		public void BeginInit()
		{
			m_bInitialized = false;
		}

		/// <summary>
		/// Methode zur Kennzeichnung des Endes der Initialisierung der Componente
		/// </summary>
		public void EndInit()
		{
			// Attaching happens once per init cycle; BeginInit resets the flag, so a repeated
			// BeginInit/EndInit pair re-attaches, and the remove-then-add in AttachProjectLang
			// keeps that from doubling the handler.
			if(!m_bInitialized)
				AttachProjectLang();

			m_bInitialized = true;
		}
		#endregion

		#region Dispose

		/// <summary>
		/// EventHandler zum Ausführen der vom Anwender definierten Aufräumarbeiten
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
			{
			// Detach before the base dispose so no language change reaches a disposed component;
			// the owned Localization is disposed here too.
			DetachProjectLang();
			base.Dispose(disposing);
			}
		#endregion

		#region Eigenschaften

        /// <summary>
        /// Legt die eindeutige Kennung der aktuell in der Applikation eingestellten Sprache fest
        /// </summary>
        [Category("MelveLor")]
        [Description("Eindeutige Kennung der aktuell in der Applikation eingestellten Sprache")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int LCID
		{
			// Reads and writes the process-wide language, so setting it switches every localized
			// part of the application, not only this component.
			get {return LanguageManager.CurrentLCID;}
			set{LanguageManager.CurrentLCID = value;}
		}

		/// <summary>
		/// Legt die systemabhängigen Informationen der aktuell eingestellten Applikationssprache fest
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Systemabhängige Informationen der aktuell eingestellten Applikationssprache")]
		[Category("MelveLor")]
		public System.Globalization.CultureInfo Culture
		{
			get {return LanguageManager.CurrentLanguage.Culture;}
			// Only the LCID of the given culture is used; a null value throws here.
			set {LanguageManager.CurrentLCID = value.LCID;}
		}

		/// <summary>
		/// Informationen des Projektes die sich auf die Sprache beziehen
		/// </summary>
		public ProjectLanguages ProjectLanguages
		{
			get {return LanguageManager.ProjectLanguages;}
		}
		/// <summary>
		/// Liefert den Text aus der in der RaldeRen definierten Textgruppe 
		/// </summary>
		/// <param name="textType">Jeweilige RaldeRen TextGruppe</param>
		/// <param name="name">Namedes Textes</param>
		
		public string GetText(TextTypes textType,string name)
		{
			return Localization.GetText(textType,name);
		}

		/// <summary>
		/// Liefert die Definition der Schriftart 
		/// </summary>
		/// <param name="fontClass">Bezeichnung der Schriftart</param>
		
		public System.Drawing.Font GetFont(string fontClass)
		{
			return Localization.GetFont(fontClass);
		}

		/// <summary>
		/// Liefert den Text aus der RaldeRen Gruppe Text (Haupt-Textgruppe)
		/// </summary>
		/// <param name="name"></param>
		public string GetText(string name)
		{
			return MelveLor.LanguageSwitching.Localization.GetText(name);
		}

		#endregion

		/// <summary>
		/// Methode, um ein Ereignis zu signalisieren, bei einem Wechsel der Applikationssprache
		/// </summary>
		/// <param name="sender">Objekt, von dem das Ereignis ausgeht</param>
		/// <param name="e">Argumente mit den nötigen Informationen</param>
		protected virtual void OnLanguageChange(object sender, LanguageChangeEventArgs e)
	    {
			// Fetched from the list at raise time, so handlers added or removed after attaching
			// are still honoured; sender passed on is always this component, not the Localization.
			LanguageChangeHandler h = (LanguageChangeHandler)Events[LanguageChangeEvent];
			if(h != null)
				h(this, e);
	    }

		/// <summary>
		/// Methode zum Zuweisen des Objektes zur Lokalisierung
		/// </summary>
		/// <returns>true wenn erfolgreich, sonst <c>false</c></returns>
	    private bool AttachProjectLang()
		{
			if(m_Localization == null)
				return false;
			// In the designer no runtime switching is wanted, so the Localization event stays
			// unsubscribed.
			if(!DesignMode)
			{
				// Removing first makes the subscription idempotent: a second call never leaves two
				// handlers.
				m_Localization.LanguageChange -= new LanguageChangeHandler(OnLanguageChange);
				m_Localization.LanguageChange += new LanguageChangeHandler(OnLanguageChange);
			}
			return true;
	    }

		/// <summary>
		/// Methode zum Lösen des Objektes zur Lokalisierung
		/// </summary>
	    private void DetachProjectLang()
		{
			if(m_Localization == null)
				return;
			// Mirrors the DesignMode check in AttachProjectLang, which subscribed only at run
			// time.
			if(!DesignMode)
				m_Localization.LanguageChange -= new LanguageChangeHandler(OnLanguageChange);
			m_Localization.Dispose();
	    }

		/// <summary>
		/// EventHandler zum Initialisieren der Variablen
		/// </summary>
		private void InitializeComponent()
		{
		}
	}
}
