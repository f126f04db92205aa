using System;

using MelveLor.Internals.XML;
using MelveLor.Internals.Alarm;

using MelveLor.Internals.Logbook;

using MelveLor.Internals.LanguageSwitching;
using LSAC = MelveLor.Internals.LanguageSwitching.LSC;

namespace MelveLor.Logbook
{
	/// <summary>
	/// A named event bound to a category, whose display text is resolved through language
	/// switching.
	/// </summary>
	public class HistoricalEvent
	{
        // die vollständige Beschreibung der Kategorie auf welche sich dieses Ereignis bezieht
        // vor allem für multiple Sprachen wichtig!
        private HistoricalCategory m_category = null;

        // der' lokale' Name des Ereignisses
        // z.B. SetValue
		private string m_strName = "";

		/************************************ Konstruktor ********************************/

		public HistoricalEvent(string eventName)
		{
			m_strName = eventName;
		}

		/******************************* Methoden ***************************************/

        internal void SetCategory(HistoricalCategory cat)
        {
            m_category = cat;
        }

		public string Name
		{
			get
			{
				return m_strName;
			}
            set { m_strName = value; }		
		}

        // liefert den sprachabhängigen Eintrag in entsprechender Sprache
        public string Text
        {
            get
            {
                if (m_category == null || string.IsNullOrEmpty(m_strName))
                    return "";

                string strText;

                // Alarm texts are looked up with an "@category.event" key; logbook events are
                // looked up by category and event name.
                if (HistoricalLoggingFilter.IsAlarmEntry(m_category.EntryType))
                    strText = LSAC.SysConti.GetAlarmText("@" + m_category.Name + "." + m_strName);
                else
                {
                    // sind nur für Logging Ereignisse zuständig
                    strText = LSAC.SysConti.GetLoggingEventText(m_category.Name, m_strName);
                }

                // wenn nichts im SysConti enthalten dann Name pur verwenden
                if (string.IsNullOrEmpty(strText) || strText.StartsWith("@"))
                    return m_strName;

                return strText;
            }
        }
	}
}
