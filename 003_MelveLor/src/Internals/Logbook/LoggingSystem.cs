/*
 * Coordinates the logbook: it owns the table of LogCatDef categories, the HistoricalStorageManager
 * that writes files, and an optional trigger variable that forces a file change.
 * StartLoggingSystem sets the active flag, starts the storage worker, builds the file index, opens
 * the current file, starts the watch timer and connects the trigger; StopLoggingSystem detaches
 * and cancels again. Log and MultiLog run each entry through CheckEntry, while SaveAlarm stores
 * alarms without it; each passes an InternalLogEntry to Storage.SaveLoggingEntry and turns
 * exceptions into LogResult.Failed. The category queries and switches do nothing or return empty
 * while the system is inactive.
 */
using System;
using System.Collections;

using MelveLor.Internals;
using MelveLor.Internals.XML;
using MelveLor.Internals.Alarm;
using MelveLor.Internals.Logbook;

using static MelveLor.Tools;

using MelveLor.Internals.DataAccess;
using DACDI = MelveLor.Internals.DataAccess.DAC;

using MelveLor.DataAccess;
using MelveLor.Logbook;

using MelveLor.Internals.UserManagement;
using UMAC = MelveLor.Internals.UserManagement.UMC;

using MelveLor.Internals.LanguageSwitching;
using LSAC = MelveLor.Internals.LanguageSwitching.LSC;

namespace MelveLor.Internals.Logbook
{
    /// <summary>
    /// Shared through LGC.SysConti; the constructor only registers default texts for the logging
    /// message keys, so the category table starts empty.
    /// </summary>
    internal class LoggingSystem
    {
        // Trigger
        private string m_strFileParams = null;
        /// <summary>
        /// Name of the data item whose non-zero value starts a file change; it is used only in
        /// ByTrigger mode.
        /// </summary>
        private string m_strNewFileTrigger = "";
        private int    m_nMaxEntriesPerFile = 0;

        /// <summary>
        /// Created by ConnectTrigger and cleared by DisconnectTrigger; null means no trigger is
        /// connected.
        /// </summary>
        private StateItem m_trigger = null;

        private string m_strFileName = "";
        private bool m_bStorePossibleFilters = true;

        /// <summary>
        /// Maps category name to LogCatDef. Lookups cast with 'as', so an unknown name gives null
        /// rather than an exception, while a null name makes the Hashtable throw
        /// ArgumentNullException.
        /// </summary>
        private Hashtable m_cats = new Hashtable();

        /// <summary>
        /// Set by StartLoggingSystem and cleared by StopLoggingSystem; the entry, query and switch
        /// methods check it before touching the categories.
        /// </summary>
        private bool m_bIsActive = false;
        private HistoricalStorageManager m_store = new HistoricalStorageManager();

      //--------------------------------------------------------
		
		internal LoggingSystem()
		{
            // Registering the texts here gives the error keys used by ConnectTrigger and the Log
            // methods their defaults as soon as LGC.SysConti is first read.
            AddSystemTexts();
		}

      //-------------- Attribute -------------------------------
        //--- Dateiwechsel bei Triggersignal
        internal string NewFileTrigger
        {
            get { return m_strNewFileTrigger; }
            set { m_strNewFileTrigger = value;}
        }

        internal int MaxEntriesPerFile
        {
            get { return m_nMaxEntriesPerFile;}
            set { m_nMaxEntriesPerFile = value;}
        }

        //----------------------------------------------
        // Dateiwechsel bei Triggersignal
        internal bool ConnectTrigger()
        {
            // nur wenn bei Trigger aktiviert, verbinden
            if (LGC.SysConti.Storage.FileChangeMode != FileChangeModes.ByTrigger)
                return true;

            // sonst sicherstellen dass die Attribute Triggervariable und Dateiname ausgefüllt sind
            if (string.IsNullOrEmpty(NewFileTrigger))
            {
                // Failures are written to the event log and returned as false; StartLoggingSystem
                // ignores this result, so logging still starts without a trigger.
                EventLog.Log(EventSource.Logging, EventCategory.Error, "Logging.NoTriggerVariable");
                return false;
            }

            // Required because in trigger mode FormatLoggingFileName builds the new file title
            // from this name.
            if (string.IsNullOrEmpty(LGC.SysConti.FileName))
            {
                EventLog.Log(EventSource.Logging, EventCategory.Error, "Logging.NoFileName");
                return false;
            }

            // die Triggervariable ermitteln
            ItemAssignment assign;
            // The variable is resolved by name through the data access system, and its assignment
            // is passed on to the StateItem.
            DataItem di = DACDI.SysConti.GetItem(NewFileTrigger, out assign);
            if (di == null)
            {
                EventLog.Log(EventSource.Logging, EventCategory.Error, "Logging.UnknownTriggerVariable", NewFileTrigger);
                return false;
            }

            // Trigger verbinden
            m_trigger = new StateItem(di, assign);
            m_trigger.Change += new StateChangeHandler(m_trigger_Change);
            m_trigger.Attach();

            return true;
        }

