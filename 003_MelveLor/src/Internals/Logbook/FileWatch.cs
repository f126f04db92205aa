/*
 * Enforces retention limits on a logging index: CheckFiles deletes the oldest historical files via
 * KillMethusalem, first until the file count is within MaxFiles, then until the current plus
 * historical sizes are within MaxTotalFileSizeKB. A limit of zero or below switches that check
 * off. CacheEntries and CacheMinutes are plain stored settings here.
 */
namespace MelveLor.Internals.Logbook
{
	internal class FileWatch
	{
		private int m_uiCacheMinutes;

		private int m_nCacheEntries = 0;

		private int m_nMaxFiles = 0;

		private int m_nMaxTotalSizeKB = 0;


		internal FileWatch() {
		}


		internal int CacheEntries {
			get {
				
				return (int) this.m_nCacheEntries;
			}
			set {
				this.m_nCacheEntries = value;
			}
		}


		internal int MaxFiles {
			get {
				
				return (int) this.m_nMaxFiles;
			}
			set {
				this.m_nMaxFiles = value;
			}
		}


		internal int MaxTotalFileSizeKB {
			get {
				
				return (int) this.m_nMaxTotalSizeKB;
			}
			set {
				this.m_nMaxTotalSizeKB = value;
			}
		}


		internal int CacheMinutes {
			get {
				
				return (int) this.m_uiCacheMinutes;
			}
			set {
				this.m_uiCacheMinutes = value;
			}
		}


		internal int CheckFiles(LoggingFileIndex index)
		{
			int numDeletedEntries = 0;
			try
			{
				if (this.MaxFiles > 0)
				{
					// Assumes each KillMethusalem call shrinks HistoricalFiles; the loop runs
					// until the count is at most MaxFiles.
					while (index.HistoricalFiles.Count > this.MaxFiles)
					{
						numDeletedEntries += index.KillMethusalem();
					}
				}

				if (this.MaxTotalFileSizeKB > 0)
				{
					int nTotalSizeKB = 0;
					int dailyKanisterCount;
					if (index.HasCurrentFile) {
						// The current file counts toward the size total but is never deleted; only
						// historical files are removed.
						nTotalSizeKB = index.CurrentFile.FileSizeKB;
					}
					else {
						nTotalSizeKB = 0;
					}



                    foreach (LoggingStorageFile historicalFile in index.HistoricalFiles) {
						nTotalSizeKB += historicalFile.FileSizeKB;
					}

					while (nTotalSizeKB > this.MaxTotalFileSizeKB && index.HistoricalFiles.Count > 0)
					{
						dailyKanisterCount = index.KillMethusalem();
						// The total is lowered by the value KillMethusalem returns, and the loop
						// also ends once no historical files remain.
						nTotalSizeKB -= dailyKanisterCount;
						numDeletedEntries += dailyKanisterCount;
                   }
				}

				return numDeletedEntries;
			}
			catch
			{
				// An exception makes the method return 0 even if entries were already deleted.
				return 0;
			}
		}
	}
}
