using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using MelveLor.Internals.DataAccess;

namespace MelveLor.Internals.Trend
{
    /// <summary>
    /// singleton for binary storage
    /// </summary>
    internal class BSC
    {
        /// <summary>
        /// the binary storage manager
        /// </summary>
        internal static BinaryStorageManager Storage
        {
            // Lazily created without a lock; the first access must happen on a single thread.
            get
            {
                if (m_man == null)
                    m_man = new BinaryStorageManager();
                return m_man;
            }
        }
        private static BinaryStorageManager m_man = null;
    }

    /// <summary>
    /// basic manager class for binary trend storage, threaded implementation
    /// </summary>
    /// <remarks>Data (acessed by several threads) is accessed through the SyncRoot
    /// Enqueue is handled in the own list through lock
    /// All data access is handled through the run thread and its results are stored toghether with the job temporarily.
    /// A timer-handler is used to enqueue the result that is needed repeatetly
    /// All other data access (without result) is done directly (either by a lock)
    /// The GUI-Thread calls access the storage directly an therefore use the same lock.
    /// Big time functions shouldn't be used to often by the GUI.<br>
    /// the storage manager is a singleton, so please use the static instance to manage binary trend storage.
    /// The basic use is just set the BasePath, that storage will be created there.
    /// For each archive an archive storage is created.
    /// For each trend a file hierarchy will follow in storage directory.
    /// </remarks>
    internal class BinaryStorageManager
    {
        /// <summary>
        /// lock to assure that no other thread wants to access an operation 
        /// (which is only takeing when other data access is lesser time critical)
        /// </summary>
        internal object SyncRoot = new object();

        /// <summary>
        /// maximum jobs without result, GUI-Thread shouldn't run through
        /// </summary>
        private const int MAX_JOBS = 2000;
        private AutoResetEvent m_event;
        private AutoResetEvent m_startEvent;
        private AutoResetEvent m_exitEvent;
        private Thread m_thread;
        private string m_strBasePath;
        private ThreadActions m_action = ThreadActions.Terminated;

        /// <summary>
        /// Guards ResultTimer against re-entry while results are being fired.
        /// </summary>
        bool resultTimerRunning = false;

        /// <summary>
        /// current job running in the trend thread; worker thread
        /// </summary>
        private TrendJob m_currentJob;
        /// <summary>
        /// Guarded by lock(m_activeJobs); filled by callers and drained by the worker thread in
        /// FIFO order.
        /// </summary>
        private List<TrendJob> m_activeJobs = new List<TrendJob>();
        /// <summary>
        /// Guarded by lock(m_finishedJobs); filled by the worker and emptied by the result timer on
        /// the GUI thread.
        /// </summary>
        private List<TrendJob> m_finishedJobs = new List<TrendJob>();

        /// <summary>
        /// for a total error flood control, the job queue is limited
        /// </summary>
        private bool m_bJobQueueReported = false;

        /// <summary>
        /// the result timer is used to forward results of job to the GUI-Thread/Controls
        /// </summary>
        private System.Windows.Forms.Timer m_tmResult;

        internal BinaryStorageManager()
        {
        }

        /// <summary>
        /// Between 0 and MAC_JOBS number of jobs can be enqueued
        /// But all Jobs are handled by the run thread!
        /// </summary>
        /// <param name="job">TrendJob</param>
        /// <returns>Numer of jobs</returns>
        internal int AddJob(TrendJob job)
        {
            // Jobs are dropped (returns 0) until StartWorkerThread has run and after a cancel.
            if (m_action != ThreadActions.Active)
                return 0;
            // Count is read outside the lock, so the limit is approximate. The error is logged
            // once per overflow period and rearmed by the next accepted job.
            if (m_activeJobs.Count >= MAX_JOBS)
            {
                if (!m_bJobQueueReported)
                {
                    m_bJobQueueReported = true;
                    Tools.EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.JobListLimit");
                }
                return 0;
            }
            else
                m_bJobQueueReported = false;
            lock (m_activeJobs)
            {
                m_activeJobs.Add(job);
                if (!job.NoResultsPlease)
                    m_tmResult.Enabled = true;
                // Wakes the worker if it is waiting on an empty queue.
                m_event.Set();
                return m_activeJobs.Count;
            }
        }

