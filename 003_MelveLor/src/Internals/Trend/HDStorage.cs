/*
 * Routes trend-archive storage through one process-wide switch. Once CreateTables has turned
 * binary storage on, each instance fetches its ArchiveStorage from BSC.Storage and forwards
 * writes, reads and file changes to it. With the switch off, the static calls return zero or null
 * and the instance calls do nothing. Each instance remembers the last page time, so for
 * clock-driven page modes TimeForFileIsDifferent detects a crossed boundary, FormatTrendFileName
 * names the new period and SyncCheckForNewFile asks the archive to start that file. Async methods
 * only queue TrendJob objects on BSC.Storage, while Sync methods take BSC.Storage.SyncRoot and
 * call the archive directly. CreateTables must run before instances are built, because the
 * constructor reads the switch once.
 */
using System;
using System.Collections.Generic;
using MelveLor.Internals.LanguageSwitching;
using System.Globalization;

namespace MelveLor.Internals.Trend { 
    internal class HDStorage {
        /// <summary>
        /// Static path that CreateTables hands to SetStorageEnvironment, so it has to be assigned
        /// before binary storage is enabled.
        /// </summary>
        internal static string DBPath { 
            get {
                return m_strDBPath;
            }
            set {
                m_strDBPath = value;
            }
        }
        static string m_strDBPath = null;
        /// <summary>
        /// Created on the first GetWeek call and reused after that.
        /// </summary>
        System.Globalization.GregorianCalendar m_Cal = null;
        /// <summary>
        /// Shared by all instances; CreateTables is the only place that sets it, and nothing in
        /// this class sets it back to false.
        /// </summary>
        static bool g_bBinaryStorage = false;

        #region correct time-files
        /// <summary>
        /// DateTime.MinValue means no page period has been seen yet, so TimeForFileIsDifferent
        /// treats the next call as the first one and returns true.
        /// </summary>
        DateTime m_dtLast = DateTime.MinValue;
        #endregion correct time-files
        #region rare memory-optimization
        /// <summary>
        /// Stays null when binary storage was off at construction, which is why most forwarding
        /// calls check it along with the switch.
        /// </summary>
        ArchiveStorage m_BinaryArchive = null;
        UInt32 m_uiArchiveID = 0;
        string m_strArchiveName = "";
        /// <summary>
        /// Per-trend sample limit used by SyncAddSample and SyncAddSamples; zero or less turns
        /// trimming off.
        /// </summary>
        int m_nMaxSamples = 0;
        #endregion rare memory-optimization

        string m_strFileName;
        string m_strFileParams;
        UInt32 m_uiMaxFiles;

        /// <summary>
        /// Assigned only in the non-binary branch of the constructor; in binary mode the size and
        /// store mode go to the archive instead.
        /// </summary>
        UInt32 m_uiMaxSize;
        StoreModes m_StoreMode;
        PageEvents m_PageEvent;

        internal HDStorage(string strArchiveName, uint uiArchiveID, PageEvents PageEvent, string strFileName, string strFileParams, StoreModes StoreMode, int nMaxSamples, uint uiMaxFiles, uint uiMaxSize) {
            m_strArchiveName = strArchiveName;
            m_uiArchiveID = uiArchiveID;
            m_nMaxSamples = nMaxSamples;
            m_PageEvent = PageEvent;
            m_uiMaxFiles = uiMaxFiles;
            m_strFileName = strFileName;
            m_strFileParams = strFileParams;
            // Null name and parameter strings become empty, so FormatTrendFileName can test them
            // with IsNullOrEmpty and pass them on without null checks.
            if (m_strFileName == null) m_strFileName = "";
            if (m_strFileParams == null) m_strFileParams = "";

            #region select and set the storage system
            // The switch is read only here, so enabling binary storage after construction leaves
            // this instance without an archive, and its forwarding calls then do nothing.
            if (g_bBinaryStorage) {
                m_BinaryArchive = BSC.Storage.GetArchive(uiArchiveID);
                m_BinaryArchive.StoreMode = StoreMode;
                m_BinaryArchive.PageEvent = PageEvent;
                m_BinaryArchive.MaxSize = uiMaxSize;
                m_BinaryArchive.MaxFiles = uiMaxFiles;
            }
            else {
                m_uiMaxSize = uiMaxSize;
                m_StoreMode = StoreMode;
            }
            #endregion select and set the storage system
        }

