/*
 * Wraps one HistoricalLoggingEntry and formats it on demand. Text looks up the current-language
 * format for the entry's category and event and fills in its parameters. LocalizableText returns
 * the lookup key instead. StoredText holds a string that only code inside the assembly can set.
 */
using MelveLor.Internals.LanguageSwitching;

namespace MelveLor.Logbook
{
	public class HistoricalLogText
	{
		private HistoricalLoggingEntry m_le;
		private string m_strStored = "";

		#region ***, public functions   ***
		internal HistoricalLogText(HistoricalLoggingEntry le)
		{
			m_le = le;
		}
		#endregion

		#region ***     properties  ***
		public string Text
		{
			get
			{
				if (m_le == null)
					return "";

				string strFmt = LSC.SysConti.GetLogText(m_le.Category.Name, m_le.Event.Name);
				return LNGStringFormatter.FormatLoggingString(strFmt, m_le.Parameters);
			}
		}

		public string LocalizableText
		{
			get
			{
				if (m_le == null)
					return "";

				return LSC.SysConti.GetLoggingEventKey(m_le.Category.Name, m_le.Event.Name);
			}
		}

		public string StoredText
		{
			get
			{
				return m_strStored;
			}
			
			internal set
			{
				m_strStored = value;
			}
		}
		#endregion
	}
}
