/*
 * Hands out one EventLogger for the whole process, created on the first read of EventLog and
 * reused for every later read.
 */
using System.Xml.XPath;
using System.Diagnostics;

using MelveLor.Internals;

namespace MelveLor 
{
    public class Tools
    {
        public static EventLogger EventLog
        {
            get
            {
                if (m_log == null)
                    m_log = new EventLogger ();
                return m_log;
            }
        }

        private static EventLogger m_log = null;
    }
}