        /// <summary>
        /// Only a true flag changes anything: it turns binary storage on for every instance and
        /// points the storage environment at DBPath, while false leaves any earlier setting in
        /// place.
        /// </summary>
        internal static void CreateTables(string strServer, bool bBinaryStorage) {
            if (bBinaryStorage) {
                g_bBinaryStorage = true;
                BSC.Storage.SetStorageEnvironment(HDStorage.DBPath);
            }
        }
        /// <summary>
        /// Returns 0 when binary storage is off, so no archive ID exists in that mode.
        /// </summary>
        internal static uint AddArchive(string strName, string strLocalizedName, TypeCode tcX, string strComment) {
            if (g_bBinaryStorage)
                return BSC.Storage.AddArchive(strName, strLocalizedName, tcX, strComment);
            else
                return 0;
        }
        internal static uint AddTrend(uint uiArchiveID, string strName, string strLocalizedName, TypeCode tcY, string strComment) { 
            if (g_bBinaryStorage)
                return BSC.Storage.AddTrend(uiArchiveID, strName, strLocalizedName, tcY, strComment);
            else
                return 0;
        }
        internal static int EnumFiles(string strArchive, out string[] strFilenames, out DateTime[] dFrom, out DateTime[] dTo) { 
            if (g_bBinaryStorage)
                return BSC.Storage.EnumFiles(strArchive, out strFilenames, out dFrom, out dTo);
            else {
                // With binary storage off, all three arrays are null and the count is 0, so
                // callers must check the count before indexing.
                strFilenames = null;
                dFrom = null;
                dTo = null;
                return 0;
            }
        }

        internal ArchiveStorage BinaryArchive {
            get { return m_BinaryArchive; }
        }

