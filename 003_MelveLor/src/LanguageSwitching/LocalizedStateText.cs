/*
 * Produces a display string for a numeric state by looking text keys up in the language-switching
 * manager, and raises StateTextChange whenever that string is rebuilt. The property setters,
 * LoadStateText and each language change call LoadLocalizedText. That method either picks Text or
 * TextOn depending on whether the state is zero, or builds a key from TextPrefix, TextGroup and
 * the state number. The instance subscribes to the manager's LanguageChange in its constructor and
 * unsubscribes in Dispose or the finalizer. m_bDisposed guards the unsubscription so it happens
 * once.
 */
using System;
using Microsoft.Win32;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using MelveLor.Internals;
using MelveLor.Internals.LanguageSwitching;

namespace MelveLor.LanguageSwitching
{
	/// <summary>
	/// Summary description for LocalizedStateText.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter)), Editor("MelveLor.LanguageSwitching.Design.LocalizedStateTextEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
    public class LocalizedStateText : ILocalizedStateText, ILocalizedTextBase, IDisposable
	{

		#region base implementation
		/// <summary>
		/// While subscribed, the manager's LanguageChange event holds a reference to this instance
		/// until Dispose removes the handler.
		/// </summary>
		private LanguageSwitchingManager m_lng = LSC.SysConti;
		private bool m_bDisposed = false;

		public LocalizedStateText()
		{
		    
			m_lng.LanguageChange += new LanguageSwitchingManager.LanguageChangeHandler(OnLanguageChange);

		}

		internal virtual void Dispose(bool bDisposing)
		{
			if(m_bDisposed)
				return ;// Some other thread was faster
			
			m_bDisposed = true;

			// A new delegate for the same method and target compares equal, so this removes the
			// handler added in the constructor.
			m_lng.LanguageChange -= new LanguageSwitchingManager.LanguageChangeHandler(OnLanguageChange);
		}

		#region IDisposable Members

		public void Dispose()
		{
			lock(this)
			{
				if(m_bDisposed)
					return;// Some other thread was faster

				Dispose(true);
				System.GC.SuppressFinalize(this);
			}
		}

		#endregion

		~LocalizedStateText()
		{

			lock(this)
			{
				Dispose(false);
			}
		}

		private string		 m_strTextPrefix = "";
		private string       m_strGroup = "";
		private string       m_strDisplayText = "";
		private string		 m_strText = "";
		private string		 m_strTextOn = "";
		/// <summary>
		/// Last state passed to LoadStateText: 0 selects Text, while any other value selects TextOn
		/// or the state-numbered key.
		/// </summary>
		private long		 m_lLast = 0;
		private bool		 m_bUseTextOn = true;
		private TextTypes m_TextType = TextTypes.ClientApplication;

		private string LoadOnOffText(string strText)
		{
			if(strText == null || strText.Length == 0)
				return "";

			else if(strText[0] == '@')
			{
				return GoGetTheText( strText );

			}
			else
			{
				if(m_strGroup.Length > 0)
				{
					string lookupStr = String.Format("@{0}.{1}",m_strGroup, strText);
					return GoGetTheText(lookupStr);
				}
				else
					return strText;
			}
		}

		private string GoGetTheText(string strToFind)
		{
			try
			{
				// Both application text types use the user text table and all other types use the
				// system lookup. If the lookup throws, the key itself is returned and shown.
				if(m_TextType == TextTypes.ServerApplication ||
					m_TextType == TextTypes.ClientApplication)
					return m_lng.GetUserText( strToFind ,null);
				else
					return m_lng.GetText(strToFind,(string) null);
			}
			catch(Exception)
			{
			}

			return strToFind;
		}
		
		private void LoadLocalizedText()
		{
			string strToFind;

			string strTempText;

			// Without TextOn, the state number is appended to a key. Example: prefix "@Pump.State"
			// with state 3 looks up "@Pump.State3"; prefix "St" in group "Pump" with state 2 looks
			// up "@Pump.St2".
			if(!m_bUseTextOn)
			{
				// $A XYZ, lookup XYZx, where x is the value
				if(m_strTextPrefix.Length > 0 && m_strTextPrefix[0] == '@')
				{
					strToFind = m_strTextPrefix + m_lLast.ToString();
					strTempText = GoGetTheText(strToFind);
					// Stored texts may hold a literal backslash-n sequence, which becomes a real
					// line break for display.
					this.m_strDisplayText = strTempText.Replace("\\n", "\n");
					return;
				}

				//groupname is present. add prefix
				if(m_strGroup.Length > 0)
				{
					string strStatus = String.Format("@{0}.{1}{2}",m_strGroup,m_strTextPrefix,m_lLast);
					strTempText = GoGetTheText(strStatus);
					this.m_strDisplayText = strTempText.Replace("\\n", "\n");
					return;
				}
			}
			else
			{
				if(this.m_lLast != 0)
					strTempText = this.LoadOnOffText(m_strTextOn == "" ? m_strText : m_strTextOn);
				else
					strTempText = this.LoadOnOffText(m_strText);

				this.m_strDisplayText = strTempText.Replace("\\n", "\n");
				return;
			}

			// With no '@' prefix and no group, the prefix itself is shown, whatever the state.
			m_strDisplayText = m_strTextPrefix.Replace("\\n", "\n");
		}

