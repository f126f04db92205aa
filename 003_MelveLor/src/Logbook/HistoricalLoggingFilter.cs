/*
 * Describes a selection of logbook and alarm entries by time range, users, entry types and
 * categories, with helpers that convert between entry types and alarm states. A new filter spans
 * DateTime.MinValue to DateTime.MinValue, with all entry types and empty user and category lists.
 * The copy constructor duplicates the categories, while Combine shares them.
 */
using System;
using System.Collections.Generic;
using MelveLor.Alarm;
using LGC = MelveLor.Internals.Logbook.LGC;

namespace MelveLor.Logbook
{
    public class HistoricalLoggingFilter
    {
        private DateTime m_dtMin;
        private DateTime m_dtMax;
        private EnumerableLoggedUsers m_users = new EnumerableLoggedUsers();
        private LoggingEntryTypes m_type = LoggingEntryTypes.All;
        private EnumerableHistoricalCategories m_cats = new EnumerableHistoricalCategories();

        public HistoricalLoggingFilter()
        {
            m_dtMin = DateTime.MinValue;
            m_dtMax = DateTime.MinValue;
        }

        /// <summary>
        /// A null source leaves the field defaults in place.
        /// </summary>
        public HistoricalLoggingFilter(HistoricalLoggingFilter copyFrom)
        {
            if (copyFrom == null)
                return;

            EntryTypes = copyFrom.EntryTypes;
            MinTime = copyFrom.MinTime;
            MaxTime = copyFrom.MaxTime;
            Users.AddRange(copyFrom.Users.UserNamesArray);
            Categories.AddRangeCopy(copyFrom.Categories.CatsArray);
        }

        /// <summary>
        /// Entry types and categories are not part of the text.
        /// </summary>
        public override string ToString()
        {
            return "From: " + MinTime + "; To: " + MaxTime + "; User: " + Users;
        }
        /// <summary>
        /// EntryTypes is not reset.
        /// </summary>
        public void Clear()
        {
            m_dtMin = DateTime.MinValue;
            m_dtMax = DateTime.MinValue;
            Users.Clear();
            Categories.Clear();
        }

        /// <summary>
        /// Widens the time range to cover both filters and merges users and categories, skipping
        /// duplicate category names; EntryTypes stays unchanged and copyFrom must not be null.
        /// Example: 10:00 to 12:00 combined with 09:00 to 11:00 gives 09:00 to 12:00.
        /// </summary>
        public void Combine(HistoricalLoggingFilter copyFrom)
        {
            if (MinTime > copyFrom.MinTime)
                MinTime = copyFrom.MinTime;

            if (MaxTime < copyFrom.MaxTime)
                MaxTime = copyFrom.MaxTime;

            Users.AddRange(copyFrom.Users.UserNamesArray);
            Categories.AddRange(copyFrom.Categories.CatsArray);
        }

        public DateTime MinTime
        {
            get { return m_dtMin; }
            set { m_dtMin = value; }
        }

        public DateTime MaxTime
        {
            get { return m_dtMax; }
            set { m_dtMax = value; }
        }

        public EnumerableLoggedUsers Users
        {
            get { return m_users; }
            internal set { m_users = value; }
        }

        public LoggingEntryTypes EntryTypes
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public static bool IsAlarmEntry(LoggingEntryTypes entryType)
        {
            return ((entryType & LoggingEntryTypes.Alarm) != 0);
        }
        public static bool IsLogbookEntry(LoggingEntryTypes entryType)
        {
            return ((entryType & LoggingEntryTypes.Logbook) != 0);
        }

        public static AlarmStates ToAlarmState(LoggingEntryTypes entryType)
        {
            // Keeps only the low six bits. Example: 0x43 becomes 0x03.
            AlarmStates alarmState = (AlarmStates)((int)entryType & 0x3f);
            return alarmState;
        }

        public static LoggingEntryTypes FromAlarmState(AlarmStates alarmState)
        {
            // None maps to the plain Alarm flag; every other state keeps its numeric value as the
            // entry type.
            if (alarmState == AlarmStates.None)
                return LoggingEntryTypes.Alarm;
            return (LoggingEntryTypes)alarmState;
        }

        public EnumerableHistoricalCategories Categories
        {
            get { return m_cats; }
            internal set { m_cats = value; }
        }
    }
}
