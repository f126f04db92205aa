/*
 * Expands '@'-delimited placeholders in language texts and log texts into formatted values. The
 * text is split on '@' so that odd-index parts are placeholders. A placeholder is either a 1-based
 * parameter number followed by a format letter and options, such as "1M8.2", or an index-less form
 * such as "iKey" or "L#fmt#". In display texts the number selects first an item name from
 * TextEntry.strParams, read through GetItemValue, and then a caller-supplied textParams entry; in
 * log texts it selects the LoggingParameter with that Index. Named date and time formats are
 * resolved from the language tables by FormatTimeString, and numbers go through NumberToString. An
 * escaped "\@" is hidden as "\#" while parsing and turned back into "@" at the end, and failures
 * yield marker text instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using MelveLor.Internals.DataAccess;
using Next_Generation_Driver;
using MelveLor.Logbook;
using MelveLor.Internals.Services;
using MelveLor.Internals.PInvokeOPCClient;

namespace MelveLor.Internals.LanguageSwitching
{
    /// <summary>
    /// Has only static members and keeps no state of its own, but FormatLocalizedText rewrites the
    /// ConstantParameter of the TextEntry it is given.
    /// </summary>
    internal class LNGStringFormatter
    {
        /// <summary>
        /// Formats a date either with a raw .NET format or with named formats looked up under
        /// Components.Time.DateFormats and Components.Time.TimeFormats. Any exception, including
        /// one from a null format, becomes "FORMATTING EXCEPTION".
        /// </summary>
        private static string FormatTimeString(DateTime dt, string strFormat)
        {
            try
            {
                // Because the format starts with '#', the first split part is always empty; the
                // last part carries any text after the closing '#', so "#short# h" splits into "",
                // "short" and " h".
                if (strFormat.StartsWith("#"))
                {
                    char[] splitChars = new char[] { '#' };
                    string[] strSplit = strFormat.Split(splitChars);
                    if (strSplit.Length == 3)
                    {
                        // es handelt sich um ein format des Typs "#formatname#" > 3 aufgrund LEER vor 1. # und LEER nach zweiten #)
                        string strDateFormat = LSC.SysConti.GetText("Components.Time.DateFormats." + strSplit[1], "");
                        // A lookup that finds nothing returns the empty default, so date formats
                        // are tried first and then time formats under the same name.
                        if (strDateFormat.Length == 0)
                            strDateFormat = LSC.SysConti.GetText("Components.Time.TimeFormats." + strSplit[1], "");
                        if (strDateFormat.Length == 0)
                            return string.Format("{0}UNKNOWN FORMAT{1}",
                                strSplit[0], strSplit[2]);
                        else
                            return strSplit[0] + dt.ToString(strDateFormat, DateTimeFormatInfo.CurrentInfo) + strSplit[2];
                    }
                    else if (strSplit.Length == 5)
                    {
                        // es handelt sich um ein format des Typs "#formatname1##formatname2#"  > 5 aufgrund LEER vor 1. # und LEER nach zweiten #)
                        string strDateFormat = LSC.SysConti.GetText("Components.Time.DateFormats." + strSplit[1], "");
                        // Two names are resolved as a pair: "#d# / #t#" splits into "", "d", " /
                        // ", "t" and "", and the middle part is copied between the two results. If
                        // the first name is no date format, it is tried as a time format and the
                        // second name as a date format; the second falls back to a time format
                        // only when both of those lookups came up empty.
                        string strTimeFormat = "";
                        if (strDateFormat.Length == 0)
                        {
                            strDateFormat = LSC.SysConti.GetText("Components.Time.TimeFormats." + strSplit[1], "");
                            strTimeFormat = LSC.SysConti.GetText("Components.Time.DateFormats." + strSplit[3], "");
                            if ((strDateFormat.Length == 0) && (strTimeFormat.Length == 0))
                                strTimeFormat = LSC.SysConti.GetText("Components.Time.TimeFormats." + strSplit[3], "");
                        }
                        else
                            strTimeFormat = LSC.SysConti.GetText("Components.Time.TimeFormats." + strSplit[3], "");
                        // Each half is replaced by "UNKNOWN FORMAT" on its own, so one unknown
                        // name does not hide the other.
                        string strDate = strDateFormat.Length > 0 ? dt.ToString(strDateFormat, DateTimeFormatInfo.CurrentInfo) : "UNKNOWN FORMAT";
                        string strTime = strTimeFormat.Length > 0 ? dt.ToString(strTimeFormat, DateTimeFormatInfo.CurrentInfo) : "UNKNOWN FORMAT";
                        return strSplit[0] + strDate + strSplit[2] + strTime + strSplit[4];
                    }
                }
                // default format
                return dt.ToString(strFormat, DateTimeFormatInfo.CurrentInfo);
            }
            catch { return "FORMATTING EXCEPTION"; }
        }

        /// <summary>
        /// Convenience form for a plain text. strParams is split on ';' into item names, so
        /// "A.Level;A.Temp" makes the numbers 1 and 2 refer to those items, and alarmText is false,
        /// so no values are recorded.
        /// </summary>
        internal static string FormatLocalizedText(string strLocalizedText, string strParams)
        {
            TextEntry te = new TextEntry();

            te.Text = strLocalizedText;
            if (!string.IsNullOrEmpty(strParams))
                te.strParams = strParams.Split(';');

            return LNGStringFormatter.FormatLocalizedText(te, null, false);
        }

        /// <summary>
        /// The width given by the leading digits of a placeholder's text after its format letter;
        /// 0 when it starts with no digit.
        /// </summary>
        private static int LeadingWidth(string strLen)
        {
            // Counts the digit run: "8.2" has 1 digit and gives width 8, and ".2" gives 0. A run
            // too long for an int makes Convert.ToInt32 throw, and the callers catch that.
            int nos = 0;
            while (nos < strLen.Length && char.IsDigit(strLen[nos]))
                nos++;
            return nos > 0 ? Convert.ToInt32(strLen.Substring(0, nos)) : 0;
        }

        /// <summary>
        /// Looks up the item and its assignment by name and defers to the overload below; if the
        /// lookup returns no item, the value is null.
        /// </summary>
        private static object GetItemValue(TextEntry te, string itemName, bool avoidCache)
        {
            DataAccessManager dac = DAC.SysConti;
            ItemAssignment assignment = null;
            DataItem item = dac.GetItem(itemName, out assignment);
            return GetItemValue(te, item, assignment, avoidCache);
        }

        private static object GetItemValue(TextEntry te, DataItem item, ItemAssignment itemAssignment, bool avoidCache)
        {
            if (item == null) return null;
            // A value already recorded on the entry by an earlier alarm formatting is used before
            // any live read. Only when Next yields null is the application service asked, with
            // avoidCache passed on, and after that the item's discrete value.
            object result = te.ConstantParameter == null ? null : te.ConstantParameter.Next;
            if (result == null)
                result = AppServiceSingleton.GetService().GetItemValue(item, itemAssignment, avoidCache);
            if(result == null)
                result = item.GetDiscreteValue(itemAssignment);
            return result;
        }

        internal static string FormatLocalizedText(TextEntry te, object[] textParams, bool alarmText)
        {
            int indexOffset = 1;

            StringBuilder sb;
            // Collects, in placeholder order, the values of indexed placeholders that resolved; it
            // is filled only when alarmText is set.
            List<object> alarmParamList = new List<object>();

            // These are the sizes of the two value sources, and a null array counts as 0.
            int argLen = (textParams == null ? 0 : textParams.Length);
            int paramsLen = (te.strParams == null ? 0 : te.strParams.Length);
            
            // Called before any placeholder is read, so the Next calls in GetItemValue start from
            // a reset position.
            if(te.ConstantParameter != null)
                te.ConstantParameter.ResetIndex();

            string strText;

            try
            {
                // alle "\@" durch "\#" ersetzen, damit Ausgabe ohne Rückkonvertieren funktioniert
                strText = te.Text.Replace("\\@", "\\#");

                List<string> parts = new List<string>();
                // Splitting "Level @1M8.2@ m" gives "Level ", "1M8.2" and " m": even indexes hold
                // literal text and odd indexes hold placeholders.
                parts.AddRange(strText.Split('@'));

                // One part means no '@' and two parts mean a single '@'. Either way the original
                // text is returned with only the escapes undone, and the entry's ConstantParameter
                // keeps its earlier value.
                if (parts.Count <= 2)
                    return te.Text.Replace("\\@", "@"); // kein @, dann direkt ausgeben

                sb = new StringBuilder();
                for (int i = 0; i < parts.Count; i++)
                {
                    object value = null;
                    string s = parts[i];
                    if (i % 2 == indexOffset) // jeder zweite ungerade Eintrag enthält Platzhalter
                    {
                        // cnt becomes the length of the leading parameter number, for example 2
                        // for "12S".
                        int cnt = 0;
                        foreach(char c in s) // der Platzhalter darf keine Leerzeichen enthalten                            
                        {
                            if(char.IsDigit(c))
                                cnt++;
                            else
                                break;
                        }
                        if(cnt == 0) // es wurde kein Index sondern z.B. io. Aufruf gefunden
                        {
                            // Check if there is an index or something like Language Switching Stuff
                            switch (s[0])
                            {
                                // "@iKey@" inserts the language text Application.Key, or nothing
                                // when that key is unknown. An empty placeholder from "@@" also
                                // comes to this switch, where s[0] throws and the outer catch
                                // replaces the whole result with the error text.
                                case 'i':
                                case 'I':
                                    {
                                        string strLNGText = "Application." + s.Substring(1);
                                        string strAppLNG = LSC.SysConti.GetText(strLNGText, "");
                                        sb.Append(strAppLNG);
                                        break;
                                    }
                                case 'L':
                                case 'l':
                                    {
                                        try
                                        {
                                            // Formats the current time from TimeTools.Now, so
                                            // "@L#short#@" uses the named format short.
                                            string strFormat = FormatTimeString(TimeTools.Now, s.Substring(1));
                                            sb.Append(strFormat);
                                        }
                                        catch (Exception ex)
                                        {
                                            sb.AppendFormat("FORMAT {0} : {1}", s.Substring(1), ex.Message);
                                        }
                                        break;
                                    }
                                case 'J':
                                    {
                                        // The J marker is written back with its delimiters, so it
                                        // stays in the output as "@J@".
                                        sb.Append("@J@");
                                        break;
                                    }
	                            default:
                                {
                                    // Any other index-less placeholder is copied without its '@'
                                    // delimiters, so "@abc@" yields "abc".
                                    sb.Append(s);
                                    break;
                                }
                            }

                            // value is never set in this branch, so index-less placeholders add
                            // nothing to the alarm values.
                            if (alarmText && value != null)
                                alarmParamList.Add(value);
                        }
                        else
                        {

                            // Placeholder numbers are 1-based, so "@0S@" gives -1 and is reported
                            // as out of range. A digit run too large for an int makes Parse throw
                            // into the outer catch.
                            int nIndex = int.Parse(s.Substring(0, cnt), NumberStyles.Integer)-1;

                            // Valid indexes cover the item names first and then textParams.
                            // Outside that range the placeholder becomes "INDEX : n : " followed
                            // by the whole source text, and nothing is recorded.
                            if (nIndex < 0 || nIndex >= paramsLen + argLen)
                            {
                                sb.AppendFormat("INDEX : {0} : {1}", nIndex + 1, te.Text);
                                continue;
                            }

                            if (s == null || s.Length == 0)
                                continue;

                            // The character after the number picks the format. A placeholder of
                            // digits only, such as "@1@", has no such character, so s[cnt] throws
                            // into the outer catch. A letter with no case here appends nothing.
                            switch (s[cnt])
                            {
                                case 'L':
                                case 'l':
                                    {
                                        // Indexes below paramsLen are item names read through
                                        // GetItemValue; the rest map to textParams, shifted down
                                        // by the number of item names.
                                        value = nIndex < paramsLen
                                                 ? GetItemValue(te, te.strParams[nIndex], alarmText)
                                                 : textParams[nIndex - paramsLen];
                                        // A missing value prints INVALID ITEM, and continue also
                                        // skips recording the value for alarms.
                                        if (value == null)
                                        {
                                            sb.Append("INVALID ITEM");
                                            continue;
                                        }
                                        try
                                        {
                                            DateTime dateTime;
                                            // A double is read as an OLE Automation date, whose
                                            // integer part counts days and whose fraction is the
                                            // time of day, so a fraction of .5 is noon; other
                                            // types go through Convert.ToDateTime.
                                            if (Type.GetTypeCode(value.GetType()) == TypeCode.Double)
                                                dateTime = DateTime.FromOADate((double)value);
                                            else
                                                dateTime = Convert.ToDateTime(value);
                                            // The text after the letter goes to FormatTimeString,
                                            // so both raw and "#name#" formats work, as in
                                            // "@1L#short#@".
                                            string strFormat = FormatTimeString(dateTime, s.Substring(cnt + 1));
                                            sb.Append(strFormat);
                                        }
                                        catch (Exception ex)
                                        {
                                            sb.AppendFormat("FORMAT {0} : {1}", s.Substring(cnt + 1), ex.Message);
                                        }
                                        break;
                                    }
                                case 'A':
                                case 'a':
                                    {
                                        value = nIndex < paramsLen
                                                 ? GetItemValue(te, te.strParams[nIndex], alarmText)
                                                 : textParams[nIndex - paramsLen];
                                        if (value == null)
                                        {
                                            sb.Append("INVALID ITEM");
                                            continue;
                                        }
                                        try
                                        {
                                            // Here the text after the letter is used directly as a
                                            // DateTime format, as in "@1Ayyyy-MM-dd@". A failed
                                            // conversion or format appends nothing, but the value
                                            // is still recorded for alarms.
                                            DateTime dateTime = Convert.ToDateTime(value);
                                            string strFormat = dateTime.ToString(s.Substring(cnt + 1), DateTimeFormatInfo.CurrentInfo);
                                            sb.Append(strFormat);
                                        }
                                        catch (Exception)
                                        { }
                                        break;
                                    }
                                case 'W':
                                case 'w':
                                    {
                                        int precision = 0;
                                        try
                                        {
                                            // Precision is the number after the last '.', so
                                            // "@1W.3@" gives 3; a placeholder with no '.' or with
                                            // an unparsable tail gives 0.
                                            int iDigits = s.LastIndexOf('.');
                                            if (iDigits > -1)
                                                precision = int.Parse(s.Substring(iDigits + 1), NumberStyles.Number);
                                        }
                                        catch (Exception) { precision = 0; }
                                        DataAccessManager dac = DAC.SysConti;
                                        OPCDataTypes vartype = OPCDataTypes.VT_EMPTY;
                                        // A value from an item takes its type from the item's OPC
                                        // type; a textParams value has its type derived from the
                                        // object.
                                        if (nIndex < paramsLen)
                                        {
                                            ItemAssignment itemAssignment;
                                            DataItem item = dac.GetItem(te.strParams[nIndex], out itemAssignment);
                                            value = GetItemValue(te, item, itemAssignment, alarmText);
                                            vartype = item.OPCType;
                                        }
                                        else
                                        {
                                            value = textParams[nIndex - paramsLen];
                                            vartype = OPCClient.OpcTypeFromObject(value);
                                        }
                                        if (value == null)
                                        {
                                            sb.Append("INVALID ITEM");
                                            continue;
                                        }
                                        // W always uses scientific notation with the precision
                                        // found above.
                                        string strValue = NumberToString.FormatValueString(value, vartype, precision, NumberFormat.Scientific);
                                        sb.Append(strValue);
                                        break;
                                    }
                                case 'M':
                                case 'N':
                                case 'U':
                                case 'm':
                                case 'n':
                                case 'u':
                                    {
                                        // Upper and lower case select the same format; bFill is
                                        // true only for M and m, and it picks the first of the two
                                        // padding branches below.
                                        bool bFill = (s[cnt] == 'm' || s[cnt] == 'M');
                                        DataAccessManager dac = DAC.SysConti;
                                        OPCDataTypes vartype = OPCDataTypes.VT_EMPTY;
                                        if (nIndex < paramsLen)
                                        {
                                            ItemAssignment itemAssignment;
                                            DataItem item = dac.GetItem(te.strParams[nIndex], out itemAssignment);
                                            value = GetItemValue(te, item, itemAssignment, alarmText);
                                            vartype = item.OPCType;
                                        }
                                        else
                                        {
                                            value = textParams[nIndex - paramsLen];
                                            vartype = OPCClient.OpcTypeFromObject(value);
                                        }
                                        if (value == null)
                                        {
                                            sb.Append("INVALID ITEM");
                                            continue;
                                        }
                                        int precision = 0;
                                        int len = 0;
                                        if (s.Length > cnt)
                                        {
                                            try
                                            {
                                                // The width is read from the leading digits after
                                                // the format letter, so "1M8.2" gives a width of 8.
                                                // When there are no such digits, the width falls
                                                // back to 0 and no padding is applied.
                                                len = LeadingWidth(s.Substring(cnt + 1));
                                            }
                                            catch (Exception)
                                            { len = 0; }
                                            try
                                            {
                                                // Precision again comes from the last '.', so
                                                // "1M8.2" gives precision 2 together with the width
                                                // 8 read above.
                                                int iDigits = s.LastIndexOf('.');
                                                if (iDigits > -1)
                                                    precision = int.Parse(s.Substring(iDigits+1), NumberStyles.Number);
                                            }
                                            catch (Exception) { precision = 0; }
                                        }
                                        // U and u select NumberFormat.Huge, while M and N select
                                        // Normal.
                                        NumberFormat numbFormat = ((s[cnt] == 'u' || s[cnt] == 'U') ? NumberFormat.Huge : NumberFormat.Normal);
                                        string strValue = NumberToString.FormatValueString(value, vartype, precision, numbFormat);
                                        if(len==0)
                                            sb.Append(strValue);
                                        else
                                        {
                                            // Builds a composite format such as "{0,8}", which
                                            // right-aligns to at least 8 characters, so "3.14"
                                            // becomes "    3.14"; longer strings are not cut.
                                            string formatString = string.Format("{{0,{0}}}", len);
                                            string strParamVal = string.Format(formatString, strValue);
                                            if (bFill)
                                                sb.Append(strParamVal);
                                            else
                                            {
                                                strParamVal.Replace(' ', '0');
                                                sb.Append(strParamVal);
                                            }
                                        }
                                        break;
                                    }
                                case 'S':
                                case 's':
                                    {
                                        value = nIndex < paramsLen
                                                 ? GetItemValue(te, te.strParams[nIndex], alarmText)
                                                 : textParams[nIndex - paramsLen];
                                        if (value == null)
                                        {
                                            sb.Append("INVALID ITEM");
                                            continue;
                                        }
                                        // S inserts the value's own ToString text and takes no
                                        // options.
                                        string stringValue = value.ToString();
                                        sb.Append(stringValue);
                                        break;
                                    }
                                case 'T':
                                case 't':
                                    {
                                        int len = 0;
                                        if (s.Length > cnt)
                                        {
                                            try
                                            {
                                                // Same width rule as for the number formats: the
                                                // width comes from the text after the format
                                                // letter, and anything unparsable gives 0.
                                                string strLen = s.Substring(cnt + 1);
                                                // Unlike LeadingWidth, this needs the whole tail to
                                                // be an integer. "@1T12@" gives 12 and "@1T-12@"
                                                // left-aligns within 12 characters, while "@1T@" and
                                                // "@1T12x@" make Convert.ToInt32 throw and fall back
                                                // to 0, so no padding is added.
                                                len = Convert.ToInt32(strLen);
                                            }
                                            catch (Exception)
                                            { len = 0; }
                                        }

                                        value = nIndex < paramsLen
                                                  ? GetItemValue(te, te.strParams[nIndex], alarmText)
                                                  : textParams[nIndex - paramsLen];
                                        if (value == null)
                                        {
                                            sb.Append("INVALID ITEM");
                                            continue;
                                        }
                                        string strValue = value.ToString();
                                        if (len == 0)
                                            sb.Append(strValue);
                                        else
                                            sb.Append(string.Format(string.Format("{{0,{0}}}", len), strValue));
                                        break;
                                    }
                                case 'H':
                                case 'X':
                                case 'h':
                                case 'x':
                                    {
                                        DataAccessManager dac = DAC.SysConti;
                                        OPCDataTypes vartype = OPCDataTypes.VT_EMPTY;
                                        if (nIndex < paramsLen)
                                        {
                                            ItemAssignment itemAssignment;
                                            DataItem item = dac.GetItem(te.strParams[nIndex], out itemAssignment);
                                            value = GetItemValue(te, item, itemAssignment, alarmText);
                                            vartype = item.OPCType;
                                        }
                                        else
                                        {
                                            value = textParams[nIndex - paramsLen];
                                            vartype = OPCClient.OpcTypeFromObject(value);
                                        }
                                        if (value == null)
                                        {
                                            sb.Append("INVALID ITEM");
                                            continue;
                                        }
                                        // x and X select HexaDecimal, h and H select
                                        // HexaDecimal_2, and precision is always 0.
                                        NumberFormat numbFormat = ((s[cnt] == 'x' || s[cnt] == 'X') ? NumberFormat.HexaDecimal : NumberFormat.HexaDecimal_2);
                                        string strValue = NumberToString.FormatValueString(value, vartype, 0, numbFormat);
                                        sb.Append(strValue);
                                        break;
                                    }
                                case 'G':
                                case 'g':
                                    {
                                        DataAccessManager dac = DAC.SysConti;
                                        OPCDataTypes vartype = OPCDataTypes.VT_EMPTY;
                                        if (nIndex < paramsLen)
                                        {
                                            ItemAssignment itemAssignment;
                                            DataItem item = dac.GetItem(te.strParams[nIndex], out itemAssignment);
                                            value = GetItemValue(te, item, itemAssignment, alarmText);
                                            vartype = item.OPCType;
                                        }
                                        else
                                        {
                                            value = textParams[nIndex - paramsLen];
                                            vartype = OPCClient.OpcTypeFromObject(value);
                                        }
                                        if (value == null)
                                        {
                                            sb.Append("INVALID ITEM");
                                            continue;
                                        }
                                        // The value, rendered with NumberFormat.Number and
                                        // precision 0, becomes a key suffix. A value rendered as 2
                                        // with "@1GStates@" looks up Application.States.2, and an
                                        // unknown key inserts nothing.
                                        string strValue = NumberToString.FormatValueString(value, vartype, 0, NumberFormat.Number);
                                        string strLNGText = string.Format("Application.{0}.{1}", s.Substring(cnt + 1), strValue);
                                        string strAppLNG = LSC.SysConti.GetText(strLNGText, "");
                                        sb.Append(strAppLNG);
                                        break;
                                    }
                            }

                            // Values from textParams are recorded as well as item values, so the
                            // stored list follows the order of the indexed placeholders that
                            // resolved.
                            if (alarmText && value != null)
                                alarmParamList.Add(value);
                        }
                    }
                    else
                        sb.Append(s);
                }
                // The recorded values replace any earlier ConstantParameter, and an empty list
                // clears it.
                if (alarmParamList.Count > 0)
                    te.ConstantParameter = new ConstantParameter(alarmParamList.ToArray());
                else
                    te.ConstantParameter = null;
                // A "\#" that was already in the source text is turned into "@" as well.
                return sb.ToString().Replace("\\#", "@"); // \# durch @ ersetzen
            }
            catch (Exception ex)
            {
                // Any other exception, including one from item access or from reading s[0] or
                // s[cnt], returns "Fehler bei" followed by the source text and the message instead
                // of propagating.
                return string.Format("Fehler bei {0} : {1}",
                                     te.Text, ex.Message);
            }
        }

        /// <summary>
        /// Uses the same placeholder syntax for log entries, but values come only from logParams,
        /// matched by their Index property. Index-less placeholders are not looked up in any
        /// language table, no items are read and no alarm values are recorded.
        /// </summary>
        internal static string FormatLoggingString(string strLogText, LoggingParameter[] logParams)
        {
            try
            {
                // assigned is false for a null or empty array. Each indexed placeholder then
                // prints MISSING PARAMS, while literal text and index-less placeholders still pass
                // through.
                bool assigned = logParams != null && logParams.Length > 0;
                int paramsLen = 0, indexOffset = 1;
                if (assigned) paramsLen = logParams.Length;

                StringBuilder sb;
                //alle \@ durch \# ersetzen (damit durch ausgabe wieder alle \@ enthalten sind
                string strText = strLogText.Replace("\\@", "\\#");

                List<string> parts = new List<string>();
                parts.AddRange(strText.Split('@'));

                // Fewer than two '@' leave the text unparsed, apart from undoing the escapes.
                if (parts.Count <= 2)
                    return strLogText.Replace("\\@", "@"); // kein @, dann direkt ausgeben

                sb = new StringBuilder();
                for (int i = 0; i < parts.Count; i++)
                {
                    string s = parts[i];
                    if (i % 2 == indexOffset) // jeder zweite ungerade Eintrag enthält Platzhalter
                    {
                        int cnt = 0;
                        foreach(char c in s) // der Platzhalter darf keine Leerzeichen enthalten
                        {
                            if(char.IsDigit(c))
                                cnt++;
                            else
                                break;
                        }
                        // Index-less placeholders are copied without their '@' delimiters; the i,
                        // L and J forms of the display formatter are not interpreted here.
                        if(cnt == 0)
                        {
                            sb.Append(s);
                            continue;
                        }
                        
                        if (!assigned)
                        {
                            sb.Append("MISSING PARAMS");
                            continue;
                        }

                        // Unlike in the display formatter, the number is not shifted, so "@2S@"
                        // matches the parameter whose Index is 2.
                        int nIndex = int.Parse(s.Substring(0, cnt), NumberStyles.Integer);

                        LoggingParameter param = null;
                        // Linear search; when several parameters share an Index value, the first
                        // one found is used.
                        for (int j = 0; j < paramsLen; j++)
                            if (logParams[j].Index == nIndex)
                            {
                                param = logParams[j];
                                break;
                            }
                        // When no parameter has that number, the marker prints the number plus
                        // one, so an unmatched "@3S@" gives "INDEX : 4?".
                        if (param != null)
                        {
                            if (s == null || s.Length == 0)
                                continue;

                            // As in the display formatter, a digits-only placeholder makes s[cnt]
                            // throw into the outer catch, and unknown letters reach the empty
                            // default and append nothing.
                            switch (s[cnt])
                            {
                                case 'L':
                                case 'l':
                                    {
                                        try
                                        {
                                            object value = param.Value;
                                            // A null value prints "FORMAT", the text after the
                                            // letter and the parameter name, so "@1L#short#@"
                                            // gives "FORMAT #short# : " followed by the name.
                                            if (value == null)
                                                sb.AppendFormat("FORMAT {0} : {1}",
                                                    s.Substring(cnt + 1),
                                                    param.Name);
                                            else
                                            {
                                                // There is no OLE date conversion here: a double
                                                // value makes Convert.ToDateTime throw, and the
                                                // catch prints the FORMAT message with the exception
                                                // text.
                                                DateTime dateTime = Convert.ToDateTime(value);
                                                string strFormat = FormatTimeString(dateTime, s.Substring(cnt + 1));
                                                sb.Append(strFormat);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            sb.AppendFormat("FORMAT {0} : {1}", s.Substring(cnt + 1), ex.Message);
                                        }
                                        break;
                                    }
                                case 'A':
                                case 'a':
                                    {
                                        try
                                        {
                                            object value = param.Value;
                                            // For the other letters the null message uses
                                            // s.Substring(1), which keeps the letter and any
                                            // further digits: "@12S@" prints "FORMAT 2S : "
                                            // followed by the name.
                                            if (value == null)
                                                sb.AppendFormat("FORMAT {0} : {1}",
                                                    s.Substring(1),
                                                    param.Name);
                                            else
                                            {
                                                // A value that cannot be converted or formatted
                                                // appends nothing, as in the display formatter.
                                                DateTime dateTime = Convert.ToDateTime(value);
                                                string strFormat = dateTime.ToString(s.Substring(cnt + 1), DateTimeFormatInfo.CurrentInfo);
                                                sb.Append(strFormat);
                                            }
                                        }
                                        catch (Exception)
                                        { }
                                        break;
                                    }
                                case 'W':
                                case 'w':
                                    {
                                        object value = param.Value;
                                        if (value == null)
                                            sb.AppendFormat("FORMAT {0} : {1}",
                                                s.Substring(1),
                                                param.Name);
                                        else
                                        {
                                            int precision = 0;
                                            try
                                            {
                                                int iDigits = s.LastIndexOf('.');
                                                if (iDigits > -1)
                                                    precision = int.Parse(s.Substring(iDigits + 1), NumberStyles.Number);
                                            }
                                            catch (Exception) { precision = 0; }
                                            // The OPC type is always derived from the value
                                            // object, because log parameters carry no item.
                                            string strValue = NumberToString.FormatValueString(value, 
                                                OPCClient.OpcTypeFromObject(value), precision, NumberFormat.Scientific);
                                            sb.Append(strValue);
                                        }
                                        break;
                                    }
                                case 'M':
                                case 'N':
                                case 'U':
                                case 'm':
                                case 'n':
                                case 'u':
                                    {
                                        object value = param.Value;
                                        if (value == null)
                                            sb.AppendFormat("FORMAT {0} : {1}",
                                                s.Substring(1),
                                                param.Name);
                                        else
                                        {
                                            bool bFill = (s[cnt] == 'm' || s[cnt] == 'M');
                                            int precision = 0;
                                            int len = 0;
                                            if (s.Length > cnt)

                                            {
                                                try
                                                {
                                                    // As in the display formatter, the width is the
                                                    // leading digits after the format letter, so
                                                    // "1N8.2" gives a width of 8.
                                                    len = LeadingWidth(s.Substring(cnt + 1));
                                                }
                                                catch (Exception)
                                                { len = 0; }
                                                try
                                                {
                                                    int iDigits = s.LastIndexOf('.');
                                                    if (iDigits > -1)
                                                        precision = int.Parse(s.Substring(iDigits + 1), NumberStyles.Number);
                                                }
                                                catch (Exception) { precision = 0; }
                                            }
                                            NumberFormat numbFormat = ((s[cnt] == 'u' || s[cnt] == 'U') ? NumberFormat.Huge : NumberFormat.Normal);
                                            string strValue = NumberToString.FormatValueString(value, 
                                                OPCClient.OpcTypeFromObject(value), precision, numbFormat);
                                            if (len == 0)
                                                sb.Append(strValue);
                                            else
                                            {
                                                string formatString = string.Format("{{0,{0}}}", len);
                                                string strParamVal = string.Format(formatString, strValue);
                                                if (bFill)
                                                    sb.Append(strParamVal);
                                                else
                                                {
                                                    strParamVal.Replace(' ', '0');
                                                    sb.Append(strParamVal);
                                                }
                                            }
                                        }
                                        break;
                                    }
                                // P is an extra alias of S that exists only in log texts.
                                case 'P':
                                case 'S':
                                case 'p':
                                case 's':
                                    {
                                        object value = param.Value;
                                        if (value == null)
                                            sb.AppendFormat("FORMAT {0} : {1}",
                                                s.Substring(1),
                                                param.Name);
                                        else
                                        {
                                            string stringValue = value.ToString();
                                            sb.Append(value.ToString());
                                        }
                                        break;
                                    }
                                case 'T':
                                case 't':
                                    {
                                        object value = param.Value;
                                        if (value == null)
                                            sb.AppendFormat("FORMAT {0} : {1}",
                                                s.Substring(1),
                                                param.Name);
                                        else
                                        {
                                            int len = 0;
                                            if (s.Length > cnt)

                                            {
                                                try
                                                {
                                                    string strLen = s.Substring(cnt + 1);
                                                    // The whole tail must parse as an integer, as in the
                                                    // display formatter's T case; otherwise the width
                                                    // stays 0 and no padding is added.
                                                    len = Convert.ToInt32(strLen);
                                                }
                                                catch (Exception)
                                                { len = 0; }
                                            }

                                            string strValue = value.ToString();
                                            if (len == 0)
                                                sb.Append(strValue);
                                            else
                                                sb.Append(string.Format(string.Format("{{0,{0}}}", len), strValue));
                                        }
                                        break;
                                    }
                                case 'H':
                                case 'X':
                                case 'h':
                                case 'x':
                                    {
                                        object value = param.Value;
                                        if (value == null)
                                            sb.AppendFormat("FORMAT {0} : {1}",
                                                s.Substring(1),
                                                param.Name);
                                        else
                                        {
                                            // Hex formatting ignores any options after the letter
                                            // and always uses precision 0.
                                            NumberFormat numbFormat = ((s[cnt] == 'x' || s[cnt] == 'X') ? NumberFormat.HexaDecimal : NumberFormat.HexaDecimal_2);
                                            string strValue = NumberToString.FormatValueString(value, 
                                                OPCClient.OpcTypeFromObject(value), 0, numbFormat);
                                            sb.Append(strValue);
                                        }
                                        break;
                                    }

                                default:
                                    break;
                            }
                        }
                        else
                            sb.AppendFormat("INDEX : {0}?", nIndex + 1);

                    }
                    else
                        sb.Append(s);
                }
                //alle "\#" durch "@" ersetzen (damit wieder Ausgabe aller \@ gegeben ist
                return sb.ToString().Replace("\\#", "@"); 

            }
            catch (Exception ex)
            {
                // Errors are reported with the original log text and the exception message.
                return string.Format("Fehler bei {0} : {1}",
                                     strLogText, ex.Message);
            }
        }
    }
}
