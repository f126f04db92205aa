/*
 * Adapts a driver client to the application event log. Each Log overload looks the given text key
 * up in the language-switching system text table and formats it with up to three arguments. It
 * then writes the result through Tools.EventLog.DriverLog, tagged with the driver name and channel
 * name. Lookup, formatting and writing run under a lock on the instance, so concurrent callers of
 * one log object take turns. If any of these steps throws, the raw key is written instead,
 * unformatted. AddLogText fills the same text table that Log reads from.
 */
using System;
using Next_Generation_Driver;

using MelveLor.Internals.DataAccess;
using MelveLor.Internals.LanguageSwitching;

namespace MelveLor.Internals.DataAccess
{
    public class DriverEventLog : IApplicationEventLog
    {
        #region Construction

        /// <summary>
        /// May be null; Channel and Driver then report empty strings instead of dereferencing it.
        /// </summary>
        private DriverClient m_DriverClient;

        internal DriverEventLog(DriverClient cli)
        {
            m_DriverClient = cli;
        }

        #endregion

        #region IApplicationEventLog Members

        /// <summary>
        /// Locale identifier of the runtime system
        /// </summary>
        public int SystemLCID
        {
            // A constant that does not depend on the connected driver client.
            get { return 1031; }
        }

        /// <summary>
        /// Gets the channel name the client is connected to
        /// </summary>
        public string Channel
        {
            get
            {
                if (m_DriverClient == null)
                    return "";
                return m_DriverClient.TheChannel.Name;
            }
        }

        /// <summary>
        /// Gets the driver module that logs
        /// </summary>
        public string Driver
        {
            get
            {
                if (m_DriverClient == null)
                    return "";
                return m_DriverClient.Name;
            }
        }

        /// <summary>
        /// Gets the address to a text resource in the language dependant log items
        /// </summary>
        public void AddLogText(string strTextIndex, string strLogText)
        {
            // Registers text under the index in the same table the Log overloads read with
            // GetSystemText, so a key added here can later be passed to Log as logText.
            LSC.SysConti.AddSystemText(strTextIndex, strLogText);
        }

        /// <summary>
        /// Add a log entry including three arguments
        /// </summary>
        public void Log(Next_Generation_Driver.EventCategory category, string logText,
            object param1, object param2, object param3)
        {
            // Example: logText "Drv.Timeout" stored as "Timeout after {0} ms on {1}", called with
            // 500 and "COM1", logs "Timeout after 500 ms on COM1". A text with a placeholder
            // beyond {2} makes String.Format throw, and the catch then logs the bare key.
            lock (this)
            {
                try
                {
                    string str = String.Format(LSC.SysConti.GetSystemText(logText), param1, param2, param3);

                    // The category cast maps by underlying numeric value, so both EventCategory
                    // enums must keep matching numbers for the same meaning.
                    Tools.EventLog.DriverLog((MelveLor.EventCategory)category, this.Driver, this.Channel, str);
                }
                catch (Exception)
                {
                    // The fallback writes the key itself; if this call throws too, the exception
                    // leaves the method.
                    Tools.EventLog.DriverLog((MelveLor.EventCategory)category, this.Driver, this.Channel, logText);
                }
            }
        }

        /// <summary>
        /// Add a log entry including two arguments
        /// </summary>
        public void Log(Next_Generation_Driver.EventCategory category, string logText,
            object param1, object param2)
        {
            lock (this)
            {
                try
                {
                    string str = String.Format(LSC.SysConti.GetSystemText(logText), param1, param2);

                    Tools.EventLog.DriverLog((MelveLor.EventCategory)category, this.Driver, this.Channel, str);
                }
                catch (Exception)
                {
                    Tools.EventLog.DriverLog((MelveLor.EventCategory)category, this.Driver, this.Channel, logText);
                }
            }

        }

        /// <summary>
        /// Add a log entry including one argument
        /// </summary>
        public void Log(Next_Generation_Driver.EventCategory category, string logText, object param1)
        {
            lock (this)
            {
                try
                {
                    string str = String.Format(LSC.SysConti.GetSystemText(logText), param1);

                    Tools.EventLog.DriverLog((MelveLor.EventCategory)category, this.Driver, this.Channel, str);
                }
                catch (Exception)
                {
                    Tools.EventLog.DriverLog((MelveLor.EventCategory)category, this.Driver, this.Channel, logText);
                }
            }
        }

        /// <summary>
        /// Add a log entry
        /// </summary>
        public void Log(Next_Generation_Driver.EventCategory category, string logText)
        {
            lock (this)
            {
                try
                {
                    // Without arguments the looked-up text is written as it is, so braces in it
                    // are not treated as placeholders.
                    Tools.EventLog.DriverLog((MelveLor.EventCategory)category, this.Driver, this.Channel, 
                        LSC.SysConti.GetSystemText(logText));
                }
                catch (Exception)
                {
                    Tools.EventLog.DriverLog((MelveLor.EventCategory)category, this.Driver, this.Channel, logText);
                }
            }
        }

        #endregion

    }
}
