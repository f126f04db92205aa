using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MelveLor.Internals;
using MelveLor.Internals.Project;
using MelveLor.Internals.PInvokeOPCClient;
using static MelveLor.Tools;
using MelveLor.Logbook;

namespace MelveLor.Internals.Logbook
{
	internal class LoggingStorageFile
	{
		private string					m_strName;		// File name
		private bool					m_bHistoric;    // True if historic file, false if current
		/// <summary>
		/// Set once a non-empty name has been resolved, even when the data file does not exist yet;
		/// ToString and ReadLoggingEntriesFromFile treat false as having no file.
		/// </summary>
		private bool					m_bHasFile		= false;
		/// <summary>
		/// Headers[i] belongs to continued pair i; index 0 is the pair currently written, and the
		/// constructor, Clear and the Name setter each leave at least one header in the list.
		/// </summary>
		private List<LoggingFileHeader> m_headers		= null;
		private AvailableFilterHandler	m_filters		= null;
		/// <summary>
		/// Entries accepted by OnSaveEntry but not yet written; emptied by OnFlushCache and by
		/// InitCache.
		/// </summary>
		private List<BinaryLoggingEntry>m_cache			= new List<BinaryLoggingEntry>();
		/// <summary>
		/// Maximum number of cached entries before a flush, read from configuration in InitCache; 0
		/// makes OnSaveEntry write each entry straight to disk.
		/// </summary>
		private int						m_nCacheSize	= 0;
		/// <summary>
		/// Size in KB from the last FileSizeKB call; -1 until computed, and reused only for
		/// historic files.
		/// </summary>
		private int						m_nSizeKB		= -1;
		/// <summary>
		/// Current recursion depth of OptimizeReadPosition; ReadLoggingEntriesFromFile resets it to
		/// 0 before each search.
		/// </summary>
		private int						m_nRecurseDepth	= 0;

		/// <summary>
		/// Byte length of the data file header written by WriteDataFileHeader: four 32-bit ints.
		/// </summary>
		private const int				DataFileHeaderSize = 16;
		/// <summary>
		/// Written as the first int of every new data file; ReadVarHeader accepts only this value.
		/// </summary>
		private const int				CurrentVarVersion = 1;
		#region constructor, internal operations
		/// <summary>
		/// Starts with one empty header so Headers[0] can be used before Name is assigned.
		/// </summary>
		internal LoggingStorageFile()
		{
			Headers = new List<LoggingFileHeader>();
			Headers.Add(new LoggingFileHeader());
		}

