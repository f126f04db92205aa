/*
 * Builds, configures, starts and stops the runtime's subsystems. Config holds the settings parsed
 * from the project file's Configuration branch by ReadConfig, plus a small runtime file holding
 * the start language and logbook path. CreateSystems creates the language and data access
 * controllers on every call, and the optional controllers that Config enables, keyed by their
 * project root element name. LetSystemsReadProject then routes each project element to its
 * controller and keeps the controllers that read successfully in m_lstSystems.
 * StartHighPrioritySystems and StartLowPrioritySystems start that list in two passes split at
 * PriorityInStartOrder 2, and the second pass also starts a one-second UI timer that enforces
 * runtime limits and writes system items. StopSystems and LetSystemsEnterSaveState handle shutdown
 * and loss of mains power.
 */
using System;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections;
using System.Windows.Forms;

using MelveLor.Internals.LanguageSwitching;
using MelveLor.Internals.DataAccess;
using MelveLor.Internals.XML;
using MelveLor.Internals.Logbook;
using MelveLor.Internals.Services;

namespace MelveLor.Internals.Project
{
	/// <summary>
	/// CreateSystems fills m_hashSystems, then LetSystemsReadProject fills m_lstSystems, and the
	/// start and save-state methods iterate that list; before LetSystemsReadProject has run the
	/// list is null, which only StopSystems checks for.
	/// </summary>
	internal class SystemsContainer
	{
        /// <summary>
        /// Orders ISystemController objects by ascending PriorityInStartOrder for ArrayList.Sort;
        /// any pair where either side is not an ISystemController compares equal. ArrayList.Sort is
        /// not stable, so controllers with equal priority may change their relative order.
        /// </summary>
        internal class SortSystemStartUp : IComparer
        {
            #region IComparer Member

            public int Compare(object x, object y)
            {
                if (x is ISystemController && y is ISystemController)
                {
                    int lX = ((ISystemController)x).PriorityInStartOrder;
                    int lY = ((ISystemController)y).PriorityInStartOrder;
                    // Example: priorities 3 and 1 give 1, so the priority-1 controller sorts
                    // first; 2 and 2 give 0.
                    if (lX == lY) return 0;
                    return (lX > lY) ? 1 : -1;
                }
                else
                    return 0;
            }
            #endregion
        }

        /// <summary>
        /// Project-wide settings: most fields are filled once by ReadConfig from the project file
        /// and exposed read-only, while StartLCID and StartLogbookPath can also come from the
        /// runtime file through ReadRuntimeConfig. ProjectPath and ProjectName are settable and
        /// must be assigned before ReadConfig and the runtime file methods run, because both build
        /// paths and defaults from them.
        /// </summary>
        internal class Config
        {
            /// <summary>
            /// Set by ReadConfig from a PowerFailure element, or to a default PowerFailureConfig
            /// when that element is missing or fails to parse; null only before ReadConfig has run.
            /// </summary>
            internal PowerFailureConfig PowerFailure { get; private set; }

            /// <summary>
            /// The component flags stay false until ReadConfig meets a ServerComponents element,
            /// where each missing attribute defaults to true; CreateSystems creates an optional
            /// controller only when its flag is set.
            /// </summary>
            private bool m_bAlarm = false;
            private bool m_bRecipe = false;
            private bool m_bLogging = false;
            private bool m_bTrend = false;
            private bool m_bUser = false;
            /// <summary>
            /// Start language; overwritten by ReadConfig from the Global LCID attribute and then,
            /// if ReadRuntimeConfig succeeds, by the runtime file's AppLCID.
            /// </summary>
            private int m_nStartLCID = 1031;
            private string m_strLogbookPath = string.Empty;

            private string m_strDriverPath = "";
            private string m_strProjectPath = "";
            private string m_strProjectName = "";

            private string m_strCustomer = "";
            private string m_strDeveloper = "";
            private string m_strCreatedWithVersion = "";
            private string m_strProjectComment = "";
            private string m_strProjectVersion = "";

            private bool m_bNewLimitEvents = false;
            private bool m_bNewUnitConversion = false;
            /// <summary>
            /// Same default that ReadConfig applies when the MaxDriverUpdateTime attribute is
            /// absent.
            /// </summary>
            private int m_nMaxDriverUpdateTime = 250;
            /// <summary>
            /// Stored as read from the project file and multiplied by 1000 in ToggleAlarmLineCycle.
            /// </summary>
            private int m_toggleAlarmLineCycle = 2;

            /// <summary>
            /// Directory of the runtime file, passed through FileTools.EnsurePath by
            /// RuntimeCfgPath; ReadConfig replaces it with the Settings RuntimeConfigDir attribute
            /// or its own default, so this initial value only matters when no Settings element is
            /// read.
            /// </summary>
            internal string _runtimeConfigDir = @"#ProjectDir#RuntimeConfig\";

            internal bool AlarmSystem
            {
                get
                {
                    return m_bAlarm;
                }
            }
            internal bool RecipeSystem
            {
                get
                {
                    return m_bRecipe;
                }
            }
            internal bool LoggingSystem
            {
                get
                {
                    return m_bLogging;
                }
            }
            internal bool TrendSystem
            {
                get
                {
                    return m_bTrend;
                }
            }
            internal bool UserSystem
            {
                get
                {
                    return m_bUser;
                }
            }

            internal int StartLCID
            {
                get
                {
                    return m_nStartLCID;
                }
            }
            internal string StartLogbookPath
            {
                get
                {
                    return m_strLogbookPath;
                }
                // Assigning stores the path and at once rewrites the whole runtime file, which
                // also captures the current language; the setter discards SaveRuntimeConfig's
                // result, so a suppressed or failed write goes unnoticed by the caller.
                set
                {
                    m_strLogbookPath = value;
                    SaveRuntimeConfig();
                }
            }

