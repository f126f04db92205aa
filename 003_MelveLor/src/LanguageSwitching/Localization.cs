/*
 * Offers static text and font lookups against the shared LanguageSwitchingManager LSC.SysConti.
 * Each instance also relays that manager's LanguageChange notifications to its own subscribers,
 * passing the incoming NewLCID in a new LanguageChangeEventArgs with the instance as sender. The
 * instance subscribes in its constructor and unsubscribes once, on Dispose or on finalization.
 */
using System;
using System.Runtime.CompilerServices;

using MelveLor.Internals.LanguageSwitching;
  
namespace MelveLor.LanguageSwitching
{
	public class Localization : IDisposable
	{
		private LanguageChangeHandler  m_languageChange;
		private LanguageSwitchingManager m_lng = LSC.SysConti;
		private bool m_bDisposed = false;


		public Localization()
		{
			m_lng.LanguageChange += new LanguageSwitchingManager.LanguageChangeHandler(this.OnLanguageChange);
		}


		#region ***   construction/destruction   ***
		/// <summary>
		/// 
		/// </summary>
		/// <param name="bDisposing"></param>
		internal virtual void Dispose(bool bDisposing)
		{
			if (m_bDisposed)
				return;
			// The flag is set before unsubscribing, so a repeated call returns early and never
			// removes the handler twice.
			m_bDisposed = true;
			m_lng.LanguageChange -= new LanguageSwitchingManager.LanguageChangeHandler(this.OnLanguageChange);
		}

		public void Dispose()
		{
			// Uses the same lock on this instance as the synchronized add and remove accessors of
			// LanguageChange.
			lock (this)
			{
				if (m_bDisposed)
					return;
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		~Localization()
		{
			lock (this)
			{
				Dispose(false);
			}
		}
		#endregion

		#region ***   exported properties   ***
		public static string GetText(string name)
		{
			return GetText(name, null);
		}

		public static string GetText(string name, params object[] textParams)
		{
			// A null name gives an empty string instead of a lookup.
			if (name == null)
				return "";

			LanguageSwitchingManager lng = LSC.SysConti;
			// Only names starting with "@" are looked up as user texts, with the "@" kept. Other
			// names are returned literally, after a two-character "\n" sequence is turned into a
			// newline. For example, "Ready\nGo" comes back as two lines.
			string strText = name.StartsWith("@") ? lng.GetUserText(name, textParams) : name;
			return strText.Replace("\\n", "\n");
		}

		public static string GetText(TextTypes textType, string name)
		{
			return GetText(textType, name, null);
		}

		public static string GetText(TextTypes textType, string name, params object[] textParams)
		{
			// User and server application texts follow the "@" rule above. Other types drop one
			// leading "@" and are always looked up as system texts.
			if (textType == TextTypes.UserApplication || textType == TextTypes.ServerApplication)
				return GetText(name, textParams);

			LanguageSwitchingManager lng = LSC.SysConti;
			string strName = name.StartsWith("@") ? name.Substring(1) : name;
			string strText = lng.GetText(strName, null, false, false, false, textParams);
			return strText.Replace("\\n", "\n");
		}

		public static System.Drawing.Font GetFont(string fontClass)
		{
			LanguageSwitchingManager lng = LSC.SysConti;
			return lng.GetFont(fontClass);
		}
		#endregion

		#region ***     Interface Events    ***

		void OnLanguageChange(LanguageSwitchingManager.LanguageChangeEventArgs args)
		{
			Fire_LanguageChange(args.NewLCID);
		}

		/// <summary>
		/// Occurs when the language has been changed.
		/// </summary>
		public event LanguageChangeHandler LanguageChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_languageChange += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_languageChange -= value;
			}
		}

		private void Fire_LanguageChange(System.Int32 nLang)
		{
			try
			{
                // With no subscribers, nothing is raised.
                if (m_languageChange != null)
                {
                    LanguageChangeEventArgs ev1 = new LanguageChangeEventArgs(nLang);
                    m_languageChange(this, ev1);
                }
            }
			catch (Exception ex)
			{
                // A subscriber's exception is logged rather than rethrown; handlers after the
                // throwing one in the multicast list are not invoked.
                Tools.EventLog.ExceptionLog(MelveLor.EventSource.LanguageSwitching,
                                                         MelveLor.EventCategory.Error,
                                                         "LanguageSwitching.Exception", ex,
                                                         "Localization.LanguageChange", ex.Message);
            }
        }
		#endregion

    
	}
}
