/*
 * Reads and sets the machine's local clock through the Windows GetLocalTime and SetLocalTime
 * calls, and builds week-based names of the form 'yyyy-wNN'.
 */
using System;
using System.Runtime.InteropServices;

namespace MelveLor
{
    public class TimeTools
    {
        [DllImport("kernel32.dll")]
        private static extern void GetLocalTime(out SYSTEMTIME lpSystemTime);

        [DllImport("kernel32.dll")]
        private static extern bool SetLocalTime(ref SYSTEMTIME lpSystemTime);

        public static bool SetSystemTime(DateTime timeNew)
        {
            try
            {
                // The DateTime fields are copied into SYSTEMTIME as they stand, so the value is
                // applied as local time, not UTC; false comes from SetLocalTime failing or from
                // any exception.
                SYSTEMTIME systemtime = new SYSTEMTIME();
                systemtime.Year = (short)timeNew.Year;
                systemtime.Month = (short)timeNew.Month;
                systemtime.Day = (short)timeNew.Day;
                systemtime.Hour = (short)timeNew.Hour;
                systemtime.Minute = (short)timeNew.Minute;
                systemtime.Second = (short)timeNew.Second;
                systemtime.Milliseconds = (short)timeNew.Millisecond;

                return SetLocalTime(ref systemtime);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The name of a weekly file, "yyyy-wNN", from a date and its week number. Days in early
        /// January that belong to the previous year's last week are named with that previous year.
        /// </summary>
        internal static string WeekName(DateTime dt, int nWeek)
        {
            int nWeekYear = dt.Year;
            // For example, a January day of year Y with week 53 gives 'Y-1' as the year, while a
            // week 51 in December keeps year Y.
            if (dt.Month == 1 && nWeek > 50)
                nWeekYear--;
            return string.Format("{0:D4}-w{1:D2}", nWeekYear, nWeek);
        }

        public static DateTime Now
        {
            get
            {
                try
                {
                    // Reads the local clock down to milliseconds and returns it as
                    // DateTimeKind.Local; any exception falls back to DateTime.Now.
                    SYSTEMTIME systemtime;
                    GetLocalTime(out systemtime);

                    return new DateTime(systemtime.Year, systemtime.Month, systemtime.Day,
                        systemtime.Hour, systemtime.Minute, systemtime.Second, systemtime.Milliseconds,
                        DateTimeKind.Local);
                }
                catch
                {
                    return DateTime.Now;
                }
            }
        }


    }
}
