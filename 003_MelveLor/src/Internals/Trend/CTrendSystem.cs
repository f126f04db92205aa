/*
 * Holds the single trend-recording system. It reads archive definitions from project XML into a
 * table keyed by archive name, and once started it drives sampling from a Windows Forms timer.
 * Init must run before Start: Init sets the language manager that Start registers with, and it
 * fills the archive table that Start, the timer tick, EnterSaveState and Stop all walk. If any
 * archive records to HD, Start points HDStorage at DBPath and creates the tables before any
 * archive connects. Stop undoes Start in turn: it halts and disposes the timer, unhooks the
 * language handler, disconnects every archive and cancels the storage worker thread.
 */
using System;
using System.Windows.Forms;	//for Timer (in trend system)
using System.Xml;

using MelveLor.Internals.XML;
using MelveLor.Internals.Project;
using MelveLor.Internals.LanguageSwitching;
using System.Collections;

namespace MelveLor.Internals.Trend
{
	/// <summary>
	/// Main Trend System object
	/// </summary>
	internal class CTrendSystem
	{
        /// <summary>
        /// Private, so the only instance comes from GlobalInstance. It creates the timer without
        /// enabling it and registers the trend message texts with the language system at
        /// construction.
        /// </summary>
        private CTrendSystem()
        {
            m_Timer = new Timer();
            AddSystemTexts();
        }

        //use singleton pattern for trend system
        private static CTrendSystem	m_TrendSystem = null;
        /// <summary>
        /// A separate flag records that the instance exists, so GlobalInstance builds it only on
        /// first access.
        /// </summary>
        private static bool m_bHasInstance = false;

        internal static CTrendSystem GlobalInstance
        {
            get
            {
                // Lazy creation: the first access constructs the system, which also registers its
                // texts, and every later access returns that same object.
                if (!m_bHasInstance)
                {
                    m_TrendSystem = new CTrendSystem();
                    m_bHasInstance = true;
                }
                return m_TrendSystem;
            }
        }

        /// <summary>
        /// Assigned in Init only after the empty-element check. Start and Stop add and remove the
        /// language handler on it, so it is still null if Init returned early.
        /// </summary>
        private LanguageSwitchingManager m_LanguageSwitch;
        private Timer m_Timer;
        /// <summary>
        /// Tick count of the previous sampling pass. The timer handler subtracts it from the
        /// current tick count to get the elapsed milliseconds it passes to asynchronous archives.
        /// </summary>
        private int m_nTrendTickCounter;
        /// <summary>
        /// Timer interval in milliseconds. It is 100 unless the Settings element gives
        /// SystemCycleTime, and it is applied to the timer in Start.
        /// </summary>
        private int m_nSystemCycleTime = 100;
        /// <summary>
        /// Default path with a #ProjectDir# placeholder, which the DBPath getter resolves on first
        /// read.
        /// </summary>
        private string m_strDBPath = @"#ProjectDir#\Trends";
        /// <summary>
        /// Set in Start as soon as one archive records to HD. It decides whether HDStorage is given
        /// a path and tables.
        /// </summary>
        private bool m_bWithSQL;
        //the hashtable to hold all archive definitions
        private Hashtable m_Archives = new Hashtable();
        
        
        /// <summary>
        /// Returns false for an empty trend element, leaving the archive table empty and the
        /// language manager unset. A TypeLoadException is logged only as a warning under
        /// Trend.MissingSQLException and still returns true, so loading goes on without SQL
        /// support. Any other exception is logged as an error and returns false.
        /// </summary>
        internal bool Init(XmlTextReader xmlReader)
		{
			try
			{
				if (xmlReader.IsEmptyElement)
				{
					return false;
				}

				m_LanguageSwitch = LSC.SysConti;
				ReadDefinitions(xmlReader);
				return true;
			}
			catch (Exception myException)
			{
				if (myException is System.TypeLoadException)
				{
					Tools.EventLog.Log(EventSource.Trend, EventCategory.Warning, "Trend.MissingSQLException", myException.Message);
					return true;
				}
				Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.ProjectException", myException, myException.Message);
				return false;
			}
		}

		
		//Private methods
		private void ReadDefinitions(XmlTextReader xmlReader)
		{
			// Keeps the starting depth so the loop ends as soon as the reader moves back out of
			// the trend element's subtree.
			int nDepth = xmlReader.Depth;
			while (xmlReader.Read() && xmlReader.Depth > nDepth)
			{

				// Only Settings and Archives are acted on; other names are passed over. Meeting an
				// ArchiveSystem node ends reading at once, even while still inside the subtree.
				switch (xmlReader.Name)
				{
					case "Settings":	ReadConfig(xmlReader);			break;
					case "Archives":	ReadArchives(xmlReader);		break;
					case "ArchiveSystem":
						return;	//Ende vom Trendsystem gefunden
				}

			}	//while() Ende
		}
		
