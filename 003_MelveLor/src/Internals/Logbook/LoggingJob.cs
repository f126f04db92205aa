/*
 * Describes one save, load or search operation on the binary log and carries its settings,
 * progress, stop flags and outcome between the code that queues it and the code that runs it. The
 * progress setters EntriesFound and CurrentFile raise OnInterimJobResult with a snapshot from
 * CloneJobInfo, so listeners see values fixed at that moment. A snapshot points back to its job:
 * calling FireJobResult on it forwards to the parent, which passes it on to OnJobResult only while
 * its result is Progress. Calling FireJobResult on the job itself clears JobActive for any other
 * result, and exceptions thrown by handlers are swallowed.
 */
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

using MelveLor.Logbook;

namespace MelveLor.Internals.Logbook
{
    /// <summary>
    /// This class handles the operations of the BinaryLogging - that means saving, loading and searching of LoggingEntries.
    /// </summary>
    internal class LoggingJob
    {
        private bool m_bNoResult = false;
        
        /// <summary>
        /// Shared by all jobs; each new job takes the next value, so IDs start at 1.
        /// </summary>
        private static int m_nIDCounter = 0;
        private DateTime m_dtJobInstalled;
        private bool m_bContinueCurrentFile = false;
        private int m_nID;

        private LoggingJobTypes m_type;
        private LoggingJobResults m_jobResult;

        private AutoResetEvent m_waitEvent = null;

        private BinaryLoggingEntry m_entry = null;
        private LoggingStorageFile m_storageFile = null;

        private bool m_StopRequest;
        private bool m_StopWithResult;

        /// <summary>
        /// Set only on snapshots made by CloneJobInfo. A non-null parent turns FireJobResult into a
        /// forward to that parent.
        /// </summary>
        private LoggingJob m_ParentJob = null;

        private string m_filePath = "";
        private string m_fileName = "";
        internal string m_fileHelper = "";
        private bool m_bOverwrite = false;
        private bool m_bMoveFile = false;
        private long m_maxEntries = 0;

        /// <summary>
        /// TimeSpan.MaxValue means no time limit until one is set.
        /// </summary>
        private TimeSpan m_maxTimeSpan = TimeSpan.MaxValue;

        private HistoricalLoggingFilter m_Filter = null;

        private FileOperationResults m_fileResult;

        private bool m_bStoppedByTime = false;
        private bool m_bStoppedByEntryCount = false;
        private bool m_bStoppedByUser = false;

        private bool m_jobActive = false;

        private ArrayList m_result = null;
        private int m_nEntriesFound = 0;
        private string m_strCurrentFile = "";
        private List<string> m_files = new List<string>();

        internal event JobResultEventHandler OnJobResult;
        internal event JobResultEventHandler OnInterimJobResult;

        internal LoggingJob( LoggingJobTypes jobType )
        {
            m_nID = ++m_nIDCounter;
            m_dtJobInstalled = TimeTools.Now;
            m_type = jobType;
        }

        internal DateTime InstalledAt
        {
            get { return m_dtJobInstalled; }
        }

        internal TimeSpan RunningSince
        {
            get { return TimeTools.Now - m_dtJobInstalled; }
        }

        internal bool NoResultsPlease
        {
            get { return m_bNoResult; }
            set { m_bNoResult = value; }
        }

        internal bool ContinueCurrentFile
        {
            get { return m_bContinueCurrentFile; }
            set { m_bContinueCurrentFile = value; }
        }

        /// <summary>
        /// Created on first read and reused afterwards. Snapshots receive this same event object
        /// rather than one of their own.
        /// </summary>
        internal AutoResetEvent WaitForComplete
        {
            get
            {
                if ( m_waitEvent != null )
                    return m_waitEvent;

                m_waitEvent = new AutoResetEvent(false);
                return m_waitEvent;
            }
        }

        internal BinaryLoggingEntry SaveEntry
        {
            get { return m_entry; }
            set { m_entry = value; }
        }

