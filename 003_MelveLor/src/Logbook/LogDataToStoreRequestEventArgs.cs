/*
 * Carries one HistoricalLoggingEntry to event handlers, which can answer through the settable
 * Result; the entry is fixed at construction, and Result starts as the enum's default value.
 */
using System;

namespace MelveLor.Logbook
{
    public class LogDataToStoreRequestEventArgs : EventArgs
    {
        private LogDataToStoreResults _result;
        private HistoricalLoggingEntry _hle;

        internal LogDataToStoreRequestEventArgs(HistoricalLoggingEntry hle)
        {
            _hle = hle;
        }

        public LogDataToStoreResults Result
        {
            set { _result = value; }
            get { return _result; }
        }

        public HistoricalLoggingEntry HistoricalLoggingEntry
        {
            get { return _hle; }
        }
    }
} // end of namespace MelveLor.Logbook