		private void ReadConfig(XmlTextReader xmlReader)
		{
			// Both attributes fall back to the same defaults as the field initializers. DBPath is
			// assigned through its setter, so a given path is normalized there.
			m_nSystemCycleTime = XMLTools.ReadIntAttribute(xmlReader, "SystemCycleTime", 100);
			DBPath = XMLTools.ReadStringAttribute(xmlReader, "DBPath", @"#ProjectDir#\Trends");
		}

		private void ReadArchives(XmlTextReader xmlReader)
		{
			// A self-closing Archives element with no attributes has no children, so there is
			// nothing to read.
			if (xmlReader.IsEmptyElement && !xmlReader.HasAttributes) return;

			int nDepth = xmlReader.Depth;
			// Stops when the reader leaves the subtree or reaches the closing Archives tag,
			// whichever comes first.
			while (xmlReader.Read() && xmlReader.Depth > nDepth && !(xmlReader.Name == "Archives" && xmlReader.NodeType == XmlNodeType.EndElement))
			{
				if (xmlReader.Name == "Archive" && xmlReader.HasAttributes)
				{	
					//create a trend def from xml
					if (!XMLTools.ReadBoolAttribute(xmlReader, "On", true))
					{
						// An archive with On set to false is skipped as a whole subtree. On
						// defaults to true, so an archive without the attribute is loaded.
						XMLTools.SkipXMLTree(xmlReader);
					}
					else 
					{
						CArchiveDefinition myArchive = new CArchiveDefinition(xmlReader);
						// For a duplicate name the first definition wins. A later one is still
						// constructed from the XML, which consumes its elements, and is then
						// dropped.
						if (!m_Archives.Contains(myArchive.Name))			//if not already existing
							m_Archives.Add(myArchive.Name, myArchive);		//put it in the hashtable
					}
				}
			}

		}

		/// <summary>
		/// Gets the system cycle time.
		/// </summary>
		/// <value>The system cycle.</value>
		internal int SystemCycle
		{
			get
			{
				return m_nSystemCycleTime;
			}
		}

		/// <summary>
		/// Gets the DB path.
		/// </summary>
		/// <value>The DB path.</value>
		internal string DBPath
		{
			get
			{
				// A path starting with # is resolved through FileTools.EnsurePath on first read
				// and cached in the field, so later reads skip the call. For example, the default
				// #ProjectDir#\Trends is resolved once.
				if (m_strDBPath.StartsWith("#")) m_strDBPath = FileTools.EnsurePath(m_strDBPath);
				return m_strDBPath;
			}
			set
			{
				// Null or empty clears the path. A value that differs from the stored one is
				// normalized before it is stored, and an equal value leaves the field unchanged.
				if (value == null || value.Length == 0)
				{
					m_strDBPath = "";
				}
				else if (value != null && value.Length != 0 && m_strDBPath != value)
					m_strDBPath = FileTools.EnsurePath(value);
			}
		}

