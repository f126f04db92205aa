using System;

namespace MelveLor.Logbook
{
	/// <summary>
	/// Historical logging result.
	/// When methods of the HistoricalLogging class are called the entries found 
	/// and several Files information are retrieved and stored in this class.
	/// </summary>
	public class HistoricalLoggingResult
	{
        /// <summary>
        /// return an enumerator for the current read entries
        /// </summary>
        public EnumerableLoggingEntries Entries
        {
            // A new enumerable is built on each access; it wraps the array from the last
            // retrieval, which is null before any result.
            get { return new EnumerableLoggingEntries(m_LoggingEntries); }
        }

        /// <summary>
        /// return an enumerator for available logging files, see LoggingFiles
        /// </summary>
        public EnumerableLoggingFiles Files
        {
            get { return m_files; }
        }

        /// <summary>
        /// Called before each new retrieval so a failed or stopped job without results leaves no
        /// stale entries or file list.
        /// </summary>
        internal void Clear()
        {
            m_LoggingEntries = null;
            m_files = new EnumerableLoggingFiles((HistoricalLogging)null);
        }

		internal HistoricalLoggingEntry[] m_LoggingEntries = null;
        internal EnumerableLoggingFiles m_files = new EnumerableLoggingFiles((HistoricalLogging)null);
	}

    /// <summary>
    /// historical logging provides functionality to retrieve historical logging data from the
    /// logging database.
    /// </summary>
    public class HistoricalLogging : IDisposable
    {
        private HistoricalLoggingFilter m_Filter = new HistoricalLoggingFilter();
        private HistoricalLoggingResult m_result = new HistoricalLoggingResult();

