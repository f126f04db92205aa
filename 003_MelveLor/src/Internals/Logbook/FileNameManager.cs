/*
 * Derives and classifies logbook file names. A data file and its index share one title and differ
 * only by an upper-case extension: current files use .CLD/.CLI and historical files use .HLD/.HLI,
 * and a filter file is the same name ending in .filters. A continuation number is carried as '#n'
 * between the title and the extension. AddContinuedNo inserts it, GetContinuedNo parses it back,
 * and the Get...Name methods drop it while swapping the extension. FormatLoggingFileName builds
 * the title for a new file from the file change mode read through LGC.SysConti, and GetWeek
 * creates the one calendar it keeps on first use.
 */
using System;
using System.IO;
using System.Globalization;

using MelveLor.Internals.XML;
using MelveLor.Internals.LanguageSwitching;

namespace MelveLor.Internals.Logbook
{
    internal class FileNameManager
    {
        /// <summary>
        /// Extensions are kept upper case, and the Is...Extension checks upper-case their input
        /// before comparing, so a file named x.cld also counts as current.
        /// </summary>
        internal const string Log_CurrentExt = ".CLD";
        internal const string Log_CurrentIdxExt = ".CLI";
        internal const string Log_HistoricalExt = ".HLD";
        internal const string Log_HistoricalIdxExt = ".HLI";
        internal const string Log_FilterExt = ".filters";

        /// <summary>
        /// Created on first use in GetWeek and reused for later calls.
        /// </summary>
        private GregorianCalendar m_Cal;

        public FileNameManager()
        {
        }

        internal string CurrentFileSearchPattern
        {
            get { return "*" + Log_CurrentExt; }
        }

        internal string CurrentIdxFileSearchPattern
        {
            get { return "*" + Log_CurrentIdxExt; }
        }

        internal string HistoricalIdxFileSearchPattern
        {
            get { return "*" + Log_HistoricalIdxExt; }
        }

        internal string HistoricalFileSearchPattern
        {
            get { return "*" + Log_HistoricalExt; }
        }

        /// <summary>
        /// Only the part from the last dot onward is tested, so both the data file and its index
        /// count as historical; a name with no extension yields an empty string and gives false.
        /// </summary>
        internal bool IsHistorical(string strFile)
        {
            string strExt = Path.GetExtension(strFile);
            return IsHistoricalExtension(strExt);
        }

        internal bool IsHistoricalExtension(string strExtension)
        {
            // Upper-casing first makes the test case-insensitive, e.g. '.hli' becomes '.HLI' and
            // matches the index constant.
            strExtension = strExtension.ToUpper();
            return strExtension.CompareTo(Log_HistoricalExt) == 0 || strExtension.CompareTo(Log_HistoricalIdxExt) == 0;
        }

        internal bool IsCurrent(string strFile)
        {
            string strExt = Path.GetExtension(strFile);
            return IsCurrentExtension(strExt);
        }

        /// <summary>
        /// Path.GetExtension returns an empty string both for 'Log1' and for a trailing dot as in
        /// 'Log1.', so both count as having no extension.
        /// </summary>
        internal bool HasExtension(string strFile)
        {
            string strExt = Path.GetExtension(strFile);
            return !string.IsNullOrEmpty(strExt);
        }

        internal bool IsCurrentExtension(string strExtension)
        {
            strExtension = strExtension.ToUpper();
            return strExtension.CompareTo(Log_CurrentExt) == 0 || strExtension.CompareTo(Log_CurrentIdxExt) == 0;
        }

        /// <summary>
        /// Only titles are compared: directory and extension are dropped, so 'C:\a\Log1.CLD' and
        /// 'Log1.HLD' are equal, while a null or empty name only equals another null or empty name.
        /// </summary>
        internal bool IsEqualFullFileName(string strFile1, string strFile2)
        {
            string strTitle1 = GetFileTitle(strFile1);
            string strTitle2 = GetFileTitle(strFile2);

            if (strTitle1 == null)
                strTitle1 = "";
            if (strTitle2 == null)
                strTitle2 = "";

            // wenn einmal eine Datei ohne Pfad angegeben wird ist es kein gleicher Filename!
            if (string.IsNullOrEmpty(strTitle1) ^ string.IsNullOrEmpty(strTitle2))
                return false;

            // Reached only when both titles are empty or both are non-empty; two empty titles
            // compare equal.
            return IsEqualFile(strTitle1.ToUpper(), strTitle2.ToUpper());
        }

        // bitte die Strings mit ToUpper zu konvertieren
        internal bool IsEqualFile(string strTitle1, string strTitle2)
        {
            // The arguments are upper-cased again here, so a caller that skips the requested
            // conversion still gets a case-insensitive comparison.
            string s1 = strTitle1.ToUpper();
            string s2 = strTitle2.ToUpper();
            return s2.CompareTo(s1) == 0;
        }

        /// <summary>
        /// Returns the name without directory and extension; null or empty input gives an empty
        /// string instead of null.
        /// </summary>
        internal string GetFileTitle(string strName)
        {
            if (string.IsNullOrEmpty(strName))
                return "";
            return Path.GetFileNameWithoutExtension(strName);
        }

