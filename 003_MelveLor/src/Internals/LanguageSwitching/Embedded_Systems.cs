/*
 * Holds a language switching manager that keeps localized texts, fonts and font classes in
 * key-indexed tables, plus a data item wrapper, an alarm system controller and an abstract base
 * for historical alarm storage. When Runtime is true, text and font lookups use the in-memory
 * tables; otherwise they go to DSC.TheLink. Texts and fonts are registered through the Add
 * methods. SetAvailableLanguages must run before a language switch can succeed. A switch
 * invalidates every text, reads the language file, moves each font class to the language's index,
 * notifies the internal handlers and then the external ones, and saves the runtime configuration.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using static MelveLor.Tools;
using MelveLor.Alarm;
using MelveLor.DataAccess;
using MelveLor.Internals;
using MelveLor.Internals.Alarm;
using MelveLor.Internals.DataAccess;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Internals.Project;

namespace MelveLor.Internals.LanguageSwitching {
    /// <summary>
    /// Serves localized texts and fonts from three hashtables. All lookups share one Runtime flag,
    /// which decides whether these tables or the link answer them.
    /// </summary>
    internal class LanguageSwitchingManager {
        /// <summary>
        /// Current language id. A value of 0 means none is set yet, which is the only case in which
        /// CurrentLanguage accepts a new value.
        /// </summary>
        private int m_nLCID = 0;
        /// <summary>
        /// Maps a font name to a FontEntry. GetRuntimeFont reaches these entries only through a
        /// font class's current font name.
        /// </summary>
        private System.Collections.Hashtable m_fonts;
        /// <summary>
        /// Maps a text key, stored without a leading "@", to its TextEntry. Entries stay in the
        /// table across language switches and are only marked invalid.
        /// </summary>
        private System.Collections.Hashtable m_texts;
        private System.Collections.Hashtable m_fontClasses;
        /// <summary>
        /// Stays null until SetAvailableLanguages receives a non-empty list. While it is null,
        /// SwitchLanguage returns false and GetLCIDName falls back to CultureInfo.
        /// </summary>
        private InternalPrjLng[] m_ProjectLanguages = null;
        private LanguageSwitchingManager.LanguageChangeHandler m_internalLanguageChangeHandler;
        private LanguageSwitchingManager.LanguageChangeHandler m_languageChangeHandler;
        private bool m_bRuntime = false;
        /// <summary>
        /// Counts nesting depth for runtime text lookups and is shared by every instance because it
        /// is static. Once it exceeds 10, GetRuntimeText returns an empty string without touching
        /// the counter.
        /// </summary>
        private static int m_nRecurseDepth = 0;

        /// <summary>
        /// Empties the text, font and font class tables and forgets the project languages. The
        /// current LCID, the Runtime flag and all subscribed handlers are kept.
        /// </summary>
        internal void ResetSystem() {
            if (m_fonts != null) m_fonts.Clear();
            if (m_texts != null) m_texts.Clear();
            if (m_fontClasses != null) m_fontClasses.Clear();
            m_ProjectLanguages = null;
        }

        /// <summary>
        /// True selects the in-memory tables filled by the Add methods. False sends text, font and
        /// language queries to DSC.TheLink instead.
        /// </summary>
        internal bool Runtime {
            get => this.m_bRuntime;
            set => this.m_bRuntime = value;
        }
        internal LanguageSwitchingManager() {
            this.m_texts = new System.Collections.Hashtable();
            this.m_fonts = new System.Collections.Hashtable();
            this.m_fontClasses = new System.Collections.Hashtable();
        }
        /// <summary>
        /// Copies the name array so later changes by the caller do not reach the entry, then
        /// selects the current font through nCurrentIndex. Hashtable.Add throws on a duplicate or
        /// null class name, and nothing here catches it.
        /// </summary>
        internal void AddFontClass(string strName, string[] strNames, int nDefaultIndex, int nCurrentIndex) {
            FontClassEntry fontClassEntry = new FontClassEntry();
            fontClassEntry.strFonts = strNames.Clone() as string[];
            fontClassEntry.nDefaultIndex = nDefaultIndex;
            fontClassEntry.ChangeLanguage(nCurrentIndex);
            this.m_fontClasses.Add(strName, fontClassEntry);
        }
        /// <summary>
        /// Combines the four flags into one FontStyle, so bold plus italic gives Bold | Italic. A
        /// duplicate name throws from Hashtable.Add.
        /// </summary>
        internal void AddFont(string strName, string strFamily, float ftSize, bool bBold, bool bStrikeOut, bool bUnderline, bool bItalic) {
            FontEntry fontEntry = new FontEntry();
            fontEntry.strFamily = strFamily;
            fontEntry.ftSize = ftSize;
            fontEntry.eStyle = System.Drawing.FontStyle.Regular;
            if (bBold) fontEntry.eStyle |= System.Drawing.FontStyle.Bold;
            if (bStrikeOut) fontEntry.eStyle |= System.Drawing.FontStyle.Strikeout;
            if (bUnderline) fontEntry.eStyle |= System.Drawing.FontStyle.Underline;
            if (bItalic) fontEntry.eStyle |= System.Drawing.FontStyle.Italic;
            this.m_fonts.Add(strName, fontEntry);
        }
        /// <summary>
        /// In runtime mode GetRuntimeFont always returns true, even for an unknown class, so the
        /// result is then null rather than a design font. The link is asked only when Runtime is
        /// false.
        /// </summary>
        internal System.Drawing.Font GetFont(string strName) {
            System.Drawing.Font ft;
            return this.GetRuntimeFont(strName, out ft) ? ft : this.GetDesignFont(strName);
        }
        /// <summary>
        /// Builds a font from the properties the link reports for strName. Returns null when the
        /// link reports failure.
        /// </summary>
        private System.Drawing.Font GetDesignFont(string strName) {
            string strFamily = System.String.Empty;
            float ftSize = 0f;
            bool bBold = false;
            bool bStrike = false;
            bool bUnderline = false;
            bool bItalic = false;
            return DSC.TheLink.GetFontProperties(strName, out strFamily, out ftSize, out bBold, out bStrike, out bUnderline, out bItalic) ? new System.Drawing.Font(strFamily, ftSize, this.GetFontStyle(bBold, bStrike, bUnderline, bItalic)) : null;
        }
        /// <summary>
        /// Uses the same flag mapping as AddFont, but for fonts read from the link.
        /// </summary>
        private System.Drawing.FontStyle GetFontStyle(bool bBold, bool bStrike, bool bUnderline, bool bItalic) {
            System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
            if (bBold) style |= System.Drawing.FontStyle.Bold;
            if (bStrike) style |= System.Drawing.FontStyle.Strikeout;
            if (bUnderline) style |= System.Drawing.FontStyle.Underline;
            if (bItalic) style |= System.Drawing.FontStyle.Italic;
            return style;
        }
        /// <summary>
        /// strName is a font class name. It resolves to the class's current font name and then to
        /// the FontEntry. Returns false only outside runtime. A missing class or font yields true
        /// with a null font, so the caller does not fall back to the link.
        /// </summary>
        private bool GetRuntimeFont(string strName, out System.Drawing.Font ft) {
            ft = null;
            if (!this.Runtime) {
                return false;
            }
            FontClassEntry fc = this.m_fontClasses[strName] as FontClassEntry;
            if (fc == null) {
                return true;
            }
            FontEntry fontEntry = this.m_fonts[fc.strCurrentFont] as FontEntry;
            if (fontEntry == null) {
                return true;
            }
            ft = new System.Drawing.Font(fontEntry.strFamily, fontEntry.ftSize, fontEntry.eStyle);
            return true;
        }
        /// <summary>
        /// nNewIndex is the position of the new language in m_ProjectLanguages, so each font
        /// class's name array must follow the same order.
        /// </summary>
        private void ChangeFontClassesLanguage(int nNewIndex) {
            foreach (FontClassEntry fontClassEntry in this.m_fontClasses.Values) {
                fontClassEntry.ChangeLanguage(nNewIndex);
            }
        }
        /// <summary>
        /// Handles "#name#" patterns. For example, "Start #Short# end" splits into three parts; the
        /// format for "Short" is looked up under DateFormats, and an empty result leads to a
        /// TimeFormats lookup. "#A#, #B#" splits into five parts and yields two formatted pieces.
        /// Any other pattern is passed straight to DateTime.ToString, and any exception, including
        /// a null format, yields "FORMATTING EXCEPTION".
        /// </summary>
        private string FormatTimeString(System.DateTime dt, string strFormat) {
            try {
                if (strFormat.StartsWith("#")) {
                    char[] splitChar = new char[]
                    {
                        '#'
                    };
                    string[] strParts = strFormat.Split(splitChar);
                    if (strParts.Length == 3) {
                        string strFormatPart1 = this.GetText("Components.Time.DateFormats." + strParts[1], "");
                        if (strFormatPart1.Length == 0) strFormatPart1 = this.GetText("Components.Time.TimeFormats." + strParts[1], "");
                        if (strFormatPart1.Length == 0) {
                            return string.Format("{0}UNKNOWN FORMAT{1}", strParts[0], strParts[2]);
                        }
                        return strParts[0] + dt.ToString(strFormatPart1, System.Globalization.DateTimeFormatInfo.CurrentInfo) + strParts[2];
                    } else if (strParts.Length == 5) {
                        string strFormatPart1 = this.GetText("Components.Time.DateFormats." + strParts[1], "");
                        string strFormatPart2;
                        if (strFormatPart1.Length == 0) {
                            strFormatPart1 = this.GetText("Components.Time.TimeFormats." + strParts[1], "");
                            strFormatPart2 = this.GetText("Components.Time.DateFormats." + strParts[3], "");
                            if (strFormatPart1.Length == 0 && strFormatPart2.Length == 0) strFormatPart2 = this.GetText("Components.Time.TimeFormats." + strParts[3], "");
                        } else {
                            strFormatPart2 = this.GetText("Components.Time.TimeFormats." + strParts[3], "");
                        }
                        string strTimePart = (strFormatPart1.Length == 0) ? "UNKNOWN FORMAT" : dt.ToString(strFormatPart1, System.Globalization.DateTimeFormatInfo.CurrentInfo);
                        string strDatePart = (strFormatPart2.Length == 0) ? "UNKNOWN FORMAT" : dt.ToString(strFormatPart2, System.Globalization.DateTimeFormatInfo.CurrentInfo);
                        return strParts[0] + strTimePart + strParts[2] + strDatePart + strParts[4];
                    }
                }
                return dt.ToString(strFormat, System.Globalization.DateTimeFormatInfo.CurrentInfo);
            } catch {
            }
            return "FORMATTING EXCEPTION";
        }
        internal string FormatLocalizedText(string strLocalizedText, string strParams) {
            return LNGStringFormatter.FormatLocalizedText(strLocalizedText, strParams);
        }
        /// <summary>
        /// Returns false only when Runtime is off, so the caller knows to ask elsewhere; every
        /// other outcome returns true with strText set. A valid entry is formatted unless
        /// bDontFormat is set. An entry invalidated by a language switch gives an empty string. A
        /// missing entry gives strDefault, or the key when the default is empty. An exception gives
        /// the key. Every path that incremented the depth counter decrements it again.
        /// </summary>
        private bool GetRuntimeText(string strKey, string strDefault, bool bDontFormat, bool alarmText, object[] textParams, out string strText) {
            strText = "";
            if (m_nRecurseDepth > 10) {
                return true;
            }
            if (!this.Runtime) {
                return false;
            }
            m_nRecurseDepth++;
            try {
                TextEntry entry;
                if (strKey.StartsWith("@"))
                    entry = (TextEntry)m_texts[strKey.Substring(1)];
                else
                    entry = (TextEntry)m_texts[strKey];
                if (entry != null && entry.Valid) {
                    if (!bDontFormat) {
                        // Alarm texts whose default starts with "$" carry constant parameters in
                        // that default. For all other texts the field is cleared so values from an
                        // earlier alarm lookup are not reused. GetTextParameter reads what is left
                        // here.
                        if (alarmText && !string.IsNullOrEmpty(strDefault) && strDefault.StartsWith("$"))
                            entry.ExtractConstantParameters(strDefault);
                        else
                            entry.ConstantParameter = null;
                        strText = LNGStringFormatter.FormatLocalizedText(entry, textParams, alarmText);
                    } else {
                        strText = entry.Text;
                    }
                    m_nRecurseDepth--;
                    return true;
                }
                m_nRecurseDepth--;
                if (entry != null && !entry.Valid)
                    strText = "";
                else if (string.IsNullOrEmpty(strDefault))
                    strText = strKey;
                else
                    strText = strDefault;
                return true;
            }
            catch (System.Exception) {
                m_nRecurseDepth--;
                strText = strKey;
                return true;
            }
        }
        private bool GetTextParameter(string strKey, string strDefault, out string strText) {
            strText = strDefault;
            if (!this.Runtime) {
                return false;
            }
            try {
                TextEntry entry;
                if (strKey.StartsWith("@"))
                    entry = (TextEntry)m_texts[strKey.Substring(1)];
                else
                    entry = (TextEntry)m_texts[strKey];
                if (entry != null && entry.Valid && entry.ConstantParameter != null) {
                    strText = "$";
                    if (strDefault.StartsWith("@"))
                        strText += strDefault.Substring(1);
                    else
                        strText += strDefault;
                    strText += entry.ConstantParameter.ToString();
                }
                return true;
            }
            catch {
                return false;
            }
        }
        /// <summary>
        /// Outside runtime every key counts as existing. At runtime, invalid entries still count
        /// because ClearTexts does not remove them.
        /// </summary>
        internal bool Exists(string strKey) {
            return !this.Runtime || this.m_texts.ContainsKey(strKey);
        }
        /// <summary>
        /// Passes bDontFormat as true, so the entry text is returned without running it through
        /// LNGStringFormatter.
        /// </summary>
        internal string GetRawText(string strKey, string strDefault) {
            return this.GetText(strKey, strDefault, false, true, false, null);
        }
        internal string GetText(string strKey, string strDefault) {
            return this.GetText(strKey, strDefault, false, false, false, null);
        }
        internal string GetText(string strKey, string strDefault, bool bDontFormat, bool alarmText) {
            return this.GetText(strKey, strDefault, bDontFormat, alarmText, false, null);
        }
        /// <summary>
        /// An empty or null key gives "". In runtime mode the result comes from GetRuntimeText.
        /// Otherwise the link is asked, and each literal backslash-n pair in the result is turned
        /// into a real newline. A null default on a failed lookup throws inside the try, so the key
        /// is returned. bUseDefaultIfBlank is not read here.
        /// </summary>
        internal string GetText(string strKey, string strDefault, bool bUseDefaultIfBlank, bool bDontFormat, bool alarmText, object[] textParams) {
            if (strKey == null || strKey.Length == 0) {
                return "";
            }
            try {
                string strText;
                if (this.Runtime) {
                    this.GetRuntimeText(strKey, strDefault, bDontFormat, alarmText, textParams, out strText);
                    return strText;
                }
                if (!DSC.TheLink.GetText(strKey, out strText)) {
                    // For "@ItemSystem." keys that the link cannot resolve directly, the
                    // "@ItemSystem.Intern." variant is tried. Substring(12) drops the leading dot,
                    // so "@ItemSystem.X" becomes "@ItemSystem.Intern.X". As in the outer lookup,
                    // failure returns the default, and success returns strText.
                    if (strKey.StartsWith("@ItemSystem.")) {
                        if (!DSC.TheLink.GetText("@ItemSystem.Intern." + strKey.Substring(12), out strText))
                            return strDefault.Replace("\\n", "\n");
                        else
                            return strText.Replace("\\n", "\n");
                    } else
                        return strDefault.Replace("\\n", "\n");
                } else
                    return strText.Replace("\\n", "\n");
            }
            catch {
                return strKey;
            }
        }
        internal string GetUserText(string strKey, object[] textParams) {
            return strKey.StartsWith("@") ? this.GetText("Application." + strKey.Substring(1), strKey, false, false, false, textParams) : this.GetText("Application." + strKey, strKey, false, false, false, textParams);
        }
        /// <summary>
        /// Only "@" keys are translated, with alarm formatting switched on; any other class name is
        /// shown as given.
        /// </summary>
        internal string GetAlarmClassText(string strKey) {
            return strKey.StartsWith("@") ? this.GetText("AlarmSystem.Classes." + strKey.Substring(1), strKey, false, false, true, null) : strKey;
        }
        internal string GetAlarmGroupText(string strKey) {
            if (!strKey.StartsWith("@")) {
                if (strKey.StartsWith("$")) {
                    int indexOfSeparator = strKey.IndexOf('|');
                    if (indexOfSeparator > 1)
                        return this.GetText("AlarmSystem.Groups." + strKey.Substring(1, indexOfSeparator - 1), strKey, false, false, true, null);
                } else
                    return strKey;
            }
            return this.GetText("AlarmSystem.Groups." + strKey.Substring(1), strKey, false, false, true, null);
        }
        /// <summary>
        /// Only "@" keys are resolved. The result depends on the constant parameter left on the
        /// entry by the most recent formatted lookup of the same group, so it must follow a
        /// GetAlarmGroupText call. Outside runtime the key is returned.
        /// </summary>
        internal string GetAlarmGroupTextParameters(string strKey) {
            if (strKey.StartsWith("@")) {
                string strText = "";
                return this.GetTextParameter("AlarmSystem.Groups." + strKey.Substring(1), strKey, out strText) ? strText : strKey;
            } else {
                return strKey;
            }
        }
        /// <summary>
        /// Bit block and numerical alarms read from separate subtrees. Keys of any other alarm
        /// type, and keys without "@", come back unchanged.
        /// </summary>
        internal string GetAlarmTypeText(MelveLor.Alarm.AlarmTypes type, string strKey) {
            if (!strKey.StartsWith("@")) {
                return strKey;
            }
            if (type == MelveLor.Alarm.AlarmTypes.BitBlock)
                return this.GetText("AlarmSystem.Types.BitBlockAlarms." + strKey.Substring(1), strKey, false, false, true, null);
            if (type == MelveLor.Alarm.AlarmTypes.Numerical)
                return this.GetText("AlarmSystem.Types.ValueAlarms." + strKey.Substring(1), strKey, false, false, true, null);
            return strKey;
        }

        internal string GetAlarmText(string strKey) {
            return strKey.StartsWith("@") ? this.GetText("AlarmSystem.Groups." + strKey.Substring(1) + "_Txt", strKey, false, false, true, null) : strKey;
        }
        internal string GetArchiveText(string strArchive) {
            return this.GetText("ArchiveSystem." + strArchive, strArchive);
        }
        /// <summary>
        /// For archive "Arc1" and trend "T1" this looks up "ArchiveSystem.Arc1.T1" and falls back
        /// to "Arc1.T1".
        /// </summary>
        internal string GetTrendText(string strArchive, string strTrend) {
            return this.GetText(string.Format("ArchiveSystem.{0}.{1}", strArchive, strTrend), strArchive + "." + strTrend);
        }

        /// <summary>
        /// Registers a key with its parameter names split at ";", so "a;b" gives ["a", "b"]. The
        /// entry's text is not set here. A duplicate key is logged and rejected, and the first
        /// entry is kept. A null key throws inside the try and returns false.
        /// </summary>
        internal bool AddText(string strKey, string strParams) {
            try {
                TextEntry te = new TextEntry();
                if (strParams != null && strParams.Length > 0) {
                    te.strParams = strParams.Split(new char[]
                    {
                        ';'
                    });
                }
                if (this.m_texts.ContainsKey(strKey)) {
                    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(128);
                    stringBuilder.Append(strKey);
                    EventLog.Log(EventSource.LanguageSwitching, EventCategory.Error, "LanguageSwitching.TextAlreadyDefined", stringBuilder.ToString());
                    return false;
                }
                this.m_texts.Add(strKey, te);
                return true;
            }
            catch {
                return false;
            }
        }
        /// <summary>
        /// Silently keeps any entry already present, so whichever text is registered first for a
        /// key wins. Exceptions are swallowed.
        /// </summary>
        internal void AddSystemText(string strKey, string strText) {
            try {
                if (this.m_texts.ContainsKey(strKey)) {
                    return;
                }
                TextEntry te = new TextEntry();
                te.SystemText = strText;
                this.m_texts.Add(strKey, te);
            }
            catch {
            }
        }
        /// <summary>
        /// Reads the entry text regardless of the Runtime flag or the entry's validity. An unknown
        /// key comes back as the key itself.
        /// </summary>
        internal string GetSystemText(string strKey) {
            try {
                TextEntry te = (TextEntry)this.m_texts[strKey];
                if (te == null) {
                    return strKey;
                }
                return te.Text;
            }
            catch {
                return strKey;
            }
        }
        /// <summary>
        /// Stores the new text with literal backslash-n pairs turned into newlines; null is stored
        /// as "". Returns false for an unknown key or on an exception.
        /// </summary>
        internal bool ChangeText(string strKey, string strNewText) {
            try {
                TextEntry te = (TextEntry)this.m_texts[strKey];
                if (te == null) {
                    return false;
                }
                if (strNewText != null) {
                    te.Text = strNewText.Replace("\\n", "\n");
                } else {
                    te.Text = "";
                }
                return true;
            }
            catch {
            }
            return false;
        }
        /// <summary>
        /// In runtime mode the in-memory list answers, even when it is empty (count 0, arrays
        /// null). Otherwise the link's count is returned. Any exception yields 0 with the out
        /// arrays left as they were.
        /// </summary>
        internal int GetProjectLanguages(out int[] LCIDs, out string[] names) {
            LCIDs = null;
            names = null;
            try {
                int nCount;
                if (this.GetRuntimeLanguages(out nCount, out LCIDs, out names))
                    return nCount;
                return DSC.TheLink.GetProjectLanguages(out LCIDs, out names);
            }
            catch {
            }
            return 0;
        }

        /// <summary>
        /// An empty list is ignored and the previous languages are kept. Each LCIDs item must be a
        /// boxed int, and lstNames needs at least as many items, or a cast or index exception is
        /// thrown.
        /// </summary>
        internal void SetAvailableLanguages(System.Collections.ArrayList LCIDs, System.Collections.ArrayList lstNames) {
            if (LCIDs.Count == 0) {
                return;
            }
            this.m_ProjectLanguages = new InternalPrjLng[LCIDs.Count];
            for (int ii = 0; ii < LCIDs.Count; ii++) {
                this.m_ProjectLanguages[ii] = new InternalPrjLng();
                this.m_ProjectLanguages[ii].LCID = (int)LCIDs[ii];
                this.m_ProjectLanguages[ii].strName = (string)lstNames[ii];
            }
        }
        /// <summary>
        /// Array.Clone copies the array itself, so callers cannot replace the manager's slots.
        /// </summary>
        internal InternalPrjLng[] GetAvailableLanguages() {
            if (this.m_ProjectLanguages == null) {
                return null;
            }
            return this.m_ProjectLanguages.Clone() as InternalPrjLng[];
        }
        /// <summary>
        /// Returns true whenever Runtime is on, including when the list is null or an exception is
        /// swallowed. That stops GetProjectLanguages from asking the link at runtime.
        /// </summary>
        private bool GetRuntimeLanguages(out int nCount, out int[] LCIDs, out string[] names) {
            nCount = 0;
            LCIDs = null;
            names = null;
            if (!this.Runtime) {
                return false;
            }
            try {
                InternalPrjLng[] prjLngs = this.GetAvailableLanguages();
                if (prjLngs != null) {
                    nCount = prjLngs.Length;
                    if (nCount > 0) {
                        LCIDs = new int[nCount];
                        names = new string[nCount];
                        for (int ii = 0; ii < nCount; ii++) {
                            LCIDs[ii] = prjLngs[ii].LCID;
                            names[ii] = prjLngs[ii].strName;
                        }
                    }
                }
            }
            catch {
            }
            return true;
        }
        /// <summary>
        /// With no project languages the name comes from CultureInfo.NativeName. With a list, the
        /// configured name of a matching LCID is returned. An LCID not in the list, or one
        /// CultureInfo rejects, comes back as its decimal string.
        /// </summary>
        internal string GetLCIDName(int LCID) {
            string s;
            try {
                InternalPrjLng[] ip = this.GetAvailableLanguages();
                if (ip == null) {
                    System.Globalization.CultureInfo c = new System.Globalization.CultureInfo(LCID);
                    return c.NativeName;
                }
                for (int i = 0; i < ip.Length; i++) {
                    if (LCID == ip[i].LCID)
                        return ip[i].strName;
                }
                s = LCID.ToString();
            } catch {
                s = LCID.ToString();
            }
            return s;
        }

        /// <summary>
        /// Every text is invalidated before the LCID is searched, so an LCID not in the list or a
        /// failed read still leaves all entries invalid. On success the new LCID is stored before
        /// the handlers run, so they already see it in Language. Font classes then move to the
        /// language's index, and the runtime configuration is saved last.
        /// </summary>
        private bool SwitchLanguage(int LCID) {
            if (this.m_ProjectLanguages == null) {
                return false;
            }
            int langCount = this.m_ProjectLanguages.Length;
            this.ClearTexts();
            for (int ii = 0; ii < langCount; ii++) {
                if (this.m_ProjectLanguages[ii].LCID == LCID) {
                    ProjectReader pr = new ProjectReader();
                    // The language file is read with this manager passed in. If the read fails,
                    // the stored LCID, font classes and handlers are left untouched.
                    if (!pr.ReadLanguageFile(LCID, this))
                        return false;

                    this.m_nLCID = LCID;
                    this.ChangeFontClassesLanguage(ii);
                    this.FireLanguageChange(LCID);
                    SC.SysConti.SystemConfig.SaveRuntimeConfig();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Marks entries invalid instead of removing them, so keys and parameter lists survive and
        /// later lookups return "" until the entry is valid again.
        /// </summary>
        private void ClearTexts() {
            foreach (TextEntry te in this.m_texts.Values) {
                te.Valid = false;
            }
        }
        /// <summary>
        /// The setter ignores SwitchLanguage's result. After a failed switch the getter still
        /// reports the old LCID.
        /// </summary>
        internal int Language {
            get => this.m_nLCID;
            set {
                this.SwitchLanguage(value);
            }
        }
        /// <summary>
        /// Takes a value only while no language is set. It neither reloads texts nor fires events.
        /// </summary>
        internal int CurrentLanguage {
            get => this.m_nLCID;
            set {
                if (this.m_nLCID == 0)
                    this.m_nLCID = value;
            }
        }
        /// <summary>
        /// Internal handlers are notified before external ones, each group in its own try, so a
        /// throwing internal handler does not stop the external ones. An exception inside a
        /// multicast chain does skip that chain's later subscribers, and it is logged.
        /// </summary>
        internal void FireLanguageChange(int nLCID) {
            if (this.m_internalLanguageChangeHandler != null) {
                try {
                    LanguageSwitchingManager.LanguageChangeEventArgs e = new LanguageSwitchingManager.LanguageChangeEventArgs(this, nLCID);
                    this.m_internalLanguageChangeHandler(e);
                } catch (System.Exception ex) {
                    EventLog.ExceptionLog(EventSource.LanguageSwitching, EventCategory.Error, "LanguageSwitching.Exception", ex, "LanguageSwitchingManager.FireLanguageChange : Internal", ex.Message);
                }
            }
            if (this.m_languageChangeHandler != null) {
                try {
                    LanguageSwitchingManager.LanguageChangeEventArgs e = new LanguageSwitchingManager.LanguageChangeEventArgs(this, nLCID);
                    this.m_languageChangeHandler(e);
                }
                catch (System.Exception ex) {
                    EventLog.ExceptionLog(EventSource.LanguageSwitching, EventCategory.Error, "LanguageSwitching.Exception", ex, "LanguageSwitchingManager.FireLanguageChange : External", ex.Message);
                }
            }
        }
        /// <summary>
        /// MethodImplOptions.Synchronized locks add and remove on this instance; FireLanguageChange
        /// reads the delegate fields without that lock.
        /// </summary>
        internal event LanguageSwitchingManager.LanguageChangeHandler InternalLanguageChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.m_internalLanguageChangeHandler = (LanguageSwitchingManager.LanguageChangeHandler)System.Delegate.Combine(this.m_internalLanguageChangeHandler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.m_internalLanguageChangeHandler = (LanguageSwitchingManager.LanguageChangeHandler)System.Delegate.Remove(this.m_internalLanguageChangeHandler, value);
            }
        }
        internal event LanguageSwitchingManager.LanguageChangeHandler LanguageChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.m_languageChangeHandler = (LanguageSwitchingManager.LanguageChangeHandler)System.Delegate.Combine(this.m_languageChangeHandler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.m_languageChangeHandler = (LanguageSwitchingManager.LanguageChangeHandler)System.Delegate.Remove(this.m_languageChangeHandler, value);
            }
        }
        /// <summary>
        /// German default texts for the manager's own log messages; the {0}-style placeholders are
        /// filled by the logging calls. AddSystemText keeps earlier entries, so keys already loaded
        /// are not overwritten.
        /// </summary>
        internal void AddSystemTexts() {
            this.AddSystemText("LanguageSwitching.Caption", "Sprachumschaltung");
            this.AddSystemText("LanguageSwitching.ReadConfigError", "Einlesen der Konfiguration aus der Projektdatei durch das Sprachumschaltungssystem hat einen Ausnahmefehler erzeugt. Der Reader steht bei {0} und NodeType {1} Meldung : {2}");
            this.AddSystemText("LanguageSwitching.ReadSystemError", "Einlesen der Projektdatei durch das Sprachumschaltungssystem hat einen Ausnahmefehler ausgelöst. Der Reader steht bei {0} und NodeType {1} Meldung : {2}");
            this.AddSystemText("LanguageSwitching.ReadFontClassesError", "Einlesen der Fontklassen hat eine Ausnahme ausgelöst bei Fontklasse {0} Meldung : {1}");
            this.AddSystemText("LanguageSwitching.ReadFontError", "Einlesen der Fonts aus der Projektdatei durch das Sprachumschaltungssystem hat einen Ausnahmefehler erzeugt. Der Reader steht bei {0} und NodeType {1} Meldung : {2}");
            this.AddSystemText("LanguageSwitching.Exception", "Im System Sprachumschaltung ist eine Exception aufgetreten!\r\nFunktion: {0} Beschreibung: {1}");
            this.AddSystemText("LanguageSwitching.TextAlreadyDefined", "Der Text {0} exisitiert mehr als einmal! Textbezeichner muessen eindeutig sein!");
            this.AddSystemText("Common.ConvertToAttributeFailed", "Beim Konvertieren eines Wertes in ein XML Attribute wurde ein Ausnahmefehler erzeugt!\r\nBeschreibung: {0}");
            this.AddSystemText("Common.ConvertFromAttributeFailed", "Beim Lesen eines Wertes aus einem XML Attribute wurde ein Ausnahmefehler erzeugt!\r\nBeschreibung: {0}");
        }
        /// <summary>
        /// Category "Cat" and event "Evt" look up "LoggingSystem.Cat.Evt.LogText" unformatted,
        /// falling back to "Cat.Evt".
        /// </summary>
        internal string GetLogText(string strCategory, string strEvent) {
            string strTxtCategory = string.Concat(new string[]
            {
                strCategory,
                ".",
                strEvent
            });
            return this.GetRawText("LoggingSystem." + strTxtCategory + ".LogText", strTxtCategory);
        }
        internal string GetLoggingCategoryText(string strCategory) {
            return this.GetRawText(GetLoggingCategoryKey(strCategory), strCategory);
        }
        /// <summary>
        /// Builds the same key that GetLoggingCategoryText looks up, for callers that need the key
        /// itself.
        /// </summary>
        internal string GetLoggingCategoryKey(string strCategory) {
            return "LoggingSystem." + strCategory;
        }
        /// <summary>
        /// Same key as GetLogText but without ".LogText", so "Cat.Evt" looks up
        /// "LoggingSystem.Cat.Evt".
        /// </summary>
        internal string GetLoggingEventText(string strCategory, string strEvent) {
            string strTxtCategory = string.Concat(new string[]
            {
                strCategory,
                ".",
                strEvent
            });
            return this.GetRawText("LoggingSystem." + strTxtCategory, strTxtCategory);
        }
        internal string GetLoggingEventKey(string strCategory, string strEvent) {
            string strTxtCategory = strCategory + "." + strEvent;
            return "LoggingSystem." + strTxtCategory;
        }
        /// <summary>
        /// Parameter names add a third level, so "Cat", "Evt", "P" look up
        /// "LoggingSystem.Cat.Evt.P" with "Cat.Evt.P" as default.
        /// </summary>
        internal string GetLoggingParamText(string strCategory, string strEvent, string strParam) {
            string strTxtCategory = strCategory + "." + strEvent + "." + strParam;
            return this.GetRawText("LoggingSystem." + strTxtCategory, strTxtCategory);
        }
        internal string GetLoggingParamKey(string strCategory, string strEvent, string strParam) {
            string strTxtCategory = strCategory + "." + strEvent + "." + strParam;
            return "LoggingSystem." + strTxtCategory;
        }
        /// <summary>
        /// Passed to both handler chains; NewLCID is the language that was just switched to.
        /// </summary>
        internal class LanguageChangeEventArgs : System.EventArgs {
            private LanguageSwitchingManager m_lng;
            private int m_nLCID = 0;
            internal LanguageChangeEventArgs(LanguageSwitchingManager lng, int nLCID) {
                this.m_lng = lng;
                this.m_nLCID = nLCID;
            }
            internal int NewLCID => this.m_nLCID;
        }
        internal delegate void LanguageChangeHandler(LanguageSwitchingManager.LanguageChangeEventArgs args);
    }
}
namespace MelveLor.DataAccess {
    /// <summary>
    /// Looks up a data item by name through DAC.SysConti.GetMuxItem. When the lookup throws, m_di
    /// stays null and IsValid is false; most members then return neutral values such as "", 0 or
    /// null instead of throwing.
    /// </summary>
    public class ItemInfo : IDisposable {
        private MelveLor.Internals.DataAccess.DataItem m_di = null;
        /// <summary>
        /// Exceptions from the lookup are swallowed, leaving an invalid instance. The
        /// ItemAssignment out value is not kept.
        /// </summary>
        public ItemInfo(string VWItem) {
            try {
                MelveLor.Internals.DataAccess.ItemAssignment item;
                MelveLor.Internals.DataAccess.DataAccessManager dac = MelveLor.Internals.DataAccess.DAC.SysConti;
                this.m_di = dac.GetMuxItem(VWItem, out item);
            } catch (System.Exception) {
            }
        }

        public static ItemInfo GetItemInfo(string VWItem) {
            ItemInfo item = new ItemInfo(VWItem);
            return item;
        }

        public bool IsValid => this.m_di != null;
        public string ItemID => this.IsValid ? this.m_di.ItemID : "";
        /// <summary>
        /// The setter repeats the lookup without the constructor's try/catch, so lookup exceptions
        /// reach the caller. The getter returns the data item's own Name, not the string that was
        /// assigned.
        /// </summary>
        public string Name {
            get => this.IsValid ? this.m_di.Name : ""; 
            set {
                MelveLor.Internals.DataAccess.ItemAssignment item;
                MelveLor.Internals.DataAccess.DataAccessManager dac = MelveLor.Internals.DataAccess.DAC.SysConti;
                this.m_di = dac.GetMuxItem(value, out item);
            }
        }
        /// <summary>
        /// An invalid item reports a boxed int 0 for both limits, whatever the item's real type
        /// would be.
        /// </summary>
        public object MinValue => this.IsValid ? (object)this.m_di.MinValue : (object)0;
        public object MaxValue => this.IsValid ? (object)this.m_di.MaxValue : (object)0;
        public object DefaultValue => this.IsValid ? this.m_di.DefaultValue : null;
        public string LocalizedName => this.Text;
        /// <summary>
        /// The item's LocalizableText is the lookup key and its Name is the fallback, resolved
        /// through the global language manager. The result follows the current language and the
        /// Runtime mode.
        /// </summary>
        public string Text {
            get {
                if (!this.IsValid) {
                    return "";
                }
                MelveLor.Internals.LanguageSwitching.LanguageSwitchingManager ln = MelveLor.Internals.LanguageSwitching.LSC.SysConti;
                return ln.GetText(this.m_di.LocalizableText, this.m_di.Name);
            }
        }
        /// <summary>
        /// Reads m_di without the IsValid check, so it needs a valid item. Property names other
        /// than "Default", "DefaultValue" and "On" give null.
        /// </summary>
        public object GetProperty(string property) {
            if (property == "Default" || property == "DefaultValue") {
                return this.m_di.DefaultValue;
            }
            if (property == "On") {
                return this.m_di.On;
            }
            return null;
        }
        /// <summary>
        /// Converts a raw value to its display value through the item's DisplayUnit. Without a
        /// unit, or for an invalid item, the value passes through unchanged, and true is returned
        /// in every case.
        /// </summary>
        public bool CalculateValue(object Value, out object RetValue) {
            if (this.IsValid && this.m_di.DisplayUnit != null)
            {
                RetValue = this.m_di.DisplayUnit.CalculateValue(Value);
            }
            else
            {
                RetValue = Value;
            }
            return true;
        }
        /// <summary>
        /// Inverse of CalculateValue: turns a display value back into a raw value, passing it
        /// through when there is no unit.
        /// </summary>
        public bool ReverseCalculateValue(object Value, out object RetValue) {
            if (this.IsValid && this.m_di.DisplayUnit != null)
                RetValue = this.m_di.DisplayUnit.ReverseCalculateValue(Value);
            else
                RetValue = Value;
            return true;
        }
        /// <summary>
        /// Casts the item's OPCType straight to DataTypes; an invalid item gives the enum's zero
        /// value.
        /// </summary>
        public DataTypes DataType => this.IsValid ? ((DataTypes)this.m_di.OPCType) : 0;
        public string UnitText {
            get {
                if (!this.IsValid)
                    return "";
                if (this.m_di.DisplayUnit != null)
                    return this.m_di.DisplayUnit.UnitName;
                return "";
            }
        }

        public int UnitDecPoint {
            get {
                if (!this.IsValid)
                    return 0;
                if (this.m_di.DisplayUnit != null)
                    return this.m_di.DisplayUnit.DecPoint;
                return 0;
            }
        }

        public UnitClass UnitClass {
            get {
                if (!this.IsValid)
                    return null;
                if (this.m_di.DisplayUnit != null)
                    return this.m_di.DisplayUnit;
                return null;
            }
        }

        /// <summary>
        /// Holds no resources of its own, so disposing has no effect.
        /// </summary>
        public void Dispose() {
            //  Do nothing
        }
    }
}

namespace MelveLor.Internals.Alarm
{
    /// <summary>
    /// Plugs the global alarm system into the project's start sequence with priority 3. Start, Stop
    /// and EnterSaveState forward to CAlarmSystem.GlobalInstance and report true whenever the call
    /// returns.
    /// </summary>
    internal class SystemController : MelveLor.Internals.Project.ISystemController
    {
        public int PriorityInStartOrder { get { return 3; } }
        CAlarmSystem m_AlarmSystem;

        internal SystemController() {
            m_AlarmSystem = CAlarmSystem.GlobalInstance;
        }

        public bool Start() { m_AlarmSystem.Start(); return true; }
        public bool Stop() { m_AlarmSystem.Stop(); return true; }
        public bool EnterSaveState() { m_AlarmSystem.EnterSaveState(); return true; }
        /// <summary>
        /// Each access returns a new reader instance.
        /// </summary>
        public IProjectReader SystemProjectReader { get { return new ProjectReader(); } }

        public bool ResetSystem() { return true; }
    }

    /// <summary>
    /// Base for historical alarm storage formats. Subclasses write, read and delete entry files and
    /// maintain the info header. The base holds the entry filter, the language and the current file
    /// path that those operations share.
    /// </summary>
    abstract class AlarmStorageFile
    {
        internal abstract bool StartWritingEntries(string currentFilePath);
        internal abstract void WriteEntries(HistoricalEntry[] historicalCache);
        internal abstract void UpdateInfoHeader(HistoricalInfoHeader historicalInfoHeader);
        internal abstract System.Collections.ObjectModel.Collection<MelveLor.Alarm.HistoricalAlarmItem> ReadEntries(string strNextFile);
        internal abstract void LoadHistoricalInfo(string strInfoFile, HistoricalInfoHeader info);
        internal abstract HistoricalInfoHeader FileHeader { get; }
        internal abstract void DeleteHistoricalData(string fileName);
        private HistoricalEntryFilter m_filter;
        internal HistoricalEntryFilter Filter
        {
            get { return this.m_filter; }
            set { this.m_filter = value; }
        }
        private int m_nCurrentLanguage;
        internal int CurrentLanguage
        {
            get { return this.m_nCurrentLanguage; }
            set { this.m_nCurrentLanguage = value; }
        }
        private string m_strHistoricalFilePath;
        internal string CurrentFilePath
        {
            get { return this.m_strHistoricalFilePath; }
            set { this.m_strHistoricalFilePath = value; }
        }
        /// <summary>
        /// Divides by 1000, not 1024, so a 2500-byte file reports 2. A missing file or any
        /// exception reports 0.
        /// </summary>
        private uint GetFileSizeKb(string strFileName)
        {
            try
            {
                FileInfo info = new FileInfo(strFileName);
                if (info.Exists)
                    return (uint)(info.Length / 1000);
                return 0;
            }
            catch (Exception)
            {
                return 0u;
            }
        }
    }
}
