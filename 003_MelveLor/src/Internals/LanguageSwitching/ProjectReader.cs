/*
 * Loads the language-switching section of a project into the shared LanguageSwitchingManager
 * (LSC.SysConti). ReadProjectBranch walks the section's children and passes Configuration,
 * TextSystem and FontSystem to their readers. Configuration registers the available languages.
 * TextSystem registers every text key from the group tree, then opens the .lng file of the start
 * language and overwrites those keys with its texts through the same recursive ReadGroupBranch.
 * FontSystem registers fonts and font classes, and the classes are built from the language list,
 * so Configuration must be read before FontSystem.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Collections;

using MelveLor.Internals.Project;
using MelveLor.Internals.XML;

namespace MelveLor.Internals.LanguageSwitching
{
    internal class ProjectReader : IProjectReader
    {
        internal ProjectReader()
        {
        }

        #region IProjectReader Members

        public string RootElementName
        {
            get { return "LanguageSwitching"; }
        }

        /// <summary>
        /// Reads children until the reader climbs back to the section's own depth, and skips
        /// unknown child names. Returns true if at least one of the three sub-readers succeeded, so
        /// a section whose Configuration loads but whose TextSystem fails still reports true.
        /// </summary>
        public bool ReadProjectBranch(System.Xml.XmlTextReader reader)
        {
            int nDepth = reader.Depth;
            bool bRead = false;
            while (reader.Read() && reader.Depth > nDepth)
            {
                switch (reader.Name)
                {
                    case "Configuration":
                        if (ReadConfig(reader))
                            bRead = true;
                        break;
                    case "TextSystem":
                        if (ReadTextSystem(reader))
                            bRead = true;
                        break;
                    case "FontSystem":
                        if (ReadFontSystem(reader))
                            bRead = true;
                        break;
                }
            }

            return bRead;
        }

        #endregion

        /// <summary>
        /// Registers the languages listed under Configuration/Languages. Every Languages child must
        /// carry a numeric LCID attribute. A missing or non-numeric one makes Int32.Parse throw,
        /// which is logged and returns false; that block's languages are not registered, because
        /// SetAvailableLanguages runs only after its loop.
        /// </summary>
        private bool ReadConfig(System.Xml.XmlTextReader reader)
        {
            try
            {
                int nDepth = reader.Depth;
                if (reader.IsEmptyElement && !reader.HasAttributes)
                    return true;
                while (reader.Read() && reader.Depth > nDepth)
                {
                    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == "Languages")
                    {
                        // The two lists are filled in step, so index i pairs the i-th LCID with
                        // its display name.
                        ArrayList lcids = new ArrayList();
                        ArrayList names = new ArrayList();
                        int nDepthLng = reader.Depth;
                        while (reader.Read() && reader.Depth > nDepthLng)
                        {
                            string strLCID = reader.GetAttribute("LCID");
                            int nLCID = Int32.Parse(strLCID);
                            lcids.Add(nLCID);
                            String strName = reader.GetAttribute("Name");
                            // Without a Name the culture's native name is used; if no culture
                            // exists for the number, its decimal digits are used instead.
                            if (strName == null || strName.Length == 0)
                            {
                                try
                                {
                                    CultureInfo ci = new CultureInfo(nLCID);
                                    strName = ci.NativeName;
                                }
                                catch
                                {
                                    strName = nLCID.ToString();
                                }
                            }
                            // The "*" placeholder keeps both lists the same length if the name is
                            // still empty.
                            if (strName != null && strName.Length > 0)
                                names.Add(strName);
                            else
                                names.Add("*");
                        }
                        // Called once per Languages element, after all of its children have been
                        // read.
                        LanguageSwitchingManager lngSwitch = LSC.SysConti;
                        lngSwitch.SetAvailableLanguages(lcids, names);
                    }
                }
                return true;
            }
            catch (System.Exception e)
            {
                Tools.EventLog.ExceptionLog(EventSource.LanguageSwitching, EventCategory.Error,
                    "LanguageSwitching.ReadConfigError", e, reader.Name, reader.NodeType, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Counts the nested ReadGroupBranch calls now running; being static, it is shared by all
        /// instances and by both the project pass and the language-file pass.
        /// </summary>
        private static int m_nRecurseCount = 0;

        /// <summary>
        /// Each child of the current element becomes a key made of strGroups plus its Name, so a
        /// child named Main under TextSystem gives "Main". Inside that child, a Texts element lists
        /// entries that add one more level ("Main.Title"). Any other element is treated as a
        /// container of subgroups, whose children get "Main." prefixes through recursion. bInit
        /// true registers keys with their Params attribute; false replaces their text with the Text
        /// attribute, so both files need the same layout.
        /// </summary>
        private void ReadGroupBranch(System.Xml.XmlTextReader reader, LanguageSwitchingManager lngSwitch,
                                     String strGroups, bool bInit)
        {
            // An empty element without attributes has no children; returning here also leaves the
            // counter untouched.
            if (reader.IsEmptyElement && !reader.HasAttributes)
                return;

            m_nRecurseCount++;
            int nDepth = reader.Depth;
            while (reader.Read() && reader.Depth > nDepth)
            {
                // Errors from one child are swallowed so its remaining siblings are still read.
                try
                {
                    // A missing Name attribute formats as an empty string, giving keys such as
                    // "Main.".
                    StringBuilder sb  = new StringBuilder(strGroups);
                    if (sb.Length > 0)
                        sb.AppendFormat(".{0}", reader.GetAttribute("Name"));
                    else
                        sb.AppendFormat("{0}", reader.GetAttribute("Name"));
                    string strText = sb.ToString();
                    if (bInit)
                        lngSwitch.AddText(strText, reader.GetAttribute("Params"));
                    else
                        lngSwitch.ChangeText(strText, reader.GetAttribute("Text"));

                    int nDepthGroups = reader.Depth;
                    try
                    {
                        if (!reader.IsEmptyElement)
                        {
                            // Once 30 calls are active, the loop keeps reading only while nodes
                            // are elements deeper than the child, and the continue below skips
                            // them without adding keys; the first non-element node ends it.
                            while
                                (
                                    reader.Read() &&
                                    (reader.NodeType == System.Xml.XmlNodeType.Element || m_nRecurseCount < 30) &&
                                    reader.Depth > nDepthGroups
                                )
                            {
                                if (!(m_nRecurseCount < 30))
                                    continue;

                                if (reader.Name == "Texts")
                                {
                                    if (reader.IsEmptyElement && !reader.HasAttributes)
                                        continue;
                                    // Stops at the first end tag, which is the closing Texts tag
                                    // as long as every entry is a self-closing element.
                                    while (reader.Read() && reader.NodeType != System.Xml.XmlNodeType.EndElement)
                                    {
                                        sb.Length = 0;
                                        sb.AppendFormat("{0}.{1}", strText, reader.GetAttribute("Name"));
                                        String strTextKey = sb.ToString();
                                        if (bInit)
                                            lngSwitch.AddText(sb.ToString(), reader.GetAttribute("Params"));
                                        else
                                            lngSwitch.ChangeText(sb.ToString(), reader.GetAttribute("Text"));
                                    }
                                }
                                else // is a subgroup!
                                {
                                    ReadGroupBranch(reader, lngSwitch, strText, bInit);
                                }
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
                catch (System.Exception)
                {
                }
            }
            // Restores the counter for the caller's level.
            m_nRecurseCount--;
        }

        /// <summary>
        /// Registers all text keys from the project, then applies the start language's texts from
        /// its .lng file. Returns true only if that file was read; the keys stay registered either
        /// way, and CurrentLanguage is left unchanged on failure.
        /// </summary>
        internal bool ReadTextSystem(System.Xml.XmlTextReader reader)
        {
            try
            {
                if (reader.IsEmptyElement && !reader.HasAttributes)
                    return true;

                SystemsContainer internalSys = SC.SysConti;
                LanguageSwitchingManager lngSwitch = LSC.SysConti;
                int nDepth = reader.Depth;
                bool bResult = false;
                ReadGroupBranch(reader, lngSwitch, "", true);
                if (ReadLanguageFile(internalSys.SystemConfig.StartLCID, lngSwitch))
                {
                    lngSwitch.CurrentLanguage = internalSys.SystemConfig.StartLCID;
                    bResult = true;
                }
                // Reads past any TextSystem content that ReadGroupBranch left unread, so the
                // caller's loop continues after this element.
                if (reader.Depth > nDepth)
                    while (reader.Read() && reader.Depth > nDepth)
                        ;
                return bResult;
            }
            catch (System.Exception e)
            {
                Tools.EventLog.ExceptionLog(EventSource.LanguageSwitching, EventCategory.Error,
                    "LanguageSwitching.ReadSystemError", e, reader.Name, reader.NodeType, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Registers one font per child, with Tahoma, 8.25 and no style flags as default values; a
        /// child whose Name or FontName comes back empty is skipped.
        /// </summary>
        internal void ReadFonts(System.Xml.XmlTextReader reader)
        {
            if (reader.IsEmptyElement && !reader.HasAttributes)
                return;

            int nDepth = reader.Depth;
            LanguageSwitchingManager lngSwitch = LSC.SysConti;
            while (reader.Read() && reader.Depth > nDepth)
            {
                string strName = XMLTools.ReadStringAttribute(reader, "Name", "");
                string strFontName = XMLTools.ReadStringAttribute(reader, "FontName", "Tahoma");
                if (strName.Length == 0 || strFontName.Length == 0)
                    continue;
                float fSize = XMLTools.ReadFloatAttribute(reader, "Size", 8.25f);
                bool bBold = XMLTools.ReadBoolAttribute(reader, "Bold", false);
                bool bStrikeout = XMLTools.ReadBoolAttribute(reader, "Strikeout", false);
                bool bUnderline = XMLTools.ReadBoolAttribute(reader, "Underline", false);
                bool bItalic = XMLTools.ReadBoolAttribute(reader, "Italic", false);
                lngSwitch.AddFont(strName, strFontName, fSize, bBold, 
                    bStrikeout, bUnderline, bItalic);
            }
        }

        /// <summary>
        /// Registers font classes that map each available language to a font name. For languages
        /// with LCIDs 1031 and 1033, an entry reads attributes L1031 and L1033 into a two-slot
        /// array, and a missing attribute leaves null in its slot. nFC is the index of the language
        /// matching Def (read with default 1031), or -1 if none matches. nCurrentLang is the index
        /// of the current language, or 0 if none matches.
        /// </summary>
        internal void ReadFontClasses(System.Xml.XmlTextReader reader)
        {
            if (reader.IsEmptyElement && !reader.HasAttributes)
                return;

            int nDepth = reader.Depth;
            LanguageSwitchingManager lngSwitch = LSC.SysConti;
            InternalPrjLng[] langs = lngSwitch.GetAvailableLanguages();
            if (langs == null)
                return;
            int nLanguageCount = langs.Length;
            int nCurrentLang = 0;
            for (int i = 0; i < nLanguageCount; i++)
            {
                if (langs[i].LCID == lngSwitch.CurrentLanguage)
                    nCurrentLang = i;
            }
            string strName = "";
            // The same array is refilled for every entry and passed to AddFontClass each time.
            string[] arrFonts = new string[nLanguageCount];
            while (reader.Read() && reader.Depth > nDepth)
            {
                // A failing entry is logged with its name, and reading goes on with the next one.
                try
                {
                    strName = reader.GetAttribute("Name");
                    if (strName == null || strName.Length == 0)
                        continue;
                    int nDef = XMLTools.ReadIntAttribute(reader, "Def", 1031);
                    int nFC = -1;
                    for (int i = 0; i < nLanguageCount; i++)
                    {
                        if (langs[i].LCID == nDef)
                            nFC = i;
                        arrFonts[i] = reader.GetAttribute("L" + langs[i].LCID);
                    }
                    lngSwitch.AddFontClass(strName, arrFonts, nFC, nCurrentLang);
                }
                catch (System.Exception e)
                {
                    Tools.EventLog.ExceptionLog(EventSource.LanguageSwitching, EventCategory.Error,
                        "LanguageSwitching.ReadFontClassesError", e, strName, e.Message);
                }
            }
        }

        /// <summary>
        /// Handles the Fonts and FontClasses children in document order. Any exception is logged
        /// and returns false.
        /// </summary>
        internal bool ReadFontSystem(System.Xml.XmlTextReader reader)
        {
            try
            {
                SystemsContainer internalSys = SC.SysConti;
                LanguageSwitchingManager lngSwitch = LSC.SysConti;
                int nDepth = reader.Depth;
                while (reader.Read() && reader.Depth > nDepth)
                {
                    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == "Fonts")
                        ReadFonts(reader);
                    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == "FontClasses")
                        ReadFontClasses(reader);
                    // other elements will be ignored
                }
                return true;
            }
            catch (System.Exception e)
            {
                Tools.EventLog.ExceptionLog(EventSource.LanguageSwitching, EventCategory.Error,
                    "LanguageSwitching.ReadFontError", e, reader.Name, reader.NodeType, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Opens ProjectPath\ProjectName.LCID.lng and applies its texts to keys already registered.
        /// With ProjectPath "C:\Data", ProjectName "Plant" and LCID 1031, the file is
        /// C:\Data\Plant.1031.lng. A path of a single backslash gives \Plant.1031.lng rather than a
        /// doubled separator. Returns false if the file cannot be opened or lacks the expected
        /// elements.
        /// </summary>
        internal bool ReadLanguageFile(int LCID, LanguageSwitchingManager lngSwitch)
        {
            SystemsContainer internalSys = SC.SysConti;

            StringBuilder sb = new StringBuilder();
            string str = internalSys.SystemConfig.ProjectPath;
            if (str == "\\")
                sb.AppendFormat("\\{0}.{1}.lng",
                   internalSys.SystemConfig.ProjectName,
                   LCID);
            else
                sb.AppendFormat("{0}\\{1}.{2}.lng",
                   internalSys.SystemConfig.ProjectPath,
                   internalSys.SystemConfig.ProjectName,
                   LCID);

            StreamReader fileReader = null;
            System.Xml.XmlTextReader reader = null;
            try
            {
                fileReader = new StreamReader(sb.ToString());
                reader = new System.Xml.XmlTextReader(fileReader);
                // Dropping whitespace nodes makes Read land on markup. A null XmlResolver stops
                // the reader from fetching external resources such as a DTD.
                reader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
                reader.XmlResolver = null;
            }
            catch (System.Exception)
            {
                return false;
            }

            bool bFileOK = false;
            // A MelveLorProjectFile element must be found before the later searches begin.
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == "MelveLorProjectFile")
                {
                    bFileOK = true;
                    break;
                }
            }
            if (!bFileOK)
            {
                reader.Close();
                fileReader.Close();
                return false;
            } 

            bFileOK = false;
            // The searches only move forward: first LanguageSwitching, then a TextSystem element
            // after it.
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == "LanguageSwitching")
                {
                    bFileOK = true;
                    break;
                }
            }

            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == "TextSystem")
                {
                    bFileOK = true;
                    break;
                }
            }
            if (!bFileOK)
            {
                reader.Close();
                fileReader.Close();
                return false;
            }

            // With bInit false, every entry found goes through ChangeText with its Text attribute.
            ReadGroupBranch(reader, lngSwitch, "", false);
            reader.Close();
            fileReader.Close();
            return true;
        }
    }
}