        /// <summary>
        /// Gives the same title as the one-argument overload, plus whether the extension is .HLD or
        /// .HLI; empty input reports false and an empty title.
        /// </summary>
        internal string GetFileTitle(string strName, out bool bHistorical)
        {
            bHistorical = false;

            if (string.IsNullOrEmpty(strName))
                return "";

            // FileInfo is used only for its Extension and Name; constructing it throws on a name
            // that is not a valid path.
            FileInfo fi = new FileInfo(strName);
            string strExt = fi.Extension;
            bHistorical = IsHistoricalExtension(strExt);

            return GetFileTitle(fi.Name);
        }

        /// <summary>
        /// Anything that is not current, including a name without an extension, maps to the
        /// historical data name here.
        /// </summary>
        internal string GetDataFileName(string strName)
        {
            if (IsCurrent(strName))
                return GetCurrentName(strName);
            return GetHistoricalName(strName);
        }

        /// <summary>
        /// Unlike the overload above, a name without an extension is treated as a new current file:
        /// 'Log1' gives 'Log1.CLD' with bHistorical false, while 'Log1.HLI' gives 'Log1.HLD' with
        /// true.
        /// </summary>
        internal string GetDataFileName(string strName, out bool bHistorical)
        {
            // es ist noch kein Dateiname
            if (!HasExtension(strName) || IsCurrent(strName))
            {
                bHistorical = false;
                return GetCurrentName(strName);
            }

            bHistorical = true;
            return GetHistoricalName(strName);

        }

        /// <summary>
        /// Path.ChangeExtension replaces only the last extension, so 'Log1#2.CLD' becomes
        /// 'Log1#2.filters' and keeps its continuation number.
        /// </summary>
        internal string GetFilterFileName(string strName)
        {
            return Path.ChangeExtension(strName, Log_FilterExt);
        }