		/// <summary>
		/// Gets the archives.
		/// </summary>
		/// <param name="InternalArchives">The internal archives.</param>
		/// <returns></returns>
		internal int GetArchives(out CArchiveDefinition[] InternalArchives)
		{
			// With no archives the out array is null, not empty, so callers must check the
			// returned count before indexing it.
			if (m_Archives.Count <= 0)
			{
				InternalArchives = null;
				return 0;
			}

			//create an array of archive definitions big enough to hold all the archive definitions
			InternalArchives = new CArchiveDefinition[m_Archives.Count];

			//copy all the archives to the new array of archive definitions and output it
			int i = 0;
			// Hashtable enumeration order is not defined, so the array order need not follow the
			// order of the XML.
			foreach (CArchiveDefinition archive in m_Archives.Values)
			{
				InternalArchives[i++] = archive;
			}

			return m_Archives.Count;
		}

		/// <summary>
		/// Finds the archive.
		/// </summary>
		/// <param name="strName">Name of the STR.</param>
		/// <returns></returns>
		internal CArchiveDefinition FindArchive(string strName)
		{
			// The Hashtable indexer gives null for an unknown name, so a missing archive comes
			// back as null rather than as an exception.
			return (CArchiveDefinition)m_Archives[strName];
		}

		/// <summary>
		/// Initialize the trend system
		/// </summary>
		/// <returns></returns>
		internal bool Start()
		{
			//Start system worker thread
			BSC.Storage.StartWorkerThread();

			//Change language...
			LanguageChangeHandler(null);

			//Register Language change handler
			m_LanguageSwitch.InternalLanguageChange +=new LanguageSwitchingManager.LanguageChangeHandler(LanguageChangeHandler);

			CArchiveDefinition myArchive;

		
			//Check, if there is a SQL archive...
			foreach (CArchiveDefinition archive in m_Archives.Values)
			{
				myArchive = archive;
				// One HD archive is enough to need the database, so the search stops at the first
				// one found.
				if (myArchive.RecordLocation == RecordLocations.HD)
				{
					m_bWithSQL = true;
					break;
				}
			}

			if (m_bWithSQL)
			{
				// The storage path is set before the tables are created, and both happen before
				// any archive connects in the loop below.
				HDStorage.DBPath = DBPath;
				HDStorage.CreateTables(@"(local)", true);
			}

			//Connect all archives
			foreach (CArchiveDefinition archive in m_Archives.Values)
			{
				myArchive = archive;
				myArchive.Connect();
			}

			//Start trend sampling timer...
			m_nTrendTickCounter = Environment.TickCount;
			// The tick baseline is taken just before the timer is enabled, so the first
			// asynchronous sample gets about one cycle of elapsed time.
			m_Timer.Interval = m_nSystemCycleTime;
			m_Timer.Tick += new EventHandler(TrendSampleTimer);
			m_Timer.Enabled = true;

			return true;
		}

		/// <summary>
		/// Enters the save state.
		/// </summary>
		internal void EnterSaveState()
		{
			// Flushes each archive cache synchronously, but only when the power-failure
			// configuration asks for the archive cache to be saved; otherwise it does nothing.
			PowerFailureConfig myCfg = SC.SysConti.SystemConfig.PowerFailure;
			if (myCfg.SaveArchiveCache)
			{
				foreach (CArchiveDefinition myArchive in m_Archives.Values)
				{
					myArchive.SyncFlushCache();
				}
			}
		}

