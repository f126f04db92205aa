/*
 * Converts between axis steps, given as a DateTimeUnit and a count, and TimeSpan values, and picks
 * culture-dependent format strings for labelling a date/time axis. ScaleDateTimeDiv stores a major
 * and a minor step and hands all conversion and formatting to TimeSpanHelper.
 * TimeSpanHelper.Convert turns unit and count into a span using fixed lengths for weeks, months
 * and years. Its overload turns a span back into the largest unit it reaches. The format methods
 * read DateTimeFormatInfo.CurrentInfo, so their output follows the current thread culture.
 */
using System;
using System.Text.RegularExpressions;
using System.Globalization;

namespace MelveLor.Forms.Internals
{
  /// <summary>
  /// Pairs a major step (unit times count) with a minor step; the fields are public and mutable,
  /// and a default instance has count 0 for both.
  /// </summary>
  internal struct ScaleDateTimeDiv
  {
    public DateTimeUnit MajorUnit;
    public int MajorAlign;
    public DateTimeUnit MinorUnit;
    public int MinorAlign;

    public ScaleDateTimeDiv(DateTimeUnit majorUnit, int majorAlign, DateTimeUnit minorUnit, int minorAlign)
    {
      MajorUnit = majorUnit;
      MajorAlign = majorAlign;
      MinorUnit = minorUnit;
      MinorAlign = minorAlign;
    }

    public TimeSpan TimeSpanMajor()
    {
      return TimeSpanHelper.Convert(MajorUnit, MajorAlign);
    }

    public TimeSpan TimeSpanMinor()
    {
      return TimeSpanHelper.Convert(MinorUnit, MinorAlign);
    }

    /// <summary>
    /// Only the major unit decides the label format; the minor step plays no part in it.
    /// </summary>
    public string Format()
    {
      return TimeSpanHelper.Format(MajorUnit);
    }
  }

  /// <summary>
  /// Static class to enhance functionality of TimeSpan
  /// </summary>
  internal static class TimeSpanHelper
  {
    /// <summary>
    /// Counts are not range-checked, so a negative count gives a negative span.
    /// </summary>
    public static TimeSpan Convert(DateTimeUnit unit, int alignment)
    {
      switch (unit)
      {
        case DateTimeUnit.Milliseconds:
          return new TimeSpan(0, 0, 0, 0, alignment);
        case DateTimeUnit.Seconds:
          return new TimeSpan(0, 0, alignment);
        case DateTimeUnit.Minutes:
          return new TimeSpan(0, alignment, 0);
        case DateTimeUnit.Hours:
          return new TimeSpan(alignment, 0, 0);
        case DateTimeUnit.Days:
          return new TimeSpan(alignment, 0, 0, 0);
        case DateTimeUnit.Weeks:
          return new TimeSpan(7 * alignment, 0, 0, 0);
        // Months and years use fixed lengths of 30 and 365 days, so Months with 3 gives 90 days
        // whatever the calendar month lengths are.
        case DateTimeUnit.Months:
          return new TimeSpan(30 * alignment, 0, 0, 0);
        case DateTimeUnit.Years:
          return new TimeSpan(365 * alignment, 0, 0, 0);
        // An unlisted unit falls back to five minutes, the same fallback the reverse overload
        // uses.
        default:
          return new TimeSpan(0, 5, 0);
      }
    }

    /// <summary>
    /// Tests thresholds from largest to smallest, so the first match is the largest unit the span
    /// reaches, and the count is the whole number of those units, truncated. For example, 45 days
    /// gives Months with 1 (45 / 30), and 400 days gives Years with 1.
    /// </summary>
    public static void Convert(TimeSpan timeSpan, out DateTimeUnit unit, out int alignment)
    {
      if (timeSpan >= TimeSpan.FromDays(365))
      {
        unit = DateTimeUnit.Years;
        alignment = timeSpan.Days / 365;
        return;
      }
      else if (timeSpan >= TimeSpan.FromDays(30))
      {
        unit = DateTimeUnit.Months;
        alignment = timeSpan.Days / 30;
        return;
      }
      else if (timeSpan >= TimeSpan.FromDays(7))
      {
        unit = DateTimeUnit.Weeks;
        alignment = timeSpan.Days / 7;
        return;
      }
      else if (timeSpan >= TimeSpan.FromDays(1))
      {
        unit = DateTimeUnit.Days;
        alignment = timeSpan.Days;
        return;
      }
      else if (timeSpan >= TimeSpan.FromHours(1))
      {
        unit = DateTimeUnit.Hours;
        // The span is below one day here, so the Hours component equals the total whole hours; the
        // same holds for minutes and seconds further down.
        alignment = timeSpan.Hours;
        return;
      }
      else if (timeSpan >= TimeSpan.FromMinutes (1))
      {
        unit = DateTimeUnit.Minutes;
        alignment = timeSpan.Minutes;
        return;
      }
      else if (timeSpan >= TimeSpan.FromSeconds (1))
      {
        unit = DateTimeUnit.Seconds;
        alignment = timeSpan.Seconds;
        return;
      }
      else if (timeSpan >= TimeSpan.FromMilliseconds(1))
      {
        unit = DateTimeUnit.Milliseconds;
        alignment = timeSpan.Milliseconds;
        return;
      }
      // Spans under one millisecond, including zero and negative spans, end here and map to five
      // minutes.
      unit = DateTimeUnit.Minutes;
      alignment = 5;
    }

