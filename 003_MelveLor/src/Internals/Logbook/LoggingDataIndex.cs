/*
 * Keeps an index of the logging files in one folder: one current file plus a list of historical
 * files. BuildFileIndex rescans the folder by search patterns and collapses continued-number names
 * to one title each. It then rebuilds both parts and sorts the history by newest MaxTimeOfAll
 * first. PutCurrentFileToHistory puts the current file at the front of that list, replacing any
 * historical file with the same title. The other methods enumerate, look up, restore, delete and
 * trim files, and KillMethusalem drops the last entry. Most methods lock on the instance, and
 * failures mostly come back as 0, null or Failed instead of exceptions.
 */
using System;
using System.Collections;
using System.IO;
using MelveLor.Logbook;

namespace MelveLor.Internals.Logbook
{
	internal class LoggingFileIndex
    {
        /// <summary>
        /// Can be null after PutCurrentFileToHistory until ResetCurrentFile or BuildFileIndex sets
        /// a new object; HasCurrentFile checks for both null and HasFile.
        /// </summary>
        private LoggingStorageFile m_current;
        /// <summary>
        /// LoggingStorageFile objects; index 0 is the most recent after sorting or after
        /// PutCurrentFileToHistory.
        /// </summary>
        private ArrayList			m_files;

        internal LoggingFileIndex()
        {
            m_files = new ArrayList();
            m_current = new LoggingStorageFile();
        }

        internal void ResetCurrentFile()
        {
            m_current = new LoggingStorageFile ();
        }

        internal bool HasCurrentFile
        {
            get 
            {
                return (m_current != null && m_current.HasFile);
            }
        }