		/// <summary>
		/// Stop the Trend System
		/// </summary>
		/// <returns></returns>
		internal bool Stop()
		{
			//Stop sampling timer
			m_Timer.Enabled = false;
			// Unhooking before Dispose leaves no handler attached; after this the timer field is
			// null.
			m_Timer.Tick -= new EventHandler(TrendSampleTimer);
			m_Timer.Dispose();
			m_Timer = null;

			//DeRegister Language change handler
			m_LanguageSwitch.InternalLanguageChange -=new LanguageSwitchingManager.LanguageChangeHandler(LanguageChangeHandler);

			//Disonnect all archives
			foreach (CArchiveDefinition myArchive in m_Archives.Values)
			{
				myArchive.Disconnect();
			}

			//Stop worker thread
			BSC.Storage.CancelThread();

			return true;
		}

		
		//private methods
		/// <summary>
		/// Trend sample timer event handler
		/// </summary>
		/// <param name="myObject"></param>
		/// <param name="myEventArgs"></param>
		private void TrendSampleTimer(object myObject, EventArgs myEventArgs)
		{
			// Both timestamps are read once per tick, so every archive in this pass records the
			// same time. For example, a previous count of 5000 and a current count of 5103 give
			// asynchronous archives an elapsed value of 103; int subtraction in the default
			// unchecked context keeps this right when TickCount wraps.
			int nNow = Environment.TickCount;
			DateTime myDateTime = TimeTools.Now;

			//..and tell each archive to sample...
			foreach (CArchiveDefinition myArchive in m_Archives.Values)
			{
				//..first see, if we need to create a new file while logging for speed reasons..
				myArchive.CheckForNewFile();

                // Asynchronous archives get the elapsed milliseconds. Archives in Internal,
                // SaveManually or Viewer mode are not recorded from the timer, and every other
                // mode is passed the value 1 on each tick.
                if (myArchive.SampleMode == RealSampleModes.Asynchron) myArchive.Record(nNow - m_nTrendTickCounter, myDateTime);

                else if (myArchive.SampleMode != RealSampleModes.Internal &&
                    myArchive.SampleMode != RealSampleModes.SaveManually &&
                    myArchive.SampleMode != RealSampleModes.Viewer)
                    myArchive.Record(1, myDateTime);
			}

			// Moving the baseline after the loop makes the next tick measure its elapsed time from
			// this one.
			m_nTrendTickCounter = nNow;
		}

		/// <summary>
		/// Passes a language change on to every archive. The arguments are not read, which lets
		/// Start call it with null to apply the current language once.
		/// </summary>
		private void LanguageChangeHandler(LanguageSwitchingManager.LanguageChangeEventArgs args)
		{
			foreach (CArchiveDefinition archivedef in m_Archives.Values)
			{
				archivedef.LanguageChanged();
			}
		}