		/// <summary>
		/// Returns null instead of throwing if construction or the name assignment fails.
		/// </summary>
		internal static LoggingStorageFile CreateStorageObject(string strFile)
		{
			try
			{
				LoggingStorageFile lsf = new LoggingStorageFile();
				lsf.Name = strFile;
				return lsf;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Shows the earliest and latest time over all headers in the yy-MM-dd_HH-mm-ss format,
		/// then the total entry count and the index path.
		/// </summary>
		public override string ToString()
		{
			if (HasFile)
				return string.Format("{0}->{1} : {2} {3}", MinTimeOfAll.ToString("yy-MM-dd_HH-mm-ss"), MaxTimeOfAll.ToString("yy-MM-dd_HH-mm-ss"), EntryCountOfAll, IdxName);
			else
				return "No file";
		}
		#endregion

		#region helper, accessor and mutators
		internal bool HasFile
		{
			get { return m_bHasFile; }
		}

		/// <summary>
		/// Number 0 is the base data file itself; any other number is inserted into the name by the
		/// file name manager, matching the numbering ContinuedIdxName uses for index files.
		/// </summary>
		internal string ContinuedFileName(int nNo)
		{
			string strName = Name;

			if (nNo == 0)
				return strName;
			else
				return LGC.SysConti.Storage.FileNameManager.AddContinuedNo(strName, nNo);
		}

		internal string Name
		{
			get {return m_strName;}
			// Assigning a name rebuilds the object's state: the cache is reset, the headers are
			// reloaded from disk, and the historic flag comes from how the file name manager
			// classifies the name.
			set 
			{ 
				try
				{
					m_bHasFile = false;
					InitCache();

					Headers.Clear();

					if (value != null && value.Length > 0)
					{
						m_bHistoric = false;

						// Maps the given name to its data file path and reports whether it is
						// historic, which decides the naming that IdxName uses.
						string strData = LGC.SysConti.Storage.FileNameManager.GetDataFileName(value, out m_bHistoric);
						FileInfo fi = new FileInfo(strData);
						
						if (fi.Exists)
						{
							m_strName = fi.FullName;
							// test if we have continued files
							int nCounter = 0;
							// Headers are added in continuation order 0, 1, 2, and reading stops
							// at the first missing index file, so a gap in the numbering hides
							// every later pair.
							while (true)
							{
								string strIdx = ContinuedIdxName(nCounter);
								if (!File.Exists(strIdx))
									break;
							
								Headers.Add(LoggingFileHeader.RetrieveBasicHeaderFromFile(strIdx, true, nCounter));
								++nCounter;
							}

							if (LGC.SysConti.StorePossibleFilters)
							{
								// The filter file is loaded only when filter storage is enabled;
								// otherwise AvailableFilters keeps whatever value it already had.
								AvailableFilters = new AvailableFilterHandler();
								AvailableFilters.ReadFromFile(FilterName);
							}
						}
						else
						{
							// A missing data file still counts as a file: the name is kept so that
							// PrepareSaving can create the pair on the first write.
							m_strName = strData;
							Headers.Clear();
							Headers.Add(new LoggingFileHeader());

							if (LGC.SysConti.StorePossibleFilters)
								AvailableFilters = new AvailableFilterHandler();
						}

						m_bHasFile = true;
					}

					// armor
					if (Headers.Count == 0)
						Headers.Add(new LoggingFileHeader());
				}
				catch
				{
					// On failure the name is blanked and m_bHasFile stays false.
					m_strName = "";
				}
			}
		}

		internal string IdxName
		{
			get
			{
				// Historic and current sets use different index file names, so the result depends
				// on the flag set in the Name setter.
				if (m_bHistoric)
					return LGC.SysConti.Storage.FileNameManager.GetHistoricalIdxName(m_strName);
				else
					return LGC.SysConti.Storage.FileNameManager.GetCurrentIdxName(m_strName);
			}
		}

		internal string ContinuedIdxName(int nNo)
		{
			string strName = IdxName;

			if (nNo == 0)
				return strName;
			else
				return LGC.SysConti.Storage.FileNameManager.AddContinuedNo(strName, nNo);
		}

		internal string FilterName
		{
			get { return LGC.SysConti.Storage.FileNameManager.GetFilterFileName(m_strName); }
		}

		internal string FileTitle
		{
			get { return LGC.SysConti.Storage.FileNameManager.GetFileTitle(m_strName); }
		}

		/// <summary>
		/// Returns the object to the no-file state with one empty header; the cache is left as it
		/// is.
		/// </summary>
		internal void Clear()
		{
			Headers.Clear();
			Headers.Add(new LoggingFileHeader());
			
			m_bHasFile = false;
			m_strName  = string.Empty;

			m_filters = null;
		}
		#endregion

		#region File Operations

		internal bool Historic
		{
			get { return m_bHistoric; }
		}

		/// <summary>
		/// Renames the filter file first and restores the old name if that fails; after that each
		/// index/data pair is moved, and failures there are logged and reported through the return
		/// value without undoing earlier moves or the new name.
		/// </summary>
		internal bool Rename(string newName)
		{
			//Rename .filters file first
			string filterName = this.FilterName;
			string idxName    = this.IdxName;
			string innerName  = this.Name;

			// The new base name keeps the current or historic kind of this set, whatever kind
			// newName has.
			if (this.Historic)
				this.m_strName = LGC.SysConti.Storage.FileNameManager.GetHistoricalName(newName);
			else
				this.m_strName = LGC.SysConti.Storage.FileNameManager.GetCurrentName(newName);

			string newFilterName = this.FilterName;
			try
			{
				if (File.Exists(filterName))
					File.Move(filterName, newFilterName);
			}
			catch
			{
				this.m_strName = innerName;
				return false;
			}

			bool success = true;
			// Headers.Count gives the number of pairs, so each continued pair is renamed under its
			// own number.
			for (int idx = 0; idx < this.Headers.Count; idx++)
			{
				string newIdx = this.ContinuedIdxName(idx);
				string newFile = this.ContinuedFileName(idx);

				string oldIdx = LGC.SysConti.Storage.FileNameManager.AddContinuedNo(idxName, idx);
				string oldFile = LGC.SysConti.Storage.FileNameManager.AddContinuedNo(innerName, idx);
				try
				{
					File.Move(oldIdx, newIdx);
				}
				catch (Exception exc)
				{
					Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.Exception", exc, "LoggingStorageFile.Rename", exc.Message);
					success = false;
				}

				try
				{
					File.Move(oldFile, newFile);
				}
				catch (Exception exc)
				{
					Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.Exception", exc, "LoggingStorageFile.Rename", exc.Message);
					success = false;
				}
			}

			return success;
		}

		/// <summary>
		/// Imports a set from sourceDirectory into the storage base path, always under historic
		/// extensions. Checks run before anything is written: the directory, the source data (.CLD
		/// first, then .HLD), the matching index and filter file, and free space. Then the target
		/// files are replaced pair by pair, and Name is reassigned so the headers are read from the
		/// restored files.
		/// </summary>
		internal FileOperationResults Restore(string sourceName, string newName, string sourceDirectory, bool moveFile,
											  out string errorSource)
		{
			errorSource = string.Empty;
			if (!Directory.Exists(sourceDirectory))
			{
				errorSource = sourceDirectory;
				return FileOperationResults.InvalidDirectory;
			}

			string sourceTitle = LGC.SysConti.Storage.FileNameManager.GetFileTitle(sourceName);
			// Ensures the directory ends with a separator so the file names below can be appended
			// directly.
			if (!sourceDirectory.EndsWith(FileTools.DirSep))
				sourceDirectory += FileTools.DirSep;

			string sourceFilterFile = sourceDirectory + sourceTitle + ".filters";

			bool historic = false;
			string sourceData = sourceDirectory + sourceTitle + ".CLD";
			if (!File.Exists(sourceData))
			{
				sourceData =  sourceDirectory + sourceTitle + ".HLD";
				if (!File.Exists(sourceData))
				{
					errorSource = sourceData;
					return FileOperationResults.SourceFileNotFound;
				}
				historic = true;
			}

			string sourceIndex = sourceDirectory + sourceTitle + (historic ? ".HLI" : ".CLI");
			if (!File.Exists(sourceIndex) || !File.Exists(sourceData) || !File.Exists(sourceFilterFile))
			{
				errorSource = sourceData;
				return FileOperationResults.SourceFileNotFound;
			}

			//Estimate source file size
			int numFiles = 0;
			// Size estimate: the filter file plus every consecutive index/data pair starting at
			// number 0. The loop stops at the first number where either file is missing, and
			// numFiles counts the pairs found.
			FileInfo fi    = new FileInfo(sourceFilterFile);
			long sourceSize = fi.Length;
			int count = 0;
			while(true)
			{
				string strIdx = LGC.SysConti.Storage.FileNameManager.AddContinuedNo(sourceIndex, count);
				string strVar = LGC.SysConti.Storage.FileNameManager.AddContinuedNo(sourceData, count);
				FileInfo fiIdx = new FileInfo(strIdx);
				FileInfo finfo = new FileInfo(strVar);
				if ((finfo.Exists)&&(fiIdx.Exists))
					sourceSize += finfo.Length + fiIdx.Length;
				else
					break;

				++numFiles;
				++count;
			}
			
			ulong iDiskFreeBytes;
			// The space check applies only when the free space could be determined; otherwise the
			// restore proceeds.
			if ( PathandFileTools.FreeSpaceinDir(LGC.SysConti.Storage.BasePath, out iDiskFreeBytes))
			{
				if ((ulong)sourceSize >= iDiskFreeBytes)
				{
					errorSource = LGC.SysConti.Storage.BasePath;
					return FileOperationResults.InsufficientDiskSpace;
				}
			}

			//Prepare new file names
			if (!String.IsNullOrEmpty(newName))
				sourceTitle = LGC.SysConti.Storage.FileNameManager.GetFileTitle(newName);
			
			// Removes any suffix from the last '#' on, e.g. a title Log#2 becomes Log.
			int revPos = sourceTitle.LastIndexOf('#');
			if (revPos > -1)
				sourceTitle = sourceTitle.Substring(0, revPos);

			// Targets always get historic extensions, even when the source was a current set.
			string target = LGC.SysConti.Storage.BasePath + sourceTitle;
			string targetFilterFile = target + ".filters";
			string targetData       = target + ".HLD";
			string targetIndex      = target + ".HLI";

			try
			{
				// An existing target filter file is always replaced; CantOverwriteTarget is
				// returned if it can't be deleted.
				if (File.Exists(targetFilterFile))
					File.Delete(targetFilterFile);
			}
			catch
			{
				errorSource = targetData;
				return FileOperationResults.CantOverwriteTarget;
			}

			try
			{
				if (moveFile)
					File.Move(sourceFilterFile, targetFilterFile);
				else
					File.Copy(sourceFilterFile, targetFilterFile);
			}
			catch
			{
				errorSource = targetData;
				return FileOperationResults.CopyError;
			}

			//Now all index and data files (containing historical loggs)
			for (int nIdx = 0; nIdx < numFiles; nIdx++)
			{
				// Existing target files for this number are deleted first, because File.Move and
				// the two-argument File.Copy fail when the destination exists.
				string destData = LGC.SysConti.Storage.FileNameManager.AddContinuedNo(targetData, nIdx);
				string destIdx  = LGC.SysConti.Storage.FileNameManager.AddContinuedNo(targetIndex, nIdx);
				try
				{
					if (File.Exists(destData))
						File.Delete(destData);
					if (File.Exists(destIdx))
						File.Delete(destIdx);
				}
				catch
				{
					errorSource = targetData;
					return FileOperationResults.CantOverwriteTarget;
				}

				string fromData = LGC.SysConti.Storage.FileNameManager.AddContinuedNo(sourceData, nIdx);
				string fromIdx  = LGC.SysConti.Storage.FileNameManager.AddContinuedNo(sourceIndex, nIdx);
				try
				{
					if (moveFile)
					{
						File.Move(fromData, destData);
						File.Move(fromIdx,  destIdx);
					}
					else
					{
						File.Copy(fromData, destData);
						File.Copy(fromIdx,  destIdx);
					}
				}
				catch
				{
					// A failure ends the loop and leaves the pairs already copied or moved in
					// place.
					errorSource = targetData;
					return FileOperationResults.CopyError;
				}
			}

			// Reassigning Name reloads the headers and filters from the restored files.
			this.Name = targetData;
			errorSource = targetData;
			return FileOperationResults.Succeeded;
		}

		/// <summary>
		/// Copies or moves this set into backupPath under its own title or under newName's, keeping
		/// the current or historic extensions. All sources are checked and sized, free space is
		/// checked, and existing targets are deleted or reported before the first file is copied,
		/// so most errors return before anything has been written.
		/// </summary>
		internal FileOperationResults Backup(string backupPath, string newName, bool overwriteTarget, bool moveFile,
											 out string errorSource)
		{
			errorSource = string.Empty;

			string path = FileTools.EnsurePath(backupPath);

			// If EnsurePath yields at most one character for a non-empty input, the directory is
			// treated as invalid.
			if ((path.Length <= 1) && (backupPath.Length >= 1))
			{
				errorSource = backupPath;
				return FileOperationResults.InvalidDirectory;
			}

			if (!path.EndsWith(FileTools.DirSep))
				path += FileTools.DirSep;

			// May we delete source file?
			FileInfo fi = new FileInfo(this.FilterName);
			long sourceSize = fi.Length;
			// Each pair must have both files, and a current set is refused with
			// CantDeleteCurrentFile when moveFile is set.
			for (int idx = 0; idx < this.Headers.Count; idx++)
			{
				string strData = this.ContinuedFileName(idx);
				string strIdx = this.ContinuedIdxName(idx);

				FileInfo fiIdx = new FileInfo(strIdx);
				FileInfo finfo = new FileInfo(strData);

				if (!fiIdx.Exists && !finfo.Exists)
				{
					errorSource = strData;
					return FileOperationResults.SourceFileNotFound;
				}
				else if (!fiIdx.Exists)
				{
					errorSource = strIdx;
					return FileOperationResults.IncompleteFiles;
				}
				else if (!finfo.Exists)
				{
					errorSource = strData;
					return FileOperationResults.IncompleteFiles;
				}
				// Historic? can't be moved
				else if (!this.Historic && moveFile)
				{
					errorSource = strData;
					return FileOperationResults.CantDeleteCurrentFile;
				}

				sourceSize += fiIdx.Length + finfo.Length;
			}

			// Disk free?
			ulong iDiskFreeBytes;
			// As in Restore, the space check is skipped when the free space can't be determined.
			if ( PathandFileTools.FreeSpaceinDir(path, out iDiskFreeBytes))
			{
				if ((ulong)sourceSize >= iDiskFreeBytes)
				{
					errorSource = path;
					return FileOperationResults.InsufficientDiskSpace;
				}
			}
			string strTitle = string.IsNullOrEmpty(newName) ? LGC.SysConti.Storage.FileNameManager.GetFileTitle(this.m_strName)
															: LGC.SysConti.Storage.FileNameManager.GetFileTitle(newName);
			string targetFilterFile = path + strTitle + ".filters";
			string targetIndex = path + strTitle;
			string targetData = path + strTitle;

			if (this.Historic)
			{
				targetIndex += ".HLI";
				targetData  += ".HLD";
			}
			else
			{
				targetIndex += ".CLI";
				targetData  += ".CLD";
			}
			
			// overwriteTarget decides whether an existing target is deleted or reported as
			// TargetFileExists.
			if (File.Exists(targetFilterFile))
			{
				if (overwriteTarget)
				{
					try
					{
						File.Delete(targetFilterFile);
					}
					catch
					{
						errorSource = targetFilterFile;
						return FileOperationResults.CantOverwriteTarget;
					}
				}
				else
				{
					errorSource = targetFilterFile;
					return FileOperationResults.TargetFileExists;
				}
			}

			for (int idx = 0; idx < this.Headers.Count; idx++)
			{
				string strData = LGC.SysConti.Storage.FileNameManager.AddContinuedNo(targetData, idx);
				string strIdx = LGC.SysConti.Storage.FileNameManager.AddContinuedNo(targetIndex, idx);
				// ixExists holds the state of the data target and dtExists that of the index
				// target; both are deleted or reported before any copying starts.
				bool ixExists = File.Exists(strData);
				bool dtExists = File.Exists(strIdx);
				if (ixExists || dtExists)
				{
					if (overwriteTarget)
					{
						try
						{
							if (ixExists)
								File.Delete(strData);
						}
						catch
						{
							errorSource = strData;
							return FileOperationResults.CantOverwriteTarget;
						}
						try
						{
							if (dtExists)
								File.Delete(strIdx);
						}
						catch
						{
							errorSource = strIdx;
							return FileOperationResults.CantOverwriteTarget;
						}
					}
					else
					{
						errorSource = (ixExists) ? strData : strIdx;
						return FileOperationResults.TargetFileExists;
					}
				}
			}

			//All checks done, begin copying
			try
			{
				// Copying uses overwrite false because the targets were cleared above; any failure
				// returns CopyError and leaves targets already written in place.
				if (moveFile)
					File.Move(this.FilterName, targetFilterFile);
				else
					File.Copy(this.FilterName, targetFilterFile);

				for (int idx = 0; idx < this.Headers.Count; idx++)
				{
					string strData = LGC.SysConti.Storage.FileNameManager.AddContinuedNo(targetData, idx);
					string strIdx = LGC.SysConti.Storage.FileNameManager.AddContinuedNo(targetIndex, idx);

					if (moveFile)
					{
						File.Move(this.ContinuedFileName(idx), strData);
						File.Move(this.ContinuedIdxName(idx), strIdx);
					}
					else
					{
						File.Copy(this.ContinuedFileName(idx), strData, false);
						File.Copy(this.ContinuedIdxName(idx), strIdx, false);
					}
				}
			}
			catch
			{
				errorSource = targetData;
				return FileOperationResults.CopyError;
			}

			errorSource = targetData;
			return FileOperationResults.Succeeded;
		}
		#endregion

		#region Attributes
		/// <summary>
		/// Earliest MinTime over all headers, e.g. headers starting at 08:00 and 06:00 give 06:00;
		/// DateTime.MaxValue when the list is empty.
		/// </summary>
		internal DateTime MinTimeOfAll
		{
			get
			{
				DateTime dt = DateTime.MaxValue;
				foreach (LoggingFileHeader header in this.Headers)
				{
					if (header.MinTime < dt)
						dt = header.MinTime;
				}

				return dt;
			}
		}

		/// <summary>
		/// Latest MaxTime over all headers; DateTime.MinValue when the list is empty.
		/// </summary>
		internal DateTime MaxTimeOfAll
		{
			get
			{
				DateTime dt = DateTime.MinValue;
				foreach (LoggingFileHeader header in this.Headers)
				{
					if (header.MaxTime > dt)
						dt = header.MaxTime;
				}
				
				return dt;
			}
		}

		/// <summary>
		/// Sum of EntryCount over all pairs, e.g. three headers with 37, 1000 and 1000 entries give
		/// 2037.
		/// </summary>
		internal int EntryCountOfAll
		{
			get
			{
				int nCount = 0;
				foreach (LoggingFileHeader header in this.Headers)
					nCount += header.EntryCount;

				return nCount;
			}
		}
		#endregion

		#region properties
		internal List<LoggingFileHeader> Headers
		{
			get { return m_headers; }
			set { m_headers = value; }
		}

		internal AvailableFilterHandler AvailableFilters
		{
			get { return m_filters; }
			set { m_filters = value; }
		}
		#endregion

		#region storage operations
		/// <summary>
		/// Reads the configured cache size and drops pending entries without writing them; the Name
		/// setter calls it on every assignment.
		/// </summary>
		private void InitCache()
		{
			m_nCacheSize = LGC.SysConti.Storage.Pamela.CacheEntries;

			m_cache.Clear();
		}

		/// <summary>
		/// Queues a FlushCache job naming this object only when caching is enabled; true means a
		/// job was queued, not that anything was written.
		/// </summary>
		internal bool AsyncFlushCache()
		{
			if (SC.StopWriting)
				return false;

			lock (LGC.SysConti.Storage.Index)
			{
				if (m_nCacheSize > 0)
				{
					LoggingJob job = new LoggingJob(LoggingJobTypes.FlushCache);
					job.InternalStorageFile = this;
					LGC.SysConti.Storage.AddJob(job);
					return true;
				}
				return false;
			}
		}

		//called if a file will no longer be used, writes Cache
		//and sets Headers[0] to final values
		internal void FinalizeCurrentFile()
		{
			// Historic sets are left unchanged.
			if (Historic)
				return;

			// The cache is flushed before the header is adjusted, so the final header is written
			// after the last entries.
			OnFlushCache();
			if (Headers[0] != null)
				Headers[0].AdjustHeaderandFile(IdxName);
		}

		/// <summary>
		/// Turns a current set into a historic one by moving each pair to historic names, then
		/// reloads it through Name. An untouched current set (one header, no entries, an index
		/// holding only its header, a data file holding only its 16-byte header) is deleted
		/// instead, and false is returned. Any exception returns false, possibly after some pairs
		/// were already moved.
		/// </summary>
		internal bool MakeHistorical()
		{
			// allready historic
			if (Historic)
				return false;
			
			try
			{
				FileInfo finfoIdx = new FileInfo(this.IdxName);
				FileInfo finfoVar = new FileInfo(this.Name);

				if ((this.Headers.Count == 1) &&
					(this.Headers[0].EntryCount == 0) &&
					finfoIdx.Exists && (finfoIdx.Length == this.Headers[0].DataPosition) &&
					finfoVar.Exists && (finfoVar.Length == 16)) // DataFileHeaderSize = 16
				{
					finfoIdx.Delete();
					finfoVar.Delete();
					return false;
				}
				
				string newHisIdx = LGC.SysConti.Storage.FileNameManager.GetHistoricalIdxName(this.Name);
				string newHisVar = LGC.SysConti.Storage.FileNameManager.GetHistoricalName(this.Name);
				
				for (int i = 0; i < this.Headers.Count; i++)
				{
					string newIdx = LGC.SysConti.Storage.FileNameManager.AddContinuedNo(newHisIdx, i);
					string newVar = LGC.SysConti.Storage.FileNameManager.AddContinuedNo(newHisVar, i);
					File.Move(this.ContinuedIdxName(i), newIdx);
					File.Move(this.ContinuedFileName(i), newVar);

				}
				
				this.Name = newHisVar;

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Creates the index and data file with their headers only when the data file does not
		/// exist yet; PrepareSaving opens both and the finally block closes them.
		/// </summary>
		internal bool CreateEmptyCurrentFiles()
		{
			if (File.Exists(this.Name))
				return false;

			BinaryWriter wf = null;
			BinaryWriter wv = null;
			FileStream fsf = null;
			FileStream fsv = null;
			
			try
			{
				PrepareSaving(out fsf, out wf, out fsv, out wv);
				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				if (wf != null)
					wf.Close();
				if (wv != null)
					wv.Close();
				if (fsf != null)
					fsf.Close();
				if (fsv != null)
					fsv.Close();
			}
		}

		//Note: AsyncSaveEntry sends a job to the pamela engine, it will
		//call the correct historical or current LoggingStorageFile, so
		//you MUST NOT overwrite one *.var by another or do similar things
		internal void AsyncSaveEntry(BinaryLoggingEntry entry)
		{
			// If we have let the switch-island, we can't go back. If we do it no writing will be
			// possible for this island anymore and visible island can't go offIsland becorse he is
			// connected to Island
			if (SC.StopWriting)
				return;

			// The job carries the entry and this object, and no result is requested.
			LoggingJob job = new LoggingJob(LoggingJobTypes.Save);
			job.NoResultsPlease = true;
			job.SaveEntry = entry;
			job.InternalStorageFile = this;
			LGC.SysConti.Storage.AddJob(job);
		}

		/// <summary>
		/// Runs under the lock on the storage index that flush and rollover also take. Returns true
		/// only when the entry, or the cache holding it, was written; an entry that is only cached
		/// returns false.
		/// </summary>
		internal bool OnSaveEntry(BinaryLoggingEntry entry)
		{
			// If we have let the switch-island, we can't go back. If we do it no writing will be
			// possible for this island anymore and visible island can't go offIsland becorse he is
			// connected to Island
			if (SC.StopWriting)
				return false;

			lock (LGC.SysConti.Storage.Index)
			{
				if (m_nCacheSize > 0)
				{
					if (LGC.SysConti.MaxEntriesPerFile > 0)
					{
						// Example: with MaxEntriesPerFile 1000, EntryCount 995 and 5 cached
						// entries the sum reaches 1000, so the cache is written to the current
						// pair and a new pair is started before this entry is cached.
						if ((Headers[0].EntryCount + m_cache.Count) >= LGC.SysConti.MaxEntriesPerFile)
						{
							//Order is very important:
							//Write cached Entries to this file:
							this.OnFlushCache();
							//Start a new file, do not forget to write Entry after this statement!
							this.StartNewContinuedFile();
						}
					}

					m_cache.Add(entry);
					// The header is updated when the entry is cached; the array overload of
					// WriteToFile used by the flush does not adjust it again.
					this.Headers[0].AdjustHeader(entry);

					if (m_cache.Count >= m_nCacheSize)
						return OnFlushCache();
				}
				else
				{
					//Create a new file if we have a limit and the next Entry exceeds this limit
					if (LGC.SysConti.MaxEntriesPerFile > 0)
					{
						// Without a cache only the written count matters: the rollover happens
						// once the current pair already holds the limit.
						if (Headers[0].EntryCount >= LGC.SysConti.MaxEntriesPerFile)
							this.StartNewContinuedFile();
					}

					return this.WriteToFile(entry);
				}

				return false;
			}
		}

		/// <summary>
		/// Copies the cache to an array and empties it before writing, so entries arriving later
		/// start a fresh batch, and a failed write does not put the batch back. Returns false when
		/// caching is off or the cache is empty.
		/// </summary>
		internal bool OnFlushCache()
		{
			if (SC.StopWriting)
				return false;

			BinaryLoggingEntry[] arr;
			lock (LGC.SysConti.Storage.Index)
			{
				if (m_nCacheSize > 0)
				{
					// More or equal to save;
					if (m_cache.Count > 0)
					{
						arr = new BinaryLoggingEntry[m_cache.Count];
						m_cache.CopyTo(arr);
						m_cache.Clear();

						return this.WriteToFile(arr);
					}
				}

				return false;
			}
		}

		/*called during SaveEntry, after maximum entries count is reached.
		 The current header is kept as the next continued header, the current
		 index and data files are renamed with that continued number and a new
		 set of empty current files is created. */
		internal int StartNewContinuedFile()
		{
			if (SC.StopWriting)
				return 0;

			lock (LGC.SysConti.Storage.Index)
			{
				// Example: with one header, h is appended as Headers[1] and gets ContinuedNo 1,
				// the current index and data files are renamed to continued number 1, and
				// Headers[0] is replaced by a fresh header for new empty files. Returns the new
				// continued number, or 0 when nothing changed.
				LoggingFileHeader h = Headers[0];
				int nOldNo = h.ContinuedNo;
				Headers.Add(h);
				h.ContinuedNo = Headers.Count - 1;

				string strIdxContinued = ContinuedIdxName(h.ContinuedNo);
				string strVarContinued = ContinuedFileName(h.ContinuedNo);

				try
				{
					// If this rename fails, it is logged and the header list is restored, so the
					// current header and files stay in use.
					File.Move(IdxName, strIdxContinued);
					File.Move(this.Name, strVarContinued);
				}
				catch (Exception exc)
				{
					Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.Exception", exc, "LoggingStorageFile.StartNewContinuedFile", exc.Message);
					try
					{
						// Undoes the index rename when only the data rename failed, so the current
						// pair stays matched.
						if (File.Exists(strIdxContinued) && !File.Exists(IdxName))
							File.Move(strIdxContinued, IdxName);
					}
					catch
					{
					}
					Headers.RemoveAt(Headers.Count - 1);
					h.ContinuedNo = nOldNo;
					return 0;
				}

				//Create a new header
				Headers[0] = new LoggingFileHeader();
				//Create empty current files
				CreateEmptyCurrentFiles();

				return Headers.Count - 1;
			}
		}

		/*all versions of data files we produce have a header 16 bytes long:
		 Bytes	Type	What
		 4		int		iVarVersion (1)
		 4		int		a spare int
		 4		int		a spare int
		 4		int		a spare int
		 ...	...		Values

		 The index file holds the headers and the offsets of the entries */
		private bool WriteDataFileHeader(BinaryWriter wv)
		{
			// If we have let the switch-island, we can't go back. If we do it no writing will be
			// possible for this island anymore and visible island can't go offIsland becorse he is
			// connected to Island
			if (SC.StopWriting)
				return false;

			try
			{
				// Always writes at offset 0, overwriting the first 16 bytes whatever the stream
				// position was.
				wv.Seek(0, SeekOrigin.Begin);

				int iVarVersion = CurrentVarVersion;
				int iSpare = 0;
				wv.Write(iVarVersion);
				wv.Write(iSpare);
				wv.Write(iSpare);
				wv.Write(iSpare);

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Seeks to the start and accepts the data file header only if it matches the layout
		/// WriteDataFileHeader writes: CurrentVarVersion followed by three zero ints.
		/// </summary>
		private bool ReadVarHeader(BinaryReader br)
		{
			if (SC.StopReading)
				return false;

			try
			{
				br.BaseStream.Seek(0, SeekOrigin.Begin);

				int iVarVersion = br.ReadInt32();
				int iSpare1 = br.ReadInt32();
				int iSpare2 = br.ReadInt32();
				int iSpare3 = br.ReadInt32();

				return ((iVarVersion == CurrentVarVersion)&&(iSpare1 == 0)&&(iSpare2 == 0)&&(iSpare3 == 0));
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Opens the current index and data file for appending, or creates both from scratch; the
		/// caller owns the returned streams and writers and must close them. The out values stay
		/// null when writing is stopped or opening fails, and any stream opened before a failure is
		/// closed here.
		/// </summary>
		private bool PrepareSaving(out FileStream fsf, out BinaryWriter wf, out FileStream fsv, out BinaryWriter wv)
		{
			fsf = null;
			wf = null;
			fsv = null;
			wv = null;

			// If we have let the switch-island, we can't go back. If we do it no writing will be
			// possible for this island anymore and visible island can't go offIsland becorse he is
			// connected to Island
			if (SC.StopWriting)
				return false;

			bool bIdxExists = File.Exists(IdxName);
			bool bVarExists = File.Exists(Name);
			bool bStartPhase = false; // = no files yet
			
			//if one of the two doesn't exist, we must renew both
			if ((bIdxExists && bVarExists) == false)
			{
				// A lone index or data file is discarded: FileMode.Create below truncates it, so
				// the pair starts out consistent.
				bIdxExists = bVarExists = false;
			}

			try
			{
				if (bIdxExists && bVarExists)
				{
					fsf = new FileStream(IdxName, FileMode.Open);
					fsf.Seek(0, SeekOrigin.End);
					fsv = new FileStream(Name, FileMode.Open);
					fsv.Seek(0, SeekOrigin.End);

					wf = new BinaryWriter(fsf);
					wv = new BinaryWriter(fsv);
				}
				else
				{
					fsf = new FileStream(IdxName, FileMode.Create);
					fsv = new FileStream(Name, FileMode.Create);

					wf = new BinaryWriter(fsf);
					wv = new BinaryWriter(fsv);

					bStartPhase = true;
				}
			}
			catch (Exception exc)
			{
				Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException", exc, "LoggingStorageFile.PrepareSaving", exc.Message);
				if (wf != null)
					wf.Close();

				if (wv != null)
					wv.Close();

				if (fsf != null)
					fsf.Close();

				if (fsv != null)
					fsv.Close();

				return false;
			}

			// If DataFile or IndexFile are new, we must write a header
			if (bStartPhase)
			{
				//header for idx file = seek position of next entry
				Headers[0].WriteHeader(wf);
				//header for var file = how to read var-entries
				WriteDataFileHeader(wv);
			}

			return true;
		}

		/// <summary>
		/// Writes one entry directly, without the cache: adjusts the header, appends an index
		/// record and the data, and adds the entry to the filter file. AddEntry opens the filter
		/// file through the ref arguments, and the finally block releases it.
		/// </summary>
		private bool WriteToFile(BinaryLoggingEntry entry)
		{
			// If we have let the switch-island, we can't go back. If we do it no writing will be
			// possible for this island anymore and visible island can't go offIsland becorse he is
			// connected to Island
			if (SC.StopWriting)
				return false;

			BinaryWriter wf = null;
			BinaryWriter wv = null;
			BinaryWriter bw = null;
			FileStream fs   = null;
			FileStream fsv  = null;
			FileStream fsi  = null;

			try
			{
				if (PrepareSaving(out fs, out wf, out fsv, out wv))
				{
					Headers[0].AdjustHeader(entry);
					// Index records are 48 bytes, so this is the 1-based slot of the record about
					// to be appended, e.g. DataPosition 100 and an index length of 196 give 1 +
					// 96/48 = 3.
					entry.Position = 1 + ((int)wf.BaseStream.Length - Headers[0].DataPosition) / 48;
					entry.WriteEntry(wf, wv);
					if (AvailableFilters != null)
						AvailableFilters.AddEntry(entry.TheEntry, ref fsi, ref bw, FilterName);
				}
				else
					return false;

				return true;
			}
			catch(Exception exc)
			{
				Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException", exc, "LoggingStorageFile.WriteToFile", exc.Message);
				return false;
			}
			finally
			{
				if (wf != null)
					wf.Close();
				if (wv != null)
					wv.Close();
				if (fs != null)
					fs.Close();
				if (fsv != null)
					fsv.Close();
				if (AvailableFilters != null)
					AvailableFilters.FileOperationDone(fsi, bw);
			}
		}

		/// <summary>
		/// Writes a batch taken from the cache; the header was already adjusted as each entry was
		/// cached. The filter file is opened once up front, and FileOperationDone is called only if
		/// that open succeeded.
		/// </summary>
		private bool WriteToFile(BinaryLoggingEntry[] entries)
		{
			// If we have let the switch-island, we can't go back. If we do it no writing will be
			// possible for this island anymore and visible island can't go offIsland becorse he is
			// connected to Island
			if (SC.StopWriting)
				return false;

			BinaryWriter	wf = null;
			BinaryWriter	wv = null;
			BinaryWriter	bw = null;
			FileStream		fs = null;
			FileStream		fsv = null;
			FileStream		fsi = null;
			bool			bTest = false;

			//open the filter file first
			if (AvailableFilters != null)
				bTest = AvailableFilters.PrepareSaving(FilterName, out fsi, out bw);

			try
			{
				if (PrepareSaving(out fs, out wf, out fsv, out wv))
				{
					for (int i = 0; i < entries.Length; i++)
					{
						// A stop request ends the batch, and the entries written so far stay in
						// the files.
						if (SC.StopWriting)
							return false;

						entries[i].Position = 1 + ((int)wf.BaseStream.Length - Headers[0].DataPosition) / 48;
						entries[i].WriteEntry(wf, wv);
						if (AvailableFilters != null)
							AvailableFilters.AddEntry(entries[i].TheEntry, ref fsi, ref bw, FilterName);
					}
				}
				else
					return false;

				return true;
			}
			catch (Exception exc)
			{
				Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException", exc, "LoggingStorageFile.WriteToFile(Array)", exc.Message);
				return false;
			}
			finally
			{
				if (bTest)
					AvailableFilters.FileOperationDone(fsi, bw);
				if (wf != null)
					wf.Close();
				if (wv != null)
					wv.Close();
				if (fs != null)
					fs.Close();
				if (fsv != null)
					fsv.Close();
			}
		}
		#endregion

		#region Backups
		/// <summary>
		/// Total size of the filter, index and data files in KB, rounded down with a minimum of 1,
		/// e.g. 1500 bytes give 1. Historic sets reuse the first computed value, while current sets
		/// are measured on every call. Returns 0 on any exception.
		/// </summary>
		internal int FileSizeKB
		{
			get
			{
				try
				{
					if (m_nSizeKB >= 0)
					{
						if (Historic)
							return m_nSizeKB;
					}

					long lSize = 0;
					FileInfo fi = new FileInfo(FilterName);
					if (fi.Exists)
						lSize += fi.Length;

					for (int i = 0; i < this.Headers.Count; i++)
					{
						fi = new FileInfo(this.ContinuedIdxName(i));
						if (fi.Exists)
							lSize += fi.Length;
						fi = new FileInfo(this.ContinuedFileName(i));
						if (fi.Exists)
							lSize += fi.Length;
					}

					m_nSizeKB = Convert.ToInt32(lSize / 1024);
					if (m_nSizeKB == 0)
						m_nSizeKB = 1;

					return m_nSizeKB;
				}
				catch
				{
					return 0;
				}
			}
		}

		//During RestoreOverwriteExisting, result of this should be subtracted from SC.LoggingDiskUsage
		internal int RemoveFile()
		{
			// Deletes the filter file and every index/data pair, ignoring failures of single
			// deletes, and returns the freed size in KB rounded down with a minimum of 1, e.g.
			// 3000 bytes give 2, and nothing deleted gives 1.
			long lBytesFreed = 0;
			try
			{
				FileInfo fi = new FileInfo(FilterName);
				if (fi.Exists)
				{
					try
					{
						fi.Delete();
						lBytesFreed += fi.Length;
					}
					catch
					{
					}
				}

				for (int i = 0; i < this.Headers.Count; i++)
				{
					fi = new FileInfo(this.ContinuedIdxName(i));
					if (fi.Exists)
					{
						try
						{
							fi.Delete();
							lBytesFreed += fi.Length;
						}
						catch
						{
						}
					}
					fi = new FileInfo(this.ContinuedFileName(i));
					if (fi.Exists)
					{
						try
						{
							fi.Delete();
							lBytesFreed += fi.Length;
						}
						catch
						{
						}
					}
				}

				lBytesFreed = lBytesFreed / 1024;
				return lBytesFreed > 0 ? Convert.ToInt32(lBytesFreed) : 1;
			}
			catch
			{
				return lBytesFreed > 0 ? Convert.ToInt32(lBytesFreed) : 1;
			}
		}
		#endregion

		#region read methods

		/// <summary>
		/// Moves the index reader close to the first record with a timestamp at or after dblFrom by
		/// repeatedly halving the span up to lMaxPos, relying on timestamps ascending through the
		/// index. Spans of 25 records (1200 bytes) or less are left to the caller's linear scan,
		/// and the depth limit of 50 caps the recursion.
		/// </summary>
		private void OptimizeReadPosition(BinaryReader r, double dblFrom, long lMaxPos)
		{
			if (SC.StopReading)
				return;

			if (m_nRecurseDepth > 50)
				return;

			++m_nRecurseDepth;

			try
			{
				long lStart     = r.BaseStream.Position;
				long lSplitLen  = 0;
				byte[] arIdx    = null;
				double dblTimeStamp = 0.0;

				// Only the outermost call checks whether the record at the start position already
				// qualifies; if it does, the search is skipped and the reader stays where it was.
				if (m_nRecurseDepth == 1)
				{
					arIdx = BinaryLoggingEntry.ReadIndexEntryBytes(r);
					r.BaseStream.Seek(lStart, SeekOrigin.Begin);

					if (arIdx.Length == 48)
					{
						dblTimeStamp = BinaryLoggingEntry.GetTimeStamp(arIdx);
						
						if (dblTimeStamp >= dblFrom)
						{
							// Returning here skips the decrement at the end, so the depth stays at
							// 0.
							m_nRecurseDepth = 0; // no more optimization for all times
							return;
						}
					}
				}

				//half of (Max-Pos), being dividable by 48
				lSplitLen = (lMaxPos - r.BaseStream.Position) / 2;
				// Example: 24010 bytes left give a split of 12005, which 12005 % 48 = 5 trims to
				// 12000, i.e. 250 records, so the seek lands on a record boundary relative to the
				// current position.
				long lRest = lSplitLen % 48;
				lSplitLen = lSplitLen - lRest;

				if (lSplitLen > (48 * 25))
				{
					// Reading the midpoint record moves the stream past it. If that record is
					// still too early, the search goes on from there; otherwise it returns to
					// lStart and searches the first half with lMaxPos lowered to the midpoint.
					r.BaseStream.Seek(lSplitLen, SeekOrigin.Current);
					arIdx = BinaryLoggingEntry.ReadIndexEntryBytes(r);
					if (arIdx.Length == 48)
					{
						dblTimeStamp = BinaryLoggingEntry.GetTimeStamp(arIdx);

						if (dblTimeStamp < dblFrom)
						{
							// search only if worth it ( > 100 entries in split)
							if (lSplitLen > (48 * 50))
								this.OptimizeReadPosition(r, dblFrom, lMaxPos);
						}
						else
						{
							r.BaseStream.Seek(lStart, SeekOrigin.Begin);
							this.OptimizeReadPosition(r, dblFrom, (lStart + lSplitLen));
						}
					}
				}
			}
			catch
			{
				// The depth is restored on failure too, and the reader is left wherever the
				// exception occurred.
				--m_nRecurseDepth;
				return;
			}

			--m_nRecurseDepth;
		}

		#region Faster parallelprocessing:
		/// <summary>
		/// Tests whether [dtFrom, dtTo] overlaps the set's overall time range. Example: set
		/// 10:00–11:00 and query 09:00–12:00: neither end lies inside the range, but f2 (09:00
		/// &lt;= 11:00) and t1 (12:00 &gt;= 10:00) hold, so the result is true.
		/// </summary>
		internal bool HasEntriesInInterval(DateTime dtFrom, DateTime dtTo)
		{
			DateTime dtMin = this.MinTimeOfAll;
			DateTime dtMax = this.MaxTimeOfAll;

			bool f1 = (dtFrom >= dtMin);
			bool f2 = (dtFrom <= dtMax);
			bool t1 = (dtTo >= dtMin);
			bool t2 = (dtTo <= dtMax);

			return ((f1 && f2) || (t1 && t2) || (f2 && t1));
		}
		#endregion

		// Lesen aus den befreffenden Files die Sätze, die dem Filter entsprechen und Zeitlich im
		// Bereich liegen
		internal int ReadLoggingEntriesFromFile(DateTime dtFrom, DateTime dtTo, LoggingJob job, int[] nUsers, CategorySearch[] cats, ref ArrayList arData)
		{
			// Walks the pairs in Headers order and skips those whose header range misses the
			// interval. For each other pair it seeks the index to its first record, narrows the
			// start with OptimizeReadPosition and scans forward. Returns the number of entries
			// added in this call, while job.EntriesFound keeps counting across calls.
			if (SC.StopReading)
				return 0;

			try
			{
				if (!this.HasFile)
					return 0;

				int nEntriesCounter = 0;
				int h = 0;
				bool bStop = false;
				while (h < this.Headers.Count)
				{
					if (SC.StopReading || bStop)
						break;
					// No need to read a file with nothing interessting in
					if (!this.Headers[h].HasEntriesInInterval(dtFrom, dtTo))
					{
						++h;
						continue;
					}

					FileStream fil = new FileStream(this.ContinuedIdxName(h), FileMode.Open);
					BinaryReader br = new BinaryReader(fil);
					// A pair whose index can't be positioned at its first record is skipped.
					if (!this.Headers[h].GoToDataPosition(br))
					{
						br.Close();
						fil.Close();
						++h;
						continue;
					}

					FileStream fvr = new FileStream(this.ContinuedFileName(h), FileMode.Open);
					BinaryReader bvr = new BinaryReader(fvr);
					try
					{
						// Times are compared as the double values stored in the index records.
						double dtBeg = OPCClient.DateTimeToDouble(dtFrom);
						double dtEnd = OPCClient.DateTimeToDouble(dtTo);

						byte[] bytes = null;

						// Reset for each pair so every search starts with the full depth
						// allowance.
						m_nRecurseDepth = 0;
						OptimizeReadPosition(br, dtBeg, br.BaseStream.Length);
						while ((bytes = BinaryLoggingEntry.ReadIndexEntryBytes(br)).Length == 48)
						{
							if (SC.StopReading) // no need to break into innner to break outer
								break;
							
							double dblTimeStamp = BinaryLoggingEntry.GetTimeStamp(bytes);
							
							if (dblTimeStamp >= dtBeg)
							{
								if (dblTimeStamp <= dtEnd)
								{
									// After the read the stream sits at the end of the record, so
									// this gives the 1-based slot number stored at write time,
									// e.g. DataPosition 100 and the stream at 244 give 144/48 = 3;
									// PositionLikeSaved records whether the two agree.
									int nPosOff = ((int)br.BaseStream.Position - this.Headers[h].DataPosition) / 48;
									
									BinaryLoggingEntry e = new BinaryLoggingEntry(bytes);

									e.PositionLikeSaved = (nPosOff == e.Position);

									// jetzt reicht der Entry Type aus, der Rest kostet nur Zeit und wird im Serialize
									// nicht benutzt
									if ((e.TheEntry.EntryType & job.Filter.EntryTypes) != 0)
									{
										if (e.IsInFilter(nUsers, cats))
										{
											// The data file is read only for entries that passed
											// both the type mask and the user and category filter.
											e.ReadDataEntry(bvr);
											arData.Add(e);
											nEntriesCounter++;
											++job.EntriesFound;
										
											if (job.MaxEntries > 0)
											{
												if (job.EntriesFound >= job.MaxEntries)
												{
													job.StopJobForEntryCount();
													bStop = true;
													break;
												}
											}

											if (job.MaxTimeSpan != TimeSpan.MaxValue)
											{
												// The elapsed time is checked only when EntriesFound
												// is a multiple of 100, e.g. at 100, 200 and 300
												// found entries.
												if ((job.EntriesFound % 100) == 0)
												{
													if (job.RunningSince >= job.MaxTimeSpan)
													{
														job.StopJobForTime();
														bStop = true;
														break;
													}
												}
											}

											//This is only needed for async deletion of logging data
											if (job.StopRequest)
											{
												if (!job.StopWithResult)
												{
													// Clear empties the whole list passed by the caller,
													// including entries added before this call.
													arData.Clear();
													nEntriesCounter = 0;
												}

												bStop = true;
												break;
											}
										}
									}
								}
								else 
									break; // Keine weiteren gesuchten Sätze im File
							}
						}
					}
					catch
					{
						// Any read error makes the whole call return 0, but entries already added
						// to arData remain.
						return 0;
					}
					finally
					{
						bvr.Close();
						fvr.Close();

						br.Close();
						fil.Close();
					}

					++h;
				}
				return nEntriesCounter;
			}
			catch (Exception exc)
			{
				Tools.EventLog.ExceptionLog(EventSource.Logging, EventCategory.Error, "Logging.BinStorageException", exc, "LoggingStoragFile.ReadLoggingEntriesFromFile", exc.Message);
				return 0;
			}
		}
		#endregion
	}
}