		/// <summary>
		/// Gets/Sets the text type where the text must be looked up
		/// </summary>
		[DefaultValue(TextTypes.ClientApplication),
		Description("Legt fest, wo der angegebene Text gesucht wird")	]
		public TextTypes TextType
		{
			get { return m_TextType; }
			set
			{
				m_TextType = value;
				LoadLocalizedText();
				Fire_TextChange( StateTextChangedBy.Property );
			}
		}

		/// <summary>
		/// Es kann ein Text Prefix für die Textanzeige angegeben werden. Diese Property hat vorrang vor der Textindividualisierung über 
		/// die @ Schreibweise bei der Text, TextOn Property.
		/// </summary>
		[Description("Filter für einen Textbereich innerhalb einer Gruppe"),
		DefaultValue("")]
		public string TextPrefix
		{
			get{ return m_strTextPrefix; }
			set
			{
				m_strTextPrefix= value;
				LoadLocalizedText();
				Fire_TextChange( StateTextChangedBy.Property );
			}
		}

		/// <summary>
		/// Gets/Sets the prefix of texts
		/// </summary>
		[Description("Angabe der Textgruppe"),
		DefaultValue("")]
		public string TextGroup
		{
			get{ return m_strGroup; }
			set
			{
                // Null becomes empty so the Length checks in the lookup methods can rely on a
                // string.
                m_strGroup = (value == null) ? "" : value;
				LoadLocalizedText();
				Fire_TextChange( StateTextChangedBy.Property );
			}
		}

		/// <summary>
		/// Gets/Sets the text for status 0 (zero)
		/// </summary>
		[DefaultValue(""),
		Description("Angabe des Textnamens für den Status \"0\"")]
		public string Text
		{
			get{return m_strText;}
			set
			{
                m_strText = value;
				LoadLocalizedText();
				Fire_TextChange( StateTextChangedBy.Property );
			}
		}

		/// <summary>
		/// Gets/Sets the text to display when the item is not zero.
		/// </summary>
		[Description("Angabe des Textnamens für den Status \"<>0\""),
		DefaultValue("")]
		public string TextOn
		{
			get{return m_strTextOn;}
			set
			{
				m_strTextOn = value;
				LoadLocalizedText();
				Fire_TextChange( StateTextChangedBy.Property );
			}
		}

		/// <summary>
		/// Gets/Sets how the switching of the text is made
		/// </summary>
		[DefaultValue(true),
		Description("Legt fest, wie die Texte umgeschaltet werden")]
		public bool UseTextOn
		{
			get{return m_bUseTextOn;}
			set
			{
				// Unlike the other setters, this reloads and fires only on a real change.
				if(m_bUseTextOn != value)
				{
					m_bUseTextOn = value;
					LoadLocalizedText();
					Fire_TextChange( StateTextChangedBy.Property );
				}
			}
		}

		public override string ToString()
		{
			return DisplayText;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public  string DisplayText
		{
			get {return m_strDisplayText;}
		}

		#endregion

		#region ILocalizedStateText Members

		/// <summary>
		/// Fires with cause State even when the resulting text is unchanged.
		/// </summary>
		public void LoadStateText(long state)
		{
			m_lLast = state;
			LoadLocalizedText();
			Fire_TextChange( StateTextChangedBy.State );
		}


		#endregion

		#region IKernelObject Members

		private void OnLanguageChange(LanguageSwitchingManager.LanguageChangeEventArgs args)
		{
			LoadLocalizedText();
			Fire_TextChange( StateTextChangedBy.Language );
		}

        #region ILocalizedStateText Members
		[Browsable(false)]
		public event StateTextChangeHandler StateTextChange
		{
			// Synchronized accessors lock on the instance, so concurrent adds and removes cannot
			// overwrite each other's delegate updates.
			[MethodImpl(MethodImplOptions.Synchronized)] 
			add
			{
				ef = (StateTextChangeHandler) StateTextChangeHandler.Combine(ef, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			remove
			{
				ef = (StateTextChangeHandler) StateTextChangeHandler.Remove(ef, value);
			}
		}
        #endregion

		/******************************************************/
		private StateTextChangeHandler ef;
		private void Fire_TextChange(StateTextChangedBy eCause)
		{
			try
			{
                if (ef == null)
                    return;

				StateTextChangeEventArgs e = new StateTextChangeEventArgs(eCause);
				// An exception from a handler is caught and logged with the current display text,
				// so it does not reach the caller. Handlers later in the invocation list are then
				// skipped.
				ef(this, e);

			}
			catch(Exception exp)
			{
				Tools.EventLog.ExceptionLog(EventSource.LanguageSwitching, EventCategory.Error,
					"LanguageSwitching.Exception",
					exp,
					String.Format("LocalizedStateText.Fire_TextChange <{0}>", DisplayText),
					exp.Message);
			}
		}
		#endregion

    }
}
