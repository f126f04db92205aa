/*
 * Public read view of an internal log event definition that passes name, texts, enabled flag and
 * parameters through from the wrapped LogEventDef. A null definition is tolerated throughout and
 * gives empty strings, false, an ignored Enabled assignment and an empty parameter list.
 */
using MelveLor.Internals.Logbook;

namespace MelveLor.Logbook
{
    public class LoggingEvent
    {
        LogEventDef m_evt = null;
        internal LoggingEvent(LogEventDef evt)
        {
            m_evt = evt;
        }
        public string Name
        {
            get { return m_evt != null ? m_evt.Name : ""; }
        }
        public string LocalizableText
        {
            get { return m_evt != null ? m_evt.LocalizableText : ""; }
        }
        public string Text
        {
            get { return m_evt != null ? m_evt.Text : ""; }
        }
        public bool Enabled
        {
            get
            {
                return m_evt != null ? m_evt.Enabled : false;
            }
            set
            {
                if (m_evt != null)
                    m_evt.Enabled = value;
            }
        }
        /// <summary>
        /// A new LoggingParameters wrapper is built on each access.
        /// </summary>
        public LoggingParameters Parameters
        {
            get
            {
                if (m_evt != null)
                    return new LoggingParameters(m_evt.Params);
                return new LoggingParameters(new LogParamDef[0]);
            }
        }
    }
}