        /// <summary>
        /// Any non-zero value starts a file change; zero is ignored, and this also covers the reset
        /// that OnNewFile writes.
        /// </summary>
        private void m_trigger_Change(object sender, StateChangeEventArgs e)
        {
            // nur bei 1 neuen Dateiwechsel einleiten
            if (e.Value != 0)
                Storage.EngageNewFile();
        }

        /// <summary>
        /// Returns true when the mode is not ByTrigger or nothing is connected, and false after
        /// detaching a connected trigger.
        /// </summary>
        internal bool DisconnectTrigger()
        {
            // nur wenn bei Trigger aktiviert, verbunden
            if (LGC.SysConti.Storage.FileChangeMode != FileChangeModes.ByTrigger)
                return true;

            if (m_trigger == null)
                return true;

            //Trigger trennen
            m_trigger.Detach();
            m_trigger.Change -= new StateChangeHandler(m_trigger_Change);
            m_trigger = null;

            return false;
        }

        /// <summary>
        /// Resets the trigger variable to 0 after a file change, written with ChangeSources.System.
        /// The zero does not start another change, because m_trigger_Change ignores it, and nothing
        /// is written outside ByTrigger mode or while the trigger is detached.
        /// </summary>
        internal void OnNewFile(bool bFileCreated)
        {
            // Aufgabe alten Triggers
            if (LGC.SysConti.Storage.FileChangeMode != FileChangeModes.ByTrigger)
                return;

            if (m_trigger == null || !m_trigger.IsAttached)
                return;

            // Trigger wird sofort abgetastet. Durch den zusätzlichen Task soll der erste Wert des neuen Triggers gespeichert werden
            m_trigger.WriteValue(0, ChangeSources.System);
        }

        //----------------------------------------------
        internal string Filepath
        {
            // The path is held by the storage manager; this property only filters out null or
            // empty values before passing it on.
            get { return Storage.BasePath; }
            set 
            {
                // ungültiger Pfadname, ignorieren
                if (string.IsNullOrEmpty(value))
                    return;

                Storage.BasePath = value; 
            }
        }

        /// <summary>
        /// Unlike the Filepath setter, the new path is queued as a LoggingJob on the storage rather
        /// than set directly, and an empty path is not filtered here.
        /// </summary>
        internal void SetFilePath(string strPath)
        {
            LoggingJob lj = new LoggingJob(LoggingJobTypes.SetFilePath);
            lj.FilePath = strPath;
            LGC.SysConti.Storage.AddJob(lj);
        }

        /// <summary>
        /// Null or empty is stored as an empty string, which FormatLoggingFileName treats as having
        /// no configured name and falls back to a time stamp.
        /// </summary>
        internal string FileName
        {
            get { return m_strFileName; }
            set 
            {
                // kein Name
                if (value == null || value.Length == 0)
                    m_strFileName = "";
                else if (value != null && value.Length != 0)
                {
                    if (m_strFileName != value)
                        m_strFileName = value;
                }
            }
        }

        /// <summary>
        /// Passed along with FileName to LNGStringFormatter.FormatLocalizedText when a configured
        /// file title is built.
        /// </summary>
        internal string FileParams
        {
            get { return m_strFileParams; }
            set { m_strFileParams = value; }
        }


        internal bool StorePossibleFilters
        {
            get { return m_bStorePossibleFilters; }
            set { m_bStorePossibleFilters = value;}
        }

        internal Hashtable Categories
        {
            get { return m_cats;}
        }

