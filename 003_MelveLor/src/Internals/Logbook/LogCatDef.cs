/*
 * Holds one logging category read from a Category element: its enabled flag, name, name hash and
 * the events it owns. A category built from a historical alarm entry instead keeps the fixed name
 * and text taken from that entry. For such a category, Text and LocalizableText skip the
 * language-switching lookup that ordinary categories use.
 */
using System;
using System.Collections;
using MelveLor.Internals.Alarm;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Internals.XML;
using MelveLor.Logbook;

namespace MelveLor.Internals.Logbook
{
    internal class LogCatDef : IStoredText
    {
        /// <summary>
        /// Maps event name to LogEventDef; Hashtable.Add throws if two events share a name, and
        /// nothing in ReadCatEvents catches it.
        /// </summary>
        private Hashtable m_events = new Hashtable();
        private int m_nHash = 0;
        private string m_strName = "";
        private bool m_bEnabled = false;
        private bool m_bIsTemporaryForAlarm;
        private string m_strText;

        internal LogCatDef()
        {
            m_bIsTemporaryForAlarm = false;
        }

        /// <summary>
        /// Temporary category for a historical alarm: it is not enabled, has hash 0 and has no
        /// events.
        /// </summary>
        internal LogCatDef(HistoricalEntry histAlarm)
        {
            m_bIsTemporaryForAlarm = true;
            m_strName = histAlarm.strGroupName;
            m_strText = histAlarm.strGroupText;
        }

        /// <summary>
        /// If construction throws, the exception is logged, lc stays null and false is returned.
        /// </summary>
        internal bool CopyToExternal(out LoggingCategory lc)
        {
            lc = null;
            try
            {
                lc = new LoggingCategory(this);
                return true;
            }
            catch (System.Exception e)
            {
                Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error,
                    "Logging.Exception", e, "LogCatDef.CopyToExternal", e.Message);
                return false;
            }
        }

        internal Hashtable Events
        {
            get { return m_events; }
        }

        internal int NameHash
        {
            set { m_nHash = value; }
            get { return m_nHash; }
        }

        internal string Name
        {
            get { return m_strName; }
        }

        internal bool Enabled
        {
            set { m_bEnabled = value; }
            get { return m_bEnabled; }
        }

        public string Text
        {
            get
            {
                if (m_bIsTemporaryForAlarm)
                    return m_strText;
                else
                    return LSC.SysConti.GetLoggingCategoryText(this.Name);
            }
        }

        public string LocalizableText
        {
            get
            {
                if (m_bIsTemporaryForAlarm)
                    return ""; // We never change the text
                else
                    return LSC.SysConti.GetLoggingCategoryKey(this.Name);
            }
        }

        /// <summary>
        /// Expects the reader on a Category element; an attribute-less empty element, or any other
        /// name, returns false. On is read with default true, and NameHash is recomputed from the
        /// name just read.
        /// </summary>
        internal bool ReadCat(System.Xml.XmlTextReader reader)
        {
            if (reader.IsEmptyElement && !reader.HasAttributes)
                return false;
            if (reader.Name != "Category")
                return false;

            m_bEnabled = XMLTools.ReadBoolAttribute(reader, "On", true);
            m_strName = XMLTools.ReadStringAttribute(reader, "Name", "");
            m_nHash = MyHash.HashOfString(m_strName);

            if (!reader.IsEmptyElement)
                ReadCatEvents(reader);

            return true;
        }

        /// <summary>
        /// Moves to the first child, which must be Events; otherwise it returns with the reader
        /// left on that child. Each child of Events is parsed as a LogEventDef and kept only if
        /// ReadEvent succeeds, and an attribute-less empty child ends the read at once.
        /// </summary>
        private void ReadCatEvents(System.Xml.XmlTextReader reader)
        {
            if (reader.IsEmptyElement && !reader.HasAttributes)
                return;

            reader.Read();
            int nDepth = reader.Depth;
            if (reader.Name != "Events")
                return;

            while (reader.Read() && reader.Depth > nDepth)
            {
                if (reader.IsEmptyElement && !reader.HasAttributes)
                    return;

                LogEventDef evt = new LogEventDef(this);
                if (evt.ReadEvent(reader))
                    m_events.Add(evt.Name, evt);
            }

            // If the loop stopped on a node at Events depth, such as its end tag, one more Read
            // moves past it.
            if (reader.Depth >= nDepth)
                reader.Read();
        }

        /// <summary>
        /// Linear search of the events by name hash; if two hashes are equal, the first one met in
        /// Hashtable order wins. Returns false with the placeholder "Event ?" when nothing matches.
        /// </summary>
        internal bool FindEvent(int nHash, out string strName)
        {
            foreach (LogEventDef evt in Events.Values)
            {
                if (evt.NameHash == nHash)
                {
                    strName = evt.Name;
                    return true;
                }
            }

            strName = "Event ?";
            return false;
        }
    }
}