        #region Methods
        /// <summary>
        /// Week numbers follow the FirstFourDayWeek rule with Monday as the first day: 2021-01-01,
        /// a Friday, still belongs to the week that began in 2020 and yields 53, the same number as
        /// 2020-12-31.
        /// </summary>
        internal int GetWeek(DateTime dt) { 
            if (m_Cal == null)
                m_Cal = new System.Globalization.GregorianCalendar();
            return m_Cal.GetWeekOfYear(dt, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        /// <summary>
        /// Never, ByEvent and ByTrigger are not clock driven; any other PageEvents value counts as
        /// a time trigger.
        /// </summary>
        internal bool IsTimeTrigger {
            get {
                if (m_PageEvent == PageEvents.Never || m_PageEvent == PageEvents.ByEvent || m_PageEvent == PageEvents.ByTrigger)
                    return false;
                else
                    return true; 
            }
        }

        /// <summary>
        /// Compares dtNow with the stored time at the granularity of the page mode and moves the
        /// stored time forward only when a boundary is crossed, so the call consumes the change and
        /// a repeat with the same time returns false. Example for ByHour: stored 10:59:30 and now
        /// 11:00:05 have different hours, so true is returned and 11:00:05 is stored.
        /// </summary>
        internal bool TimeForFileIsDifferent(DateTime dtNow) {
            if (m_dtLast == DateTime.MinValue) { 
                // first time
                m_dtLast = dtNow;
                return true;
            }
            // Never, ByEvent and ByTrigger have no case here and reach the final return false.
            switch (m_PageEvent) { 
                case PageEvents.BySecond: 
                    // Larger units are compared too, so equal seconds in different minutes still
                    // count: stored 10:00:05 and now 10:01:05 give true.
                    if (
                          dtNow.Second != m_dtLast.Second
                        || dtNow.Minute != m_dtLast.Minute
                        || dtNow.Hour   != m_dtLast.Hour
                        || dtNow.Day    != m_dtLast.Day
                        || dtNow.Month  != m_dtLast.Month 
                        || dtNow.Year   != m_dtLast.Year) {
                        m_dtLast        = dtNow;
                        return true;
                    }
                    return false;
                case PageEvents.ByMinute:
                    if (
                          dtNow.Minute != m_dtLast.Minute
                        || dtNow.Hour != m_dtLast.Hour
                        || dtNow.Day != m_dtLast.Day
                        || dtNow.Month != m_dtLast.Month
                        || dtNow.Year != m_dtLast.Year) {
                        m_dtLast = dtNow;
                        return true;
                    }
                    return false;
                case PageEvents.ByHour:
                    if (
                          dtNow.Hour != m_dtLast.Hour
                        || dtNow.Day != m_dtLast.Day
                        || dtNow.Month != m_dtLast.Month
                        || dtNow.Year != m_dtLast.Year) {
                        m_dtLast = dtNow;
                        return true;
                    }
                    return false;
                case PageEvents.ByDay:
                    if (
                              dtNow.Day   != m_dtLast.Day
                            || dtNow.Month != m_dtLast.Month
                            || dtNow.Year  != m_dtLast.Year) {
                        m_dtLast = dtNow;
                        return true;
                    }
                    return false;
                case PageEvents.ByMonth: 
                    if (
                              dtNow.Month != m_dtLast.Month
                            || dtNow.Year != m_dtLast.Year) {
                        m_dtLast = dtNow;
                        return true;
                    }
                    return false;
                case PageEvents.ByYear: 
                    if (dtNow.Year != m_dtLast.Year) {
                        m_dtLast = dtNow;
                        return true;
                    }
                    return false;
                case PageEvents.ByWeek:
                    // Both week numbers are recomputed on every call; only the timestamp itself is
                    // stored.
                    int nW1 = GetWeek(dtNow);
                    int nW2 = GetWeek(m_dtLast);
                    // The year is compared as well because one week number can span a new year:
                    // 2020-12-31 and 2021-01-01 both give week 53, and only the differing year
                    // starts a new file.
                    if (
                              nW1 != nW2
                            || dtNow.Year != m_dtLast.Year) {
                        m_dtLast = dtNow;
                        return true;
                    }
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Time modes cut one yyyy-MM-dd_HH-mm-ss pattern down to their granularity, so 2024-03-05
        /// 14:20:07 becomes 2024-03-05 for ByDay and 2024-03-05_14 for ByHour, and names of one
        /// mode sort in time order. ByEvent returns early with strDefault or a full timestamp,
        /// which skips the empty-name fallback and the character replacement.
        /// </summary>
        internal string FormatTrendFileName(DateTime dtFormatTime, string strDefault) {
            bool bSpecialChars = false;
            string strRetFilename;
            switch (m_PageEvent) {
                case PageEvents.Never: strRetFilename = "Circular"; break;
                case PageEvents.ByEvent:
                    if (string.IsNullOrEmpty(strDefault)) return dtFormatTime.ToString("yyyy-MM-dd_HH-mm-ss");
                    else return strDefault;
                case PageEvents.BySecond:                 strRetFilename = dtFormatTime.ToString("yyyy-MM-dd_HH-mm-ss"); break;
                case PageEvents.ByMinute:                 strRetFilename = dtFormatTime.ToString("yyyy-MM-dd_HH-mm"); break;
                case PageEvents.ByHour:                   strRetFilename = dtFormatTime.ToString("yyyy-MM-dd_HH"); break;
                case PageEvents.ByDay:                    strRetFilename = dtFormatTime.ToString("yyyy-MM-dd"); break;
                case PageEvents.ByMonth:                  strRetFilename = dtFormatTime.ToString("yyyy-MM"); break;
                case PageEvents.ByYear:                   strRetFilename = dtFormatTime.ToString("yyyy"); break;
                case PageEvents.ByWeek:                  
                                                          // Example: 2024-01-03 in week 1 gives "2024-w01".
                                                          strRetFilename = TimeTools.WeekName(dtFormatTime, GetWeek(dtFormatTime));
                                                     break;
                case PageEvents.ByTrigger:
                    // "HH" is the 24-hour clock, as used by the time-based modes.
                    if (string.IsNullOrEmpty(m_strFileName)) strRetFilename = dtFormatTime.ToString("yyyy-MM-dd#HH-mm-ss");
                    else {
                        // Only a configured trigger name sets this flag, because that name comes
                        // from formatted text rather than from a fixed date pattern.
                        bSpecialChars = true;
                        strRetFilename = LNGStringFormatter.FormatLocalizedText(m_strFileName, m_strFileParams);
                    } 
                    break;
                // Any PageEvents value without its own case gets the full trigger-style timestamp.
                default:                                  strRetFilename = dtFormatTime.ToString("yyyy-MM-dd#HH-mm-ss"); break;
            }
            // Covers a formatter that returns an empty string, which would otherwise yield an
            // empty file name.
            if (string.IsNullOrEmpty(strRetFilename)) strRetFilename = "TrendData";

            // Characters invalid in file names, including '/', are replaced; other characters
            // pass through as formatted.
            if (bSpecialChars) {
                // File name must not contain invalid chars
                strRetFilename = strRetFilename.Replace('*', '_');
                strRetFilename = strRetFilename.Replace('?', '_');
                strRetFilename = strRetFilename.Replace(':', '_');
                strRetFilename = strRetFilename.Replace('\\', '_');
                // The platform list adds the remaining invalid characters, such as control
                // characters, quotes, '<', '>' and '|' on Windows; for example, Batch 3/4: ok?
                // becomes Batch 3_4_ ok_.
                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                    strRetFilename = strRetFilename.Replace(c, '_');
            }
            return strRetFilename;
        }
        #endregion Methods
        #region SyncCalls

        /// <summary>
        /// Seeds the stored page time before the archive opens its first file, so the first
        /// SyncCheckForNewFile within the same period returns false instead of starting another
        /// file at once.
        /// </summary>
        internal void InitFileStuff() {
            if (g_bBinaryStorage && m_BinaryArchive != null) {
                DateTime dtNow = TimeTools.Now;
                if (IsTimeTrigger)
                    TimeForFileIsDifferent(dtNow);
                string strFilename = FormatTrendFileName(TimeTools.Now, "");
                m_BinaryArchive.InitFileStuff(strFilename, IsTimeTrigger);
            }
        }
        internal bool SyncCheckForNewFile() {
            string strFilename;
            // The boundary test and the request for a new file run under SyncRoot together, so
            // other synchronized archive calls cannot slip between them. The new name uses the
            // time at that moment, so it names the period just begun.
            lock (BSC.Storage.SyncRoot) {
                if (! g_bBinaryStorage || m_BinaryArchive == null)
                    return false;
                if (! IsTimeTrigger)
                    return false;
                if (TimeForFileIsDifferent(TimeTools.Now)) {
                    strFilename = FormatTrendFileName(TimeTools.Now, "");
                    m_BinaryArchive.AsyncStartNewFile(strFilename);
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Returns 0 when binary storage is off.
        /// </summary>
        internal int CountTrendSamplesInCurrentFile(uint uiGlobalTrendID) {
            if (g_bBinaryStorage)
                return m_BinaryArchive.CountTrendSamplesInCurrentFile(uiGlobalTrendID);
            return 0;
        }
        internal void AsyncCheckForMaxSamples(UInt32 uiTrendID, int nMaxSamples) {
            // A limit of 0 queues nothing; otherwise the job carries this instance and the limit,
            // so the worker that runs it can call back into this storage.
            if (nMaxSamples == 0) return;
            TrendJob tr = new TrendJob(TrendJobType.CheckForMaxSamples, uiTrendID);
            tr.CurrentStorage = this;
            tr.m_nValueCount = nMaxSamples;
            BSC.Storage.AddJob(tr);
        }
        internal void SyncCheckForMaxSamples(UInt32 uiTrendID, int nMaxSamples) {
            if (g_bBinaryStorage && m_BinaryArchive != null) {
                m_BinaryArchive.SyncCheckForMaxSamples(uiTrendID, nMaxSamples);
            } 
        }
        internal void SyncRecorded() {
            // Locks this instance rather than SyncRoot; when reached from SyncAddSample or
            // SyncAddSamples, SyncRoot is already held, so the locks are taken in the order
            // SyncRoot, then this instance.
            lock (this) { // should be HDStorage (not each Trend) related
                #region updating time trigger files
                if (g_bBinaryStorage && m_BinaryArchive != null) {
                    m_BinaryArchive.SyncRecorded();
                    return;
                }
                #endregion updating time trigger files
            }
        }

        internal void AsyncChangeLastX(uint uiTrendID, DateTime dTimeStamp) { 
            // Queues the timestamp change as a ChangeLastX job that carries this instance.
            TrendJob tr = new TrendJob(TrendJobType.ChangeLastX, uiTrendID);
            tr.CurrentStorage = this;
            tr.NewXTime = dTimeStamp;
            BSC.Storage.AddJob(tr);
        }
        
        internal void SyncChangeLastX(uint uiTrendID, DateTime dTimeStamp) {
            lock (BSC.Storage.SyncRoot) {
                if (g_bBinaryStorage && m_BinaryArchive != null) {
                    m_BinaryArchive.ChangeLastX(uiTrendID, dTimeStamp);
                    return;
                }
            }
        }


        #region ordinary Samples
        internal void AsyncAddSample(UInt32 uiTrendID, DataSample Sample, bool bCloseFile) {
            // Wraps the single sample in a Save job for the trend and queues it on BSC.Storage.
            TrendJob tr = new TrendJob(TrendJobType.Save, uiTrendID);
            tr.Samples.Add(Sample);
            BSC.Storage.AddJob(tr);
        }
        internal void AsyncAddSamples(UInt32 uiTrendID, List<DataSample> Samples, bool bCloseFile) { 
            // Add a List of samples to file
            if (Samples.Count <= 0) return;
            // Reached only with at least one sample, so no empty Save job is queued.
            TrendJob tr = new TrendJob(TrendJobType.Save, uiTrendID);
            tr.Samples.AddRange(Samples);
            BSC.Storage.AddJob(tr);
        }
        internal void SyncAddSample(UInt32 uiTrendID, DataSample Sample, bool bCloseFile) {
            lock (BSC.Storage.SyncRoot) {
                // The count passed leaves room for the one sample about to be written: with
                // m_nMaxSamples 100, 99 is passed. Trimming, writing and SyncRecorded share one
                // SyncRoot lock.
                if (m_nMaxSamples > 0)
                    SyncCheckForMaxSamples(uiTrendID, m_nMaxSamples - 1);
                SyncAddSampleToTable(uiTrendID, Sample, bCloseFile);
                SyncRecorded();
            }
        }
        internal void SyncAddSamples(UInt32 uiTrendID, List<DataSample> Samples, bool bCloseFile) {
            // Add a List of samples to file
            if (Samples.Count <= 0) return;
            lock (BSC.Storage.SyncRoot) {
                // Room is left for the whole batch: a limit of 100 and 30 samples pass 70, and a
                // batch larger than the limit passes a negative count.
                if (m_nMaxSamples > 0)
                    SyncCheckForMaxSamples(uiTrendID, m_nMaxSamples - Samples.Count);
                SyncAddSamplesToTable(uiTrendID, Samples, bCloseFile);
                SyncRecorded();
            }
        }

        /// <summary>
        /// bUpdateHeader receives the caller's bCloseFile flag unchanged.
        /// </summary>
        private void SyncAddSampleToTable(UInt32 uiTrendID, DataSample Sample, bool bUpdateHeader) {
            if (g_bBinaryStorage && m_BinaryArchive != null) {
                m_BinaryArchive.AddSampleToTable(uiTrendID, Sample, bUpdateHeader);
            }
        }
        private void SyncAddSamplesToTable(UInt32 uiTrendID, List<DataSample> Samples, bool bUpdateHeader) {
            if (g_bBinaryStorage && m_BinaryArchive != null) {
                m_BinaryArchive.AddSamplesToTable(uiTrendID, Samples, bUpdateHeader);
            }
        }
        #endregion ordinary Samples
        
        internal int GetTrendData(uint uiTrendID, string strFilename, DateTime dMinTime, DateTime dMaxTime, out object objXValues, out object objYValues, out object objStates) { 
            // Takes the same instance lock as SyncRecorded, so a read does not overlap that update
            // on this storage.
            lock (this) {
                if (g_bBinaryStorage && m_BinaryArchive != null)
                    return m_BinaryArchive.GetTrendData(uiTrendID, strFilename, dMinTime, dMaxTime, out objXValues, out objYValues, out objStates);
            }
            // Reached when binary storage is off or no archive exists: all three outputs are null
            // and the count is 0.
            objYValues = objXValues = objStates = null;
            return 0;
        }
        #endregion SyncCalls
    }
}