        /// <summary>
        /// Weeks start on Monday and week 1 is the first week with at least four days in the year,
        /// so the first days of January can belong to week 52 or 53 of the year before.
        /// </summary>
        internal int GetWeek(DateTime dt)
        {
            if (m_Cal == null)
                m_Cal = new GregorianCalendar();

            return m_Cal.GetWeekOfYear(dt, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        // formatiert den reinen Filenamen mit der angegebenen Loggingdateiwechselmethode
        // ohne Erweiterung
        internal string FormatLoggingFileName(DateTime dtFormatTime)
        {
            // Flag welches anzeigt ob es übliche Zeitrepräsentation ist (Dastetime formatiert) oder intern ermittelter Name, der ohne sonderzeichen sein soll...
            bool bIsRawFilenameFormat = false;

            // erzeugen
            string strNewFile;
            // The mode is read from the shared logging system on every call, so a changed mode
            // applies to the next name built.
            switch (LGC.SysConti.Storage.FileChangeMode)
            {
                case FileChangeModes.ByDay:
                    strNewFile = dtFormatTime.ToString("yyyy-MM-dd");
                    break;
                case FileChangeModes.ByWeek:
                    strNewFile = TimeTools.WeekName(dtFormatTime, GetWeek(dtFormatTime));
                    break;
                case FileChangeModes.ByMonth:
                    strNewFile = dtFormatTime.ToString("yyyy-MM");
                    break;
                case FileChangeModes.ByYear:
                    strNewFile = dtFormatTime.ToString("yyyy");
                    break;
                // Trigger and interface modes use the configured name formatted with its
                // parameters; without one, the full time stamp down to seconds keeps successive
                // files apart.
                case FileChangeModes.ByTrigger:
                case FileChangeModes.ByInterface:
                    {
                        // das macht die leere Zeichenfolge für ByInterface redundant
                        if (string.IsNullOrEmpty(LGC.SysConti.FileName))
                            strNewFile = dtFormatTime.ToString("yyyy-MM-dd_HH-mm-ss");
                        else
                        {
                            // Marks the text as coming from the configured name, so the character
                            // filtering below runs only for such names.
                            bIsRawFilenameFormat = true;

                            strNewFile = LNGStringFormatter.FormatLocalizedText(LGC.SysConti.FileName, LGC.SysConti.FileParams);
                        }
                    }
                    break;
                default:
                    strNewFile = dtFormatTime.ToString("yyyy-MM-dd_HH-mm-ss");
                    break;
            }

            // kann bei falschen Benützerdefinierten Filenamen entstehen
            if (string.IsNullOrEmpty(strNewFile))
                strNewFile = "Logbook";

            // ungültige Chars rausfiltern wenn von FileName kommt
            if (bIsRawFilenameFormat)
            {
                // Characters not allowed in file names and the '#' continuation marker are
                // replaced.
                foreach (char c in Path.GetInvalidFileNameChars())
                    strNewFile = strNewFile.Replace(c, '_');
                // '#' is removed because GetContinuedNo and the Get...Name methods would otherwise
                // read it as the start of a continuation number.
                strNewFile = strNewFile.Replace('#', '_');
                strNewFile = strNewFile.Replace('*', '_');
                strNewFile = strNewFile.Replace('?', '_');
                strNewFile = strNewFile.Replace(':', '_');
                strNewFile = strNewFile.Replace('\\', '_');
            }

            return strNewFile;
        }

        /// <summary>
        /// Everything from the last '#' onward, including the extension, is cut before the index
        /// extension is appended, so 'Log1#3.CLD' becomes 'Log1.CLI'; without '#' only the
        /// extension is swapped.
        /// </summary>
        internal string GetCurrentIdxName(string strName)
        {
            // Number setzt sich aus den nachfolgenden Zeichen zusammen
            int nIdx = strName.LastIndexOf('#');
            if (nIdx != -1)
            {
                string strFirst = strName.Substring(0, nIdx);
                return strFirst + Log_CurrentIdxExt;
            }

            // keine durchlaufende number enthalten
            return Path.ChangeExtension(strName, Log_CurrentIdxExt);
        }

        /// <summary>
        /// Same cut with the current data extension, so 'Log1#3.CLD' and 'Log1.CLD' both map to
        /// 'Log1.CLD'.
        /// </summary>
        internal string GetCurrentName(string strName)
        {
            // Number setzt sich aus den nachfolgenden Zeichen zusammen
            int nIdx = strName.LastIndexOf('#');
            if (nIdx != -1)
            {
                string strFirst = strName.Substring(0, nIdx);
                return strFirst + Log_CurrentExt;
            }

            // keine durchlaufende number enthalten
            return Path.ChangeExtension(strName, Log_CurrentExt);
        }

        internal string GetHistoricalIdxName(string strName)
        {
            // Number setzt sich aus den nachfolgenden Zeichen zusammen
            int nIdx = strName.LastIndexOf('#');
            if (nIdx != -1)
            {
                string strFirst = strName.Substring(0, nIdx);
                return strFirst + Log_HistoricalIdxExt;
            }

            // keine durchlaufende number enthalten
            return Path.ChangeExtension(strName, Log_HistoricalIdxExt);
        }

        /// <summary>
        /// Same rule with .HLD: 'Log1#2.CLD' becomes 'Log1.HLD'.
        /// </summary>
        internal string GetHistoricalName(string strName)
        {
            // Number setzt sich aus den nachfolgenden Zeichen zusammen
            int nIdx = strName.LastIndexOf('#');
            if (nIdx != -1)
            {
                string strFirst = strName.Substring(0, nIdx);
                return strFirst + Log_HistoricalExt;
            }

            // keine durchlaufende number enthalten
            return Path.ChangeExtension(strName, Log_HistoricalExt);
        }

        /// <summary>
        /// Inserts '#' and the number text from XMLTools.IntToAttributeString between title and
        /// extension; number 0 leaves the name unchanged, so an unnumbered name stands for the
        /// first file, and an empty name gives an empty string.
        /// </summary>
        internal string AddContinuedNo(string strName, int nNo)
        {
            if (string.IsNullOrEmpty(strName))
                return string.Empty;

            if (nNo == 0)
                return strName;

            string strNumber = "#" + XMLTools.IntToAttributeString(nNo);

            string strExt = Path.GetExtension(strName);

            // With no extension strExt is empty, and the number is appended at the very end.
            string strMiddle = strName.Substring(0, strName.Length - strExt.Length);

            return strMiddle + strNumber + strExt;

        }

        /// <summary>
        /// Gives true and 0 when there is no '#'. It gives false for an empty name, for a '#' with
        /// no dot after it, or when the text between them is rejected by int.Parse, e.g.
        /// 'Log1#.CLD'. 'Log1#12.CLD' gives 12.
        /// </summary>
        internal bool GetContinuedNo(string strName, out int nNo)
        {
            nNo = 0;

            try
            {

                if (string.IsNullOrEmpty(strName))
                    return false;

                int nIdx = strName.LastIndexOf('#');
                if (nIdx == -1)
                    return true;

                // erst ist der name zu Ende
                int nIdx2 = strName.LastIndexOf('.');

                // The last dot must come after the '#', so a name whose '#' sits in the extension
                // or that has no dot at all is rejected.
                if (nIdx2 == -1 || nIdx2 < nIdx)
                    return false;


                string strNumber = strName.Substring(nIdx + 1, nIdx2 - nIdx - 1);

                nNo = int.Parse(strNumber);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Cuts from the last '#' up to the extension, so 'Log1#2.CLD' becomes 'Log1.CLD' and
        /// 'Log1#2' becomes 'Log1'. A name without '#' comes back unchanged, and if an exception
        /// occurs the input is returned.
        /// </summary>
        internal string RemoveContinuedNo(string strFile)
        {
            try
            {

                if (string.IsNullOrEmpty(strFile))
                    return string.Empty;

                int nIdx = strFile.LastIndexOf('#');
                if (nIdx == -1)
                    return strFile;


                string strExt = Path.GetExtension(strFile);

                strFile = strFile.Substring(0, nIdx) + strExt;

                return strFile;
            }
            catch
            {
                return strFile;
            }
        }
    }
}