        /// <summary>
        /// Reading returns the title of the index's current file. Writing starts a new file only in
        /// ByInterface mode and is ignored in every other mode.
        /// </summary>
        internal string CurrentFile
        {
            get 
            {
                return Storage.Index.CurrentFile.FileTitle;
            }
            set 
            {
                if (Storage.FileChangeMode == FileChangeModes.ByInterface)
                {
                    // Only the title is passed on, so any directory or extension in the value is
                    // dropped.
                    string strTitle = Storage.FileNameManager.GetFileTitle(value);
                    StartNewFile(strTitle);
                }
                
            }
        }

        /// <summary>
        /// Returns true regardless of what Storage.AsyncStartFile later achieves.
        /// </summary>
        internal bool StartNewFile(string strFile)
        {
            // die Historyfiles werden von ByInterface nicht erlaubt! 
            //  daher auf alle Fälle gleich einen Namen ohne Extension erstellen!!
            string strTitle = Storage.FileNameManager.GetFileTitle(strFile);

            // nun asynchron anlegen
            // directory etc. wird dabei automatisch auch angelegt
            Storage.AsyncStartFile(strTitle, false);
            return true;
        }

        /// <summary>
        /// Fills les with a copy of each event of the category and returns the count; an inactive
        /// system, an unknown category or a category without events gives 0 and a null array.
        /// </summary>
        internal int GetEvents(string strCategory, out LoggingEvent[] les)
        {
            les = null;

            if (!SystemIsActive)
                return 0;

            LogCatDef lcd = Categories[strCategory] as LogCatDef;

            // unbekannte Kategorie
            if (lcd == null)
                return 0;

            int nCnt = lcd.Events.Count;
	        if (nCnt > 0)
	        {
                les = new LoggingEvent[nCnt];
		        int i = 0;

                // i follows the Hashtable enumeration, so the array order is the table's order,
                // not the order in which events were added.
                foreach(LogEventDef led in lcd.Events.Values)
			        led.CopyToExternal(out les[i++]);
			
                return nCnt;
	        }

	        return 0;
        }

        /// <summary>
        /// Same pattern for the categories themselves: an inactive system or an empty table gives 0
        /// and a null array.
        /// </summary>
        internal int GetCategories(out LoggingCategory[] lcs)
        {
            lcs = null;

            if (!SystemIsActive)
                return 0;

            int nCnt = Categories.Count;
            if (nCnt > 0)
	        {
                lcs = new LoggingCategory[nCnt];
		        int i = 0;

                foreach(LogCatDef lcd in Categories.Values)
			        lcd.CopyToExternal(out lcs[i++]);

                return nCnt;
	        }

	        return 0;
        }

        /// <summary>
        /// Unknown event names are skipped, and the category's own Enabled flag is left untouched.
        /// </summary>
        internal void StartStopLog(bool start, string categoryName, string[] eventNames)
        {
            if (!SystemIsActive)
                return;

            LogCatDef lcd = Categories[categoryName] as LogCatDef;

            // unbekannte Kategorie
            if (lcd == null)
                return;

	        foreach(string strEvent in eventNames)
	        {
                LogEventDef led = lcd.Events[strEvent] as LogEventDef;
                if (led != null)
                    led.Enabled = start;
	        }
        }

        /// <summary>
        /// A null or empty eventName switches the whole category instead of a single event.
        /// </summary>
        internal void StartStopLog(bool start, string categoryName, string eventName)
        {
            if (!SystemIsActive)
                return;

            LogCatDef lcd = Categories[categoryName] as LogCatDef;

            // unbekannte Kategorie
            if (lcd == null)
                return;

            if (eventName == null || eventName.Length == 0)
            {
                lcd.Enabled = start;
                return;
            }

            LogEventDef led = lcd.Events[eventName] as LogEventDef;
            if (led != null)
                led.Enabled = start;
        }

        /// <summary>
        /// The result has one entry per requested name, with false for unknown events. An inactive
        /// system or an unknown category gives an empty array, and only the event flags are read,
        /// not the category's.
        /// </summary>
        internal bool[] GetLogStates(string categoryName, string[] eventNames)
        {
            if (!SystemIsActive)
                return new bool[0];

            LogCatDef lcd = Categories[categoryName] as LogCatDef;
            if (lcd == null)
                return new bool[0];

            bool[] states= new bool[eventNames.Length];
            for (int i = 0; i < eventNames.Length; i++)
            {
                LogEventDef led = lcd.Events[eventNames[i]] as LogEventDef;
                states[i] = led != null ? led.Enabled : false;
            }

            return states;
        }

