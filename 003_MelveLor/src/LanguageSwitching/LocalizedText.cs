using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MelveLor.LanguageSwitching
{
	/// <summary>
	/// Defines a string property whose text is retrieved from a text group
	/// </summary>
	[Editor("MelveLor.LanguageSwitching.Design.LocalizedTextEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class LocalizedText : System.IDisposable, MelveLor.Internals.LanguageSwitching.ILocalizedText
	{	
		#region Declarations
		/// <summary>
		/// The language manager is captured once, so subscribe and unsubscribe always go to the
		/// same instance.
		/// </summary>
		private Internals.LanguageSwitching.LanguageSwitchingManager m_lng	= Internals.LanguageSwitching.LSC.SysConti;
		private bool						m_bDisposed = false;
		private string						m_strText = "";
		private string						m_strGroup = "";
		private string						m_strDisplayText = "";
		private TextTypes					m_TextType = TextTypes.ClientApplication;
		#endregion

		#region Construction
		/// <summary>
		/// Initializes a new instance of the LocalizedText class
		/// </summary>
		public LocalizedText()
		{
			// The subscription keeps this object reachable from the language manager until Dispose
			// removes it.
			m_lng.LanguageChange += new Internals.LanguageSwitching.LanguageSwitchingManager.LanguageChangeHandler(OnLanguageChange);
		}
		#endregion

		#region IDisposable members
		internal virtual void Dispose(bool bDisposing)
		{
			if (m_bDisposed)
				return;

			m_bDisposed = true;
			// A new delegate built from the same target and method still matches the one added, so
			// this removes the earlier subscription.
			m_lng.LanguageChange -= new Internals.LanguageSwitching.LanguageSwitchingManager.LanguageChangeHandler(OnLanguageChange);
		}

		/// <summary>
		/// Releases all resources of the object
		/// </summary>
		public void Dispose()
		{
			// The flag is checked under the lock so that concurrent calls unsubscribe only once.
			lock (this)
			{
				if (m_bDisposed)
					return;
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// Finalizer of the object
		/// </summary>
		~LocalizedText()
		{
			lock (this)
			{
				// In the finalizer the object is already unreachable, so this path only sets the
				// flag and removes the handler.
				Dispose(false);
			}
		}

		/// <summary>
		/// Returns the text
		/// </summary>
		/// <returns>Text as string</returns>
		public override string ToString()
		{
			return DisplayText;
		}
		#endregion

        #region Private Implementation
		private void		LoadLocalizedText()
		{
			// An empty text always gives an empty display text, whatever group or text type is
			// set.
			if (m_strText.Length == 0)
			{
				m_strDisplayText = "";
				return;
			}

			// A leading "@" marks a full text name, and the group is ignored in that case.
			if (m_strText[0] == '@')
			{
				Internals.LanguageSwitching.LanguageSwitchingManager lng = Internals.LanguageSwitching.LSC.SysConti;
				string temp = "";
				// Server and client application texts are read as user texts, and all other types
				// through the general lookup.
				if (m_TextType == TextTypes.ServerApplication || m_TextType == TextTypes.ClientApplication)
					temp = lng.GetUserText(m_strText, null);
				else
					temp = lng.GetText(m_strText, null);
				// A literal backslash-n in the stored text becomes a real line break, so "A\\nB"
				// is shown as two lines.
				m_strDisplayText = temp.Replace("\\n", "\n");
			}
			else	// Not enhanced text
			{
				if (m_strGroup.Length > 0)
				{
					// Text "Start" in group "Buttons" is looked up as "@Buttons.Start".
					string name = string.Format("@{0}.{1}", m_strGroup, m_strText);
					Internals.LanguageSwitching.LanguageSwitchingManager lng = Internals.LanguageSwitching.LSC.SysConti;
					string temp = "";
					if (m_TextType == TextTypes.ServerApplication || m_TextType == TextTypes.ClientApplication)
						temp = lng.GetUserText(name, null);
					else
						temp = lng.GetText(name, null);
					m_strDisplayText = temp.Replace("\\n", "\n");
				}
				else
				{
					// With no group, the text itself is shown as a literal, apart from the
					// line-break replacement.
					m_strDisplayText = m_strText.Replace("\\n", "\n");
				}
			}
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Gets or Sets where to search the text to display
		/// </summary>
		/// <value>Where to search the text to display</value>
		[
			DefaultValue(TextTypes.ClientApplication),
			Description("Legt fest, wo der angegebene Text gesucht wird")
		]
		public TextTypes TextType
		{
			get
			{
				return m_TextType;
			}
			set
			{
				m_TextType = value;
				LoadLocalizedText();
				Fire_TextChange(TextChangedBy.Property);
			}
		}


		/// <summary>
		/// Gets or sets the static text / textname
		/// </summary>
		[
			Description("Angabe des Textnamens"),
			DefaultValue("")
		]
		public string Text
		{
			get
			{
				return m_strText;
			}
			set
			{
				// Null is stored as empty, so Text never returns null and the Length checks in
				// LoadLocalizedText stay valid.
				if (value == null)
					m_strText = "";
				else
					m_strText = value;
				LoadLocalizedText();
				Fire_TextChange(TextChangedBy.Property);
			}
		}


		/// <summary>
		/// Gets or sets the text group of the static text
		/// </summary>
		[
			DefaultValue(""),
			Description("Angabe der Textgruppe")
		]
		public	string		TextGroup
		{
			get
			{
				return m_strGroup;
			}
			set
			{
				m_strGroup = (value == null) ? "" : value;
				LoadLocalizedText();
				Fire_TextChange(TextChangedBy.Property);
			}
		}


		/// <summary>
		/// Indicates the text, that must be displayed
		/// </summary>
		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public	string		DisplayText
		{
			get
			{
				return m_strDisplayText;
			}
		}
		#endregion

		#region Event handler
		private void OnLanguageChange(Internals.LanguageSwitching.LanguageSwitchingManager.LanguageChangeEventArgs args)
		{
			// The display text is reloaded before listeners are told, so handlers read the text in
			// the new language.
			LoadLocalizedText();
			Fire_TextChange(TextChangedBy.Language);
		}

		/// <summary>
		/// Specifies the cause of a TextChange event.
		/// </summary>
		public enum ChangedBy
		{
			///<summary>A language change</summary>
			Language,

			///<summary>The Text, TextGroup or TextType properties have changed</summary>
			Property
		}
		#endregion
		#region Event TextChange
		TextChangeHandler		m_textChangeHandler;

		/// <summary>
		/// Occurs, whenever the text changes
		/// </summary>
		[Browsable(false)]
		public event MelveLor.LanguageSwitching.TextChangeHandler		TextChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_textChangeHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_textChangeHandler -= value;
			}
		}


		private void Fire_TextChange(TextChangedBy eCause)
		{
			try
			{
				// Any exception thrown by a handler is logged and swallowed, so a failing listener
				// never breaks a property setter or a language switch.
				if (m_textChangeHandler == null)
					return;
				MelveLor.LanguageSwitching.TextChangeEventArgs	args;
				args = new MelveLor.LanguageSwitching.TextChangeEventArgs(eCause);
				m_textChangeHandler(this, args);
			}
			catch (Exception exc)
			{
				MelveLor.Tools.EventLog.ExceptionLog(MelveLor.EventSource.LanguageSwitching, 
													   MelveLor.EventCategory.Error, 
													   "LanguageSwitching.Exception",
													   exc,
													   "Fire_TextChange.LanguageChange",
													   exc.Message);
			}
		}
		#endregion
	}
}