        /// <summary>
        /// empty constructor
        /// </summary>
        public HistoricalLogging()
        {
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Filter property enables to specify retrieval filters of the data to retrieve
        /// </summary>
        public HistoricalLoggingFilter Filter
        {
            set
            {
                m_Filter = value;
            }
            get
            {
                return m_Filter;
            }
        }

        /// <summary>
        /// return an enumerator for available logging files, see LoggingFiles.
        /// The result from the last retrieval is stored in the Result class.
        /// </summary>
        public EnumerableLoggingFiles Files
        {
            get
            {
                return new EnumerableLoggingFiles(this);
            }
        }

        /// <summary>
        /// Result holds the result of a retrieval request
        /// </summary>
        public HistoricalLoggingResult Result
        {
            get { return m_result; }
        }

        /// <summary>
        /// Retrieve historical data by using the filter of the property Filter.
        /// </summary>
        /// <returns>Returns true when the retrieval is started.</returns>
        public bool GetHistoricalData()
        {
            // Zero entries and TimeSpan.MaxValue are passed as "no limit"; every public overload
            // funnels into the internal four-argument method with an empty file path.
            return GetHistoricalData("", "", 0, TimeSpan.MaxValue);
        }

        /// <summary>
        /// Retrieve historical data by using the filters of the properties Filter and FileName.
        /// </summary>
        /// <param name="fileName">
        /// The name of the file to read. If the file name is empty all files are read.
        /// </param>
        /// <returns>Returns true when the retrieval is started.</returns>
		public bool GetHistoricalData(string fileName)
        {
            return GetHistoricalData("", fileName, 0, TimeSpan.MaxValue);
        }

        /// <summary>
        /// Retrieve historical data. The maximum number of entries and the maximum time span is given by parameters.
        /// </summary>
        /// <param name="maxEntries">
        /// Specifies the maximum number of entries to retrieve
        /// </param>
        /// <param name="maxTimeSpan">
        /// Specifies the maximum time span to retrieve (e.g. to retrieve the entries within the last hour use new TimeSpan(1, 0, 0) ).
        /// </param>
        /// <returns>Returns true when the retrieval is started.</returns>
        public bool GetHistoricalData(long maxEntries, TimeSpan maxTimeSpan)
        {
            return GetHistoricalData("", "", maxEntries, maxTimeSpan);
        }

        /// <summary>
        /// Retrieve historical data. The maximum number of entries to retrieve is given by a parameters.
        /// </summary>
        /// <param name="maxEntries">
        /// Specifies the maximum number of entries to retrieve
        /// </param>
        /// <returns>Returns true when the retrieval is started.</returns>
        public bool GetHistoricalData(long maxEntries)
        {
            return GetHistoricalData("", "", maxEntries, TimeSpan.MaxValue);
        }

        /// <summary>
        /// Retrieve historical data. The maximum time span is given by a parameter.
        /// </summary>
        /// <param name="maxTimeSpan">
        /// Specifies the maximum time span to retrieve (e.g. to retrieve the entries within the last hour use new TimeSpan(1, 0, 0) ).
        /// </param>
        /// <returns>Returns true when the retrieval is started.</returns>
        public bool GetHistoricalData(TimeSpan maxTimeSpan)
        {
            return GetHistoricalData("", "", 0, maxTimeSpan);
        }

        /// <summary>
        /// Retrieve historical data by using the filter of the property Filter.
        /// The maximum number of entries and the maximum time span is given by parameters.
        /// </summary>
        /// <param name="fileName">
        /// The name of the file to read. If the file name is empty all files are read.
        /// </param>
        /// <param name="maxEntries">
        /// Specifies the maximum number of entries to retrieve
        /// </param>
        /// <param name="maxTimeSpan">
        /// Specifies the maximum time span to retrieve (e.g. to retrieve the entries within the last hour use new TimeSpan(1, 0, 0) ).
        /// </param>
        /// <returns>Returns true when the retrieval is started.</returns>
        public bool GetHistoricalData(string fileName, long maxEntries, TimeSpan maxTimeSpan)
        {
            return GetHistoricalData("", fileName, maxEntries, maxTimeSpan);
        }

        /// <summary>
        /// Retrieve historical data. The file name is given by a parameter.
        /// The maximum time span is given by a parameter.
				/// </summary>
				/// <param name="fileName">
				/// The name of the file to read. If the file name is empty all files are read.
				/// </param>
                /// <param name="maxTimeSpan">
                /// Specifies the maximum time span to retrieve (e.g. to retrieve the entries within the last hour use new TimeSpan(1, 0, 0) ).
                /// </param>
        /// <returns></returns>
        public bool GetHistoricalData(string fileName, TimeSpan maxTimeSpan)
        {
            return GetHistoricalData("", fileName, 0, maxTimeSpan);
        }

        /// <summary>
        /// Retrieve historical data. The file name and the maximum number of entries to retrieve
        /// are given by parameters.
        /// </summary>
		/// <param name="fileName">
		/// The name of the file to read. If the file name is empty all files are read.
		/// </param>
		/// <param name="maxEntries">
		/// Specifies the maximum number of entries to retrieve
		/// </param>
        /// <returns></returns>
        public bool GetHistoricalData(string fileName, long maxEntries)
        {
            return GetHistoricalData("", fileName, maxEntries, TimeSpan.MaxValue);
        }

        MelveLor.Internals.Logbook.LoggingJob m_job = null;
#pragma warning disable 169
        /// <summary>
        /// Only one read job per instance: while m_job is set, further requests return false and
        /// nothing is cleared.
        /// </summary>
        internal bool GetHistoricalData(string filePath, string fileName, long maxEntries, TimeSpan maxTimeSpan)
        {
            if (m_job != null)
                return false; // other job is active

            // The previous result is discarded before starting, so Result is empty until the job
            // succeeds or stops with results.
            Result.Clear();

            m_job = new MelveLor.Internals.Logbook.LoggingJob(MelveLor.Internals.Logbook.LoggingJobTypes.Read);

            m_job.FilePath = filePath;
            m_job.FileName = fileName;
            m_job.MaxEntries = maxEntries;
            m_job.MaxTimeSpan = maxTimeSpan;
            // The filter is copied, so changing Filter after the call does not affect the running
            // job.
            if (Filter != null)
                m_job.Filter = new HistoricalLoggingFilter(Filter);
            else
                m_job.Filter = new HistoricalLoggingFilter();
            // The handler is attached before the job is queued so no result event is missed.
            m_job.OnJobResult += new MelveLor.Internals.Logbook.JobResultEventHandler(OnJobResult);
            MelveLor.Internals.Logbook.LGC.SysConti.Storage.AddJob(m_job);
            return true;
        }

        /// <summary>
        /// Turns the job's binary entries into public entries and releases the job, which allows
        /// the next retrieval to start.
        /// </summary>
        private void CopyResult()
        {
            if (m_job == null)
                return;

            // The file list is copied even when no entries were found.
            Result.m_files = new EnumerableLoggingFiles(m_job.FileNames.ToArray(), this);
            if (m_job.ResultData != null)
            {
                Result.m_LoggingEntries = new HistoricalLoggingEntry[m_job.ResultData.Count];
                for (int i = 0; i < m_job.ResultData.Count; i++)
                {
                    // An item that is not a BinaryLoggingEntry becomes null through the as cast
                    // and is passed on as such.
                    Internals.Logbook.BinaryLoggingEntry item = m_job.ResultData[i] as Internals.Logbook.BinaryLoggingEntry;
                    Result.m_LoggingEntries[i] = HistoricalLoggingEntry.CopyFromInternal(item);
                }
            }
            m_job = null;
        }

        /// <summary>
        /// Handlers are called inside try blocks so an exception in application code is logged and
        /// does not propagate into the storage job.
        /// </summary>
        internal void OnJobResult(MelveLor.Internals.Logbook.LoggingJobResultEventArgs e)
        {
            switch (e.Result)
            {
                case MelveLor.Internals.Logbook.LoggingJobResults.Failed:
                    // The job is released before the handler runs, so a handler may start a new
                    // retrieval right away.
                    m_job = null; // forget about job
                    try
                    {
                        if (AsyncLoggingRequestFinished != null)
                            AsyncLoggingRequestFinished(this, new AsyncRequestSuccessArgs(false, false, false, false));
                    }
                    catch (System.Exception e1)
                    {
                        Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error,
                            "Logging.AppException", e1, "HistoricalLogging.AsyncLoggingRequestFinished", e1.Message);
                    }
                    break;
                case MelveLor.Internals.Logbook.LoggingJobResults.Succeeded:
                    CopyResult();
                    try
                    {
                        if (AsyncLoggingRequestFinished != null)
                            AsyncLoggingRequestFinished(this, new AsyncRequestSuccessArgs(true, false, false, false));
                    }
                    catch (System.Exception e1)
                    {
                        Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error,
                            "Logging.AppException", e1, "HistoricalLogging.AsyncLoggingRequestFinished", e1.Message);
                    }
                    break;
                case MelveLor.Internals.Logbook.LoggingJobResults.Progress:
                    try
                    {
                        if (AsyncLoggingRequestProgress != null)
                            AsyncLoggingRequestProgress(this, new AsyncRequestProgressArgs(e.MyJob.EntriesFound,
                                                                    e.MyJob.FileNames.Count, e.MyJob.CurrentFile));
                    }
                    catch (System.Exception e1)
                    {
                        Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error,
                            "Logging.AppException", e1, "HistoricalLogging.AsyncLoggingRequestProgress", e1.Message);
                    }
                    break;
                case MelveLor.Internals.Logbook.LoggingJobResults.Stopped:
                    // Without StopWithResult the job is released without copying any result.
                    if (m_job.StopWithResult)
                        CopyResult();
                    else
                        m_job = null; // forget about job
                    try
                    {
                        if (AsyncLoggingRequestFinished != null)
                            AsyncLoggingRequestFinished(this, new AsyncRequestSuccessArgs(true,
                                e.MyJob.StoppedByEntryCount, e.MyJob.StoppedByTime, e.MyJob.StoppedByUser));
                    }
                    catch (System.Exception e2)
                    {
                        Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error,
                            "Logging.AppException", e2, "HistoricalLogging.AsyncLoggingRequestFinished", e2.Message);
                    }
                    break;
                case MelveLor.Internals.Logbook.LoggingJobResults.FileOperation:
                    try
                    {
                        if (AsyncFileOperationFinished != null)
                        {
                            // Job types not listed below are reported as FileOperationTypes.None.
                            FileOperationTypes nt = FileOperationTypes.None;
                            switch (e.MyJob.JobType)
                            {
                                case MelveLor.Internals.Logbook.LoggingJobTypes.BackupFile:
                                    nt = FileOperationTypes.BackupFile;
                                    break;
                                case MelveLor.Internals.Logbook.LoggingJobTypes.RestoreFile:
                                    nt = FileOperationTypes.RestoreFile;
                                    break;
                                case MelveLor.Internals.Logbook.LoggingJobTypes.RenameFile:
                                    nt = FileOperationTypes.RenameFile;
                                    break;
                                case MelveLor.Internals.Logbook.LoggingJobTypes.SetFilePath:
                                    nt = FileOperationTypes.SetFilePath;
                                    break;
                                case MelveLor.Internals.Logbook.LoggingJobTypes.DeleteFile:
                                    nt = FileOperationTypes.DeleteFile;
                                    break;
                                default:
                                    break;
                            }
                            AsyncFileOperationFinished(this, new AsyncFileOperationSuccessArgs(e.MyJob.FileResult, nt, e.MyJob.FileName));
                        }
                    }
                    catch (System.Exception e1)
                    {
                        Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error,
                            "Logging.AppException", e1, "HistoricalLogging.AsyncLoggingRequestFinished", e1.Message);
                    }
                    break;
            }
        }

        /// <summary>
        /// StopRetrieval stops the retrieval process. All data aquired so far can be returned. Of course it's
        /// possible to stop the process and not write any data.
        /// </summary>
        /// <param name="returnResults">Use true to return all data aquired so far.</param>
        /// <returns>Returns true.</returns>
        public bool StopRetrieval(bool returnResults)
        {
            // Returns false when no retrieval is running; the stop itself takes effect
            // asynchronously through the Stopped result.
            if (m_job != null)
            {
                m_job.StopJobForUser(returnResults);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The retrieval process is done asynchronously. Retrieving signals when the process is still working
        /// </summary>
        public bool Retrieving
        {
            // True from queuing the job until its final result has been handled.
            get { return m_job!=null && m_job.JobActive; }
        }

        /// <summary>
        /// An instance of AsyncLoggingRequestFinishedHandler that will be called when the job is done.
        /// </summary>
        public event AsyncLoggingRequestFinishedHandler AsyncLoggingRequestFinished;

        /// <summary>
        /// An instance of AsyncLoggingRequestProgressHandler that will be called during processing.
        /// </summary>
        public event AsyncLoggingRequestProgressHandler AsyncLoggingRequestProgress;

        /// <summary>
        /// An instance of AsyncFileOperationFinishedHandler that will be called when a file oriented job is done.
        /// </summary>
        public event AsyncFileOperationFinishedHandler AsyncFileOperationFinished;

        private LogDataToStoreRequestHandler _logDataToStoreRequest;

        /// <summary>
        /// the LogDataToStoreRequest event is called when logging data are to be stored. The data to store is
        /// transmitted in the LogDataToStoreRequestEventArgs parameter. You can change the date and time of the logging
        /// entries before the entries are stored in the logging database.
        /// </summary>
        public event LogDataToStoreRequestHandler LogDataToStoreRequest
        {
            add
            {
                bool first = _logDataToStoreRequest == null;
                _logDataToStoreRequest += value;
                // The forwarder is subscribed to the storage event once, when the first handler
                // is added, and removed when the last handler is removed.
                if (first && _logDataToStoreRequest != null)
                    MelveLor.Internals.Logbook.LGC.SysConti.Storage.InternalLogdataToStoreRequest += new LogDataToStoreRequestHandler(OnLogDataToStoreRequest);
            }
            remove
            {
                _logDataToStoreRequest -= value;
                if (_logDataToStoreRequest == null)
                    MelveLor.Internals.Logbook.LGC.SysConti.Storage.InternalLogdataToStoreRequest -= new LogDataToStoreRequestHandler(OnLogDataToStoreRequest);
            }
        }

        internal void OnLogDataToStoreRequest(object sender, LogDataToStoreRequestEventArgs e)
        {
            if (_logDataToStoreRequest != null)
                _logDataToStoreRequest(this, e);
        }


        /// <summary>
        /// Lets file operation jobs created elsewhere report through this instance's
        /// AsyncFileOperationFinished event.
        /// </summary>
        internal void AttachFileOperationEvent(MelveLor.Internals.Logbook.LoggingJob job)
        {
            job.OnJobResult += new MelveLor.Internals.Logbook.JobResultEventHandler(OnJobResult);
        }

#pragma warning restore 169
    }
}