        internal LoggingStorageFile InternalStorageFile
        {
            get { return m_storageFile; }
            set { m_storageFile = value; }
        }

        /// <summary>
        /// Copies settings, counters and the file list into a new job that keeps this job's ID,
        /// although its constructor still uses up a counter value. The current file is written to
        /// the field directly rather than through CurrentFile, so cloning does not raise another
        /// interim event. Events, filter and stop flags are not copied.
        /// </summary>
        internal LoggingJob CloneJobInfo()
        {
            LoggingJob retVal = new LoggingJob( this.JobType );

            retVal.m_strCurrentFile = this.CurrentFile;
            retVal.m_nEntriesFound = this.m_nEntriesFound;
            retVal.m_dtJobInstalled = this.m_dtJobInstalled;
            retVal.m_fileName = this.m_fileName;
            retVal.m_filePath = this.m_filePath;
            // The list is copied, so later AddFileName calls on this job do not change the
            // snapshot.
            retVal.m_files.AddRange( this.m_files );
            retVal.m_jobActive = this.m_jobActive;
            retVal.m_jobResult = this.m_jobResult;
            retVal.m_maxEntries = this.m_maxEntries;
            retVal.m_maxTimeSpan = this.m_maxTimeSpan;
            retVal.m_nEntriesFound = this.m_nEntriesFound;
            retVal.m_nID = this.m_nID;
            retVal.m_bOverwrite = this.m_bOverwrite;
            retVal.m_fileHelper = this.m_fileHelper;
            retVal.m_ParentJob = this;
            retVal.m_waitEvent = this.m_waitEvent;

            return retVal;
        }

        public int ID
        {
            get { return m_nID; }
        }

        public string FilePath
        {
            get { return m_filePath; }
            set { m_filePath = value; }
        }

        internal string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        internal string FileHelper
        {
            get { return m_fileHelper; }
            set { m_fileHelper = value; }
        }

        internal bool Overwrite
        {
            get { return m_bOverwrite; }
            set { m_bOverwrite = value; }
        }

        internal bool MoveFile
        {
            get { return m_bMoveFile; }
            set { m_bMoveFile = value; }
        }

        public long MaxEntries
        {
            get { return m_maxEntries; }
            set { m_maxEntries = value; }
        }

        public TimeSpan MaxTimeSpan
        {
            get { return m_maxTimeSpan; }
            set { m_maxTimeSpan = value; }
        }

        public HistoricalLoggingFilter Filter
        {
            get { return m_Filter; }
            set { m_Filter = value; }
        }

        internal LoggingJobTypes JobType
        {
            get { return m_type; }
        }

        internal LoggingJobResults Result
        {
            get { return m_jobResult; }
            set { m_jobResult = value; }
        }

        //--------------------------------------------------------------------------------
        // Backend Access Only

        internal bool StopRequest
        {
            get { return m_StopRequest; }
        }

        internal bool StopWithResult
        {
            get { return m_StopWithResult; }
        }

        internal bool StoppedByTime
        {
            get { return m_bStoppedByTime; }
        }

        internal bool StoppedByEntryCount
        {
            get { return m_bStoppedByEntryCount; }
        }

        internal bool StoppedByUser
        {
            get { return m_bStoppedByUser; }
        }

        /// <summary>
        /// Time and entry-count limits always stop with results, while StopJob and StopJobForUser
        /// let the caller choose. Every stop sets Result to Stopped and raises StopRequest for the
        /// running code to notice.
        /// </summary>
        internal void StopJobForTime()
        {
            m_StopRequest = true;
            m_StopWithResult = true;
            m_bStoppedByTime = true;
            Result = LoggingJobResults.Stopped;
        }

        internal void StopJobForEntryCount()
        {
            m_StopRequest = true;
            m_StopWithResult = true;
            m_bStoppedByEntryCount = true;
            Result = LoggingJobResults.Stopped;
        }

        internal void StopJob( bool bGetResults )
        {
            m_StopRequest = true;
            m_StopWithResult = bGetResults;
            Result = LoggingJobResults.Stopped;
        }