            internal string DriverPath
            {
                get
                {
                    return m_strDriverPath;
                }
                set
                {
                    m_strDriverPath = value;
                }
            }
            internal string ProjectPath
            {
                get
                {
                    return m_strProjectPath;
                }
                set
                {
                    m_strProjectPath = value;
                }
            }
            internal string ProjectName
            {
                get
                {
                    return m_strProjectName;
                }
                set
                {
                    m_strProjectName = value;
                }
            }

            /// <summary>
            /// The string RuntimeCfgPath returns is joined directly with ProjectName and .crc, e.g.
            /// cfg\ and Plant give cfg\Plant.crc, so that directory string must end with its own
            /// separator.
            /// </summary>
            private string RuntimeCfgFileName
            {
                get
                {
                    return string.Format(@"{0}{1}.crc", RuntimeCfgPath, ProjectName);
                }
            }

            internal string RuntimeCfgPath => FileTools.EnsurePath(_runtimeConfigDir);

            /// <summary>
            /// Loads start language and logbook path from the runtime file that SaveRuntimeConfig
            /// writes. Returns false when the file is missing, when the root's first child is not
            /// the comment 1.0, when the next node is not Settings, or on any exception. On success
            /// AppLCID falls back to the current StartLCID and LogbookPath to an empty string.
            /// </summary>
            internal bool ReadRuntimeConfig()
            {
                System.Xml.XmlTextReader xReader = null;

                try {
                    string lFileName = RuntimeCfgFileName;
                    FileInfo fInfo = new(lFileName);
                    if (!fInfo.Exists) return false;

                    xReader = new System.Xml.XmlTextReader(lFileName);
                    // With no resolver, no external resources referenced by the file are fetched
                    // while reading.
                    xReader.XmlResolver = null;
                    // Skipping whitespace makes the version comment and the Settings element the
                    // very next nodes after their predecessors, even though SaveRuntimeConfig
                    // writes indented output.
                    xReader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
                    bool lIsVersionOK = false;

                    // Scans forward to the root element; the node read right after it must be the
                    // version comment, and the loop ends after that check whether or not the
                    // comment matched.
                    while (xReader.Read()) {
                        if (xReader.Name == "MelveLorConfigurationFile") {
                            xReader.Read();
                            if (xReader.NodeType == System.Xml.XmlNodeType.Comment) {
                                if (xReader.Value == "1.0")
                                    lIsVersionOK = true;
                            }
                            break;
                        }
                    }

                    if (lIsVersionOK) {
                        // Moves from the version comment to the Settings element that
                        // SaveRuntimeConfig writes right after it.
                        xReader.Read();
                        if (xReader.Name == "Settings") {
                            // Passing StartLCID as the default keeps the project-file language
                            // when the runtime file has no AppLCID attribute.
                            m_nStartLCID = XMLTools.ReadIntAttribute(xReader, "AppLCID", StartLCID);
                            m_strLogbookPath = XMLTools.ReadStringAttribute(xReader, "LogbookPath", string.Empty);

                            xReader.Close();

                            return true;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                catch (Exception) {
                    // Closes the reader on an exception so the file is released.
                    if (xReader != null) xReader.Close();
                    return false;
                }
            }

            /// <summary>
            /// Rewrites the runtime file as a root MelveLorConfigurationFile element whose first
            /// child is the comment 1.0, followed by a Settings element, which is the layout
            /// ReadRuntimeConfig checks for. Returns false without touching the file when
            /// SC.StopWriting is set, and false on any exception.
            /// </summary>
            internal bool SaveRuntimeConfig()
            {
                if (SC.StopWriting) return false;

                try {
                    System.Xml.XmlTextWriter xWriter = new(RuntimeCfgFileName, Encoding.UTF8);
                    xWriter.Formatting = System.Xml.Formatting.Indented;
                    xWriter.Indentation = 1;
                    xWriter.IndentChar = '\t';
                    xWriter.WriteStartElement("MelveLorConfigurationFile");
                    xWriter.WriteComment("1.0");
                    xWriter.WriteStartElement("Settings");

                    // Writes the language active in LanguageManager, not m_nStartLCID, so the next
                    // start resumes in the language that was in use when the file was saved.
                    XMLTools.WriteIntAttribute(xWriter, "AppLCID", MelveLor.LanguageSwitching.LanguageManager.CurrentLCID, 0);
                    // An empty path is left out, and ReadRuntimeConfig then reads it back as an
                    // empty string.
                    if (!string.IsNullOrEmpty(m_strLogbookPath))
                        XMLTools.WriteStringAttribute(xWriter, "LogbookPath", m_strLogbookPath);

                    // The two end calls close Settings and then the root, in that order.
                    xWriter.WriteEndElement();
                    xWriter.WriteEndElement();
                    xWriter.Close();

                    return true;
                }
                catch (Exception) {
                    return false;
                }
            }

            internal string Customer
            {
                get
                {
                    return m_strCustomer;
                }
            }
            internal string Developer
            {
                get
                {
                    return m_strDeveloper;
                }
            }
            internal string CreatedWithVersion
            {
                get
                {
                    return m_strCreatedWithVersion;
                }
            }
            internal string ProjectComment
            {
                get
                {
                    return m_strProjectComment;
                }
            }
            internal string ProjectVersion
            {
                get
                {
                    return m_strProjectVersion;
                }
            }
            internal bool NewLimitEvents
            {
                get
                {
                    return m_bNewLimitEvents;
                }
            }
            internal bool NewUnitConversion
            {
                get
                {
                    return m_bNewUnitConversion;
                }
            }
            public bool NewItemActivation
            {
                get
                {
                    return m_bOptimizedItemActivation;
                }
            }
            public int MaxDriverUpdateTime
            {
                get
                {
                    return m_nMaxDriverUpdateTime;
                }
            }
            public int ToggleAlarmLineCycle
            {
                get
                {
                    // Returns the configured value times 1000; the default 2 gives 2000.
                    return m_toggleAlarmLineCycle * 1000;
                }
            }
            bool m_bOptimizedItemActivation;
            public bool DoEventsOnFormChange => m_doEventsOnFormChange;
            bool m_doEventsOnFormChange;

            /// <summary>
            /// Certificate and the two directories are set only in ReadConfig's Settings branch, so
            /// they stay null when the project file has no Settings element.
            /// </summary>
            string m_certificate;

            internal string Certificate => m_certificate;



            string m_privateKeyDir;
            internal string PrivateKeyDir => m_privateKeyDir;

            string m_certificateDir;

            internal string CertificateDir => m_certificateDir;

            /// <summary>
            /// Reads the Configuration branch node by node until the end tag named Configuration,
            /// acting on the Global, Settings, ServerComponents and PowerFailure elements it meets
            /// at any depth and ignoring the rest. The first Read moves off the node the reader is
            /// on when called, so that node is never examined. Global, Settings and PowerFailure
            /// each have their own try block; an exception there leaves the attributes read before
            /// it assigned, keeps the remaining fields at their prior values, and reading continues
            /// with the next node.
            /// </summary>
            internal bool ReadConfig(System.Xml.XmlTextReader reader)
            {
                bool lRetval = true;

                do {
                    reader.Read();

                    if (reader.NodeType == System.Xml.XmlNodeType.Element &&
                        reader.Name == "Global") {
                        try {
                            string lLCID = reader.GetAttribute("LCID");
                            // Falls back to 1031 when the attribute is missing, not to the current
                            // StartLCID.
                            m_nStartLCID = XMLTools.ReadIntAttribute(reader, "LCID", 1031);
                            m_strCreatedWithVersion = XMLTools.ReadStringAttribute(reader, "DBVersion", "6.X");
                            m_strCustomer = XMLTools.ReadStringAttribute(reader, "Customer", "");
                            m_strDeveloper = XMLTools.ReadStringAttribute(reader, "Developer", "");
                            m_strProjectComment = XMLTools.ReadStringAttribute(reader, "Comment", "");
                            m_strProjectVersion = XMLTools.ReadStringAttribute(reader, "ProjectVersion", "");
                            lRetval = true;
                        }
                        catch (Exception) {
                        }
                    }
                    if (reader.NodeType == System.Xml.XmlNodeType.Element &&
                        reader.Name == "Settings") {
                        try {
                            string lLogdateiPfad =
                                XMLTools.ReadStringAttribute(
                                reader, "LogfilePath", @"#ProjectDir#\Log\#ProjectName#_log.txt");
                            // The Settings branch also acts outside Config: it initialises the
                            // system log file, sets the blink cycle (default 1000) and the log
                            // file size limit (default 128).
                            SysLogFile.Init(lLogdateiPfad);
                            BlinkSC.SysConti.MainBlinkCycle = XMLTools.ReadIntAttribute(reader, "BlinkCycle", 1000);
                            m_bNewLimitEvents = XMLTools.ReadBoolAttribute(reader, "NewLimitEvents", false);
                            m_bNewUnitConversion = XMLTools.ReadBoolAttribute(reader, "NewUnitConversion", false);
                            m_bOptimizedItemActivation = XMLTools.ReadBoolAttribute(reader, "OptimizedItemActivation", false);
                            m_nMaxDriverUpdateTime = XMLTools.ReadIntAttribute(reader, "MaxDriverUpdateTime", 250);
                            m_toggleAlarmLineCycle = XMLTools.ReadIntAttribute(reader, "ToggleAlarmLineCycle", 2);
                            SysLogFile.MaxFileSize = XMLTools.ReadIntAttribute(reader, "LogfileSize", 128);
                            // A missing attribute still replaces the field, with this default.
                            _runtimeConfigDir = XMLTools.ReadStringAttribute(reader, "RuntimeConfigDir", @"#ProjectDir#\RuntimeConfig\");
                            m_doEventsOnFormChange = XMLTools.ReadBoolAttribute(reader, "DoEventsOnFormChange", false);
                            // These defaults derive from ProjectName and ProjectPath, so both must
                            // be set before ReadConfig; ProjectPath is joined to cert or private
                            // with no separator between them, so it needs its own trailing
                            // separator.
                            m_certificate = XMLTools.ReadStringAttribute(reader, "Certificate", ProjectName);
                            m_certificateDir = XMLTools.ReadStringAttribute(reader, "CertificateDir", ProjectPath + @"cert" + FileTools.DirSep);
                            m_privateKeyDir = XMLTools.ReadStringAttribute(reader, "PrivateKeyDir", ProjectPath + @"private" + FileTools.DirSep);


                            lRetval = true;
                        }
                        catch (Exception) {
                        }
                    }

                    if (reader.NodeType == System.Xml.XmlNodeType.Element &&
                        reader.Name == "ServerComponents") {
                        // Unlike the other branches this one has no try block, so an exception
                        // here propagates out of ReadConfig.
                        m_bAlarm = XMLTools.ReadBoolAttribute(reader, "Alarm", true);
                        m_bRecipe = XMLTools.ReadBoolAttribute(reader, "Recipe", true);
                        m_bUser = XMLTools.ReadBoolAttribute(reader, "UserManager", true);
                        m_bLogging = XMLTools.ReadBoolAttribute(reader, "Logbook", true);
                        m_bTrend = XMLTools.ReadBoolAttribute(reader, "Trend", true);
                        lRetval = true;
                    }
                    if (reader.NodeType == System.Xml.XmlNodeType.Element &&
                        reader.Name == "PowerFailure") {
                        try {
                            // PowerFailureConfig reads the element from the shared reader; if it
                            // throws, PowerFailure keeps its previous value and the loop goes on
                            // from wherever the reader was left.
                            PowerFailure = new PowerFailureConfig(reader);
                            lRetval = true;
                        }
                        catch (Exception) {
                        }
                    }
                } while (reader.NodeType != System.Xml.XmlNodeType.EndElement ||
                    reader.Name != "Configuration");

                // Ensures PowerFailure is non-null after ReadConfig; LetSystemsEnterSaveState uses
                // it without a null check.
                if (PowerFailure == null)
                    PowerFailure = new PowerFailureConfig();

                return lRetval;
            }
        }

        /// <summary>
        /// Controllers keyed by their project root element name, filled by CreateSystems and looked
        /// up by LetSystemsReadProject with each element name.
        /// </summary>
        private Hashtable m_hashSystems = null;
        /// <summary>
        /// Controllers whose project branch was read successfully, in reading order until the start
        /// methods sort it by PriorityInStartOrder; start, stop and save-state calls go only to
        /// these.
        /// </summary>
        private ArrayList m_lstSystems = null;
        /// <summary>
        /// Created by StartOneSecondTickAndDemoTimer and released by StopOneSecondTickAndDemoTimer;
        /// a non-null value stops a second timer from being created.
        /// </summary>
        private System.Windows.Forms.Timer m_timer = null;
        private Config m_config = null;
        private License m_lic = new License();
        /// <summary>
        /// Cleared for good once the __SYSTEM.TIME item is found missing, so later ticks skip that
        /// lookup.
        /// </summary>
        private bool m_bUpdateTime = true;
        /// <summary>
        /// Cleared for good only when none of the five memory items exists.
        /// </summary>
        private bool m_bUpdateMemInfos = true;
        /// <summary>
        /// False until the first memory update, which forces that update to run on the first tick
        /// whatever the current second is.
        /// </summary>
        private bool m_bIsInit = false;
        /// <summary>
        /// Holds DateTime.MinValue until StartLowPrioritySystems records the start time.
        /// </summary>
        private DateTime m_dt = DateTime.MinValue;

        /// <summary>
        /// Registers this class's default texts with the language controller as soon as the
        /// container exists, so keys such as Project.RuntimeExpired resolve before any system
        /// starts.
        /// </summary>
        internal SystemsContainer()
        {
            AddSystemTexts();
        }


		/// <summary>
		/// Created on first access, so callers never see null; its fields hold their defaults until
		/// ReadConfig runs.
		/// </summary>
		internal Config SystemConfig => m_config ??= new Config();

        internal License License => m_lic;

        /// <summary>
        /// Raised from the timer tick after the system items are written, so handlers see the fresh
        /// __SYSTEM.TIME value; exceptions thrown by handlers are swallowed.
        /// </summary>
        internal event OneSecondTickHandler OneSecondTick;

        /// <summary>
        /// A second call while the timer exists does nothing. A Windows Forms timer raises Tick on
        /// the thread whose message loop it runs on, so the tick handler and OneSecondTick run on
        /// that UI thread.
        /// </summary>
        void StartOneSecondTickAndDemoTimer()
        {
            if (m_timer != null) return;

            m_timer = new System.Windows.Forms.Timer
            {
                Interval = 1000
            };
            m_timer.Tick += m_timer_Tick;
            m_timer.Enabled = true;
        }

        /// <summary>
        /// Detaches and disposes the timer and clears the field so a later start creates a fresh
        /// one; does nothing when no timer exists.
        /// </summary>
        void StopOneSecondTickAndDemoTimer()
        {
            if (m_timer == null) return;

            m_timer.Enabled = false;
            m_timer.Tick -= m_timer_Tick;
            m_timer.Dispose();
            m_timer = null;
        }

        /// <summary>
        /// Runs once per second: ends a demo run once UpTime reaches 3600 and a smart run once
        /// UpTime reaches 4 * 60 * 60 = 14400, each time by logging, showing a message box and
        /// shutting the project down; then it updates the system items and raises OneSecondTick.
        /// </summary>
        void m_timer_Tick(object sender, EventArgs e)
        {
            string lMessage;

            if (m_lic.Demo) {
                if (m_lic.UpTime >= 3600) {
                    // Unhooks and disables the timer but keeps m_timer set, so
                    // StartOneSecondTickAndDemoTimer will not recreate it, while
                    // StopOneSecondTickAndDemoTimer can still dispose it because removing a
                    // handler that is no longer attached has no effect. The rest of this tick
                    // still runs after ShutdownProject returns.
                    m_timer.Tick -= m_timer_Tick;
                    m_timer.Enabled = false;

                    SysLogFile.Log("\r\n- - - - - - - - - - - - - - - - - -");
                    Tools.EventLog.Log(EventSource.Project, EventCategory.Informational, "Project.RuntimeExpired");

                    lMessage = LSC.SysConti.GetSystemText("Project.RuntimeExpired");
                    // MessageBox.Show blocks until the user closes it, so the shutdown waits for
                    // that acknowledgement.
                    MessageBox.Show(lMessage, "MelveLor Compact Demo");

                    MelveLor.Project.ProjectManager.TheProject.ShutdownProject();
                }
            }

            if (m_lic.SmartDev) {
                int lSec = m_lic.UpTime;
                // From the fifth second on, RemoveSmartWarning is called on every tick.
                if (lSec >= 5) SmartWarning.RemoveSmartWarning();
                if (lSec >= 4 * 60 * 60) {
                    m_timer.Tick -= m_timer_Tick;
                    m_timer.Enabled = false;

                    SysLogFile.Log("\r\n- - - - - - - - - - - - - - - - - -");
                    Tools.EventLog.Log(EventSource.Project, EventCategory.Informational, "Project.RuntimeExpired");

                    lMessage = LSC.SysConti.GetSystemText("Project.RuntimeExpired");
                    MessageBox.Show(lMessage, "MelveLor Compact Smart Runtime");

                    MelveLor.Project.ProjectManager.TheProject.ShutdownProject();
                }
            }

            // A failure in either call is swallowed so that later ticks still run.
            try {
                UpdateSystemVariables();
                OneSecondTick?.Invoke();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Writes the current time to __SYSTEM.TIME on each tick and five memory figures every
        /// tenth second, each as a write from the System change source. Once both flags are off it
        /// returns before touching the data access manager.
        /// </summary>
        void UpdateSystemVariables()
        {
            if (!m_bUpdateTime && !m_bUpdateMemInfos)
                return;

            try {
                DataAccessManager dam = DAC.SysConti;
                DataItem dit = null;

                DateTime lNow = TimeTools.Now;

                if (m_bUpdateTime) {
                    // If the project defines no __SYSTEM.TIME item, the flag is cleared and the
                    // lookup is never repeated.
                    dit = dam.GetItem("__SYSTEM.TIME");
                    if (dit != null) {
                        // DontWriteSpecial is raised only around this write and cleared right
                        // after it.
                        dit.DontWriteSpecial = true;
                        dit.WriteItemValue(null, lNow, null, MelveLor.DataAccess.ChangeSources.System, MelveLor.ItemSource.Application);
                        dit.DontWriteSpecial = false;
                    }
                    else
                        m_bUpdateTime = false;
                }

                if (m_bUpdateMemInfos) {
                    // Runs when the current second is a multiple of 10 or on the first call: at
                    // 12:00:07 it is skipped, at 12:00:10 it runs. The flag is cleared first and
                    // set again by each item that exists, so it stays off only if all five items
                    // are missing.
                    if (lNow.Second % 10 == 0 || !m_bIsInit) {
                        m_bIsInit = true;
                        m_bUpdateMemInfos = false;

                        // Called once per update, before the five MemoryStatusInfo properties
                        // below are written to their items.
                        MemoryStatusInfo.UpdateInfo();
                        dit = dam.GetItem("__PROCESS.MEMORY.USED");
                        if (dit != null) {
                            dit.WriteItemValue(null, MemoryStatusInfo.MemUsedByCurrentProcess, null, MelveLor.DataAccess.ChangeSources.System, MelveLor.ItemSource.Application);
                            m_bUpdateMemInfos = true;
                        }
                        dit = dam.GetItem("__PROCESS.MEMORY.AVAILABLE");
                        if (dit != null) {
                            dit.WriteItemValue(null, MemoryStatusInfo.AvailableMemForCurrentProcess, null, MelveLor.DataAccess.ChangeSources.System, MelveLor.ItemSource.Application);
                            m_bUpdateMemInfos = true;
                        }
                        dit = dam.GetItem("__PROCESS.MEMORY.ESTIMATEDMANAGED");
                        if (dit != null) {
                            dit.WriteItemValue(null, MemoryStatusInfo.GCEstimatedAllocatedMemDontCollect, null, MelveLor.DataAccess.ChangeSources.System, MelveLor.ItemSource.Application);
                            m_bUpdateMemInfos = true;
                        }
                        dit = dam.GetItem("__SYSTEM.MEMORY.PERCENTLOAD");
                        if (dit != null) {
                            dit.WriteItemValue(null, MemoryStatusInfo.PercentMemLoad, null, MelveLor.DataAccess.ChangeSources.System, MelveLor.ItemSource.Application);
                            m_bUpdateMemInfos = true;
                        }
                        dit = dam.GetItem("__SYSTEM.MEMORY.PHYSICAL");
                        if (dit != null) {
                            dit.WriteItemValue(null, MemoryStatusInfo.TotalPhysicalMem, null, MelveLor.DataAccess.ChangeSources.System, MelveLor.ItemSource.Application);
                            m_bUpdateMemInfos = true;
                        }
                    }
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Starts with fresh collections on each call, discarding any earlier controllers. Alarm,
        /// recipe, user management, logbook and trend controllers are created only when their
        /// Config flag is set, so if ReadConfig has not met a ServerComponents element none of them
        /// exists. Hashtable.Add throws on a duplicate root element name; otherwise the method
        /// returns true.
        /// </summary>
        internal bool CreateSystems()
        {
            m_hashSystems = new Hashtable();
            m_lstSystems = new ArrayList();

            LanguageSwitching.SystemController lLSC = new LanguageSwitching.SystemController();
            m_hashSystems.Add(lLSC.SystemProjectReader.RootElementName, lLSC);

            MelveLor.Internals.DataAccess.SystemController lDAC = new MelveLor.Internals.DataAccess.SystemController();
            m_hashSystems.Add(lDAC.SystemProjectReader.RootElementName, lDAC);

            if (SystemConfig.AlarmSystem) {
                Alarm.SystemController lALC = new Alarm.SystemController();
                m_hashSystems.Add(lALC.SystemProjectReader.RootElementName, lALC);
            }
            if (SystemConfig.RecipeSystem) {
                Recipe.SystemController lRCC = new Recipe.SystemController();
                m_hashSystems.Add(lRCC.SystemProjectReader.RootElementName, lRCC);
            }
            if (SystemConfig.UserSystem) {
                UserManagement.SystemController lUMC = new UserManagement.SystemController();
                m_hashSystems.Add(lUMC.SystemProjectReader.RootElementName, lUMC);
            }
            if (SystemConfig.LoggingSystem) {
                Logbook.SystemController lLGC = new Logbook.SystemController();
                m_hashSystems.Add(lLGC.SystemProjectReader.RootElementName, lLGC);
            }
            if (SystemConfig.TrendSystem) {
                Trend.SystemController lTRC = new Trend.SystemController();
                m_hashSystems.Add(lTRC.SystemProjectReader.RootElementName, lTRC);
            }
            return true;
        }

        /// <summary>
        /// Walks the nodes from the reader's current one, handing each element whose name matches a
        /// key in m_hashSystems to that controller and skipping the rest, until the reader leaves
        /// the starting depth or the document ends. Returns true if at least one controller
        /// completed its branch, and false on any exception, which is logged as fatal.
        /// </summary>
        internal bool LetSystemsReadProject(System.Xml.XmlTextReader reader)
        {
            try {
                int lProjectDepth = reader.Depth;
                bool lSystemHasCompleted = false;

                do {
                    string lKey = reader.Name;
                    // The key is the node's name, so CreateSystems must have filled m_hashSystems
                    // before this call.
                    object lRESys = m_hashSystems[lKey];

                    // Elements with no matching system are skipped by reading forward to the end
                    // tag at the same depth. An empty element has no end tag, with or without
                    // attributes, so it is skipped directly.
                    if (lRESys == null) {
                        // continue in a do-while jumps to the loop condition, which reads the next
                        // node.
                        if (reader.IsEmptyElement)
                            continue;

                        int lSystemDepth = reader.Depth;
                        // Reads past the unknown element's content up to its end tag at the same
                        // depth; the loop condition then moves beyond it.
                        while (reader.Read()) {
                            if (reader.NodeType == System.Xml.XmlNodeType.EndElement &&
                                reader.Depth == lSystemDepth)
                                break;
                        }
                    }
                    else {
                        // An IProjectReader only marks completion and is not added to
                        // m_lstSystems; only ISystemController objects are kept.
                        if (lRESys is IProjectReader) {
                            if (((IProjectReader)lRESys).ReadProjectBranch(reader))
                                lSystemHasCompleted = true;
                        }
                        if (lRESys is ISystemController) {
                            string lName = reader.Name;
                            int lDepth = reader.Depth;
                            // On success the reader must sit on this element's own end tag, at the
                            // same depth and with the same name, so that the outer loop's next
                            // Read lands after it. Any other position is logged as fatal with the
                            // expected and actual values, and the controller is still counted and
                            // kept.
                            if (((ISystemController)lRESys).SystemProjectReader.ReadProjectBranch(reader)) {
                                if (reader.NodeType != System.Xml.XmlNodeType.EndElement ||
                                    reader.Depth != lDepth ||
                                    reader.Name != lName) {
                                    string lInfo = string.Format("NodeType = {0} Depth A={1} E={2} Name A = {3} E = {4}",
                                        reader.NodeType, lDepth, reader.Depth, lName, reader.Name);
                                    Tools.EventLog.Log(EventSource.Project, EventCategory.Fatal,
                                        "Project.FatalXMLReaderError",
                                        ((ISystemController)lRESys).SystemProjectReader.RootElementName, lInfo);
                                }

                                lSystemHasCompleted = true;
                                // A controller whose branch read returned false was created but is
                                // never added here, so it is never started, stopped or put into
                                // its save state.
                                m_lstSystems.Add(lRESys);
                            }
                        }
                    }
                } while (reader.Read() && reader.Depth >= lProjectDepth);

                return lSystemHasCompleted;
            }
            catch (Exception ex) {
                Tools.EventLog.ExceptionLog(EventSource.Project, EventCategory.Fatal, "Project.ReaderExc", ex, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Set by StartLowPrioritySystems at the end of startup; the setter also lets other code
        /// assign it.
        /// </summary>
        internal DateTime SystemUpSince
        {
            get
            {
                return m_dt;
            }
            set
            {
                m_dt = value;
            }
        }

        /// <summary>
        /// Second start pass: starts controllers with PriorityInStartOrder above 2, then finishes
        /// the block activation begun in StartHighPrioritySystems, starts the one-second timer, the
        /// blink system and the key listener, and records SystemUpSince. Example: priorities 1, 2,
        /// 3 and 5 give a first pass that starts 1 and 2 and this pass 3 and 5. Returns false if
        /// any Start returned false, but still performs the remaining steps.
        /// </summary>
        internal bool StartLowPrioritySystems()
        {
            bool lSucceeded = true;
            m_lstSystems.Sort(new SortSystemStartUp());

            foreach (ISystemController lSys in m_lstSystems) {
                if (lSys.PriorityInStartOrder <= 2)
                    continue;
                if (!lSys.Start())
                    lSucceeded = false;
            }
            DAC.SysConti.FinishBlockActivation();

            StartOneSecondTickAndDemoTimer();

            BlinkSC.SysConti.StartBlinkSystem();

            MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.ChkInstallKeyListener();

            SystemUpSince = TimeTools.Now;
            return lSucceeded;
        }

        internal delegate void UPSonBatteryPowerHandler();
        private UPSonBatteryPowerHandler UPSonBatteryPowerEvent;
        /// <summary>
        /// Add and remove are marked Synchronized, which for instance members locks on this object;
        /// LetSystemsEnterSaveState raises the event through the backing delegate field.
        /// </summary>
        internal event UPSonBatteryPowerHandler UPSonBatteryPower
        {
            //event delegation needs to be thread save
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                UPSonBatteryPowerEvent += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                UPSonBatteryPowerEvent -= value;
            }
        }

        /// <summary>
        /// Compares both item counts from the data access manager with the license's
        /// PowerTagsAllowed, where -1 disables the limit. Example: 100 allowed with 120 items
        /// fails, logs a fatal entry, shows a blocking message box and returns false, while -1
        /// always passes. On success it logs the item summary, or for a demo license the demo
        /// notice.
        /// </summary>
        internal bool CheckLicense()
        {
            int lItems, lNotDataBound;
            DAC.SysConti.CountItems(out lItems, out lNotDataBound);
            int lChannels = DAC.SysConti.Channels.Count;

            int lPowerTagsAllowed = SC.SysConti.License.PowerTagsAllowed;
            if ((lPowerTagsAllowed < lItems ||
                lPowerTagsAllowed < lNotDataBound) &&
                lPowerTagsAllowed != -1) {
                Tools.EventLog.Log(EventSource.Project, EventCategory.Fatal,
                    "DataAccess.TooManyItems",
                    lItems, lNotDataBound, lPowerTagsAllowed);
                string lMessage = LSC.SysConti.GetSystemText("DataAccess.TooManyItems");
                string lMsg = string.Format(lMessage, lItems, lNotDataBound, lPowerTagsAllowed);
                MessageBox.Show(lMsg, "MelveLor");

                return false;
            }
            else {
                if (!SC.SysConti.License.Demo) {
                    string lFormat;


                    // -1 selects the text for an unlimited license; the same five arguments go
                    // into either format.
                    if (lPowerTagsAllowed != -1)
                        lFormat = LSC.SysConti.GetSystemText("DataAccess.Info");
                    else
                        lFormat = LSC.SysConti.GetSystemText("DataAccess.InfoInfinite");

                    string lInfo = string.Format(lFormat, lNotDataBound, lItems, lChannels, lPowerTagsAllowed, SC.SysConti.License.Licensee);
                    Tools.EventLog.Log(EventSource.DataAccess, EventCategory.Informational, lInfo);
                }
                else
                    Tools.EventLog.Log(EventSource.Project, EventCategory.Informational, "Project.IsDemo");

                return true;
            }
        }

        /// <summary>
        /// First start pass: begins block activation in the data access manager, which
        /// StartLowPrioritySystems later finishes, then starts controllers with
        /// PriorityInStartOrder 2 or lower. Returns false if any of these Start calls returned
        /// false.
        /// </summary>
        internal bool StartHighPrioritySystems()
        {
            DAC.SysConti.StartBlockActivation();

            bool lSucceeded = true;
            m_lstSystems.Sort(new SortSystemStartUp());

            foreach (ISystemController lSys in m_lstSystems) {
                // Because the list is sorted ascending, the first controller above 2 ends the pass
                // with the result so far.
                if (lSys.PriorityInStartOrder > 2)
                    return lSucceeded;

                if (!lSys.Start())
                    lSucceeded = false;
            }
            return lSucceeded;
        }

        /// <summary>
        /// Stops the key listener, timer and blink system first, even when no systems were read,
        /// and returns true when m_lstSystems is null. Otherwise it stops block activation,
        /// destroys the internal trend archives and stops controllers in reverse list order, so
        /// after startup the highest PriorityInStartOrder values stop first. Returns true if at
        /// least one Stop returned true, so an empty list yields false.
        /// </summary>
        internal bool StopSystems()
        {
            MelveLor.Internals.PInvokeOPCClient.RaldeRenOS.ChkDeinstallKeyListener();

            StopOneSecondTickAndDemoTimer();
            BlinkSC.SysConti.StopBlinkSystem(false);

            if (m_lstSystems == null)
                return true;

            int lCount = m_lstSystems.Count;
            bool lSucceeded = false;

            DAC.SysConti.StopBlockActivationSystem();

            MelveLor.Trend.TrendManager.DestroyInternalArchives();

            for (int i = (lCount - 1); i >= 0; i--) {
                if (((ISystemController)m_lstSystems[i]).Stop())
                    lSucceeded = true;
            }
            return lSucceeded;
        }

        /// <summary>
        /// Handles a switch to battery power: without CreateSystemLog the system log is disabled,
        /// otherwise a warning is logged; then each kept controller enters its save state,
        /// UPSonBatteryPower subscribers are notified, and the PowerFailure behavior may stop file
        /// access or shut the project down. Returns true if any controller's EnterSaveState
        /// returned true.
        /// </summary>
        internal bool LetSystemsEnterSaveState()
        {
            bool lRetVal = false;

            // PowerFailure is non-null only after ReadConfig has run.
            PowerFailureConfig lPFCfg = SC.SysConti.SystemConfig.PowerFailure;

            if (!lPFCfg.CreateSystemLog)
                SysLogFile.Disable();
            else
                Tools.EventLog.Log(EventSource.Project, EventCategory.Warning, "Project.EnterSaveState");

            foreach (ISystemController lSys in m_lstSystems) {
                if (lSys.EnterSaveState())
                    lRetVal = true;
            }

            // Exceptions from subscribers are logged and do not prevent the RuntimeBehavior step
            // below.
            if (UPSonBatteryPowerEvent != null) {
                try {
                    UPSonBatteryPowerEvent.Invoke();
                }
                catch (Exception ex) {
                    Tools.EventLog.ExceptionLog(EventSource.LanguageSwitching,
                        EventCategory.Error,
                        "Project.Exception",
                        ex,
                        "SystemsContainer.LetSystemsEnterSaveState : UPSonBatteryPower",
                        ex.Message);
                }
            }

            // Stop and Shutdown are handled by separate checks; any other RuntimeBehavior value
            // leaves the runtime running.
            if (lPFCfg.RuntimeBehavior == PowerFailureRuntimeBehavior.Stop) {
                SC.StopFileAccess();
            }
            if (lPFCfg.RuntimeBehavior == PowerFailureRuntimeBehavior.Shutdown) {
                MelveLor.Project.ProjectManager.TheProject.ShutdownProject();
            }
            return lRetVal;
        }

        /// <summary>
        /// Registers default texts under the keys listed here; the placeholders {0}, {1} and so on
        /// are filled by string.Format or the event log from the arguments passed with the key,
        /// e.g. Project.FatalXMLReaderError receives the controller's root element name and the
        /// reader position text.
        /// </summary>
        private void AddSystemTexts()
        {
            LSC.SysConti.AddSystemText("Project.Caption", "Projektverwaltung");
            LSC.SysConti.AddSystemText("Project.NotRegistered", "Das Projekt {0} ist nicht registriert! Schluessel {1} in der Registry kann nicht geoeffnet werden.");
            LSC.SysConti.AddSystemText("Project.PathNotInRegistered", "Der Pfad fuer Projekt {0} ist nicht registriert!");
            LSC.SysConti.AddSystemText("Project.InvalidProjectFile", "Projektdatei {0} ist kein gueltiges Format! Fehler beim Suchen nach Schluessel MelveLorProjectFile");
            LSC.SysConti.AddSystemText("Project.ProjectFileNotFound", "Die Projektdatei {0} wurde nicht gefunden!");
            LSC.SysConti.AddSystemText("Project.ProjectFileException", "Das Oeffnen der Projektdatei {0} hat folgenden Ausnahmefehler ausgeloest : {1}");
            LSC.SysConti.AddSystemText("Project.FatalXMLReaderError", "Der XML Reader wurde vom System {0} nicht korrekt zurueckgegeben! {1}");
            LSC.SysConti.AddSystemText("Project.ReaderExc", "Beim Einlesen der Projektdatei wurde ein Ausnahmefehler ausgeloest! Meldung : {0}");
            LSC.SysConti.AddSystemText("Project.InitProject", "Projekt {0} wird gestartet! Projektdatei: {1}");
            LSC.SysConti.AddSystemText("Project.SucceededInitReady", "Projektinitialisierung erfolgreich!");
            LSC.SysConti.AddSystemText("Project.FailedInitReady", "Projektinitialisierung fehlgeschlagen!");
            // {5:F0} formats the sixth argument with no decimal places.
            LSC.SysConti.AddSystemText("Project.MemoryReport", "Speicher Report\r\nGlobal: Max. Progr.: {0} kB, Prozent belegt: {1} %\r\nApplikation: Max. gesamt: {2} kB, verwendet: {3} kB, frei: {4} kB, verwaltet: {5:F0} kB\r\nInfo in Eintraegen: (A:frei in kB M:verwaltet in kB)");
            LSC.SysConti.AddSystemText("Project.LogSuccess", "Erfolg");
            LSC.SysConti.AddSystemText("Project.LogInformational", "Info");
            LSC.SysConti.AddSystemText("Project.LogWarning", "Warnung");
            LSC.SysConti.AddSystemText("Project.LogError", "Fehler");
            LSC.SysConti.AddSystemText("Project.LogFatal", "Fatal");
            LSC.SysConti.AddSystemText("Project.ErrorsWhileProjectStartup", "Beim Starten des Projekts sind Fehler protokolliert worden!\r\nLog - Datei ansehen?");
            LSC.SysConti.AddSystemText("Project.ShutdownRequest", "Beenden der Applikation angefordert!");
            LSC.SysConti.AddSystemText("Project.StartupFailed", "Starten der Applikation fehlgeschlagen!");
            LSC.SysConti.AddSystemText("Project.LogfileError", "Schreiben der Logdatei {0} fehlgeschlagen! Ist die Datei noch offen? Fehlermeldung : {1}");
            LSC.SysConti.AddSystemText("Project.IsDemo", "Es wurde keine Lizenz gefunden! Das Programm laeuft eine Stunde als Demo!");
            LSC.SysConti.AddSystemText("Project.DongleRemoved", "Der Dongle ist nicht mehr angeschlossen! Das Programm wird jetzt beendet!");
            LSC.SysConti.AddSystemText("Project.IsSmart", "MelveLor Smart Entwicklungslizenz!\r\nNach einer Laufzeit von 4 Stunden wird das Programm automatisch beendet!");
            LSC.SysConti.AddSystemText("Project.RuntimeExpired", "Begrenzte Laufzeit erreicht! Das Programm wird beendet!");
            LSC.SysConti.AddSystemText("Project.ShutdownWin", "Herunterfahren von Windows angefordert! Neu starten : {0}! Ohne Speichern herunterfahren : {1}");
            LSC.SysConti.AddSystemText("Project.EnterSaveState", "USV uebernimmt Spannungsversorgung! Das System sichert alle temporaeren Daten!");
            LSC.SysConti.AddSystemText("Project.Exception", "In der Projektverwaltung ist eine Exception aufgetreten!\r\nFunktion: {0} Beschreibung: {1}");
            LSC.SysConti.AddSystemText("Services.Exception", "In den allgemeinen Diensten ist eine Exception aufgetreten!\r\nFunktion: {0} Beschreibung: {1}");
            LSC.SysConti.AddSystemText("OPCClient.MissingDll", "Die Datei '{0}' fehlt im OPC Client oder hat eine falsche Version.\r\nDiese Dll wird normalerweise vom Entwicklungssystem auf das Laufzeitsystem\r\nkopiert (CE) oder ist vorinstalliert (eXP)\r\nKeine OPC Kommunikation moeglich!");
            LSC.SysConti.AddSystemText("OPCClient.Exception", "Im OPC Client ist eine Exception aufgetreten!\r\nFunktion: {0} Beschreibung: {1}");
            LSC.SysConti.AddSystemText("Project.Started", "System gestartet!");
            LSC.SysConti.AddSystemText("Project.Stopped", "System beendet!");
            LSC.SysConti.AddSystemText("Project.MissingDll", "Die Datei '{0}' fehlt im Laufzeitsystem oder hat eine falsche Version.\r\nDiese Dll wird normalerweise vom Entwicklungssystem auf das Laufzeitsystem\r\nkopiert (CE) oder ist vorinstalliert (eXP)\r\nDas Starten des Projektes ist nicht moeglich!");

            LSC.SysConti.AddSystemText("Forms.Caption", "Formularverwaltung und Steuerelemente");
        }

        /// <summary>
        /// Logbook category shared by LogProjectStart and LogProjectStop.
        /// </summary>
        const string LOGGING_PROJECT = "Project";

        /// <summary>
        /// Logs a Start event only if the logbook has it active, checked first so the parameters
        /// are not built for nothing; parameter 1 is the project name and parameter 2 the success
        /// flag.
        /// </summary>
        internal void LogProjectStart(string strProject, bool bSuccess)
        {
            if (!LGC.SysConti.IsActiveEvent(LOGGING_PROJECT, "Start"))
                return;
            MelveLor.Logbook.LoggingParameter[] lParams = new MelveLor.Logbook.LoggingParameter[2];
            lParams[0] = new MelveLor.Logbook.LoggingParameter(1, strProject);
            lParams[1] = new MelveLor.Logbook.LoggingParameter(2, bSuccess);

            LGC.SysConti.Log(LOGGING_PROJECT, "Start", lParams);
        }
        /// <summary>
        /// Same pattern as LogProjectStart, with the project name as the only parameter, number 1.
        /// </summary>
        internal void LogProjectStop(string strProject)
        {
            if (!LGC.SysConti.IsActiveEvent(LOGGING_PROJECT, "Stop"))
                return;
            MelveLor.Logbook.LoggingParameter[] lParams = new MelveLor.Logbook.LoggingParameter[1];
            lParams[0] = new MelveLor.Logbook.LoggingParameter(1, strProject);
            LGC.SysConti.Log(LOGGING_PROJECT, "Stop", lParams);
        }

    }
}