    /// <summary>
    /// Returns a timespan format string for a given date format of time span
    /// </summary>
    public static string Format(DateTimeUnit unit)
    {
      // The returned patterns put the date part and the time part on separate lines, divided by a
      // newline.
      DateTimeFormatInfo format = DateTimeFormatInfo.CurrentInfo;
      switch (unit)
      {
        case DateTimeUnit.Milliseconds:
          string shortTime;
          shortTime = format.LongTimePattern;
          // Appends a fractional-seconds field after the seconds specifier, so "HH:mm:ss" becomes
          // "HH:mm:ss.fff". The alternation tries ":ss" first, so a two-digit seconds field is not
          // split. A pattern without a colon before its seconds stays unchanged.
          shortTime = Regex.Replace(shortTime, "(:ss|:s)", "$1.fff");
          return (format.ShortDatePattern + "\n" + shortTime);
        case DateTimeUnit.Seconds:
          return (format.ShortDatePattern + "\n" + format.LongTimePattern);
        case DateTimeUnit.Minutes:
          return (format.ShortDatePattern + "\n" + format.LongTimePattern);
        case DateTimeUnit.Hours:
          return (format.ShortDatePattern + "\n" + format.ShortTimePattern);
        case DateTimeUnit.Days:
          return (format.ShortDatePattern + "\n" + format.ShortTimePattern);
        case DateTimeUnit.Weeks:
          return (format.LongDatePattern);
        case DateTimeUnit.Months:
          return (format.YearMonthPattern);
        case DateTimeUnit.Years:
          // Years use a fixed year-only pattern, independent of the culture.
          return ("yyyy");
        default:
          return (format.ShortDatePattern + "\n" + format.LongTimePattern);
      }
    }

    /// <summary>
    /// Returns a date format string for a given date format or time span
    /// </summary>
    public static string DateFormat(DateTimeUnit unit)
    {
      // Gives the date part alone; only Weeks, Months and Years differ from the short date
      // pattern.
      DateTimeFormatInfo format = DateTimeFormatInfo.CurrentInfo;
      switch (unit)
      {
        case DateTimeUnit.Milliseconds:
          return (format.ShortDatePattern);
        case DateTimeUnit.Seconds:
          return (format.ShortDatePattern);
        case DateTimeUnit.Minutes:
          return (format.ShortDatePattern);
        case DateTimeUnit.Hours:
          return (format.ShortDatePattern);
        case DateTimeUnit.Days:
          return (format.ShortDatePattern);
        case DateTimeUnit.Weeks:
          return (format.LongDatePattern);
        case DateTimeUnit.Months:
          return (format.YearMonthPattern);
        case DateTimeUnit.Years:
          return ("yyyy");
        default:
          return (format.ShortDatePattern);
      }
    }

    /// <summary>
    /// Returns a time format string for a given date format or time span
    /// </summary>
    public static string TimeFormat(DateTimeUnit unit)
    {
      DateTimeFormatInfo format = DateTimeFormatInfo.CurrentInfo;
      switch (unit)
      {
        case DateTimeUnit.Milliseconds:
          string shortTime;
          shortTime = format.LongTimePattern;
          shortTime = Regex.Replace(shortTime, "(:ss|:s)", "$1.fff");
          return shortTime;
        case DateTimeUnit.Seconds:
          return (format.LongTimePattern);
        case DateTimeUnit.Minutes:
          return (format.LongTimePattern);
        case DateTimeUnit.Hours:
          return (format.ShortTimePattern);
        case DateTimeUnit.Days:
        case DateTimeUnit.Weeks:
        case DateTimeUnit.Months:
        case DateTimeUnit.Years:
          // Coarse units return a single space rather than an empty string, so the time line of a
          // label stays blank.
          return (" ");
        default:
          return (format.LongTimePattern);
      }
    }
  }
}
