/*
 * Routes each log entry either to an application handler or to the current storage file, switches
 * files when the date crosses into a new day, week, month or year, and runs all file work on one
 * low-priority worker thread. Callers queue LoggingJob objects through AddJob. The worker takes
 * them in arrival order and handles each under a lock on the index. Jobs that want results go into
 * a finished list, which a Windows Forms timer empties on the UI thread by firing each job's
 * result. A once-a-second tick flushes the write cache after a set number of minutes and checks
 * for a time-based file change. StartWorkerThread must run before AddJob, because AddJob rejects
 * jobs until the thread has marked itself active, and it uses the event and timer that
 * StartWorkerThread creates.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using MelveLor.Internals;
using MelveLor.Internals.XML;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Internals.Alarm;

using MelveLor.Logbook;
using MelveLor.Internals.Project;

namespace MelveLor.Internals.Logbook
{
	/// <summary>
	/// Owns the logging file index, the file-name rules and the watch object, and decides which
	/// file each entry goes to; Index also serves as the lock shared by the worker thread and
	/// callers.
	/// </summary>
	internal class HistoricalStorageManager
	{
		internal HistoricalStorageManager()
		{
		}


		/// <summary>
		/// Backing delegate for InternalLogdataToStoreRequest; the synchronized add and remove lock
		/// the instance, so handlers attached from different threads are not lost.
		/// </summary>
		private LogDataToStoreRequestHandler m_logDataToStoreRequest;

		internal event LogDataToStoreRequestHandler InternalLogdataToStoreRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_logDataToStoreRequest += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_logDataToStoreRequest -= value;
			}
		}


		#region DataToSave

		FileNameManager m_fileNames = new FileNameManager();

		internal FileNameManager FileNameManager
		{
			get
			{
				return m_fileNames;
			}
		}



		/// <summary>
		/// The handler, if any, gets a public copy of the entry; when it answers
		/// DataSavedByApplication or DontSaveData, nothing is written to file. Otherwise a
		/// time-based file change is checked against the entry's own timestamp, and then the entry
		/// is queued on the current file. Exceptions are logged and swallowed, so a caller never
		/// sees a failed save.
		/// </summary>
		internal void SaveLoggingEntry(InternalLogEntry entry)
		{
			try
			{

				// let the world know that we have an entry to save
				if (m_logDataToStoreRequest != null)
				{
					// The entry is converted to binary form and then to the historical form the
					// handler expects; the binary object for the file is generated again further
					// down.
					BinaryLoggingEntry bAlarm = BinaryLoggingEntry.GenerateEntryObject(entry);
					HistoricalLoggingEntry hAlarm = HistoricalLoggingEntry.CopyFromInternal(bAlarm);
					LogDataToStoreRequestEventArgs e = new LogDataToStoreRequestEventArgs(hAlarm);

					m_logDataToStoreRequest(this, e);

					if (e.Result == LogDataToStoreResults.DataSavedByApplication || e.Result == LogDataToStoreResults.DontSaveData)
						return;
				}


				// first, take care of changed file names
				string strFile;
				// The check uses the entry's timestamp, not the clock. TimeForFileIsDifferent also
				// updates m_dtLast, so whichever caller sees a period change first (this method or
				// the one-second tick) is the one that starts the new file; the start job is
				// queued before the save is requested.
				if (IsTimeTrigger && TimeForFileIsDifferent(entry.TimeStamp))
				{
					bool result = NeedsNewFile(entry.TimeStamp, out strFile);
			
					if (result)
						AsyncStartFile(strFile, true);
				}
		

				// second, save the entry
				BinaryLoggingEntry bAlarm2 = BinaryLoggingEntry.GenerateEntryObject(entry);


				// The save goes to whatever CurrentFile the index holds at this moment.
				Index.CurrentFile.AsyncSaveEntry(bAlarm2);
			}
			catch (Exception ex)
			{
				MelveLor.Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.Exception", ex, "HistoricalStorageManager.SaveHistoricalAlarm", ex.Message);
			}
		}

		#endregion DataToSave


		#region Index


		/// <summary>
		/// Exposed as Pamela. Its CacheMinutes sets the flush interval, and its CheckFiles is
		/// called after each save that reports true.
		/// </summary>
		private FileWatch m_fileWatch = new FileWatch();
		
		internal FileWatch Pamela
		{
			get
			{
				return m_fileWatch;
			}
		}



		/* Der Index ist eine Liste der aktiven und archivierten Dateien.
		 */
		private LoggingFileIndex m_index = new LoggingFileIndex();
		
		/// <summary>
		/// Besides holding the active and archived files, this object is the lock for all file
		/// work. Monitor locks are re-entrant, so methods that lock it can call one another on the
		/// same thread, for example EngageNewFile calling NeedsNewFile.
		/// </summary>
		internal LoggingFileIndex Index
		{
			get
			{
				return m_index;
			}
		}


		internal void BuildLoggingFileIndex()
		{
			Index.BuildFileIndex(BasePath);
		}


		/// <summary>
		/// DateTime.MinValue means the flush clock has not started; the first tick sets it.
		/// </summary>
		DateTime m_dtCacheAge = DateTime.MinValue;

		/* Der Timer misst die Zeit seit dem letzten Schreiben auf Platte.
		 * Die Länge des Intervalls kann über die Systemvariable
		 * eingestellt werden.
		 */
		internal void InitWatchTimer()
		{
			// The tick is subscribed only when something needs polling. Each call adds another
			// subscription, so the tick handler would then run once per call.
			if (IsTimeTrigger || Pamela.CacheMinutes > 0)
			{
				SC.SysConti.OneSecondTick += new OneSecondTickHandler(SysConti_OneSecondTick);
			}
		}


		// hier wird nach dem File-Cahce geschaut und ggf. der Index nachgerüstet
		private void SysConti_OneSecondTick()
		{
			// Example with CacheMinutes = 5: the first tick sets the age to 10:00:00, and the tick
			// at 10:05:00 gives 5.0 >= 5, so a flush is queued and the age restarts from that
			// moment.
			if (Pamela.CacheMinutes > 0)
			{
				if (m_dtCacheAge == DateTime.MinValue)
					m_dtCacheAge = TimeTools.Now;
				else if ((TimeTools.Now - m_dtCacheAge).TotalMinutes >= Pamela.CacheMinutes)
				{
					if (Index.HasCurrentFile) // nur bei aktivem eintrag
						Index.CurrentFile.AsyncFlushCache();

					m_dtCacheAge = TimeTools.Now;
				}
			}

			// Timebasierte Trigger prüfen und die Datei ggf. wechseln
			if (IsTimeTrigger)
			{
				DateTime dt = TimeTools.Now;
				// A reported period change alone does not start a file; NeedsNewFile must also
				// find that the formatted name differs from the current title.
				if (TimeForFileIsDifferent(TimeTools.Now))
				{
					string strFile;
					bool result = NeedsNewFile(dt, out strFile);
			
					if (result)
					{
						AsyncStartFile(strFile, true);
					}
				}
			}
		}


		/// <summary>
		/// With no current file object, a file titled "Logbook" is queued. An existing data file is
		/// kept as is in the non-time modes; in the time modes, the name is recomputed for the
		/// present moment.
		/// </summary>
		internal void InitCurrentFile()
		{
			if (Index == null)
				return;

			if (Index.CurrentFile != null)
			{
				if (Index.CurrentFile.HasFile && !IsTimeTrigger)
					return;

				string strFile;
				// The return value is ignored. The call seeds m_dtLast (the first call always
				// records the time), so later ticks compare against now and do not report a change
				// at once.
				TimeForFileIsDifferent(TimeTools.Now);
				bool result = NeedsNewFile(TimeTools.Now, out strFile);
			
				if (result)
					AsyncStartFile(strFile, true);
			}
			else
			{
				AsyncStartFile("Logbook", true);
			}
		}


		#endregion Index

		#region Filenamewechsel

		/// <summary>
		/// Defaults to one file per day until configured otherwise.
		/// </summary>
		FileChangeModes m_eFileChangeMode = FileChangeModes.ByDay;

		internal FileChangeModes FileChangeMode
		{
			get
			{
				return m_eFileChangeMode;
			}
			set
			{
				m_eFileChangeMode = value;
			}
		}

		/// <summary>
		/// Only ByInterface and ByTrigger count as non-time modes; every other value is treated as
		/// time-based. For a value that the switch below does not handle, only the first call
		/// reports a change.
		/// </summary>
		internal bool IsTimeTrigger
		{
			get
			{
				return (FileChangeMode != FileChangeModes.ByInterface && 
					    FileChangeMode != FileChangeModes.ByTrigger);
			}
		}


		/// <summary>
		/// Time at which the last period change was reported; DateTime.MinValue means no call has
		/// been made yet.
		/// </summary>
		private DateTime m_dtLast = DateTime.MinValue;

		// diese Prozedur wird alle Sekunde vom Timer aufgerufen, und wartet auf den Dateiwechsel
		internal bool TimeForFileIsDifferent(DateTime dtNow)
		{
			if (m_dtLast == DateTime.MinValue)
			{
				m_dtLast = dtNow;
				return true;
			}

			switch (FileChangeMode)
			{
				case FileChangeModes.ByDay:
					// Day, month and year are all compared, so the same day number in another
					// month still counts. Example: last call on the 31st at 23:59, now the 1st at
					// 00:00, so the days differ, m_dtLast moves to now and true is returned.
					if (dtNow.Day != m_dtLast.Day || 
						dtNow.Month != m_dtLast.Month || 
						dtNow.Year != m_dtLast.Year)
					{
						m_dtLast = dtNow;
						return true;
					}
					return false;

				case FileChangeModes.ByWeek:
					int now = FileNameManager.GetWeek(dtNow);
					int last = FileNameManager.GetWeek(m_dtLast);
					// The year is compared as well, so two dates with the same week number in
					// different years count as a change, and so do two dates in one calendar week
					// that spans the year end.
					if (now != last || dtNow.Year != m_dtLast.Year)
					{
						m_dtLast = dtNow;
						return true;
					}
					return false;

				case FileChangeModes.ByMonth:
					if (dtNow.Month != m_dtLast.Month || dtNow.Year != m_dtLast.Year)
					{
						m_dtLast = dtNow;
						return true;
					}
					return false;

				case FileChangeModes.ByYear:
					if (dtNow.Year != m_dtLast.Year)
					{
						m_dtLast = dtNow;
						return true;
					}
					return false;
			}

			return false;
		}


		// wird benötigt, um bei Zeittriggern einen Filenamen auszurechnen
		internal bool NeedsNewFile(DateTime dtAlarm2Save, out string strFile)
		{
			lock (Index)
			{
				if (Index.CurrentFile != null)
				{
					if (!IsTimeTrigger)
					{
						// wenn File-Trigger != Timer, dann muss der Basisname geprueft werden
						string strBase = FileNameManager.FormatLoggingFileName(TimeTools.Now);
						// In the non-time modes the file is kept only when its title matches the
						// base name for now under IsEqualFile; with no data file, the base name is
						// always requested.
						if (Index.CurrentFile.HasFile)
						{
							if (FileNameManager.IsEqualFile(Index.CurrentFile.FileTitle, strBase))
							{
								strFile = Index.CurrentFile.FileTitle;
								return false;
							}
							
							strFile = strBase;
							return true;
						}
						
						strFile = strBase;
						return true;
					}

					// wir muessen unbedingt erstmal ne File haben, sonst sind wir am Arsch
					if (!Index.CurrentFile.HasFile)
					{
						// In a time mode without a data file, a name from the current clock is
						// always requested.
						strFile = FileNameManager.FormatLoggingFileName(DateTime.Now);
						return true;
					}
					
					// es gibt also schon eine. Ist es die, die wir wollen?
					strFile = Index.CurrentFile.FileTitle;

					string f = FileNameManager.FormatLoggingFileName(dtAlarm2Save);

					// A null formatted name keeps the current file.
					if (f == null)
						return false;

					// Here the names are compared as plain strings. Example in ByMonth: the
					// current title was formatted for the previous month, the entry's month gives
					// a different string, so the new name is returned with true.
					if (strFile.CompareTo(f) != 0) // wirklich nicht die gleichen namen
					{
						strFile = f;
						return true;
					}

					return false;
				}

				// No valid file! should not occur
				// we assume the logbook is new & empty	
				strFile = "Logbook";
				return true;
			}
		}

		#endregion Filenamewechsel



		#region Dateieigenschaften

		string m_strBasePath = "";

		internal string BasePath
		{
			get
			{
				return m_strBasePath;
			}
			set
			{
				// Null or empty values are ignored, so the previous path stays. Otherwise the path
				// always ends with FileTools.DirSep, so BasePath + title gives a full file name.
				if (!string.IsNullOrEmpty(value))
				{
					string s = FileTools.EnsurePath(value);
					m_strBasePath = s.EndsWith(FileTools.DirSep) ? s : s + FileTools.DirSep;
				}
			}
		}


		/// <summary>
		/// Gives the full name of the current file, or "" when there is none. The setter queues a
		/// start with continueCurrent false, so assigning the current title changes nothing.
		/// </summary>
		internal string CurrentFile
		{
			get
			{
				// Reads under the index lock so that it never sees the file that the worker is
				// replacing in OnStartFile halfway through.
				lock (Index)
				{
					if (Index != null && Index.CurrentFile != null)
					{
						return Index.CurrentFile.Name;
					}
			
					return "";
				}
			}
			set
			{
				AsyncStartFile(value, false);
			}
		}



		/// <summary>
		/// Queues a StartNewFile job that fires no result event; the worker later calls OnStartFile
		/// with these values. If the worker is not active, AddJob drops the job.
		/// </summary>
		internal void AsyncStartFile(string strNewFile, bool continueCurrent)
		{
			LoggingJob newjob = new LoggingJob(LoggingJobTypes.StartNewFile);
			newjob.FileName = strNewFile;
			newjob.NoResultsPlease = true;
			newjob.ContinueCurrentFile = continueCurrent;
			AddJob(newjob);
		}
	

		/// <summary>
		/// Runs on the worker thread. The name is reduced to a title and made unique against the
		/// index by appending "#n". For example, if "Logbook" and "Logbook#1" are already taken,
		/// "Logbook#2" is used. The current file is then moved to history and a fresh empty one is
		/// created under BasePath. A title equal to the current one leaves everything unchanged,
		/// even when continueCurrent is true.
		/// </summary>
		private void OnStartFile(string strNewFile, bool continueCurrent)
		{
			// do nothing
			if (!continueCurrent && FileNameManager.IsEqualFile(strNewFile, Index.CurrentFile.FileTitle))
				return;

			lock (Index)
			{
				try // catch exceptions
				{
					// wir müssen sicher sein, dass es den file noch nicht als
					// aktiven oder alten file gibt
					strNewFile = FileNameManager.GetFileTitle(strNewFile);
					if (Index.IsTitleInHistoricals(strNewFile))
					{
						int i = 1;
						string strNew;
						do
						{
							strNew = strNewFile + "#" + i.ToString();
							i++;
						} while(Index.IsTitleInHistoricals(strNew));
						strNewFile = strNew;
					}


					if (Index.HasCurrentFile)
					{
						if (!FileNameManager.IsEqualFile(strNewFile, Index.CurrentFile.FileTitle))
						{
							Index.PutCurrentFileToHistory();
							Index.ResetCurrentFile();

							Index.CurrentFile.Name = BasePath + strNewFile;
							Index.CurrentFile.CreateEmptyCurrentFiles();
						}
					}
					else
					{
						Index.ResetCurrentFile();

						Index.CurrentFile.Name = BasePath + strNewFile;
						Index.CurrentFile.CreateEmptyCurrentFiles();
					}
				}
				catch (Exception ex)
				{
					// Failures are logged and the index keeps whatever state it reached.
					MelveLor.Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.Exception", ex, "HistoricalStorageManager.StartFile", ex.Message);
				}
			}
		}


		/// <summary>
		/// Changes files synchronously on the calling thread, unlike AsyncStartFile, and always
		/// passes the outcome to LGC.SysConti.OnNewFile, even when nothing changed.
		/// </summary>
		internal bool EngageNewFile()
		{
			lock (Index)
			{
				bool changed = false;

				// die Alarme auf ein neue Datei hin testen
				string str;
				if (NeedsNewFile(TimeTools.Now, out str))
				{
					OnStartFile(str, false);
					changed = true;
				}

				LGC.SysConti.OnNewFile(changed);

				return changed;
			}
		}

		#endregion Dateieigenschaften

		#region GetAlarms

		/// <summary>
		/// Turns the filter's user, category and event names into MyHash values, so the file
		/// readers compare integers instead of strings. An array stays null when the filter is null
		/// or its list is empty, and a category without events keeps nEvts null.
		/// </summary>
		private void BuildFilterHash(HistoricalLoggingFilter filter,
			out int[] nUsers,
			out CategorySearch[] cats)
		{
			nUsers = null;
			cats = null;

			if (filter == null)
				return;

			if (filter.Users.Count > 0)
			{
				// aufbau des users-array
				nUsers = new int[filter.Users.Count];
				string[] usernames = filter.Users.UserNamesArray;
				for (int i = 0; i < filter.Users.Count; i++)
					nUsers[i] = (int) MyHash.HashOfString(usernames[i]);
			}

			if (filter.Categories.Count > 0)
			{
				// Aufbau des Category-Array
				cats = new CategorySearch[filter.Categories.Count];
				for (int i = 0; i < filter.Categories.Count; i++)
				{
					cats[i] = new CategorySearch();
					HistoricalCategory histcat = filter.Categories[i];
					cats[i].nCat = (int) MyHash.HashOfString(histcat.Name);

					// Aufbau des Events-Array
					if (histcat.Events.Count > 0)
					{
						cats[i].nEvts = new int[histcat.Events.Count];
						string[] eventnames = histcat.Events.EventNamesArray;
						for(int n = 0; n < histcat.Events.Count; n++)
							cats[i].nEvts[n] = (int) MyHash.HashOfString(eventnames[n]);
					}
				}
			}
		}


		/// <summary>
		/// MinTime and MaxTime bound the search; a MaxTime of DateTime.MinValue is read as
		/// open-ended. The current file's cache is finalized first, so its newest entries are on
		/// disk before reading. A named job searches only that file; otherwise the current file is
		/// read, then each historical file.
		/// </summary>
		private void InternalGetLoggingEntries(LoggingJob job)
		{
			lock (Index)
			{
				job.Result = LoggingJobResults.Progress;

				ArrayList results = new ArrayList();

				DateTime dtMin = DateTime.MinValue;
				DateTime dtMax = DateTime.MaxValue;

				if (job.Filter != null)
				{
					dtMin = job.Filter.MinTime;
					dtMax = job.Filter.MaxTime;
					if (dtMax == DateTime.MinValue)
						dtMax = DateTime.MaxValue;
				}

				// Hilfskonstrukte konvertieren und gucken, dass es die richtigen Strings sind.
				int[] nUsers = null;
				CategorySearch[] cats = null;
				BuildFilterHash(job.Filter, out nUsers, out cats);
				
				// annonce: trigger a file flush, so the entries can be read
				FlushHistoryCache();

				if (!string.IsNullOrEmpty(job.FileName))
				{
					LoggingStorageFile file = Index.FindStorageFile(job.FileName);

					// A file that is missing, or that has no entries in the interval, makes the
					// job Failed rather than an empty success.
					if (file != null && file.HasEntriesInInterval(dtMin, dtMax))
					{
						job.CurrentFile = file.Name;
						int results2Add = file.ReadLoggingEntriesFromFile(dtMin, dtMax, job, nUsers, cats, ref results);
						if (results2Add > 0)
							job.AddFileName(file.Name);

						// this is for cancel requests
						if (job.StopRequest)
						{
							// On a stop request, StopWithResult decides whether the partial list
							// is returned or null.
							if (job.StopWithResult)
								job.ResultData = results;
							else
								job.ResultData = null;
							job.Result = LoggingJobResults.Stopped;
							return;
						}

						job.ResultData = results;
						job.Result = LoggingJobResults.Succeeded;
					}
					else
					{
						job.Result = LoggingJobResults.Failed;
					}
				}
				else
				{
					// The list is reused for each historical file and cleared before each one; its
					// entries join the results only when that file yielded at least one match.
					ArrayList singleResult = new ArrayList();

					// collect from current file
					if (Index.CurrentFile.HasEntriesInInterval(dtMin, dtMax))
					{
						job.CurrentFile = Index.CurrentFile.Name;
						int results2Add = Index.CurrentFile.ReadLoggingEntriesFromFile(dtMin, dtMax, job, nUsers, cats, ref results);
						if (results2Add > 0)
							job.AddFileName(Index.CurrentFile.Name);
					}


					// collect from historicals
					foreach(object o in Index.HistoricalFiles)
					{
						LoggingStorageFile file = (LoggingStorageFile) o;

						// this is to cancel the job running very long
						// even though we check the time interval first!!!
						if (job.StopRequest)
							break;

						singleResult.Clear();

						if (file.HasEntriesInInterval(dtMin, dtMax))
						{
							job.CurrentFile = file.Name;
							
							// stop adding when stop request has arrived (only when match timestamp criteria)
							if (file.ReadLoggingEntriesFromFile(dtMin, dtMax, job, nUsers, cats, ref singleResult) > 0)
							{
								job.AddFileName(file.Name);
								results.AddRange(singleResult);
							}
						}
					}

					// this is for cancel requests
					if (job.StopRequest)
					{
						if (job.StopWithResult)
							job.ResultData = results;
						else
							job.ResultData = null;
						job.Result = LoggingJobResults.Stopped;
						return;
					}

					job.ResultData = results;
					job.Result = LoggingJobResults.Succeeded;
				}
			}
		}

		#endregion GetAlarms
	

		
		/// <summary>
		/// Finalizes the current file's data, so readers see every entry written so far.
		/// </summary>
		internal void FlushHistoryCache()
		{
			lock (Index)
			{
				if (Index.CurrentFile.HasFile)
					Index.CurrentFile.FinalizeCurrentFile();
			}
		}




		#region Worker-Thread	

		// Das Objekt für den Worker-Thread
		private LoggingJob m_currentJob = null;

		/// <summary>
		/// m_activeJobs is the pending queue, consumed from the front; m_finishedJobs holds jobs
		/// whose results the timer has still to fire. Each list is also its own lock.
		/// </summary>
		private List<LoggingJob> m_activeJobs = new List<LoggingJob>();
		private List<LoggingJob> m_finishedJobs = new List<LoggingJob>();

		private System.Windows.Forms.Timer m_tmResult = null;
		/// <summary>
		/// Static, so the re-entry guard in ResultTimer is shared by all instances.
		/// </summary>
		static bool m_ResultTimerActive = false;

		/// <summary>
		/// Returns the queue length after adding, or 0 when the worker is not Active and the job is
		/// dropped. The result timer is enabled only for jobs that want results, and m_event wakes
		/// the worker.
		/// </summary>
		internal int AddJob(LoggingJob job)
		{
			// terminate all jobs after we have cancelled the thread
			if (m_action != ThreadActions.Active)
				return 0;

			lock (m_activeJobs)
			{
				job.JobActive = true;
				m_activeJobs.Add(job);

				if(!job.NoResultsPlease)
					m_tmResult.Enabled = true;

				m_event.Set();
				return m_activeJobs.Count;
			}
		}


		/// <summary>
		/// The worker, once woken, writes all queued Save jobs directly, flushes the current file's
		/// cache and ends; every other queued job is discarded.
		/// </summary>
		internal void CancelThread()
		{
			m_action = ThreadActions.CancelThread;
			if (m_event != null)
				m_event.Set();
		}

		
		// Der Thread parst die anfallenden Rechenjobs
		private void ThreadProc()
		{
			// Active is set before the start signal, so StartWorkerThread returns only once AddJob
			// accepts jobs.
			m_action = ThreadActions.Active;
			m_startEvent.Set();
		

			while(m_action != ThreadActions.Terminated)
			{
				// An AutoResetEvent stores at most one signal, so several Set calls before this
				// wait wake the worker only once; the Set after taking a job covers the jobs that
				// remain.
				m_event.WaitOne();

				if (m_action == ThreadActions.CancelThread)
				{
					// abarbeiten aller outstanding entries, wenn dieser auf dem Storage ist
					lock (m_activeJobs)
					{
						if (m_activeJobs.Count > 0)
						{
							// get some parameters
							foreach(LoggingJob job in m_activeJobs)
							{
								if (job.JobType == LoggingJobTypes.Save)
								{
									// zahle die Logbucheintraege an das Logbuch aus:
									if (job.InternalStorageFile.OnSaveEntry(job.SaveEntry))
										Pamela.CheckFiles(Index);
								}
							}
						}
					}

					// und jetz noch den Cache flushen
					lock(Index)
					{
						Index.CurrentFile.OnFlushCache();
					}

					m_action = ThreadActions.Terminated;
					return;
				}

				// get the next job from the queue
				lock (m_activeJobs)
				{
					if (m_activeJobs.Count > 0)
					{
						m_currentJob = (LoggingJob) m_activeJobs[0];
						m_activeJobs.RemoveAt(0);

						// Interim results are sent through the finished list, so the UI timer
						// reports them while the job keeps running.
						if (!m_currentJob.NoResultsPlease)
							m_currentJob.OnInterimJobResult += new JobResultEventHandler(m_currentJob_OnInterimJobResult);

						if (m_activeJobs.Count > 0)
							m_event.Set();
					}
					else
					{
						continue;
					}
				}

				// from now on there is the same syncing mechanism as to the main thread
				// since we act upon the structures of the logbook
				lock (Index)
				{
					switch (m_currentJob.JobType)
					{
						case LoggingJobTypes.Read:
							InternalGetLoggingEntries(m_currentJob);
							break;
						case LoggingJobTypes.StartNewFile:
							OnStartFile(m_currentJob.FileName, m_currentJob.ContinueCurrentFile);
							m_currentJob.Result = LoggingJobResults.Succeeded;
							break;
						case LoggingJobTypes.Save:
							if (m_currentJob.InternalStorageFile.OnSaveEntry(m_currentJob.SaveEntry))
								Pamela.CheckFiles(Index);
							break;
						case LoggingJobTypes.FlushCache:
							m_currentJob.InternalStorageFile.OnFlushCache();
							break;
						case LoggingJobTypes.SetFilePath:
							m_currentJob.Result = LoggingJobResults.FileOperation;
							Index.CurrentFile.OnFlushCache();
							
							string oldPath = BasePath;
							BasePath = m_currentJob.FilePath;

							// The setter ignores an empty path; a requested path longer than one
							// character that still leaves BasePath at one character or less
							// restores the old path and reports InvalidDirectory. Example: an
							// empty FilePath skips this branch, leaves the path unchanged and
							// reaches the InvalidDirectory case below.
							if (m_currentJob.FilePath.Length > 1 && BasePath.Length <= 1)
							{
								// hackiger fix
								BasePath = oldPath;
								MelveLor.Tools.EventLog.Log(EventSource.Logging, EventCategory.Error, "Logging.BasePathInvalid", m_currentJob.FilePath);
								m_currentJob.FileResult = FileOperationResults.InvalidDirectory;
								break;
							}
							else if (oldPath.CompareTo(BasePath) != 0)
							{
								// Only a real change of path rebuilds the index and stores the new
								// path in the system configuration.
								BuildLoggingFileIndex();
								SC.SysConti.SystemConfig.StartLogbookPath = BasePath;
								m_currentJob.FileResult = FileOperationResults.Succeeded;
							}
							else
								m_currentJob.FileResult = FileOperationResults.InvalidDirectory;

							m_currentJob.FileName = BasePath;
							break;
						case LoggingJobTypes.RenameFile:
							// Renaming is refused when a file named FileHelper already exists;
							// otherwise the source is flushed and renamed under BasePath, and
							// FileName reports the name it ends up with.
							if (null != LGC.SysConti.Storage.Index.FindStorageFile(m_currentJob.FileHelper))
							{
								m_currentJob.FileResult = FileOperationResults.CantOverwriteTarget;
								m_currentJob.FileName = m_currentJob.FileHelper;
								break;
							}
							m_currentJob.InternalStorageFile = LGC.SysConti.Storage.Index.FindStorageFile(m_currentJob.FileName);
							if(m_currentJob.InternalStorageFile == null)
							{
								m_currentJob.FileResult = FileOperationResults.SourceFileNotFound;
								break;
							}
							m_currentJob.Result = LoggingJobResults.FileOperation;
							m_currentJob.InternalStorageFile.OnFlushCache();

							if (m_currentJob.InternalStorageFile.Rename(BasePath + m_currentJob.FileHelper))
								m_currentJob.FileResult = FileOperationResults.Succeeded;
							else
								m_currentJob.FileResult = FileOperationResults.Failed;

							m_currentJob.FileName = m_currentJob.InternalStorageFile.Name;
							break;
						case LoggingJobTypes.DeleteFile:
							// The current file can never be deleted; other files are flushed
							// before deletion, and the index reports the outcome.
							if (LGC.SysConti.Storage.Index.IsCurrentFile(m_currentJob.FileName))
							{
								m_currentJob.FileResult = FileOperationResults.CantDeleteCurrentFile;
								break;
							}
							m_currentJob.InternalStorageFile = LGC.SysConti.Storage.Index.FindStorageFile(m_currentJob.FileName);
							if(m_currentJob.InternalStorageFile == null)
							{
								m_currentJob.FileResult = FileOperationResults.SourceFileNotFound;
								break;
							}
							m_currentJob.Result = LoggingJobResults.FileOperation;
							m_currentJob.InternalStorageFile.OnFlushCache();
							m_currentJob.FileName = m_currentJob.InternalStorageFile.Name;
							m_currentJob.FileResult = LGC.SysConti.Storage.Index.DeleteStorageFile(m_currentJob.InternalStorageFile);

							break;
						case LoggingJobTypes.BackupFile:
							m_currentJob.Result = LoggingJobResults.FileOperation;

							m_currentJob.InternalStorageFile = LGC.SysConti.Storage.Index.FindStorageFile(m_currentJob.FileName);
							if(m_currentJob.InternalStorageFile == null)
							{
								m_currentJob.FileResult = FileOperationResults.SourceFileNotFound;
								
								break;
							}

							m_currentJob.InternalStorageFile.OnFlushCache();
							string archiveFile;
							m_currentJob.FileResult = m_currentJob.InternalStorageFile.Backup(m_currentJob.FilePath,
									m_currentJob.FileHelper, m_currentJob.Overwrite, m_currentJob.MoveFile, out archiveFile);
							
							// A successful move leaves the file in the archive only, so it is
							// taken out of the historical list.
							if (m_currentJob.MoveFile && m_currentJob.FileResult == FileOperationResults.Succeeded)
								LGC.SysConti.Storage.Index.HistoricalFiles.Remove(m_currentJob.InternalStorageFile);

							m_currentJob.FileName = archiveFile;
							break;
						case LoggingJobTypes.RestoreFile:
							m_currentJob.Result = LoggingJobResults.FileOperation;

							// The restored name is FileHelper when given, otherwise FileName. An
							// existing file with that name is never overwritten, and FileName then
							// reports that name.
							archiveFile = string.IsNullOrEmpty(m_currentJob.FileHelper) ? m_currentJob.FileName : m_currentJob.FileHelper;
							if (null != LGC.SysConti.Storage.Index.FindStorageFile(archiveFile))
								m_currentJob.FileResult = FileOperationResults.CantOverwriteTarget;
							else
								m_currentJob.FileResult = LGC.SysConti.Storage.Index.RestoreStorageFile(m_currentJob.FileName, 
									m_currentJob.FileHelper, m_currentJob.FilePath, m_currentJob.MoveFile, out archiveFile);

							m_currentJob.FileName = archiveFile;
							break;
						case LoggingJobTypes.Nothing:
							break;
					}
				}

				lock (m_finishedJobs)
				{
					// Jobs that asked for no results are dropped here. Clearing m_currentJob under
					// this lock makes JobActive false once the job is finished.
					if (!m_currentJob.NoResultsPlease)
						m_finishedJobs.Add(m_currentJob);
					m_currentJob = null;
				}
			}
		
			m_action = ThreadActions.Terminated;
		}


		// Zwischenergebnisse werden wie fertige Jobs im Foreground gemeldet
		private void m_currentJob_OnInterimJobResult(LoggingJobResultEventArgs e)
		{
			lock (m_finishedJobs)
			{
				m_finishedJobs.Add(e.MyJob);
			}
		}

		
		// Dies ist die einzige Arbeit, die im Foreground gemacht werden soll
		private void ResultTimer(object sender, System.EventArgs e)
		{
			if (m_ResultTimerActive)
				return;

			try
			{
				lock (m_finishedJobs)
				{
					m_ResultTimerActive = true;
					int nCountFinished = m_finishedJobs.Count;
					if (nCountFinished > 0)
					{
						foreach(LoggingJob job in m_finishedJobs)
							job.FireJobResult();
						m_finishedJobs.Clear();
					}
				}

				lock(m_activeJobs)
				{
					if (m_finishedJobs.Count == 0 && m_activeJobs.Count == 0 && !JobActive)
						m_tmResult.Enabled = false;
				}
			}
			finally
			{
				m_ResultTimerActive = false;
			}
		}

		

		// wird benötigt um den Job-Submit-Button zu sperren
		internal bool JobActive
		{
			get
			{
				// True while the worker holds a job, from taking it off the queue until it is
				// finished.
				return (null != m_currentJob);
			}
		}
		

		#endregion Worker-Thread


		private ThreadActions m_action = ThreadActions.Terminated;
		private AutoResetEvent m_event = null;
		private AutoResetEvent m_startEvent = null;
		private Thread m_thread = null;
		
		/// <summary>
		/// A second call does nothing. It creates the wake and start events and a 100 ms Forms
		/// timer, which stays disabled until a job wants results and ticks through the message loop
		/// of the thread that created it. It then starts the lowest-priority worker and blocks
		/// until the worker signals that it is active, after which the start event is closed.
		/// </summary>
		internal void StartWorkerThread()
		{
			if (m_thread != null)
				return;

			// Synchronisationsobjekte starten
			m_event = new AutoResetEvent(false);
			m_startEvent = new AutoResetEvent(false);

			// Starte den Result-Timer, der die Resultevents feuert
			m_tmResult = new System.Windows.Forms.Timer();
			m_tmResult.Tick += new EventHandler(ResultTimer);
			m_tmResult.Interval = 100;

			// Hilfsthread starten
			ThreadStart thStart = new ThreadStart(ThreadProc);
			m_thread = new Thread(thStart);
			m_thread.Priority = ThreadPriority.Lowest;
			m_thread.Start();

			// warten bis der Helferthread gestartet hat
			m_startEvent.WaitOne();
			m_startEvent.Close();
			m_startEvent = null;
		}
	}

	
	/// <summary>
	/// Sorts BinaryLoggingEntry objects from oldest to newest by TheEntry.TimeStamp; equal stamps
	/// return 0, and objects of any other type fail the cast.
	/// </summary>
	internal class OldestTimeSorter : IComparer
	{
		#region IComparer Members
		public int Compare(object EntryX, object EntryY)
		{
			if (((BinaryLoggingEntry) EntryX).TheEntry.TimeStamp < ((BinaryLoggingEntry) EntryY).TheEntry.TimeStamp)
					return -1;
			else if (((BinaryLoggingEntry) EntryX).TheEntry.TimeStamp > ((BinaryLoggingEntry) EntryY).TheEntry.TimeStamp)
				return 1;

			else return 0;
		}
		#endregion
	}
	

	// dieses Konstrukt hält die Hashwerte zu Suchcriterien
	internal class CategorySearch
	{
		/// <summary>
		/// MyHash value of the category name.
		/// </summary>
		internal int nCat;
		/// <summary>
		/// MyHash values of the category's event names; null when the category lists no events.
		/// </summary>
		internal int[] nEvts;

		internal CategorySearch()
		{
			nCat = 0;
			nEvts = null;
		}

	}
}
