/*
 * Runs at most one asynchronous read of historical alarm entries from the logbook at a time.
 * GetHistoricalData builds a read LoggingJob from the path, the limits and the logging filter. It
 * sets that job's entry types from the alarm filter's desired states, subscribes OnJobResult, and
 * queues the job with LGC.SysConti.Storage. When the job succeeds, or stops with results
 * requested, CopyResult keeps the alarm entries that pass the alarm filter's priority, state and
 * class checks and wraps each one in Result. It then clears m_job so a new request can start.
 * Progress and completion reach callers through the two events, and handler exceptions are written
 * to the event log instead of being rethrown.
 */
using System;
using System.Collections;

namespace MelveLor.Internals.Logbook
{
	/// <summary>
	/// Holds the HistoricalAlarmItem objects of the latest request; GetHistoricalData empties it
	/// before each new job, so it never mixes two requests.
	/// </summary>
	internal class HistoricalAlarmLoggingResult
	{
		internal ArrayList Entries
		{
			get { return m_LoggingEntries; }
		}

		internal void Clear()
		{
			m_LoggingEntries.Clear();
		}

		internal ArrayList m_LoggingEntries = new ArrayList();
	}

    internal class HistoricalAlarmLogging
    {
		private MelveLor.Logbook.HistoricalLoggingFilter m_Filter = new MelveLor.Logbook.HistoricalLoggingFilter();
		internal MelveLor.Logbook.HistoricalLoggingFilter Filter
		{
			get
			{ return m_Filter; }
			// Any assigned filter has its EntryTypes forced to Alarm; GetHistoricalData later sets
			// the entry types on the job's own filter again.
			set 
			{ 
				m_Filter = value; 
				m_Filter.EntryTypes = MelveLor.Logbook.LoggingEntryTypes.Alarm;
			}
		}

		/// <summary>
		/// Null means no priority, state or class filtering in CopyResult, and the job reads every
		/// alarm entry type.
		/// </summary>
		private MelveLor.Alarm.HistoricalAlarmFilter m_AlarmFilter = null;
		internal MelveLor.Alarm.HistoricalAlarmFilter AlarmFilter
		{
			get
			{ return m_AlarmFilter; }
			set 
			{ 
				m_AlarmFilter = value;
			}
		}

		private HistoricalAlarmLoggingResult m_result = new HistoricalAlarmLoggingResult();
		internal HistoricalAlarmLoggingResult Result
		{
			get
			{ return m_result; }
		}

		/// <summary>
		/// Non-null from queuing until CopyResult, or a stop without results, clears it;
		/// GetHistoricalData, StopRetrieval and Retrieving all depend on this.
		/// </summary>
		private LoggingJob m_job = null;

        internal bool GetHistoricalData (string filePath, string fileName, long maxEntries, TimeSpan maxTimeSpan)
        {
			// A second request while a job exists returns false and leaves the current Result and
			// job untouched.
			if (m_job != null) return false;

			Result.Clear();

            m_job = new LoggingJob(LoggingJobTypes.Read);
            m_job.FilePath = filePath;
            m_job.FileName = fileName;
            m_job.MaxEntries = maxEntries;
            m_job.MaxTimeSpan = maxTimeSpan;

			// The job gets its own filter object built from Filter, or a default one when Filter
			// is null, so its entry types can be changed below without going through the Filter
			// setter.
			if (Filter != null)
				m_job.Filter = new MelveLor.Logbook.HistoricalLoggingFilter (Filter);
			else
				m_job.Filter = new MelveLor.Logbook.HistoricalLoggingFilter ();

			// With an alarm filter, only the entry types mapped from its DesiredStates are read;
			// otherwise every alarm entry type is read.
			if (AlarmFilter != null)
				m_job.Filter.EntryTypes = MelveLor.Logbook.HistoricalLoggingFilter.FromAlarmState (AlarmFilter.DesiredStates);
			else
				m_job.Filter.EntryTypes = MelveLor.Logbook.LoggingEntryTypes.Alarm;

			// The handler is attached before the job is queued, so every result the storage raises
			// for this job reaches OnJobResult.
			m_job.OnJobResult += new JobResultEventHandler (OnJobResult);
            
			LGC.SysConti.Storage.AddJob (m_job);
			return true;
        }

