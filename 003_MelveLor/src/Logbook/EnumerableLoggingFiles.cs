/*
 * Exposes the logbook's data files as HistoricalLoggingFile objects and queues maintenance jobs
 * for them. EnumerableLoggingFiles takes its file names either from the storage index or from a
 * given array and hands them to LoggingFileEnumerator, which builds a new file object at each
 * step. Backup, Restore, Delete and Rename do no file work themselves. Each one creates a
 * LoggingJob under a lock on the storage index, connects the job's result to the HistoricalLogging
 * object's OnJobResult and adds the job to storage.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using LGC = MelveLor.Internals.Logbook.LGC;

namespace MelveLor.Logbook
{
    /// <summary>
    /// Walks a fixed array of names forward only; Reset moves it back to before the first element.
    /// </summary>
    public class LoggingFileEnumerator : IEnumerator
    {
        string[] m_strFiles = null;
        int m_nEnumIndex = -1;
        int m_nEnumCount = 0;
        HistoricalLogging m_log = null;

        internal LoggingFileEnumerator(string[] strFiles, HistoricalLogging log)
        {
            m_log = log;
            m_strFiles = strFiles;
            // GetUpperBound(0) + 1 is the length of a zero-based array, so an empty array gives a
            // count of 0 and the first MoveNext returns false.
            m_nEnumCount = m_strFiles.GetUpperBound(0) + 1;
        }
        #region #### IEnumerator Member ####

        public void Reset()
        {
            m_nEnumIndex = -1;
        }

        public object Current
        {
            get
            {
                // Builds a fresh HistoricalLoggingFile on every read. Reading before the first
                // MoveNext, or after MoveNext has returned false, indexes outside the array and
                // throws.
                return new HistoricalLoggingFile(m_strFiles[m_nEnumIndex], m_log);
            }
        }

        public bool MoveNext()
        {
            // The index keeps growing on further calls, so once the end is passed every later call
            // also returns false until Reset.
            return (++m_nEnumIndex < m_nEnumCount);
        }
        #endregion


    }
    /// <summary>
    /// Has a public GetEnumerator without declaring IEnumerable, which is enough for foreach
    /// through C# pattern-based enumeration.
    /// </summary>
    public class EnumerableLoggingFiles
    {
        string[] m_strFiles = null;
        int m_nEnumCount = 0;
        HistoricalLogging m_log = null;

        internal EnumerableLoggingFiles(HistoricalLogging log)
        {
            m_log = log;
            DateTime[] TimeStamps1;
            DateTime[] TimeStamps2;

            // The count comes from the return value of EnumDataFiles, and the two timestamp arrays
            // it produces are discarded.
            m_nEnumCount = LGC.SysConti.Storage.Index.EnumDataFiles(out m_strFiles, out TimeStamps1, out TimeStamps2);
        }

        /// <summary>
        /// The array is cloned so later changes by the caller do not affect this collection; null
        /// gives an empty one. The file jobs report to the given log.
        /// </summary>
        internal EnumerableLoggingFiles(string[] strFiles, HistoricalLogging log)
        {
            m_log = log;
            if (strFiles != null)
            {
                m_nEnumCount = strFiles.Length;
                m_strFiles = (string[])strFiles.Clone();
            }
            else
                m_strFiles = new string[0];
        }
        public int Count
        {
            get
            {
                return m_nEnumCount;
            }
        }
        /// <summary>
        /// Wraps any given name without checking it against the files in this collection.
        /// </summary>
        public HistoricalLoggingFile this[string FileName]
        {
            get
            {
                return new HistoricalLoggingFile(FileName, m_log);
            }
        }
        public HistoricalLoggingFile this[int index]
        {
            get
            {
                // The bounds come from the stored count, not from the array length.
                if (index < 0 || index >= m_nEnumCount)
                    throw new IndexOutOfRangeException();

                return new HistoricalLoggingFile(m_strFiles[index], m_log);
            }
        }

        /// <summary>
        /// Returns true as soon as the job is queued; the outcome reaches the caller only through
        /// the log's OnJobResult handler. FileHelper is left unset in this overload.
        /// </summary>
        public bool Backup(string fileName, string targetDirectory, bool overwriteTarget)
        {
            lock (LGC.SysConti.Storage.Index)
            {
                MelveLor.Internals.Logbook.LoggingJob job = new MelveLor.Internals.Logbook.LoggingJob(MelveLor.Internals.Logbook.LoggingJobTypes.BackupFile);
                job.FileName = fileName;
                job.FilePath = targetDirectory;
                job.Overwrite = overwriteTarget;
                job.OnJobResult += new MelveLor.Internals.Logbook.JobResultEventHandler(m_log.OnJobResult);
                LGC.SysConti.Storage.AddJob(job);
                return true;
            }
        }

        /// <summary>
        /// The new file name goes into the job's FileHelper field, the same field that Rename and
        /// Restore use for their new names.
        /// </summary>
        public bool Backup(string fileName, string newFileName, string targetDirectory, bool overwriteTarget)
        {
            lock (LGC.SysConti.Storage.Index)
            {
                MelveLor.Internals.Logbook.LoggingJob job = new MelveLor.Internals.Logbook.LoggingJob(MelveLor.Internals.Logbook.LoggingJobTypes.BackupFile);
                job.FileName = fileName;
                job.FileHelper = newFileName;
                job.FilePath = targetDirectory;
                job.Overwrite = overwriteTarget;
                job.OnJobResult += new MelveLor.Internals.Logbook.JobResultEventHandler(m_log.OnJobResult);
                LGC.SysConti.Storage.AddJob(job);
                return true;
            }
        }

        /// <summary>
        /// Same as the four-argument overload, with removeSource passed on as the job's MoveFile
        /// flag.
        /// </summary>
        public bool Backup(string fileName, string newFileName, string targetDirectory, bool overwriteTarget, bool removeSource)
        {
            lock (LGC.SysConti.Storage.Index)
            {
                MelveLor.Internals.Logbook.LoggingJob job = new MelveLor.Internals.Logbook.LoggingJob(MelveLor.Internals.Logbook.LoggingJobTypes.BackupFile);
                job.FileName = fileName;
                job.FileHelper = newFileName;
                job.FilePath = targetDirectory;
                job.Overwrite = overwriteTarget;
                job.MoveFile = removeSource;
                job.OnJobResult += new MelveLor.Internals.Logbook.JobResultEventHandler(m_log.OnJobResult);
                LGC.SysConti.Storage.AddJob(job);
                return true;
            }
        }

        /// <summary>
        /// For restores, FilePath holds the source directory instead of a target, and the return
        /// value again only reports that the job was queued.
        /// </summary>
        public bool Restore(string fileName, string sourceDirectory)
        {
            lock (LGC.SysConti.Storage.Index)
            {
                MelveLor.Internals.Logbook.LoggingJob job = new MelveLor.Internals.Logbook.LoggingJob(MelveLor.Internals.Logbook.LoggingJobTypes.RestoreFile);
                job.FilePath = sourceDirectory;
                job.FileName = fileName;
                job.OnJobResult += new MelveLor.Internals.Logbook.JobResultEventHandler(m_log.OnJobResult);
                LGC.SysConti.Storage.AddJob(job);
                return true;
            }
        }

        public bool Restore(string fileName, string newFileName, string sourceDirectory)
        {
            lock (LGC.SysConti.Storage.Index)
            {
                MelveLor.Internals.Logbook.LoggingJob job = new MelveLor.Internals.Logbook.LoggingJob(MelveLor.Internals.Logbook.LoggingJobTypes.RestoreFile);
                job.FilePath = sourceDirectory;
                job.FileName = fileName;
                job.FileHelper = newFileName;
                job.OnJobResult += new MelveLor.Internals.Logbook.JobResultEventHandler(m_log.OnJobResult);
                LGC.SysConti.Storage.AddJob(job);
                return true;
            }
        }

        public bool Restore(string fileName, string newFileName, string sourceDirectory, bool removeSource)
        {
            lock (LGC.SysConti.Storage.Index)
            {
                MelveLor.Internals.Logbook.LoggingJob job = new MelveLor.Internals.Logbook.LoggingJob(MelveLor.Internals.Logbook.LoggingJobTypes.RestoreFile);
                job.FilePath = sourceDirectory;
                job.FileName = fileName;
                job.FileHelper = newFileName;
                job.MoveFile = removeSource;
                job.OnJobResult += new MelveLor.Internals.Logbook.JobResultEventHandler(m_log.OnJobResult);
                LGC.SysConti.Storage.AddJob(job);
                return true;
            }
        }

        /// <summary>
        /// Only FileName is set. The lock keeps queuing from interleaving with other code that
        /// locks the same index object.
        /// </summary>
        public bool Delete(string fileName)
        {
            lock (LGC.SysConti.Storage.Index)
            {
                MelveLor.Internals.Logbook.LoggingJob job = new MelveLor.Internals.Logbook.LoggingJob(MelveLor.Internals.Logbook.LoggingJobTypes.DeleteFile);
                job.FileName = fileName;
                job.OnJobResult += new MelveLor.Internals.Logbook.JobResultEventHandler(m_log.OnJobResult);
                LGC.SysConti.Storage.AddJob(job);
                return true;
            }
        }

        public bool Rename(string fileName, string newFileName)
        {
            lock (LGC.SysConti.Storage.Index)
            {
                MelveLor.Internals.Logbook.LoggingJob job = new MelveLor.Internals.Logbook.LoggingJob(MelveLor.Internals.Logbook.LoggingJobTypes.RenameFile);
                job.FileName = fileName;
                job.FileHelper = newFileName;
                job.OnJobResult += new MelveLor.Internals.Logbook.JobResultEventHandler(m_log.OnJobResult);
                LGC.SysConti.Storage.AddJob(job);
                return true;
            }
        }

        #region #### IEnumerable Member ####

        public IEnumerator GetEnumerator()
        {
            // Each call starts a new enumerator at position -1, so several loops over the same
            // collection do not share a position.
            return new LoggingFileEnumerator(m_strFiles, m_log);
        }
        #endregion
    }
}