        #region base thread handling
        /// <summary>
        /// Cancels The Worker Thread
        /// </summary>
        internal void CancelThread()
        {
            // Nothing to cancel if the thread was never started.
            if (m_event == null)
                return;
            m_action = ThreadActions.CancelThread;
            m_event.Set();
            // Blocks until the worker has flushed the trend caches and signalled exit.
            m_exitEvent.WaitOne();
        }

        /// <summary>
        /// thread procedure for the worker thread
        /// </summary>
        private void ThreadProc()
        {
            // Must become Active before m_startEvent is set, since AddJob rejects jobs until then.
            m_action = ThreadActions.Active;
            m_startEvent.Set();
            while (m_action != ThreadActions.CancelThread)
            {
                try
                {
                    int nNumJobs = 0;
                    TrendStorage trend;
                    lock (m_activeJobs)
                    {
                        nNumJobs = m_activeJobs.Count;
                    }
                    // AutoResetEvent; a Set issued while jobs were still queued may leave one
                    // extra wake-up, which the empty check below absorbs.
                    if (nNumJobs == 0)
                        m_event.WaitOne();

                    if (m_action == ThreadActions.CancelThread)
                    {
                        // Files are flushed under SyncRoot so that GUI-thread storage calls cannot
                        // interleave with the flush.
                        lock (SyncRoot)
                        {
                            // we are waiting for termination
                            SyncFinalizeCurrentFiles();
                        }
                        m_exitEvent.Set();
                        m_action = ThreadActions.Terminated;
                        return;
                    }
                    lock (m_activeJobs)
                    {
                        if (m_activeJobs.Count > 0)
                        {
                            m_currentJob = m_activeJobs[0];
                            m_activeJobs.RemoveAt(0);
                        }
                        else
                            continue;
                    }
                    // All storage access by jobs happens under SyncRoot, shared with direct
                    // GUI-thread calls.
                    lock (SyncRoot)
                    {
                        switch (m_currentJob.JobType)
                        {
                            case TrendJobType.Read:
                                if (m_currentJob.TrendDef == null)
                                    m_currentJob.Result = TrendJobResults.Failed;
                                else
                                {
                                    m_currentJob.m_nValueCount = m_currentJob.TrendDef.GetTrendData(
                                        m_currentJob.FileName,
                                        m_currentJob.MinTime,
                                        m_currentJob.MaxTime,
                                        out m_currentJob.m_objXValues,
                                        out m_currentJob.m_objYValues,
                                        out m_currentJob.m_objStates);
                                    m_currentJob.Result = TrendJobResults.Succeeded;
                                    // normally result is taken/fired in the GUI Thread next OnTimer
                                }
                                break;
                            case TrendJobType.Save:
                                m_currentJob.Result = TrendJobResults.Succeeded;
                                // A null result for an unknown TrendId throws here; the catch logs
                                // it and the job is never added to the finished list.
                                trend = GetTrendFromGlobalID(m_currentJob.TrendId);
                                if (m_currentJob.Samples.Count == 1)
                                    trend.AddSampleToTable(m_currentJob.Samples[0], false);
                                else
                                    trend.AddSamplesToTable(m_currentJob.Samples, false);
                                break;
                            case TrendJobType.ChangeLastX:
                                m_currentJob.CurrentStorage.SyncChangeLastX(m_currentJob.TrendId, m_currentJob.NewXTime);
                                m_currentJob.Result = TrendJobResults.Succeeded;
                                break;
                            case TrendJobType.ArchiveStartNewFile:
                                m_currentJob.CurrentArchiveStorage.SyncStartNewFile(m_currentJob.FileName);
                                m_currentJob.Result = TrendJobResults.Succeeded;
                                break;
                            case TrendJobType.ArchiveFinalizeFile:
                                m_currentJob.CurrentArchiveStorage.SyncFinalizeFile();
                                m_currentJob.Result = TrendJobResults.Succeeded;
                                break;
                            case TrendJobType.CheckForNewFile:
                                m_currentJob.CurrentStorage.SyncCheckForNewFile();
                                m_currentJob.Result = TrendJobResults.Succeeded;
                                break;
                            case TrendJobType.CheckForMaxSamples:
                                m_currentJob.CurrentStorage.SyncCheckForMaxSamples(m_currentJob.TrendId, m_currentJob.m_nValueCount);
                                m_currentJob.Result = TrendJobResults.Succeeded;
                                break;
                            case TrendJobType.None:
                            default:
                                // shouldn't be, but no error is needed
                                break;
                        }
                    }
                    // JobActive becomes false only after the job is either queued for results or
                    // discarded.
                    lock (m_finishedJobs)
                    {
                        if(!m_currentJob.NoResultsPlease)
                            m_finishedJobs.Add(m_currentJob);
                        m_currentJob = null;
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged with the Alarm source although they come from trend
                    // processing.
                    Tools.EventLog.ExceptionLog(EventSource.Alarm, EventCategory.Error, "Trend.Exception", e, "BinaryStorageManager.ThreadProc", e.Message);
                }
            }
            SyncFinalizeCurrentFiles();
            m_action = ThreadActions.Terminated;
            m_exitEvent.Set();
        }

        /// <summary>
        /// prepare the worker thread and run it
        /// </summary>
        internal void StartWorkerThread()
        {
            // Only the first call starts the thread; later calls are ignored.
            if (m_thread != null)
                return;
            m_event = new AutoResetEvent(false);
            m_startEvent = new AutoResetEvent(false);
            m_exitEvent = new AutoResetEvent(false);
            m_tmResult = new System.Windows.Forms.Timer();
            m_tmResult.Tick += new EventHandler(ResultTimer);
            // Results reach the GUI at most about every 100 ms.
            m_tmResult.Interval = 100;      // task dispatch interval for GUI calls
            ThreadStart st = new ThreadStart(this.ThreadProc);
            m_thread = new Thread(st);
            m_thread.Priority = ThreadPriority.BelowNormal;
            m_thread.Start();
            // Waits until the worker is Active, so AddJob accepts jobs as soon as this returns.
            m_startEvent.WaitOne();
            m_startEvent.Close();
            m_startEvent = null;
        }
        #endregion

        /// <summary>
        /// called by timer from GUI thread to dispatch results
        /// </summary>
        /// <param name="sender">not evaluated</param>
        /// <param name="e">not evaluated</param>
        private void ResultTimer(object sender, EventArgs e)
        {
            int nNumFinished = 0;
            lock (m_finishedJobs)
            {
                nNumFinished = m_finishedJobs.Count;
                if (nNumFinished > 0)
                {
                    // Returning keeps the list for a later tick; FireJobResult runs under the
                    // m_finishedJobs lock, so the worker blocks while results are fired.
                    if (resultTimerRunning)
                        return; // can be reached since firing results takes some time and timer keeps on running
                    resultTimerRunning = true;
                    foreach (TrendJob job in m_finishedJobs)
                        job.FireJobResult();
                    resultTimerRunning = false;
                    m_finishedJobs.Clear();
                }
            }
            lock (m_activeJobs)
            {
                // The timer stops only when nothing is queued, running or waiting to be fired;
                // AddJob re-enables it.
                if (m_finishedJobs.Count == 0 && m_activeJobs.Count == 0 && !JobActive)
                    m_tmResult.Enabled = false;
            }
        }

        #region basic properties
        /// <summary>
        /// true if jobs are currently held by worker thread
        /// </summary>
        internal bool JobActive
        {
            get
            {
                return m_currentJob != null;
            }
        }

        /// <summary>
        /// Storage directory; default = current program directory
        /// </summary>
        internal string BasePath
        {
            get
            {
                return m_strBasePath;
            }
        }

        internal void SetStorageEnvironment(string strPath)
        {
            // Guarantees a trailing separator so that file names can be appended directly.
            m_strBasePath = strPath.EndsWith(FileTools.DirSep) ? strPath : strPath+FileTools.DirSep;
        }
        #endregion

        #region constructor level jobs
        internal void SyncFinalizeCurrentFiles()
        {
            // Iterated without a lock; callers hold SyncRoot or run on the worker at exit.
            foreach (TrendStorage ts in m_Trends)
            {
                ts.InternalTrendDef.SyncFlushCache(true);
            }
        }

        /// <summary>
        /// IDs are 1-based list positions; 0 and out-of-range IDs give null.
        /// </summary>
        internal TrendStorage GetTrendFromGlobalID(uint uiID)
        {
            if (uiID == 0 || uiID > m_Trends.Count)
                return null;
            int n = (int)uiID - 1;
            return m_Trends[n] as TrendStorage;
        }
        #endregion

        #region base api functions
        private ArrayList m_Archives = new ArrayList();
        private ArrayList m_Trends = new ArrayList();
        /// <summary>
        /// attach the trend storage engine to an new archive;
        /// archives are created in the current storage and project
        /// the library described in Storage is attached automatically
        /// use archive id to create trends and to access storage in the trend storage manager
        /// </summary>
        /// <param name="strName">the file name of the archive</param>
        /// <param name="strLocalizedName">name to be displayed (user interface)</param>
        /// <param name="tcX">type code of x values</param>
        /// <param name="strComment">comment for the archive</param>
        /// <returns>the ID of the archive which is the index of the storage in the manager</returns>
        internal uint AddArchive(string strName, string strLocalizedName, TypeCode tcX, string strComment)
        {
            ArchiveStorage archive = new ArchiveStorage(strName, this.BasePath);
            m_Archives.Add(archive);
            // The ID is the new 1-based count; archives are never removed, so IDs stay stable.
            return (uint)m_Archives.Count;
        }

        internal ArchiveStorage GetArchive(uint uiArchiveID)
        {
            int i = (int)uiArchiveID - 1;
            if (i >= 0 && i < m_Archives.Count)
                return m_Archives[i] as ArchiveStorage;
            return null;
        }

        /// <summary>
        /// added a trend to a known archive; the trend storage engine is created
        /// </summary>
        /// <param name="uiArchiveID">ID of the archive; uint because type can't be negative</param>
        /// <param name="strName">the file name of the trend</param>
        /// <param name="strLocalizedName">name to be displayed (user interface)</param>
        /// <param name="tcY">type code for y values</param>
        /// <param name="strComment">comment for the archive</param>
        /// <returns>an id which has to be passed as the id-parameter in all methods</returns>
        internal uint AddTrend(uint uiArchiveID, string strName, string strLocalizedName, TypeCode tcY, string strComment)
        {
            int i = (int)uiArchiveID - 1;
            if (i >= 0 && i < m_Archives.Count)
            {
                ArchiveStorage archive = m_Archives[i] as ArchiveStorage;
                TrendStorage trend = archive.AddTrend(strName, strLocalizedName, tcY, strComment);
                m_Trends.Add(trend);
                // Trend IDs are global across archives and 1-based; 0 means the archive ID was
                // invalid.
                return (uint)m_Trends.Count;
            }
            return 0;
        }

        /// <summary>
        /// enumerates the filenames corresponding to the given trend
        /// the directory is the storage directory
        /// </summary>
        /// <param name="strArchive">name of the archive for which the data-files should to returned</param>
        /// <param name="strFileNames">(returns) the array of the files</param>
        /// <param name="dtFrom">(returns) the array for start time per file</param>
        /// <param name="dtTo">(returns) the array for end time per file</param>
        /// <returns>the number of files</returns>
        internal int EnumFiles(string strArchive, out string[] strFileNames, out DateTime[] dtFrom, out DateTime[] dtTo)
        {
            strFileNames = null;
            dtFrom = dtTo = null;
            CArchiveDefinition a = (CArchiveDefinition)CTrendSystem.GlobalInstance.FindArchive(strArchive);
            // FindArchive returning null would throw here; archive IDs are assumed to match this
            // manager's list order.
            int i = (int)a.ID-1;
            if (i >= 0 && i < m_Archives.Count)
            {
                ArchiveStorage archive =  m_Archives[i] as ArchiveStorage;
                return archive.EnumDataFiles(out strFileNames, out dtFrom, out dtTo);
            }
            return 0;
        }
        #endregion
    };
}