		private void AddSystemTexts()
		{
			// Each text is registered under a key, and its numbered placeholders are filled in by
			// the log calls that use that key, as Init does with Trend.ProjectException.
			LSC.SysConti.AddSystemText("Trend.Caption", "Trend Aufzeichnungssystem");
			//*****User exceptions...*****/
			LSC.SysConti.AddSystemText("Trend.NoTrendVar", "Keine Aufzeichnungsvariable bei Trend {0} angegeben!");
				LSC.SysConti.AddSystemText("Trend.TrendExc", "Exception bei Trend {0}! Meldung: {1}");
				LSC.SysConti.AddSystemText("Trend.UnknownMaxVar", "Maximum-Variable {0} von Trend {1} unbekannt!");
				LSC.SysConti.AddSystemText("Trend.UnknownMinVar", "Minimum-Variable {0} von Trend {1} unbekannt!");
				LSC.SysConti.AddSystemText("Trend.UnknownSurMaxVar", "Ersatz-Maximum-Variable {0} von Trend {1} unbekannt!");
				LSC.SysConti.AddSystemText("Trend.UnknownSurMinVar", "Ersatz-Minimum-Variable {0} von Trend {1} unbekannt!");
				LSC.SysConti.AddSystemText("Trend.UnknownHystVar", "Hysterese-Variable {0} von Trend {1} unbekannt!");
				LSC.SysConti.AddSystemText("Trend.UnknownErrorVar", "Fehler-Ersatz-Variable {0} von Trend {1} unbekannt!");
				LSC.SysConti.AddSystemText("Trend.UnknownRecordVar", "Aufzeichnungsvariable {0} von Trend {1} unbekannt!");
				LSC.SysConti.AddSystemText("Trend.NoTriggerVar", "Triggervariable von Trend {0} nicht angegeben, SampleMode ist jedoch TRIGGER!");
			LSC.SysConti.AddSystemText("Trend.ArchiveExc", "Exception bei Archiv {0}! Meldung: {1}");
				LSC.SysConti.AddSystemText("Trend.UnknownTriggerVar", "Triggervariable {0} von Archiv {1} unbekannt!");
				LSC.SysConti.AddSystemText("Trend.UnknownSwapVar", "Auslagerungsvariable {0} von Archiv {1} unbekannt!");
				LSC.SysConti.AddSystemText("Trend.UnknownStartStopVar", "Start-Stop-Variable {0} von Archiv {1} unbekannt!");
				LSC.SysConti.AddSystemText("Trend.UnknownResetVar", "Reset-Variable {0} von Archiv {1} unbekannt!");
				LSC.SysConti.AddSystemText("Trend.ConnectFailed", "Verbindungsaufbau zu Datenbank fehlgeschlagen! Speichern nicht moeglich!");
				LSC.SysConti.AddSystemText("Trend.ConnectException", "Verbindungsaufbau zu Datenbank fehlgeschlagen! Speichern nicht moeglich! Fehlermeldung: {0}");
				LSC.SysConti.AddSystemText("Trend.CommandException", "SQL Command Ausnahme! Fehlermeldung: {0}");
				LSC.SysConti.AddSystemText("Trend.ScalarException", "SQL Scalar Ausnahme! Fehlermeldung: {0}");
				LSC.SysConti.AddSystemText("Trend.ReaderException", "SQL Reader Ausnahme! Fehlermeldung: {0}");

				LSC.SysConti.AddSystemText("Trend.SamplesDeleted", "Dateigroessenueberwachung: Aus dem Archiv {0} wurden {1} Eintraege geloescht!");
				LSC.SysConti.AddSystemText("Trend.FilesDeleted", "Dateigroessenueberwachung: Aus dem Archiv {0} wurden {1} Dateien geloescht!");

			LSC.SysConti.AddSystemText("Trend.Exception", "Im Trendsystem ist eine Exception aufgetreten!\r\nFunktion: {0} Beschreibung: {1}");
			LSC.SysConti.AddSystemText("Trend.ProjectException", "Beim Einlesen und Initialisieren der Trenddefinitionen ist ein Ausnahmefehler ausgeloest worden.\r\nBeschreibung: {0}");
			LSC.SysConti.AddSystemText("Trend.MissingSQLException", "Fehlende SQL Unterstuetzung für Trendaufzeichnung auf dem Zielsystem.\r\nBeschreibung: {0}");
			LSC.SysConti.AddSystemText("Trend.BinStorageException", "Ausnahmefehler in binaerer Trendaufzeichnung! Funktion: {0}\r\nBeschreibung: {1}");
			LSC.SysConti.AddSystemText("Trend.TrendFileDeleted", "Trenddatei {0} wurde nicht gefunden (geloescht?) und neu angelegt! Achtung Datenverlust!");
			LSC.SysConti.AddSystemText("Trend.TrendFileCreationFailed", "Trenddatei {0} konnte nicht angelegt werden! Keine Aufzeichung moeglich!");
			LSC.SysConti.AddSystemText("Trend.DeleteHistoricalFileFailed", "Historische Trenddatei {0} konnte geloescht werden!\r\nBeschreibung: {1}");

			LSC.SysConti.AddSystemText("Trend.CopyPathError", "Der Kopierpfad {0} fuer Archiv {1} ist nicht verfuegbar!\r\nBeschreibung: {2}");
			LSC.SysConti.AddSystemText("Trend.CopyPathCreationError", "Der Kopierpfad {0} fuer Archiv {1} konnte nicht angelegt werden.");

			LSC.SysConti.AddSystemText("Trend.JobListLimit", "Die Auftragsliste für das Trendsystem ist übergelaufen.");

			//Texts needed for SQLStorage/HDStorage class
			LSC.SysConti.AddSystemText("TrendStorage.DeleteOldestFile.FileDoesNotExist", "Älteste Trenddatei {0} ist nicht vorhanden!");
			LSC.SysConti.AddSystemText("TrendStorage.FinalizeDataFile.FileDeleted", "Die Trenddatei {0} hat keine Einträge und wurde gelöscht!");
		}
	}
}
