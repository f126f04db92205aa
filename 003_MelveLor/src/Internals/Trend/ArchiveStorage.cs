/*
 * Keeps the storage side of one trend archive: a list of TrendStorage objects, the archive folder,
 * and paging and size limits, with methods that pass per-trend reads and writes to the storage
 * found by global ID. Recording drives SyncRecorded and SyncCheckForMaxSamples. These prune the
 * oldest files once the size or file-count limit is passed, and they roll a trend into a new
 * cyclic or continued file when its current file is full. Starting or closing a file is queued as
 * a TrendJob on BSC.Storage by the Async methods, and the Sync counterparts do the work across
 * every trend of the archive. The Sync checks lock BSC.Storage.SyncRoot; C# locks are reentrant on
 * one thread, so NewContinuedFile can call SyncCheckForMaxFiles while SyncCheckForMaxSamples
 * already holds that lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.IO;

using MelveLor;
using MelveLor.Internals.PInvokeOPCClient;
using MelveLor.Trend;

namespace MelveLor.Internals.Trend
{
    class ArchiveStorage
    {
        #region Constructor

        /// <summary>
        /// Starts with daily paging, save mode and no size or file limits; a limit of 0 turns both
        /// checks off.
        /// </summary>
        internal ArchiveStorage(string strArchiveName, string strBasePath)
        {
            m_PageEvent = PageEvents.ByDay;
            m_StoreMode = StoreModes.Save;

            m_uiMaxSize = 0;
            m_uiMaxFiles = 0;

            m_trends = new ArrayList();
            m_strName = strArchiveName;
            // Stays null if no archive definition of this name exists; CopyPath and MaxSamples
            // check for that.
            m_archDef = CTrendSystem.GlobalInstance.FindArchive(m_strName);

            strBasePath = strBasePath.Trim();
            string strArchiveFolder = this.Name.Trim();

            // Base path and archive name are joined with no separator between them, so the base
            // path needs its own trailing separator: "#ProjectDir#\Arch\" with name "Day" gives
            // "#ProjectDir#\Arch\Day". EnsurePath expands the tokens and creates the folder, and
            // it yields the bare directory separator if that fails.
            m_strPath = FileTools.EnsurePath(strBasePath + strArchiveFolder);
        }


        #endregion

        #region Methods and Functions

        /// <summary>
        /// Add a new trend to this archive
        /// </summary>
        internal TrendStorage AddTrend(string strName, string strLocalizedName, 
            System.TypeCode tcY, string strComment)
        {
            TrendStorage ts = new TrendStorage(this, strName);
            // The new trend joins m_trends, which the size, file-count, enumeration and file-start
            // loops walk.
            m_trends.Add(ts);

            return ts;
        }

        /// <summary>
        /// Retrieve a trend with the corresponding RaldeRen-ID
        /// </summary>
        internal TrendStorage GetTrend(uint uiTrendID)
        {
            // The trend is looked up in the global storage by its global ID, not in m_trends, so
            // an unknown ID can give null; CountTrendSamplesInCurrentFile and NewCyclicFile test
            // for that.
            return BSC.Storage.GetTrendFromGlobalID(uiTrendID); ;
        }

        internal CArchiveDefinition InternalArchiveDef
        {
            get { return m_archDef; }
        }

        /// <summary>
        /// Get the name of this archive
        /// </summary>
        internal string Name
        {
            get { return m_strName; }
        }

        /// <summary>
        /// Either the path associated with this archive or a path
        /// that can be associated by providing a relative path
        /// </summary>
        internal string Path
        {
            get { return m_strPath; }
            set { m_strPath = value; }
        }

        internal string CopyPath
        {
            get
            {
                if (InternalArchiveDef != null)
                    return InternalArchiveDef.CopyPath;

                return null;
            }
        }

        private PageEvents m_PageEvent;
        /// <summary>
        /// Get/Set the event which causes the continuation of
        /// data recording in a new file
        /// </summary>
        internal PageEvents PageEvent
        {
            get { return m_PageEvent; }
            set { m_PageEvent = value; }
        }

        private StoreModes m_StoreMode;
        /// <summary>
        /// Get/Set what happens when a new sample is available
        /// </summary>
        internal StoreModes StoreMode
        {
            get { return m_StoreMode; }
            set { m_StoreMode = value; }
        }

        private uint m_uiMaxSize;
        /// <summary>
        /// Get/Set the maximum allowed size of this archive
        /// </summary>
        internal uint MaxSize
        {
            get { return m_uiMaxSize; }
            set { m_uiMaxSize = value; }
        }

        private uint m_uiMaxFiles;
        /// <summary>
        /// Get/Set the maximum number of data files in this archive
        /// </summary>
        internal uint MaxFiles
        {
            get { return m_uiMaxFiles; }
            set { m_uiMaxFiles = value; }
        }

        /// <summary>
        /// Read only access to the maximum allowed samples in a file
        /// </summary>
        internal int MaxSamples
        {
            get
            {
                // 0 when no archive definition was found, which NewContinuedFile treats as no
                // sample limit.
                return (m_archDef != null) ? m_archDef.MaxSamples : 0;
            }
        }

        /// <summary>
        /// Convert the data into a format that can be read in VBScript
        /// Only one array is returned
        /// </summary>
        internal int GetTrendData(uint uiTrendID, string strFilename,
            DateTime dMinTime, DateTime dMaxTime, out object objXValues, out object objYValues, out object objStates)
        {
            objXValues = null;
            objYValues = null;
            objStates = null;

            TrendStorage ts = GetTrend(uiTrendID);

            ArrayList arSamples = new ArrayList();
            // The count from TrendStorage decides the shape of the results. With one sample the
            // out values are a single DateTime, double and SampleStates. With more, they are three
            // parallel arrays, one entry per collected sample. With 0 or less, all three stay
            // null.
            int n = ts.GetTrendData(strFilename, dMinTime, dMaxTime, ref arSamples);
            if (n > 0)
            {
                DateTime[] dates = new DateTime[arSamples.Count];
                double[] dbls = new double[arSamples.Count];
                SampleStates[] states = new SampleStates[arSamples.Count];

                for (int k = 0; k < arSamples.Count; k++)
                {
                    BinaryDataSample bin = arSamples[k] as BinaryDataSample;
                    dates[k] = bin.dTimeStamp;
                    dbls[k] = bin.dblValue;
                    states[k] = bin.State;
                }
                if (n == 1)
                {
                    objXValues = dates[0];
                    objYValues = dbls[0];
                    objStates = states[0];
                }
                else
                {
                    objXValues = dates;
                    objYValues = dbls;
                    objStates = states;
                } // if - else
            } // if

            return n;
        }

        internal void AddSampleToTable(uint uiTrendID, DataSample s, bool bUpdateHeader)
        {
            TrendStorage ts = GetTrend(uiTrendID);
            ts.AddSampleToTable(s, bUpdateHeader);
        }

        internal void AddSamplesToTable(uint uiTrendID, List<DataSample> Samples, bool bUpdateHeader)
        {
            TrendStorage ts = GetTrend(uiTrendID);
            ts.AddSamplesToTable(Samples, bUpdateHeader);
        }

        internal void ChangeLastX(uint uiTrendID, DateTime dTimeStamp)
        {
            TrendStorage ts = GetTrend(uiTrendID);
            ts.ChangeLastX(dTimeStamp);
        }

        /// <summary>
        /// Called after a new sample is recorded. Forces a check for the maximum archive size
        /// </summary>
        internal void SyncRecorded()
        {
            SyncCheckForMaxSize();
            SyncCheckForMaxFiles();
        }

        /// <summary>
        /// Check if maximum archive size is exceeded and if so, delete the 
        /// corresponding amount of archive files.
        /// </summary>
        internal void SyncCheckForMaxSize()
        {
            lock (BSC.Storage.SyncRoot)
            {
                // A MaxSize of 0 switches the size limit off.
                if (m_uiMaxSize == 0)
                    return;

                uint uiSize = 0;
                foreach (TrendStorage ts in m_trends)
                    uiSize += ts.GetTotalAmountFileSize();

                // MaxSize is multiplied by 1024 before it is compared with the summed file sizes.
                // For example, MaxSize 500 allows a total of 512000, and files are deleted until
                // the sum is at or below that.
                while (uiSize > m_uiMaxSize * 1024)
                {
                    // Each pass deletes the oldest file across all trends; if no trend has an
                    // older stamp than MaxValue, or nothing is deleted, the loop stops.
                    DateTime dt = DateTime.MaxValue;
                    int n = -1;
                    for (int i = 0; i < m_trends.Count; i++)
                    {
                        TrendStorage ts = m_trends[i] as TrendStorage;
                        DateTime d = ts.GetOldestFileTimeStamp();
                        if (d < dt)
                        {
                            dt = d;
                            n = i;
                        }
                    }
                    if (n >= 0)
                    {
                        TrendStorage ts = m_trends[n] as TrendStorage;
                        // A return of 0 means nothing was deleted; breaking then keeps the loop
                        // from spinning on a size that never shrinks.
                        uint uiDeleted = ts.DeleteOldestFile();
                        if (uiDeleted == 0)
                            break;
                        uiSize -= uiDeleted;
                    } // if
                    else
                        break;
                }
            } // lock
        }

        /// <summary>
        /// Check if max samples obtained for the current data file
        /// of the given trend. If so, new file has to be created
        /// </summary>
        internal void SyncCheckForMaxSamples(uint uiTrendID, int nMaxSamples)
        {
            lock (BSC.Storage.SyncRoot)
            {
                // Returns early unless the archive pages by file or a positive sample limit is
                // passed.
                if ((m_PageEvent != PageEvents.ByFile) && (nMaxSamples <= 0))
                    return;

                // A count of -1 from a failed lookup never reaches a non-negative limit. When the
                // file is full, archives paging Never get a new cyclic file and all others a
                // continued file. Each of those methods checks the page event again and does
                // nothing when it doesn't match, so a ByFile archive gets no new file here.
                if (CountTrendSamplesInCurrentFile(uiTrendID) >= nMaxSamples)
                {
                    if (m_PageEvent == PageEvents.Never)
                        NewCyclicFile(uiTrendID);
                    else
                        NewContinuedFile(uiTrendID);
                }
            } // lock
        }

        /// <summary>
        /// Check if max files obtained. If so, delete the oldest file 
        /// </summary>
        internal void SyncCheckForMaxFiles()
        {
            lock (BSC.Storage.SyncRoot)
            {
                // 0 disables the limit. Each trend is trimmed on its own until it has at most
                // MaxFiles historical headers; for example, 7 headers with MaxFiles 5 delete the
                // two oldest files. The loop relies on each deletion removing a header, and a 0
                // from DeleteOldestFile ends it.
                if (m_uiMaxFiles == 0)
                    return;

                foreach (TrendStorage ts in m_trends)
                {
                    while (ts.FileIndex.HistoricalHeaders.Count > m_uiMaxFiles)
                    {
                        if (ts.DeleteOldestFile() == 0)
                            break;
                    }
                }
            } // lock
        }

        /// <summary>
        /// Retrieve the total samples in the current data file
        /// </summary>
        /// <returns>total number of samples or -1 if error</returns>
        internal int CountTrendSamplesInCurrentFile(uint uiGlobalTrendID)
        {
            // -1 stands for both an unknown ID and any exception, so a caller comparing the count
            // against a limit treats a failure as not full.
            try
            {
                lock (BSC.Storage.SyncRoot)
                {
                    TrendStorage ts = GetTrend(uiGlobalTrendID);
                    if (ts == null)
                        return -1;

                    return ts.FileIndex.CurrentHeader.SampleCount;
                }
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Prepare a complete list of files for this archive
        /// and return corresponding file dates (from-to)
        /// </summary>
        internal int EnumDataFiles(out string[] strFiles, out DateTime[] dtFrom, out DateTime[] dtTo)
        {
            strFiles = null;
            dtFrom = null;
            dtTo = null;

            // Files are merged by title across all trends, and each range is widened to the
            // earliest start and the latest end. Trend A with "F1" 10:00–11:00 and trend B with
            // "F1" 09:30–10:45 give one "F1" entry covering 09:30–11:00.
            Hashtable hash = new Hashtable();
            foreach (TrendStorage ts in m_trends)
            {
                string[] strT;
                DateTime[] dtT1, dtT2;

                int n = ts.FileIndex.EnumDataFiles(out strT, out dtT1, out dtT2);
                for (int i = 0; i < n; i++)
                {
                    if (hash.ContainsKey(strT[i]))
                    {
                        FileProps fp = (FileProps)hash[strT[i]];
                        if (dtT1[i] < fp.dtFrom)
                            fp.dtFrom = dtT1[i];
                        if (dtT2[i] > fp.dtTo)
                            fp.dtTo = dtT2[i];
                    }
                    else
                    {
                        FileProps fp = new FileProps();
                        fp.strTitle = strT[i];
                        fp.dtTo = dtT2[i];
                        fp.dtFrom = dtT1[i];
                        hash.Add(strT[i], fp);
                    }
                }
            }

            if (hash.Count == 0)
                return 0;

            ArrayList array = new ArrayList(hash.Values);
            // SortTrendFiles orders the files by end time, earliest first; the three out arrays
            // are filled in that order, so they stay parallel by index.
            array.Sort(new SortTrendFiles());
            strFiles = new string[array.Count];
            dtFrom = new DateTime[array.Count];
            dtTo = new DateTime[array.Count];
            int o = 0;
            foreach (FileProps fp in array)
            {
                strFiles[o] = fp.strTitle;
                dtFrom[o] = fp.dtFrom;
                dtTo[o] = fp.dtTo;
                o++;
            }
            return hash.Count;
        }

        /// <summary>
        /// Return the name of the current archive file
        /// </summary>
        internal string CurrentFile
        {
            get { return m_strCurrentFile; }
        }

        /// <summary>
        /// Read the last file name from the header along with timestamp
        /// of the last recorded sample time. Needed when archive
        /// is started
        /// </summary>
        internal bool InitLastFilename(out System.DateTime dLastStart)
        {
            // The restart time defaults to now. The method returns false when there are no trends
            // or no usable file. Only the first trend's index is read, taken as representative of
            // the whole archive.
            dLastStart = TimeTools.Now;
            if (m_trends.Count == 0)
                return false;

            TrendStorage trend = m_trends[0] as TrendStorage;
            if (trend.FileIndex.CurrentHeader.HasFile)
            {
                dLastStart = trend.FileIndex.CurrentHeader.To;
                m_strCurrentFile = trend.FileIndex.CurrentHeader.FileTitle;
                InitLastContinousFileNo(trend);

                return true;
            }
            // Trigger-paged archives are not resumed from historical files.
            if ((trend.FileIndex.HistoricalHeaders.Count > 0) && (PageEvent != PageEvents.ByTrigger))
            {
                dLastStart = (trend.FileIndex.HistoricalHeaders[0] as TrendFileHeader).To;
                m_strCurrentFile = (trend.FileIndex.HistoricalHeaders[0] as TrendFileHeader).FileTitle;
                // The '#' suffix of a continued file is cut off together with the character before
                // it: in "Data_#3" the '#' is at index 5, so Remove(4) leaves "Data".
                int n = m_strCurrentFile.LastIndexOf('#');
                if (n > 0)
                    m_strCurrentFile = m_strCurrentFile.Remove(n - 1);
                InitLastContinousFileNo(trend);

                return true;
            }
            return false;
        }

        internal void InitLastContinousFileNo(TrendStorage ts)
        {
            // The number after the last '#' in the first historical title sets the continued-file
            // counter; for example, "Data_#12" passes 12. A title with no '#' or with a
            // non-numeric suffix leaves the counter untouched, because a parse error is swallowed.
            if (ts.FileIndex.HistoricalHeaders.Count > 0)
            {
                string str = (ts.FileIndex.HistoricalHeaders[0] as TrendFileHeader).FileTitle;
                try
                {
                    int n = str.LastIndexOf('#');
                    if (n > 0)
                    {
                        string strB = str.Substring(n + 1);
                        ts.InitContinousFiles(int.Parse(strB));
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Close current cyclic file and create a new one
        /// </summary>
        internal void NewCyclicFile(uint uiTrendID)
        {
            try
            {
                if (m_trends.Count == 0)
                    return;

                TrendStorage ts = GetTrend(uiTrendID);
                // Acts only for archives that page Never. The trend is locked so that finalizing
                // the old file and creating the "Circular" one don't interleave with other code
                // locking the same trend.
                if ((ts == null) || (ts.Archive.PageEvent != PageEvents.Never))
                    return;

                lock (ts)
                {
                    ts.FinalizeDataFile();
                    ts.CreateDataFile("Circular");
                }
            }
            catch
            {
            }
        }

        internal void NewContinuedFile(uint uiTrendID)
        {
            try
            {
                if (m_trends.Count == 0)
                    return;

                TrendStorage ts = GetTrend(uiTrendID);
                // Tests the archive definition's MaxSamples, not the count passed to
                // SyncCheckForMaxSamples. Once the new file is added, the file-count limit is
                // applied at once.
                if ((ts.Archive.PageEvent != PageEvents.ByFile) &&
                    (ts.Archive.MaxSamples > 0))
                {
                    lock (ts)
                    {
                        ts.AddContinuedFile();
                        SyncCheckForMaxFiles();
                    }
                }
            }
            catch
            {
            }
        }

        internal void InitFileStuff(string strCurrent, bool bCompareCurrent)
        {
            foreach (TrendStorage ts in m_trends)
            {
                ts.InitFileStuff(strCurrent, bCompareCurrent);
            }
        }

        /// <summary>
        /// Call SyncFinalizeFile via trend tread
        /// </summary>
        internal void AsyncFinalizeFile()
        {
            // Only queues the work; Fire_Ticker is raised right after queueing, before the job has
            // run.
            TrendJob job = new TrendJob(TrendJobType.ArchiveFinalizeFile, 0);
            job.CurrentArchiveStorage = this;
            BSC.Storage.AddJob(job);
            InternalArchiveDef.Fire_Ticker(2);
        }

        internal void SyncFinalizeFile()
        {
            try
            {
                foreach (TrendStorage ts in m_trends)
                {
                    // Only trends with samples in their current file are finalized, but every
                    // trend's continued-file numbering is reset. An exception ends the loop
                    // silently and leaves later trends as they were.
                    if (ts.FileIndex.CurrentHeader.SampleCount > 0)
                        ts.FinalizeDataFile();
                    ts.ResetContinuedFiles();
                }
                m_strCurrentFile = "";
                InternalArchiveDef.Fire_Ticker(2);
            }
            catch
            {
            }
        }

        internal void AsyncStartNewFile(string strFile)
        {
            // The flag drops repeat requests, so at most one start-new-file job is pending. It is
            // set before AddJob, so clearing it in SyncStartNewFile's finally block cannot be
            // overwritten afterwards.
            if (m_NewFileIsInProgress)
                return;

            TrendJob job = new TrendJob(TrendJobType.ArchiveStartNewFile, 0);
            job.CurrentArchiveStorage = this;
            job.FileName = strFile;

            m_NewFileIsInProgress = true;
            BSC.Storage.AddJob(job);

            InternalArchiveDef.Fire_Ticker(1);
        }

        internal void SyncStartNewFile(string strFile)
        {
            try
            {
                foreach (TrendStorage ts in m_trends)
                {
                    // Each trend closes any open file, resets continued numbering and opens
                    // strFile. The file-count limit is applied before the indexes are saved, so
                    // the saved indexes already leave out the pruned files. Exceptions propagate,
                    // but the finally block still clears the in-progress flag.
                    if (ts.FileIndex.CurrentHeader.HasFile)
                        ts.FinalizeDataFile();
                    ts.ResetContinuedFiles();
                    ts.CreateDataFile(strFile);
                }
                m_strCurrentFile = strFile;

                SyncCheckForMaxFiles();
                foreach (TrendStorage ts in m_trends)
                    ts.FileIndex.SyncSaveFileIndex();
            }
            finally
            {
                m_NewFileIsInProgress = false;
            }
        }

        #endregion

        #region Members

        ArrayList m_trends;
        CArchiveDefinition m_archDef;

        string m_strName, m_strPath;

        string m_strCurrentFile;

        /// <summary>
        /// Set by AsyncStartNewFile and cleared by SyncStartNewFile.
        /// </summary>
        bool m_NewFileIsInProgress;

        #endregion

        /// <summary>
        /// Orders FileProps by dtTo alone, earliest first; the locals from and to both hold end
        /// times. Any pair that is not two FileProps compares as equal.
        /// </summary>
        internal class SortTrendFiles : IComparer
        {
            public int Compare(object x, object y)
            {
                if ((x is FileProps) && (y is FileProps))
                {
                    DateTime from = ((FileProps)x).dtTo;
                    DateTime to = ((FileProps)y).dtTo;
                    if (from == to) return(0);
                    
                    return (from > to)?1:-1;
                } // if types match
                return (0);
            }
        }

        /// <summary>
        /// Collects one entry per file title for EnumDataFiles. Being a class, an entry fetched
        /// from the hashtable can be widened in place without storing it again.
        /// </summary>
        internal class FileProps
        {
            internal DateTime dtFrom;
            internal DateTime dtTo;
            internal string strTitle;
        }
    }
}