        /// <summary>
        /// Works like GetLogStates for one event; the category's Enabled flag is not considered
        /// here, unlike in IsActiveEvent.
        /// </summary>
        internal bool GetLogState(string categoryName, string eventName)
        {
            if (!SystemIsActive)
                return false;
            LogCatDef lcd = Categories[categoryName] as LogCatDef;
            if (lcd == null)
                return false;
            LogEventDef led = lcd.Events[eventName] as LogEventDef;
            return led != null ? led.Enabled : false;
        }

        //----------------------------------------------

        internal void AddSystemTexts()
        {
            // Each key is registered with a German default text, and the {n} placeholders are
            // filled by the EventLog calls that use the key, e.g. 'Logging.UnknownTriggerVariable'
            // receives the trigger name.
            LSAC.SysConti.AddSystemText("Logging.Caption", "Protokollierung");

            // Errors:
            LSAC.SysConti.AddSystemText("Logging.ReaderExc", "Einlesen der Projektdatei hat einen Ausnahmefehler erzeugt. Der Reader steht bei {0} und NodeType {1} Meldung : {2}");
            LSAC.SysConti.AddSystemText("Logging.Exception", "Im Loggingsystem ist eine Exception aufgetreten!\r\nFunktion: {0} Beschreibung: {1}");
            LSAC.SysConti.AddSystemText("Logging.BinStorageException", "In der Dateiverwaltung des Logging-Systems ist eine Exception aufgetreten!\r\nFunktion: {0} Beschreibung: {1}");
            LSAC.SysConti.AddSystemText("Logging.InvalidParameter", "Ungueltiger Parameter bei Log-Eintrag:\r\nKategorie=[{0}] Ereignis=[{1}] Parameter=[{2}]");
            LSAC.SysConti.AddSystemText("Logging.FileIndexProblem", "Beim Erstellen des Dateiindex ist ein Fehler aufgetreten! Beschreibung: {0}");
            LSAC.SysConti.AddSystemText("Logging.SaveExtBinaryProblem", "Beim Speichern in der Daten-Datei ist ein Fehler aufgetreten! Beschreibung: {0}");
            LSAC.SysConti.AddSystemText("Logging.StartMarkerNotFound", "Anfangspunkt der Daten in Daten-Datei \"{0}\" nicht gefunden. Eintrag ungültig!");
            LSAC.SysConti.AddSystemText("Logging.LoadExtBinaryProblem", "Beim Lesen aus der Daten-Datei ist ein Fehler aufgetreten! Beschreibung: {0}");
            LSAC.SysConti.AddSystemText("Logging.AppException", "Die Applikation hat im Loggingsystem im Event {0} eine Exception ausgeloest!\r\nBeschreibung: {1}");

            LSAC.SysConti.AddSystemText("Logging.NoTriggerVariable", "Keine Triggervariable fuer Dateiwechsel angegeben!");
            LSAC.SysConti.AddSystemText("Logging.UnknownTriggerVariable", "Ungueltige Triggervariable fuer Dateiwechsel angegeben! Variable: {0}");
            LSAC.SysConti.AddSystemText("Logging.NoFileName", "Kein Dateiname fuer Dateiwechsel angegeben!");

            LSAC.SysConti.AddSystemText("Logging.FilterFileCorrupted", "Filter-Datei \"{0}\" ist manipuliert oder ungueltig!");
            LSAC.SysConti.AddSystemText("Logging.BasePathInvalid", "Ungueltiger Logbuch-Pfad: \"{0}\"");
        }

        //----------------------------------------------


        #region LogEntry Moethoden

        //-------------------------------------------------------------------------------------

        internal LogResult SaveAlarm(HistoricalEntry histAlarm)
        {
            try
            {
                // Alarm entries go straight to storage without CheckEntry, so the category and
                // event switches do not filter them.
                InternalLogEntry ile = new InternalLogEntry(histAlarm);

                // Ereignis asynchron abspeichern
                Storage.SaveLoggingEntry(ile);

                return LogResult.Succeeded;
            }
            catch (Exception ex)
            {
                // Any exception, including one from the storage call, is logged and returned as
                // Failed instead of reaching the caller.
                EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.Exception",
                                       ex, "LogManager.Log", ex.Message);
                return LogResult.Failed;
            }
        }