		/// <summary>
		/// Called on success, or on a stop with StopWithResult set; it appends to Result, which
		/// GetHistoricalData cleared before the job was queued.
		/// </summary>
		private void CopyResult ()
		{
            if (m_job == null)
                return;

			try
			{
                if (m_job.ResultData != null)
                {
                    // Used as a set of wanted class names. "A;;B" gives {A, B}, because empty
                    // pieces are skipped. A repeated name makes Hashtable.Add throw, which lands
                    // in the catch below before any entry is copied.
                    Hashtable classNames = new Hashtable();
                    if (AlarmFilter != null)
					{
                        string[] sz = AlarmFilter.DesiredClasses.Split(new char[] { ';' });
                        foreach (string s in sz)
                            if (s.Length > 0)
                                classNames.Add(s, null);
					}

					for (int i = 0; i < m_job.ResultData.Count; i++)
					{
						BinaryLoggingEntry entry = m_job.ResultData[i] as BinaryLoggingEntry;
						// Entries that are not alarm types are skipped before conversion to
						// HistoricalEntry.
						if (!MelveLor.Logbook.HistoricalLoggingFilter.IsAlarmEntry (entry.TheEntry.EntryType))
							continue;
						MelveLor.Internals.Alarm.HistoricalEntry haEntry = entry.TheEntry.ToHistoricalAlarm ();
						if (AlarmFilter != null)
						{
							// A bound of -1 disables that check. With MinPriority 2 and
							// MaxPriority 5, priorities 1 and 7 are skipped and priority 3 is
							// kept.
							if (AlarmFilter.MinPriority > -1 && haEntry.nPriority < AlarmFilter.MinPriority) continue;
							if (AlarmFilter.MaxPriority > -1 && haEntry.nPriority > AlarmFilter.MaxPriority) continue;
							// DesiredStates 0 accepts any state; otherwise the entry's state must
							// share at least one bit with it.
							if (AlarmFilter.DesiredStates != 0 && (AlarmFilter.DesiredStates & haEntry.State) == 0) continue;
                            // An empty class set accepts every class name.
                            if (classNames.Count > 0 && !classNames.Contains(haEntry.strClassName)) continue;
						}
						Result.Entries.Add (new MelveLor.Alarm.HistoricalAlarmItem (haEntry));
					}
                }
			}
			catch(Exception ex)
			{
				Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.AppException", 
					ex, "HistoricalLogging.AsyncLoggingRequestFinished", ex.Message);
			}
			finally
			{
				// Runs after an exception too, so Retrieving turns false and GetHistoricalData
				// accepts a new request.
				m_job = null;
			}
		}

		private void OnJobResult (LoggingJobResultEventArgs e)
		{
			switch (e.Result)
			{
				case LoggingJobResults.Succeeded:
                    // Result is filled and m_job cleared before handlers run, so a handler can
                    // read Result or start the next request.
                    CopyResult();
					if (AsyncLoggingRequestFinished != null)
					{
						try 
						{
							// The success and stop notifications differ only in the last
							// constructor flag, which is false here and true after a stop.
							AsyncLoggingRequestFinished (this, 
                                new MelveLor.Logbook.AsyncRequestSuccessArgs (true, false, false, false));
						}
						catch(Exception exFinalSuccess)
						{
							Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.AppException", 
								exFinalSuccess, "HistoricalLogging.AsyncLoggingRequestFinished", exFinalSuccess.Message);
						}
					}
					break;
				case LoggingJobResults.Progress:
					if (AsyncLoggingRequestProgress != null)
					{
						try 
						{
                            // The counters come from m_job, which is still set while progress is
                            // reported; the sender is the job passed in the event arguments.
                            AsyncLoggingRequestProgress (e.MyJob,
                                new MelveLor.Logbook.AsyncRequestProgressArgs (
                                    m_job.EntriesFound,
                                    m_job.FileNames.Count,
                                    m_job.CurrentFile
                                ));
						}
						catch(Exception exProgress)
						{
							Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.AppException", 
								exProgress, "HistoricalLogging.AsyncLoggingRequestProgress", exProgress.Message);
						}
					}
					break;
				case LoggingJobResults.Stopped:
					// After a stop, results are copied only when returning them was requested;
					// m_job is cleared either way.
					if (m_job.StopWithResult)
						CopyResult();
					else
						m_job = null;
					if (AsyncLoggingRequestFinished != null)
					{
						try 
						{
                            AsyncLoggingRequestFinished (this,
                                new MelveLor.Logbook.AsyncRequestSuccessArgs (true, false, false, true));
						}
						catch(Exception exFinalStop)
						{
							Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.AppException", 
								exFinalStop, "HistoricalLogging.AsyncLoggingRequestFinished", exFinalStop.Message);
						}
					}
					break;          
			}            
		}

		/// <summary>
		/// Stops an ongoing historical data retrieval request.
		/// </summary>
		/// <returns>True if stop command could be published, false if stop could not be requested. Reasons may be that data retrieval already has finished
		/// or no request was ongoing.</returns>
		public bool StopRetrieval (bool returnResults)
		{
			// Only asks the job to stop; the outcome arrives later in OnJobResult as Stopped,
			// where returnResults decides whether CopyResult runs.
			if (m_job != null)
			{
				m_job.StopJob(returnResults);
				return true;
			}
			return false;
		}

        public bool Retrieving
        {
            get
            {
                // True only while a job exists and also reports itself active.
                return (m_job != null && m_job.JobActive);
            }
        }

        public event MelveLor.Logbook.AsyncLoggingRequestFinishedHandler AsyncLoggingRequestFinished;
        public event MelveLor.Logbook.AsyncLoggingRequestProgressHandler AsyncLoggingRequestProgress;
    }
}