        internal void PutCurrentFileToHistory()
        {
            try
            {
                lock (this)
                {
                    LoggingStorageFile	lsf;

                    // Cached data is flushed before the file is converted by MakeHistorical.
                    m_current.OnFlushCache();
                    // find historical file with the same title

                    lsf = null;

                    // Titles are compared with ==, which is case-sensitive; if several match, the
                    // last one found is removed.
                    foreach (LoggingStorageFile f in HistoricalFiles)
                    {
                        if (f.FileTitle == m_current.FileTitle)
                            lsf = f;
                    }

                    if (lsf != null)
                        HistoricalFiles.Remove(lsf);

                    // If MakeHistorical returns false, the file does not enter the history,
                    // although any same-title entry was already removed.
                    if (m_current.MakeHistorical())
                        HistoricalFiles.Insert(0, m_current);

                    // From here HasCurrentFile is false until a new current file is set; any
                    // exception in this block is swallowed silently.
                    m_current = null;
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Fills three parallel arrays, with the historical files in list order and the current
        /// file last. Three historical files plus a current one return 4, with the current file at
        /// index 3. On an exception the method returns 0.
        /// </summary>
        internal int EnumDataFiles(out string[] strFile, out DateTime[] dtMin, out DateTime[] dtMax)
        {
            strFile = null;
            dtMin = null;
            dtMax = null;
            
            try
            {
                lock (this)
                {
                    int nFiles = (HistoricalFiles.Count);
                    int i;

                    if (HasCurrentFile) nFiles++;

                    strFile = new string[nFiles];
                    dtMin = new DateTime[nFiles];
                    dtMax = new DateTime[nFiles];

                    i = 0;

                    foreach(LoggingStorageFile f in HistoricalFiles)
                    {
                        strFile[i] = f.FileTitle;
                        dtMin[i] = f.MinTimeOfAll;
                        dtMax[i] = f.MaxTimeOfAll;
                        i++;
                    }

                    if (HasCurrentFile)
                    {
                        strFile[nFiles-1] = CurrentFile.FileTitle;
                        dtMin[nFiles-1] = CurrentFile.MinTimeOfAll;
                        dtMax[nFiles-1] = CurrentFile.MaxTimeOfAll;
                    }
            
                    return nFiles;
                }
            }
            catch
            {
                return 0;
            }
        }

        internal LoggingStorageFile CurrentFile
        {
            get {return m_current;}
            set {m_current = value;}
        }

        internal bool IsCurrentFile(string strFileName)
        {
            lock (this)
            {
                // Matching is done on the title that FileNameManager.GetFileTitle produces, not on
                // the name passed in.
                string strBaseName = LGC.SysConti.Storage.FileNameManager.GetFileTitle(strFileName);

                if (HasCurrentFile)
                    return (CurrentFile.FileTitle.CompareTo(strBaseName) == 0);

                return false;
            }
        }

        internal ArrayList HistoricalFiles
        {
            get {return m_files;}
        }

        /// <summary>
        /// Reduces found names to unique titles with RemoveContinuedNo, so two names mapping to one
        /// title give a single entry. The order comes from Hashtable keys and is not fixed.
        /// </summary>
        internal string[] BoilTheFilesDown(string[] strFound)
        {
            Hashtable ht = new Hashtable();
            string strName, strTitle;

            foreach (string s in strFound)
            {
                strName = s;
                strTitle = LGC.SysConti.Storage.FileNameManager.RemoveContinuedNo (strName);

                if (ht.ContainsKey (strTitle))
                {
                    // do nothing
                }
                else
                    ht.Add (strTitle, null);

            }

            string[] result = new string[ht.Count];
            ht.Keys.CopyTo (result, 0);

            return result;
        }

        internal void BuildFileIndex(string strLoggingPath)
        {
            try
            {
                lock (this)
                {
                    // Remembers the old title so a current file that vanished from disk can be
                    // started again below.
                    string strOldFile = HasCurrentFile ? 
                        CurrentFile.FileTitle : 
                        string.Empty;

                    bool bRestart = false;

                    m_current = new LoggingStorageFile();

                    string[] found = System.IO.Directory.GetFiles (strLoggingPath, LGC.SysConti.Storage.FileNameManager.CurrentFileSearchPattern);
                    string[] cFound = BoilTheFilesDown (found);

                    // Only the first title is used; with several matching titles, the choice
                    // depends on Hashtable order.
                    if (cFound != null && cFound.Length > 0)
                    {
                        LoggingStorageFile lsf = LoggingStorageFile.CreateStorageObject(cFound[0]);
                        if (lsf != null)
                           m_current = lsf;
                    }
                    else 
                    {
                        // A current file existed before but none is on disk now, so a new file
                        // with the old title is started once the index is rebuilt.
                        if (!string.IsNullOrEmpty(strOldFile))
                            bRestart = true;
                    }

                    found = System.IO.Directory.GetFiles(strLoggingPath, LGC.SysConti.Storage.FileNameManager.HistoricalFileSearchPattern);
                    cFound = BoilTheFilesDown (found);

                    // The history is rebuilt from scratch, so entries added by RestoreStorageFile
                    // are replaced by what is on disk.
                    m_files.Clear();

                    foreach(string s in cFound)
                    {
                        LoggingStorageFile lsf = LoggingStorageFile.CreateStorageObject(s);
                        if (lsf != null)
                            m_files.Add (lsf);
                    }
				
                    m_files.Sort (new SortLoggingFileHeaders());

                    // StartNewFile runs inside the lock, after both the current file and the
                    // history have been rebuilt.
                    if (bRestart)
                        LGC.SysConti.StartNewFile (strOldFile);
                }
            }
            catch (Exception ex)
            {
                Tools.EventLog.Log(
                    EventSource.Logging, EventCategory.Error, "Logging.FileIndexProblem", 
                    ex.Message);
            }
        }

        /// <summary>
        /// Removes the last list entry, the oldest after a sort, before deleting its file. The
        /// entry leaves the list even if RemoveFile fails. It returns RemoveFile's result, or 0
        /// when the list is empty or an exception occurs.
        /// </summary>
        internal int KillMethusalem()
        {
            try
            {
                lock (this)
                {
                    int i = (m_files.Count - 1);
                    if (i >= 0)
                    {
                        LoggingStorageFile lsf = m_files[i] as LoggingStorageFile;
                        m_files.RemoveAt(i);

                        return lsf.RemoveFile();
                    }
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        internal bool IsTitleInHistoricals(string strTitle)
        {
            lock (this)
            {
                // Uses a case-insensitive comparison through ToUpper, unlike FindStorageFile and
                // IsCurrentFile.
                string strT = strTitle.ToUpper();
                string s;
                foreach (LoggingStorageFile o in m_files)
                {
                    s = o.FileTitle.ToUpper();
                    if (s.CompareTo(strT) == 0)
                        return true;
                }
                return false;
            }
        }

        internal MelveLor.Logbook.FileOperationResults RestoreStorageFile (string strFile,
            string strNewFile, string strPath, bool moveFile, out string strInfo)
        {
            strInfo = string.Empty;
            try
            {
                lock (this)
                {
                    LoggingStorageFile lf = new LoggingStorageFile();
                    MelveLor.Logbook.FileOperationResults fr = lf.Restore (strFile, strNewFile, strPath, moveFile, out strInfo);

                    // A restored file is appended at the end without re-sorting; the list is
                    // sorted again only in BuildFileIndex.
                    if (fr == MelveLor.Logbook.FileOperationResults.Succeeded)
                        m_files.Add (lf);

                    return fr;
                }
            }
            catch
            {
                return MelveLor.Logbook.FileOperationResults.Failed;
            }
        }

        internal MelveLor.Logbook.FileOperationResults DeleteStorageFile (LoggingStorageFile internalFile)
        {
            try
            {
                lock (this)
                {
                    int nReturn = internalFile.RemoveFile();
                    // A result of 0 or less counts as failure, and the list is left unchanged.
                    if (nReturn <= 0)
                        return MelveLor.Logbook.FileOperationResults.Failed;

                    m_files.Remove (internalFile);

                    return MelveLor.Logbook.FileOperationResults.Succeeded;
                }
            }
            catch
            {
                return MelveLor.Logbook.FileOperationResults.Failed;
            }
        }

        internal LoggingStorageFile FindStorageFile (string strFileName)
        {
            try
            {
                lock (this)
                {
                    // The current file is checked first, then the history in list order, and the
                    // first exact title match wins.
                    string strShort = LGC.SysConti.Storage.FileNameManager.GetFileTitle (strFileName);

                    if (HasCurrentFile)
                    {
                        if (CurrentFile.FileTitle.CompareTo (strShort) == 0)
                            return CurrentFile;
                    }

                    foreach (LoggingStorageFile f in m_files)
                    {
                        if (f.FileTitle.CompareTo (strShort) == 0)
                            return f;
                    }

                    return null;
                }
            }
            catch
            {
                return null;
            }
        }
	}

    /// <summary>
    /// Sorts by MaxTimeOfAll in descending order: if x is later than y, Compare returns -1 and x
    /// comes first. Objects that are not LoggingStorageFile compare as equal.
    /// </summary>
    internal class SortLoggingFileHeaders : IComparer
    {
        #region IComparer Members

        public int Compare(object x, object y)
        {
            if (x is LoggingStorageFile && y is LoggingStorageFile)
            {
                DateTime dtLeft = (x as LoggingStorageFile).MaxTimeOfAll;
                DateTime dtRight = (y as LoggingStorageFile).MaxTimeOfAll;

                if (dtLeft == dtRight) return 0;
                if (dtLeft < dtRight) return 1;
                return -1;
            }

            return 0;
        }

        #endregion
    }
}