        internal LogResult Log(string categoryName, string eventName, DateTime timeStamp, LoggingParameter[] parameters)
        {
            try
            {
                // A null array becomes an empty one before validation; the overload without a time
                // stamp passes null on to CheckEntry unchanged.
                if (parameters == null)
                    parameters = new LoggingParameter[0];

                // Parameter und Ereignisname exist. ueberpruefen ?
                LogResult result;
                // CheckEntry may replace the array through ref, and the replaced array is the one
                // that gets stored.
                if (!CheckEntry(categoryName, eventName, ref parameters,out result))
                    return result;

                // DateTime.MinValue stands for the machine's current time.
                if (timeStamp == DateTime.MinValue)
                    timeStamp = TimeTools.Now;
                // The entry also records the current logging user name taken from the user
                // management system.
                InternalLogEntry ile = new InternalLogEntry(timeStamp, LoggingEntryTypes.Logbook, UMAC.SysConti.CurrentLoggingUserName, categoryName, eventName, parameters);

                // Ereignis asynchron abspeichern
                Storage.SaveLoggingEntry(ile);

                return LogResult.Succeeded;
            }
            catch (Exception ex)
            {
                EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.Exception",
                                       ex, "LogManager.Log", ex.Message);
                return LogResult.Failed;
            }
        }

        /// <summary>
        /// Always stamps TimeTools.Now and otherwise follows the same checks and storage path as
        /// the overload above.
        /// </summary>
        internal LogResult Log(string categoryName, string eventName, LoggingParameter[] parameters)
        {
            try
            {
                // Parameter und Ereignisname exist. ueberpruefen ?
                LogResult result;
                if (!CheckEntry(categoryName, eventName, ref parameters, out result))
                    return result;

                InternalLogEntry ile = new InternalLogEntry(TimeTools.Now, LoggingEntryTypes.Logbook, UMAC.SysConti.CurrentLoggingUserName, categoryName, eventName, parameters);

                // Ereignis asynchron abspeichern
                Storage.SaveLoggingEntry(ile);

                return LogResult.Succeeded;
            }
            catch (Exception ex)
            {
                EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.Exception",
                                       ex, "LogManager.Log", ex.Message);
                return LogResult.Failed;
            }
        }

        /// <summary>
        /// The arrays are read in step by index, and their length is taken from categoryNames, so a
        /// null categoryNames gives an empty result. An exception for one entry marks only that
        /// entry Failed and the loop goes on; for example, a null parameters array makes every
        /// entry fail inside the loop.
        /// </summary>
        internal LogResult[] MultiLog(string[] categoryNames, string[] eventNames, DateTime[] timeStamps, LoggingParameter[][] parameters)
        {
            int nCnt = categoryNames != null ? categoryNames.Length : 0;
            LogResult[] lResults = new LogResult[nCnt];
            try
            {
                for (int i = 0; i < nCnt; i++)
                {
                    try
                    {
                        // Parameter und Ereignisname exist. ueberpruefen ?
                        if (CheckEntry(categoryNames[i], eventNames[i], ref parameters[i], out lResults[i]))
                        {
                            // Each entry takes its own time stamp; DateTime.MinValue (or no array) stands for the current time, as in Log.
                            InternalLogEntry ile = new InternalLogEntry(timeStamps == null || timeStamps[i] == DateTime.MinValue ? TimeTools.Now : timeStamps[i], LoggingEntryTypes.Logbook, UMAC.SysConti.CurrentLoggingUserName, categoryNames[i], eventNames[i], parameters[i]);

                            // Ereignis asynchron abspeichern
                            Storage.SaveLoggingEntry(ile);
                        }
                    }
                    catch (Exception ex)
                    {
                        EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.Exception",
                                               ex, "LogManager.MultiLog in Loop", ex.Message);
                        lResults[i] = LogResult.Failed;
                    }
                }

                return lResults;
            }
            catch (Exception ex)
            {
                // Reached only if something outside the per-entry try throws; every result is then
                // set to Failed.
                EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.Exception",
                                       ex, "LogManager.MultiLog", ex.Message);

                for (int i = 0; i < nCnt; i++)
                    lResults[i] = LogResult.Failed;
                
                return lResults;
            }
        }

        /// <summary>
        /// Unlike GetLogState, both the category's and the event's Enabled flags must be set.
        /// </summary>
        internal bool IsActiveEvent(string strCategory, string strEvent)
        {
            if (!SystemIsActive)
                return false;

            LogCatDef lcd = m_cats[strCategory] as LogCatDef;
            if (lcd == null || !lcd.Enabled)
                return false;

            LogEventDef led = lcd.Events[strEvent] as LogEventDef;
            return led != null && led.Enabled;
        }

        /// <summary>
        /// Runs the same checks in the same order as CheckEntry, but without parameter validation;
        /// result names the first check that failed.
        /// </summary>
        internal bool IsActiveEvent(string strCategory, string strEvent, out LogResult result)
        {
            result = LogResult.Succeeded;
            if (!SystemIsActive)
            {
                result = LogResult.Disabled;
                return false;
            }

            LogCatDef lcd = m_cats[strCategory] as LogCatDef;
            if (lcd == null)
            {
                result = LogResult.UnknownCategory;
                return false;
            }

            if (!lcd.Enabled)
            {
                result = LogResult.Disabled;
                return false;
            }

            LogEventDef led = lcd.Events[strEvent] as LogEventDef;
            if (led == null)
            {
                result = LogResult.UnknownEvent;
                return false;
            }

            if (!led.Enabled)
            {
                result = LogResult.Disabled;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: active system, known
        /// category, enabled category, known event, enabled event, valid parameters. A disabled
        /// category with an unknown event therefore reports Disabled, not UnknownEvent.
        /// </summary>
        internal bool CheckEntry(string strCategory, string strEvent, ref LoggingParameter[] parameter, out LogResult result)
        {
            result = LogResult.Succeeded;
            if (!SystemIsActive)
            {
                result = LogResult.Disabled;
                return false;
            }

            LogCatDef lcd = m_cats[strCategory] as LogCatDef;
            if (lcd == null)
            {
                result = LogResult.UnknownCategory;
                return false;
            }

            if (!lcd.Enabled)
            {
                result = LogResult.Disabled;
                return false;
            }

            LogEventDef led = lcd.Events[strEvent] as LogEventDef;
            if (led == null)
            {
                result = LogResult.UnknownEvent;
                return false;
            }

            if (!led.Enabled)
            {
                result = LogResult.Disabled;
                return false;
            }

            // nur wenn das Ereignis Parameter aufweist, überprüfen. Sonst kann der Aufruf auch mit einem Parameterarray mit NULL oder 0 Length kommen
            //  wird z.B. ein Ereignis ohne formatiere Parameter mit einem ParameterArray der Länge 1 aufgerufen, wo das erste Element nicht NULL ist
            //  so wird der aufruf akzeptiert
            if (!led.ValidateParameters(ref parameter))
            {
                result = LogResult.InvalidParameter;
                return false;
            }

            return true;
        }

        #endregion LogEntry Moethoden

        //-------------------------------------------------------------------------------------

        internal bool SystemIsActive
        {
            get { return m_bIsActive; }
        }

	    /// <summary>
	    /// The trigger is connected last, after the index and the current file have been set up.
	    /// </summary>
	    internal bool StartLoggingSystem()
        {
            // The flag is set first, so entries logged while the storage starts up already pass
            // the SystemIsActive check.
            m_bIsActive = true;

            // Dateimanager starten
            Storage.StartWorkerThread();
            
            // den Index ermitteln. Das passiert auch beim Start des LoggingSystems damit das Loggingsystem 
            // von sich aus mit der aktuellen Datei beginnt. Laege es in BuildCurrentDir, dann hätte beim start---()
            // die aufrufende Applikation den start aufruf lange vor build---() starten können und das Loggingsysteme würde
            // mit einer veralteten Datei beginnen 
            Storage.BuildLoggingFileIndex();
            Storage.InitCurrentFile();
            Storage.InitWatchTimer();

            // Dateiwechsel bei Trigger starten
            ConnectTrigger();

			return true;
        }

		/// <summary>
		/// Detaches the trigger first, then cancels the storage thread, and only then stops
		/// accepting entries; it returns true in every case.
		/// </summary>
		internal bool StopLoggingSystem()
		{
		    DisconnectTrigger();

            Storage.CancelThread();
            m_bIsActive = false;

            return true;
        }

        internal HistoricalStorageManager Storage
        {
            get { return m_store; }
        }




        /// <summary>
        /// Searches linearly by the category's NameHash. When several categories share a hash, the
        /// first one met in Hashtable order wins, null means no match, and SystemIsActive is not
        /// checked.
        /// </summary>
        internal LogCatDef FindCategory(int nHash)
        {
            foreach (LogCatDef lcd in Categories.Values)
            {
                if (lcd.NameHash == nHash)
                    return lcd;
            }
            return null;
        }
    }
}