        internal void StopJobForUser( bool bGetResults )
        {
            m_StopRequest = true;
            m_StopWithResult = bGetResults;
            m_bStoppedByUser = true;
            Result = LoggingJobResults.Stopped;
        }

        internal bool JobActive
        {
            get { return m_jobActive; }
            set { m_jobActive = value; }
        }

        internal ArrayList ResultData
        {
            get { return m_result; }
            // Sorts the given list in place with OldestTimeSorter, so the caller's own list is
            // reordered. A null or empty list is stored unsorted.
            set
            {
                m_result = value;
                if ((m_result != null) && (m_result.Count > 0))
                    m_result.Sort(new OldestTimeSorter());
            }
        }

        internal int EntriesFound
        {
            // Once result data is set, its count replaces the stored counter.
            get
            {
                if (m_result != null)
                    return m_result.Count;

                return m_nEntriesFound;
            }

            set
            {
                m_nEntriesFound = value;
                // Raises an interim event on every multiple of 100, including 0. Setting 0, 100 or
                // 200 fires the event; setting 150 does not.
                if ((m_nEntriesFound % 100) == 0)
                    FireInterimJobResult();
            }
        }

        internal string CurrentFile
        {
            get { return m_strCurrentFile; }
            set
            {
                m_strCurrentFile = value;
                FireInterimJobResult();
            }
        }

        internal void AddFileName( string strName )
        {
            m_files.Add( strName );
        }
        
        internal List<string> FileNames
        {
            get { return m_files; }
        }

        internal FileOperationResults FileResult
        {
            get { return m_fileResult; }
            set { m_fileResult = value; }
        }

        /// <summary>
        /// Sends a snapshot instead of the live job so handlers read stable values while the job
        /// goes on. Any exception from cloning or from a handler is dropped.
        /// </summary>
        private void FireInterimJobResult()
        {
            // Fire Interim Result Message

            try
            {
                if (OnInterimJobResult != null)
                {
                    LoggingJob infoClone = this.CloneJobInfo();
                    this.OnInterimJobResult( new LoggingJobResultEventArgs( infoClone ) );
                }
            }

            catch
            {
            }
        }

        /// <summary>
        /// Called by a snapshot on its parent. Only a Progress result reaches the parent's
        /// OnJobResult, and the snapshot itself is the event's job.
        /// </summary>
        internal void FireJobInfoResult( LoggingJob infoClone )
        {
            try
            {
                if ( infoClone.Result != LoggingJobResults.Progress )
                    return;

                if (this.OnJobResult != null)
                    this.OnJobResult( new LoggingJobResultEventArgs( infoClone ) );
            }

            catch
            {
            }
        }

        internal void FireJobResult()
        {
            // Fire Job Result Message

            try
            {
                if ( m_ParentJob != null )
                {
                    m_ParentJob.FireJobInfoResult( this );
                    return;
                }

                // A final result, meaning anything other than Progress, marks the job inactive
                // before listeners are told.
                if ( Result != LoggingJobResults.Progress )
                    m_jobActive = false;

                if ( this.OnJobResult != null )
                    this.OnJobResult( new LoggingJobResultEventArgs( this ) );
            }

            catch
            {
            }
        }

    }

    /// <summary>
    /// Holds a reference to the job, so for a live job the values read through these arguments can
    /// change after the event.
    /// </summary>
    internal class LoggingJobResultEventArgs : EventArgs
    {
        private LoggingJob m_myJob;

        internal FileOperationResults FileResult
        {
            get { return m_myJob.FileResult; }
        }

        internal LoggingJobResults Result
        {
            get
            {
                // Any exception while reading the result, such as one from a null job, is reported
                // as Failed.
                try
                {
                    return m_myJob.Result;
                }

                catch ( Exception )
                {
                    return LoggingJobResults.Failed;
                }
            }
        }

        internal LoggingJobResultEventArgs( LoggingJob myJob )
        {
            m_myJob = myJob;
        }

        internal LoggingJob MyJob
        {
            get { return m_myJob; }
        }
    }
}
