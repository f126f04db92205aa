/*
 * Keeps one trend's sample files on disk. Samples of 20 bytes each are appended to a current file
 * (.CTC), which is renamed into a historical file (.CTH) when it is finalized, and a
 * TrendFileIndex holds the headers of both kinds. InitFileStuff rebuilds the index and adopts or
 * creates the current file. AddSampleToTable and AddSamplesToTable append samples and keep the
 * current header's count and time range in step, while FinalizeDataFile moves a file into history
 * and CreateDataFile starts the next one. Readers call GetTrendData, which picks files whose
 * header time range overlaps the request and reads them through ReadSamplesFromFile, using the
 * halving seek in OptimizeReadPosition. The methods that open files or use the index take
 * lock(this) and return early when SC.StopReading or SC.StopWriting is set.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using MelveLor.Internals.Project;
using MelveLor.Trend;

namespace MelveLor.Internals.Trend
{
    /// <summary>
    /// Its monitor (lock(this)) guards the index, the current-file name, the continuation counter
    /// and the recovery flags that the methods below share; because the lock is reentrant, the
    /// recursive retries and nested calls do not block.
    /// </summary>
    internal class TrendStorage
    {
        /// <summary>
        /// FinalizeDataFile swaps CurrentExt for HistoricalExt by cutting CurrentExt.Length
        /// characters off the full name, so current-file names must end with CurrentExt.
        /// </summary>
        internal const string CurrentExt = ".CTC";
        internal const string HistoricalExt = ".CTH";
        internal const string FileIndexExt = ".index";

        string m_strPath = "";  // trend path = directory + archive name + trend name
        /// <summary>
        /// Depth counter for OptimizeReadPosition's recursion, kept in a field and shared across
        /// calls; ReadSamplesFromFile resets it to 0 before each search, and the search stops
        /// descending past 50.
        /// </summary>
        int m_nRecurseDepth = 0;

        ArchiveStorage m_archive;
        TrendFileIndex m_index;
        CTrendDefinition m_trendDef;
        string m_strTrend;
        uint m_uTrendID;
        /// <summary>
        /// Set only through the CurrentFile setter, which rebuilds it from Path at that moment;
        /// changing Path later leaves it unchanged until CurrentFile is assigned again.
        /// </summary>
        string m_strCurrentFileFullName;
        string m_strCurrentFile;

        /// <summary>
        /// Suffix counter for continued historical files: FinalizeDataFile increments it before
        /// building each '#N' name, so after InitContinousFiles(3) the next archived file gets
        /// number 4.
        /// </summary>
        int m_nContinuedNo;
        /// <summary>
        /// When true, FinalizeDataFile names history files with the '#N' suffix instead of only
        /// swapping the extension; it also switches on by itself when the plain historical name is
        /// already taken.
        /// </summary>
        bool m_bIsContinousFile;
        /// <summary>
        /// Recovery flags for a current file that vanished from disk. m_bIsRecurseError allows a
        /// single recreate-and-retry at a time. m_bErrorReported is never cleared in this class
        /// once set, so the creation-failure error is logged at most once, and later
        /// FileNotFoundExceptions are dropped without logging.
        /// </summary>
        bool m_bIsRecurseError;
        bool m_bErrorReported;

        //----------------------------------------------------------------------
        // C O N S T R U C T O R S

        internal TrendStorage(ArchiveStorage archive, string strTrend)
        {
            m_strTrend = strTrend;
            m_archive = archive;
            // CreateDataFile reads TrendItem from this definition when it writes a file header.
            m_trendDef = m_archive.InternalArchiveDef.FindTrend(strTrend);
            string strPath = m_archive.Path;
            // The separator is added only when missing, so exactly one lies between archive path
            // and trend name: archive path P and trend ' T1 ' give P + DirSep + 'T1' before
            // EnsurePath.
            if (!strPath.EndsWith(FileTools.DirSep))
                strPath += FileTools.DirSep;
            string sName = Name.Trim();
            m_strPath = FileTools.EnsurePath(strPath + sName);
            m_index = new TrendFileIndex(this);
            m_bIsRecurseError = false;
            m_bErrorReported = false;
            m_nContinuedNo = 0;
            m_bIsContinousFile = false;
        }

        //----------------------------------------------------------------------
        // P R O P E R T I E S

        internal string CurrentFileSearchPattern
        {
            // With PageEvents.Never the pattern matches only the title 'Circular'; otherwise it
            // matches any title. For trend T in archive A this gives 'Circular.T.A.CTC' versus
            // '*.T.A.CTC'.
            get
            {
                if (m_archive.PageEvent == PageEvents.Never)
                    return "Circular." + Name + "." + m_archive.Name + CurrentExt;
                else
                    return "*." + Name + "." + m_archive.Name + CurrentExt;
            }
        }

        internal string HistoricalFileSearchPattern
        {
            // Same rule as CurrentFileSearchPattern with the historical extension, e.g.
            // '*.T.A.CTH'.
            get
            {
                if (m_archive.PageEvent == PageEvents.Never)
                    return "Circular." + Name + "." + m_archive.Name + HistoricalExt;
                else
                    return "*." + Name + "." + m_archive.Name + HistoricalExt;
            }
        }

        internal string IndexFileName
        {
            get
            {
                // Unlike the data files it has no title part: trend T in archive A gives
                // 'T.A.index'.
                return Name + "."+ m_archive.Name + FileIndexExt;
            }
        }

        internal ArchiveStorage Archive
        {
            get
            {
                return m_archive;
            }
        }

        internal TrendFileIndex FileIndex
        {
            get
            {
                return m_index;
            }
        }

        internal CTrendDefinition InternalTrendDef
        {
            get
            {
                return m_trendDef;
            }
        }

        internal string Name
        {
            get
            {
                return m_strTrend;
            }
        }


        internal uint TrendID
        {
            get
            {
                return m_uTrendID;
            }
            set
            {
                m_uTrendID = value;
            }
        }
        
        internal string Path
        {
            get
            {
                return m_strPath;
            }
            set
            {
                m_strPath = value;
            }
        }
        
        internal string CurrentFile
        {
            get
            {
                return m_strCurrentFile;
            }
            set
            {
                m_strCurrentFile = value;
                // Title X for trend T in archive A gives Path + DirSep + 'X.T.A.CTC';
                // FinalizeDataFile derives its history names from this exact layout.
                m_strCurrentFileFullName = Path + FileTools.DirSep + m_strCurrentFile + "." + Name + "." + Archive.Name + CurrentExt;
            }
        }

        internal string CurrentFileFullName
        {
            get 
            {
                return m_strCurrentFileFullName;
            }
        }

        internal int ContinuedFileNumber
        {
            get
            {
                return m_nContinuedNo;
            }
        }

        //----------------------------------------------------------------------
        // M E T H O D S


        internal void ResetContinuedFiles()
        {
            // Returns to plain naming, so the next FinalizeDataFile only swaps the extension
            // unless that name already exists.
            m_nContinuedNo = 0;
            m_bIsContinousFile = false;
        }

        internal void InitContinousFiles(int nNo)
        {
            // Resumes numbering after existing continued files: the next finalize uses suffix nNo
            // + 1.
            m_nContinuedNo = nNo;
            m_bIsContinousFile = true;
        }

        internal void AddContinuedFile()
        {
            // The current file moves into history under a '#N' name, and then a fresh current file
            // is created under the same title, because FinalizeDataFile has moved the old one
            // away.
            m_bIsContinousFile = true;
            FinalizeDataFile();
            CreateDataFile(CurrentFile);
        }

        internal void InitFileStuff(string strDesiredCurrent, bool bCompareDesired)
        {
            if (SC.StopReading) return;
            lock (this)
            {
                // The index is rebuilt before CurrentHeader is read, so the decisions below use
                // its fresh state.
                FileIndex.BuildFileIndex();
                if (FileIndex.CurrentHeader.HasFile)
                {
                    // Without comparison the found current file is adopted as it is, even if its
                    // title differs from strDesiredCurrent.
                    if (!bCompareDesired)
                        CurrentFile = FileIndex.CurrentHeader.FileTitle;
                    else
                    {
                        // On a different title, CurrentFile is pointed at the found file first so
                        // FinalizeDataFile archives that file; numbering then restarts at plain
                        // naming and the desired file is created.
                        if (strDesiredCurrent.CompareTo(FileIndex.CurrentHeader.FileTitle) != 0)
                        {
                            CurrentFile = FileIndex.CurrentHeader.FileTitle;
                            FinalizeDataFile();
                            ResetContinuedFiles();
                            CreateDataFile(strDesiredCurrent);
                        }
                        // Runs in both cases and takes the title from whichever header the index
                        // now holds: the new one after CreateDataFile, or the found one otherwise.
                        CurrentFile = FileIndex.CurrentHeader.FileTitle;
                    }
                }
                else
                {
                    // No current file is recorded, so the desired one is created and the title of
                    // the header CreateDataFile stored is adopted.
                    CreateDataFile(strDesiredCurrent);
                    CurrentFile = FileIndex.CurrentHeader.FileTitle;
                }
            }//lock
        }

        internal UInt32 GetTotalAmountFileSize()
        {
            if (SC.StopReading) return 0;

            int nSize;
            lock (this)
            {
                try
                {
                    nSize = 0;
                    foreach (TrendFileHeader h in FileIndex.HistoricalHeaders)
                        nSize += h.SampleCount * 20 + h.DataPosition;

                    nSize += FileIndex.CurrentHeader.SampleCount * 20 + FileIndex.CurrentHeader.DataPosition;
                    return (UInt32)nSize;
                }
                catch 
                {
                    return 0;
                }
            }
        }

        internal DateTime GetOldestFileTimeStamp()
        {
            if (SC.StopReading) return DateTime.MinValue;

            TrendFileHeader header;
            lock (this)
            {
                try
                {
                    // The last entry of HistoricalHeaders is taken as the oldest file. An empty
                    // list or any exception gives DateTime.MaxValue, while a read stop gives
                    // DateTime.MinValue.
                    if (FileIndex.HistoricalHeaders.Count > 0)
                    {
                        header = FileIndex.HistoricalHeaders[FileIndex.HistoricalHeaders.Count - 1] as TrendFileHeader;
                        return header.From;
                    }
                    return DateTime.MaxValue;
                }
                catch
                {
                    return DateTime.MaxValue;
                }
            }
        }

        internal UInt32 DeleteOldestFile()
        {
            if (SC.StopWriting) return 0;

            TrendFileHeader header;
            int nSizeDeleted;
            string strFile;

            lock (this)
            {
                if (FileIndex.HistoricalHeaders.Count > 0)
                {
                    try
                    {
                        // Takes the same last entry that GetOldestFileTimeStamp reports and drops
                        // it from the index before touching the disk.
                        header = FileIndex.HistoricalHeaders[FileIndex.HistoricalHeaders.Count - 1] as TrendFileHeader;

                        // Uses the same 20-bytes-per-sample estimate as GetTotalAmountFileSize, so
                        // a caller subtracting the result from that total stays consistent.
                        nSizeDeleted = header.SampleCount * 20 + header.DataPosition;
                        FileIndex.HistoricalHeaders.RemoveAt(FileIndex.HistoricalHeaders.Count - 1);

                        strFile = Path + FileTools.DirSep + header.Name;
                        if (File.Exists(strFile))
                        {
                            File.Delete(strFile);
                            return (UInt32)nSizeDeleted;
                        }
                        else
                        {
                            // A file that is already gone still counts as deleted: a warning is
                            // logged and its estimated size is returned.
                            Tools.EventLog.Log(EventSource.Trend, EventCategory.Warning, "TrendStorage.DeleteOldestFile.FileDoesNotExist", strFile);
                            return (UInt32)nSizeDeleted;    // = no error
                        }
                    }
                    catch (Exception exc)
                    {
                        // 0 is returned here, although the index entry may already have been
                        // removed at this point.
                        Tools.EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", exc, "TrendStorage.DeleteOldestFile", exc.Message);
                        return 0;
                    }
                }//if
                return 0;
            } //lock
        }

        internal bool CreateDataFile(string strFileName)
        {
            if (SC.StopWriting) return false;

            TrendFileHeader header;
            FileStream fs;
            BinaryWriter bwriter;

            lock (this)
            {
                try
                {
                    // A null or empty name returns false without touching CurrentFile or the
                    // index.
                    if (strFileName != null && strFileName.Length > 0)
                    {
                        // Setting CurrentFile first rebuilds CurrentFileFullName, which both the
                        // header name and the FileStream below use.
                        CurrentFile = strFileName;
                        header = new TrendFileHeader();
                        header.Archive = m_archive.Name;
                        header.Trend = Name;
                        header.YVariable = m_trendDef.TrendItem;
                        header.Name = CurrentFileFullName;
                        // FileMode.Create truncates any existing file of this name, so only the
                        // new header remains; CurrentHeader is replaced only after the header was
                        // written.
                        fs = new FileStream(CurrentFileFullName, FileMode.Create);
                        bwriter = new BinaryWriter(fs);
                        header.WriteHeader(bwriter);
                        bwriter.Close();
                        fs.Close();
                        FileIndex.CurrentHeader = header;
                        return true;
                    }
                    return false;
                }
                catch (Exception exc)
                {
                    Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", exc, "TrendStorage.CreateDataFile", exc.Message);
                    return false;
                }
            }
        }

        internal void FinalizeDataFile()
        {
            if (SC.StopWriting) return;

            bool bFolderOK;
            string strFileArchived = "";
            string strFileCopy;
            FileInfo fi;

            lock (this)
            {
                try
                {
                    // AdjustHeaderandFile runs first so that SampleCount is current for the
                    // empty-file check.
                    FileIndex.CurrentHeader.AdjustHeaderandFile(CurrentFileFullName);
                    // An empty current file is deleted instead of archived; CurrentHeader and the
                    // historical list are left unchanged.
                    if (FileIndex.CurrentHeader.SampleCount == 0)
                    {
                        File.Delete(CurrentFileFullName);
                        Tools.EventLog.Log(EventSource.Trend, EventCategory.Informational, "TrendStorage.FinalizeDataFile.FileDeleted", CurrentFileFullName);
                        return;
                    }

                    bFolderOK = true;
                    // Example with title X, trend T and archive A. Plain naming tries X.T.A.CTH.
                    // If that exists and X does not start with 'Circular', continuous naming
                    // switches on and tries X#n.T.A.CTH with n rising until a free name is found.
                    // A 'Circular' title instead deletes the existing history file and reuses its
                    // name.
                    do // avoid name conflicts with already existing file name
                    {
                        if (m_bIsContinousFile)
                        {
                            ++m_nContinuedNo;
                            strFileArchived = string.Format("{0}{1}{2}#{3}.{4}.{5}{6}", Path, FileTools.DirSep, m_strCurrentFile, ContinuedFileNumber, Name, Archive.Name, HistoricalExt);
                        }
                        else strFileArchived = CurrentFileFullName.Substring(0, CurrentFileFullName.Length - CurrentExt.Length) + HistoricalExt;

                        if (File.Exists(strFileArchived))
                        {
                            if (m_strCurrentFile.StartsWith("Circular"))
                                File.Delete(strFileArchived);
                            else
                            {
                                bFolderOK = false;
                                m_bIsContinousFile = true;
                            }
                        }
                        else
                            bFolderOK = true;

                    } while (!bFolderOK);

                    // The move happens only once a free name is settled, and the index is then
                    // given the archived name for the header.
                    File.Move(CurrentFileFullName, strFileArchived);
                    FileIndex.PutCurrentHeaderToHistory(strFileArchived);
                    //
                    // Copy to secondary storage if a secondary copy folder has been specified
                    //
                    if (!string.IsNullOrEmpty(m_archive.CopyPath))
                    {
                        // The copy keeps the archived file's own name and overwrites any file of
                        // that name in CopyPath; if the copy fails, the catch below logs it after
                        // the move has already been done.
                        fi = new FileInfo(strFileArchived);
                        strFileCopy = m_archive.CopyPath + FileTools.DirSep + fi.Name;
                        File.Copy(strFileArchived, strFileCopy, true);
                    }
                }
                catch (Exception exc)
                {
                    Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", exc, "TrendStorage.FinalizeDataFile", exc.Message);
                    return;
                }
            }//lock
        }

        internal void SaveCurrentHeader()
        {
            if (SC.StopWriting) return;

            lock (this)
            {
                try
                {
                    // Only brings header and file into step; the file remains the current file and
                    // no new one is started.
                    FileIndex.CurrentHeader.AdjustHeaderandFile(CurrentFileFullName);
                }
                catch (Exception exc)
                {
                    Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", exc, "TrendStorage.SaveCurrentHeader", exc.Message);
                    return;
                }
            }//lock
        }

        internal void ChangeLastX(DateTime dTimeStamp)
        {
            if (SC.StopWriting) return;

            FileStream fs;
            BinaryWriter bwriter;
            BinaryReader breader;
            BinaryDataSample binSample;

            lock (this)
            {
                try
                {
                    // The last 20 bytes of the current file hold the newest sample, and the writer
                    // is positioned at its start.
                    fs = new FileStream(CurrentFileFullName, FileMode.Open);
                    bwriter = new BinaryWriter(fs);
                    bwriter.Seek(-20, SeekOrigin.End);
                    // With exactly one sample, the whole sample is read, given the new timestamp
                    // and written back over itself; CurrentHeader.To is not changed on this path.
                    if (FileIndex.CurrentHeader.SampleCount == 1)
                    {
                        breader = new BinaryReader(bwriter.BaseStream);
                        binSample = BinaryDataSample.FromBytes(BinaryDataSample.ReadSampleBytes(breader));
                        binSample.dTimeStamp = dTimeStamp;
                        // Reading moved the stream 20 bytes forward, so it seeks back before
                        // overwriting.
                        bwriter.Seek(-20, SeekOrigin.End);
                        binSample.WriteSample(bwriter);
                        breader.Close();
                        bwriter.Close();
                        fs.Close();
                        return;
                    }
                    // With more samples, the writer, still at the last sample's start, is handed
                    // to UpdateTimeStamp, and the header's To takes the new timestamp.
                    BinaryDataSample.UpdateTimeStamp(bwriter, dTimeStamp);
                    FileIndex.CurrentHeader.To = dTimeStamp;
                    bwriter.Close();
                    fs.Close();
                }
                catch (Exception exc)
                {
                    Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", exc, "TrendStorage.ChangeLastX", exc.Message);
                    return;
                }
            }//lock
        }

        internal void AddSampleToTable(DataSample Sample, bool bUpdateHeader)
        {
            if (SC.StopWriting) return;

            FileStream fs;
            BinaryWriter bwriter;
            BinaryDataSample binSample;
            bool bSampleWritten;

            lock (this)
            {
                try
                {
                    // FileMode.Open throws FileNotFoundException when the current file has been
                    // removed; that case gets its own catch below.
                    fs = new FileStream(CurrentFileFullName, FileMode.Open);
                    bwriter = new BinaryWriter(fs);
                    binSample = new BinaryDataSample(Sample);
                    bwriter.Seek(0, SeekOrigin.End);
                    // WriteSample reports whether it wrote anything, and the header counters move
                    // only when it did.
                    bSampleWritten = binSample.WriteSample(bwriter);
                    if (bSampleWritten)
                    {
                        // The first sample of an empty file sets From, and every written sample
                        // advances To, so the header range follows arrival order.
                        if (FileIndex.CurrentHeader.SampleCount == 0)
                            FileIndex.CurrentHeader.From = Sample.dTimeStamp;
                        ++(FileIndex.CurrentHeader.SampleCount);
                        FileIndex.CurrentHeader.To = Sample.dTimeStamp;

                        // When bUpdateHeader is false, this call does not rewrite the on-disk
                        // header; only the in-memory header changes.
                        if (bUpdateHeader)
                            FileIndex.CurrentHeader.UpdateHeaderInFile(bwriter);
                    }
                    bwriter.Close();
                    fs.Close();
                }
                catch (FileNotFoundException)
                {
                    // in case the user deleted the file during runtime it is possible
                    // that the current header does not reflect the status quo
                    // therefore the current header is reseted, a new file is created 
                    // and the sample is stored in the new file
                    if (!m_bIsRecurseError && !m_bErrorReported)
                    {
                        // The flag is set before the recursive call, so a second
                        // FileNotFoundException inside it goes to the else branch instead of
                        // recursing again.
                        m_bIsRecurseError = true;
                        Tools.EventLog.Log(EventSource.Trend, EventCategory.Warning, "Trend.TrendFileDeleted", CurrentFileFullName);
                        FileIndex.ResetCurrentHeader();
                        // CreateDataFile reuses the current title, so the file is recreated under
                        // the same name and the sample is then written again.
                        if (CreateDataFile(CurrentFile))
                        {
                            AddSampleToTable(Sample, bUpdateHeader);
                            m_bIsRecurseError = false;
                        }
                        else
                        {
                            // If recreation fails, m_bIsRecurseError stays true and
                            // m_bErrorReported is set here, so later missing-file errors neither
                            // retry nor log.
                            if (!m_bErrorReported)
                            {
                                m_bErrorReported = true;
                                Tools.EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.TrendFileCreationFailed", CurrentFileFullName);
                            }
                        }
                    }
                    else
                    {
                        if (!m_bErrorReported)
                        {
                            m_bErrorReported = true;
                            Tools.EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.TrendFileCreationFailed", CurrentFileFullName);
                        }
                    }
                }
                catch (Exception exc)
                {
                    Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", exc, "TrendStorage.AddSampleToTable", exc.Message);
                    return;
                }
            }//lock
        }

        internal void AddSamplesToTable(List<DataSample> Samples, bool bUpdateHeader)
        {
            if (SC.StopWriting) return;

            BinaryDataSample[] arSamples;
            FileStream fs;
            BinaryWriter bwriter;
            int nSamples = 0;

            lock (this)
            {
                try
                {
                    arSamples = new BinaryDataSample[Samples.Count];

                    for (int i = 0; i < Samples.Count; ++i)
                    {
                        arSamples[i] = new BinaryDataSample(Samples[i]);

                        // In a run of consecutive samples flagged SameYNewX, each one marks its
                        // predecessor DontWrite, leaving only the last of the run unmarked. For
                        // example, flags S,S,S,N mark samples 0 and 1.
                        if (i > 0)
                        {
                            // loeschen
                            if ((arSamples[i - 1].State & SampleStates.SameYNewX) != 0 && (arSamples[i].State & SampleStates.SameYNewX) != 0)
                                arSamples[i-1].DontWrite = true;
                        }
                    }

                    fs = new FileStream(CurrentFileFullName, FileMode.Open);
                    bwriter = new BinaryWriter(fs);
                    bwriter.Seek(0, SeekOrigin.End);
                    foreach (BinaryDataSample binSample in arSamples)
                    {
                        // StopWriting is checked again for each sample, so a stop can leave only
                        // part of the batch written; SampleCount then counts only what was
                        // written.
                        if (SC.StopWriting) {
                            break;
                        }
                        if (binSample.WriteSample(bwriter))
                            ++nSamples;
                    }

                    // From and To come from the first and last list entries whether or not those
                    // particular samples were written, while SampleCount adds only the written
                    // ones.
                    if (nSamples > 0)
                    {
                        if (FileIndex.CurrentHeader.SampleCount == 0)
                            FileIndex.CurrentHeader.From = Samples[0].dTimeStamp;
                        FileIndex.CurrentHeader.SampleCount += nSamples;
                        FileIndex.CurrentHeader.To = Samples[Samples.Count - 1].dTimeStamp;
                        if (bUpdateHeader)
                            FileIndex.CurrentHeader.UpdateHeaderInFile(bwriter);
                    }
                    bwriter.Close();
                    fs.Close();
                }
                catch (FileNotFoundException)
                {
                    // in case the user deleted the file during runtime it is possible
                    // that the current header does not reflect the status quo
                    // therefore the current header is reseted, a new file is created 
                    // and the sample is stored in the new file
                    if (!m_bIsRecurseError && !m_bErrorReported)
                    {
                        // Same single-retry recovery as in AddSampleToTable, replaying the whole
                        // batch into the recreated file.
                        m_bIsRecurseError = true;
                        Tools.EventLog.Log(EventSource.Trend, EventCategory.Warning, "Trend.TrendFileDeleted", CurrentFileFullName);
                        FileIndex.ResetCurrentHeader();
                        if (CreateDataFile(CurrentFile))
                        {
                            AddSamplesToTable(Samples, bUpdateHeader);
                            m_bIsRecurseError = false;
                        }
                        else
                        {
                            if (!m_bErrorReported)
                            {
                                m_bErrorReported = true;
                                Tools.EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.TrendFileCreationFailed", CurrentFileFullName);
                            }
                        }
                    }
                    else
                    {
                        if (!m_bErrorReported)
                        {
                            m_bErrorReported = true;
                            Tools.EventLog.Log(EventSource.Trend, EventCategory.Error, "Trend.TrendFileCreationFailed", CurrentFileFullName);
                        }
                    }
                }
                catch (Exception exc)
                {
                    Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", exc, "TrendStorage.AddSamplesToTable", exc.Message);
                    return;
                }
            }//lock
        }

        internal int GetTrendData(string strFile, DateTime dtFrom, DateTime dtTo, ref ArrayList arData)
        {
            if (SC.StopReading) return 0;

            int nSamples;

            lock (this)
            {
                nSamples = 0;
                // With a file title given, every historical header with that title, and the
                // current header if it matches, is read regardless of its time range; dtFrom and
                // dtTo still filter the samples inside.
                if (strFile != null && strFile.Length > 0)
                {
                    // Starts at the entry DeleteOldestFile treats as the oldest and reads the
                    // current file last. Since ReadSamplesFromFile adds the leading sample only
                    // while arData is empty, this order decides which file provides it.
                    for (int i = FileIndex.HistoricalHeaders.Count - 1; i >= 0; --i)
                    {
                        TrendFileHeader histHeader = FileIndex.HistoricalHeaders[i] as TrendFileHeader;

                        if (histHeader.FileTitle == strFile)
                            nSamples += ReadSamplesFromFile(histHeader.Name, dtFrom, dtTo, ref arData);
                    }

                    if (FileIndex.CurrentHeader.FileTitle == strFile)
                        nSamples += ReadSamplesFromFile(FileIndex.CurrentHeader.Name, dtFrom, dtTo, ref arData);

                    return nSamples;
                }

                for (int i = FileIndex.HistoricalHeaders.Count - 1; i >= 0; --i)
                {
                    TrendFileHeader histHeader = FileIndex.HistoricalHeaders[i] as TrendFileHeader;

                    bool startisleft = dtFrom >= histHeader.From;
                    bool startisright = dtFrom <= histHeader.To;
                    bool endisleft = dtTo >= histHeader.From;
                    bool endisright = dtTo <= histHeader.To;

                    // The third test (dtFrom <= To and dtTo >= From) is the general overlap check,
                    // and the first two are cases of it. For example, a file covering 10..20 and a
                    // request for 5..25 fail both inside tests but pass the third.
                    if ((startisleft && startisright) || // start inside
                         (endisleft && endisright) ||  // end inside
                         (startisright && endisleft)) // [from;to] overlaps the file's interval
                        nSamples += ReadSamplesFromFile(histHeader.Name, dtFrom, dtTo, ref arData);
                }

                bool bStartLeft = dtFrom >= FileIndex.CurrentHeader.From;
                bool bStartRight = dtFrom <= FileIndex.CurrentHeader.To;
                bool bEndLeft = dtTo >= FileIndex.CurrentHeader.From;
                bool bEndRight = dtTo <= FileIndex.CurrentHeader.To;

                // check if requested time [from, to] interval times falls somehow into the time which the current file covers
                // start is inside interval or end is inside interval or [from;to] covers [myFrom;myTo]
                if ((bStartLeft && bStartRight) ||
                        (bEndLeft && bEndRight) ||
                        (bStartRight && bEndLeft))
                    nSamples += ReadSamplesFromFile(FileIndex.CurrentHeader.Name, dtFrom, dtTo, ref arData);

                return nSamples;
            }
        }

        /// <summary>
        /// Moves the reader from the first sample toward the last sample before dblFrom by halving
        /// the remaining span, so the linear scan in ReadSamplesFromFile starts closer to the
        /// requested range; each jump is a multiple of 20 bytes from the current position.
        /// </summary>
        void OptimizeReadPosition(BinaryReader r, double dblFrom, long lMaxPos)
        {
            if (SC.StopReading) return;

            // Recursion is capped at depth 50; deeper calls return and leave the position where it
            // is.
            if (m_nRecurseDepth > 50)
                return;

            m_nRecurseDepth++;
            try
            {
                long lBegPos = r.BaseStream.Position;
                // read first sample
                if (m_nRecurseDepth == 1)
                {
                    byte[] arSampleBuffer = BinaryDataSample.ReadSampleBytes(r);
                    r.BaseStream.Seek(lBegPos, SeekOrigin.Begin);
                    if (arSampleBuffer.Length == 20)
                    {
                        double dblTS = BinaryDataSample.GetTimeStamp(arSampleBuffer);
                        if (dblTS >= dblFrom)
                        {
                            m_nRecurseDepth = 0;
                            return;
                        }
                    }
                }
                // Half the remaining distance, rounded down to a multiple of 20. For example,
                // position 100 and lMaxPos 10100 give lDiff 5000; seeking there and reading one
                // sample leaves the position at 5120.
                long lDiff = (lMaxPos - r.BaseStream.Position) / 2;
                long lMod = lDiff % 20;
                lDiff -= lMod;
                // Spans of 500 bytes or less, about 25 samples, are left to the linear scan.
                if (lDiff > 500)
                {
                    r.BaseStream.Seek(lDiff, SeekOrigin.Current);

                    byte[] arSampleBuffer = BinaryDataSample.ReadSampleBytes(r);

                    if (arSampleBuffer.Length == 20)
                    {
                        double dblTS = BinaryDataSample.GetTimeStamp(arSampleBuffer);
                        // The probe is still before dblFrom. If the jump was over 1000 bytes, the
                        // search continues from just after the probe; otherwise it steps back 20
                        // bytes so the probe sample itself is read next.
                        if (dblTS < dblFrom)
                        {
                            if (lDiff > 1000)
                                OptimizeReadPosition(r, dblFrom, lMaxPos);
                            else
                            {
                                r.BaseStream.Seek(-20, SeekOrigin.Current);
                            }
                        }
                        else
                        {
                            // The probe is at or after dblFrom, so the reader returns to the start
                            // and only the first half is searched, with lBegPos + lDiff as the new
                            // limit.
                            r.BaseStream.Seek(lBegPos, SeekOrigin.Begin);
                            OptimizeReadPosition(r, dblFrom, lBegPos + lDiff);
                        }
                    }
                }
            }
            catch
            {
                // The depth is unwound and the error swallowed, leaving the reader wherever it got
                // to.
                m_nRecurseDepth--;
                return;
            }
            m_nRecurseDepth--;
        }

        internal int ReadSamplesFromFile(string strFile, DateTime dtFrom, DateTime dtTo, ref ArrayList arData)
        {
            if (SC.StopReading) return 0;

            string strPath;
            FileStream fs;
            BinaryReader breader;
            int nReturn;
            int nSamples;
            double dblFrom, dblTo;
            bool bFirst;
            byte[] arSampleBuffer;
            byte[] arLastSampleBuffer;
            double dblTS;
            BinaryDataSample binSample;

            lock (this)
            {
                try
                {
                    strPath = Path + FileTools.DirSep + strFile;
                    fs = new FileStream(strPath, FileMode.Open);
                    breader = new BinaryReader(fs);
                    // A non-positive result means no data position was found, and 0 samples are
                    // returned.
                    nReturn = TrendFileHeader.GoToDataPosition(breader.BaseStream);
                    if (nReturn <= 0)
                    {
                        breader.Close();
                        fs.Close();
                        return 0;
                    }
                    nSamples = 0;
                    try
                    {
                        dblFrom = MelveLor.Internals.PInvokeOPCClient.OPCClient.DateTimeToDouble(dtFrom);
                        dblTo = MelveLor.Internals.PInvokeOPCClient.OPCClient.DateTimeToDouble(dtTo);
                        // Only when arData is still empty, meaning no earlier file contributed,
                        // does this file supply the leading sample before dblFrom.
                        bFirst = arData.Count == 0;
                        arSampleBuffer = null;
                        arLastSampleBuffer = null;
                        // Reset here because the depth counter is a field shared across calls.
                        m_nRecurseDepth = 0;
                        OptimizeReadPosition(breader, dblFrom, breader.BaseStream.Length);

                        // Example with timestamps 1, 3, 5, 7, dblFrom 4, dblTo 6 and an empty
                        // arData. Samples 1 and 3 are remembered in turn. At 5, sample 3 is added
                        // flagged OutsideInterval, and then 5 is added. Sample 7 exceeds dblTo, so
                        // it is added flagged OutsideInterval, the loop ends, and 3 is returned.
                        while ((arSampleBuffer = BinaryDataSample.ReadSampleBytes(breader)).Length == 20)
                        {
                            dblTS = BinaryDataSample.GetTimeStamp(arSampleBuffer);
                            if (dblTS < dblFrom && bFirst)
                                arLastSampleBuffer = arSampleBuffer;
                            else
                            {
                                if (dblTS >= dblFrom)
                                {
                                    if (bFirst)
                                    {
                                        bFirst = false;
                                        if (arLastSampleBuffer != null)
                                        {
                                            // implicite create a sample at dblFrom 
                                            // (necessary for beginning value of the trend graph)
                                            binSample = BinaryDataSample.FromBytes(arLastSampleBuffer);
                                            binSample.State |= SampleStates.OutsideInterval;
                                            arData.Add(binSample);
                                            ++nSamples;
                                        }
                                    }

                                    if (dblTS <= dblTo)
                                    {
                                        binSample = BinaryDataSample.FromBytes(arSampleBuffer);
                                        arData.Add(binSample);
                                        ++nSamples;
                                    }
                                    else
                                    {
                                        // if another file has been read previously we don't need to append this sample 
                                        // because it will be serviced by the succeeding file
                                        if (arData.Count >= 1)
                                        {
                                            // implicite create a sample after dblTo 
                                            // (necessary for last value of the trend graph)
                                            binSample = BinaryDataSample.FromBytes(arSampleBuffer);
                                            binSample.State |= SampleStates.OutsideInterval;
                                            arData.Add(binSample);
                                            ++nSamples;
                                        }
                                        // Reading stops at the first sample past dblTo; that
                                        // trailing sample is added only when arData already holds
                                        // something, from this file or an earlier one.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The file is closed even when reading throws. The outer catch then logs
                        // and returns 0, while any samples already added stay in arData.
                        breader.Close();
                        fs.Close();
                    }
                    return nSamples;
                }
                catch (Exception exc)
                {
                    Tools.EventLog.ExceptionLog(EventSource.Trend, EventCategory.Error, "Trend.BinStorageException", exc, "TrendStorage.ReadSamplesFromFile", exc.Message);
                    return 0;
                }
            }//lock
        }
    }
}
