/*
 * Keeps a size-limited UTF-8 system log file. Init fixes the file name, moves any previous file to
 * a name_bak copy, writes a separator and a memory report, then writes out entries that Log cached
 * before a file name existed. Each Log call appends one entry, retrying the open, and first trims
 * the file once it reaches the maximum size. Disable, or SC.StopWriting, stops all further
 * writing. EmptyEnumerator is an enumerator that yields no elements.
 */
using System;
using System.Windows.Forms;

using MelveLor.Internals.Project;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Diagnostics;

namespace MelveLor
{
	static class SysLogFile
	{
		/// <summary>
		/// Stored in bytes; MaxFileSize reads and writes it in kilobytes.
		/// </summary>
		static int             _maxFileSize = 128*1024;    // 128KB
		static private volatile bool disabled = false;
		
		static internal string LogFileName { get; private set; }
		static internal string LogCache    { get; private set; }

		static internal bool Init(string logFile)
		{
			 LogFileName = FileTools.EnsurePath(logFile, true);
			 if ( System.IO.File.Exists(LogFileName) )
			 {
				 System.IO.FileInfo finfo = new System.IO.FileInfo(LogFileName);
				 // Length of the name without its extension, e.g. "sys.log" gives 7 - 4 = 3, so
				 // "sys".
				 int           stlen = finfo.Name.Length - finfo.Extension.Length;

				 // For "sys.log" in directory d this gives "d\sys_bak.log"; the old backup is
				 // deleted first so the move can succeed.
				 string bakFile = string.Format("{0}\\{1}_bak{2}", finfo.DirectoryName, finfo.Name.Substring(0, stlen), finfo.Extension);

				 System.IO.File.Delete(bakFile);
				 System.IO.File.Move(LogFileName, bakFile);
			}
			
			Log("\r\n> > > > > > > > > > > > > > > > > > > > > > > > > > > > > > > > > > > > >");
			MemoryReport();

			// Log buffers entries in LogCache while LogFileName is empty; they are written here
			// after the separator and memory report, then the cache is cleared.
			if ( ! string.IsNullOrEmpty(LogCache) )
			{
				Log(LogCache);
				LogCache = "";
			}
			return true;
		}

		static internal void MemoryReport()
		{
			Log(MemoryReportText());
		}

		static internal string MemoryReportText()
		{
			string rep = Internals.LanguageSwitching.LSC.SysConti.GetSystemText("Project.MemoryReport");

			MemoryStatusInfo.UpdateInfo();

			rep = string.Format(rep, MemoryStatusInfo.TotalPhysicalMem, MemoryStatusInfo.PercentMemLoad,
										  MemoryStatusInfo.TotalMemForCurrentProcess, MemoryStatusInfo.MemUsedByCurrentProcess,
										  MemoryStatusInfo.AvailableMemForCurrentProcess, MemoryStatusInfo.GCEstimatedAllocatedMemDontCollect);

			return rep;
		}

		static internal string MemString
		{
			get
			{
				MemoryStatusInfo.UpdateInfo();
				return string.Format("(A:{0}kB M:{1:F0}kB)", MemoryStatusInfo.AvailableMemForCurrentProcess, MemoryStatusInfo.GCEstimatedAllocatedMemDontCollect);
			}
		}

		static internal string TimeString
		{
			get
			{
				return TimeTools.Now.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.CurrentInfo);
			}
		}

		static internal int MaxFileSize
		{
			get { return _maxFileSize/1024; }
			// Takes kilobytes: 256 stores 262144 bytes, and any value of 0 or less restores 128
			// KB.
			set 
			{
				try
				{
					if ( value > 0 )
						_maxFileSize = value * 1024;
					else
						_maxFileSize = 128*1024;    // 128KB
				}
				catch
				{
					_maxFileSize = 128*1024;    // 128KB
				}
			}
		}

		static internal bool MustShrink()
		{
			System.IO.FileInfo finfo = new System.IO.FileInfo(LogFileName);
			return finfo.Exists && finfo.Length >= _maxFileSize;
		}

		static internal bool MustShrink(out int nSize)
		{
			System.IO.FileInfo finfo = new System.IO.FileInfo(LogFileName);
			nSize = Convert.ToInt32(finfo.Length);
			return finfo.Exists && finfo.Length >= _maxFileSize;
		}

		static internal void Disable()
		{
			disabled = true;
		}

		static private void ShrinkLog()
		{
			if ( disabled || Internals.Project.SC.StopWriting )
				return;

			try
			{
				int nSize;
				if ( ! MustShrink(out nSize) )
					return;

				// Trimming uses name.bak as its temporary file, which differs from the name_bak
				// copy made by Init.
				string bakFile = System.IO.Path.ChangeExtension(LogFileName, "bak");
				System.IO.File.Delete(bakFile);
				System.IO.File.Move(LogFileName, bakFile);

				using ( System.IO.StreamReader sr = new System.IO.StreamReader(bakFile, System.Text.Encoding.UTF8) )
				{
					// skip the first third of the file
					int nSkipSize = _maxFileSize / 3;
					// Lines are skipped until the characters read reach a third of the limit,
					// without counting line breaks. For 128 KB that is 131072 / 3 = 43690
					// characters.
					int nCurSize = 0;
					string str;
					while ( nCurSize < nSkipSize )
					{
						str = sr.ReadLine();
						nCurSize += str.Length;
					}

					using ( System.IO.StreamWriter sw = new System.IO.StreamWriter(LogFileName, false, System.Text.Encoding.UTF8) )
					{
						// The header is written again because the dropped first third contained
						// the original one.
						sw.WriteLine(LogHeader);
						while ( (str = sr.ReadLine()) != null )
							sw.WriteLine(str);
					}
				}
				// Any failure in trimming is swallowed, so logging carries on without a trim.
				System.IO.File.Delete(bakFile);
			}
			catch ( System.Exception )
			{
			}
		}

        static internal string LogHeader
		{
			get
			{
				return "MelveLor Compact System Log";
			}
		}

		static internal bool Log(string strEntry)
		{
			if ( disabled || Internals.Project.SC.StopWriting )
                return false;

			try
			{
				// Before Init, entries are buffered in LogCache and false is returned.
				if ( string.IsNullOrEmpty(LogFileName) )
				{
					LogCache += strEntry + "\n";
					return false;
				}

				bool bNewLog = false;
				// Only a newly created file gets the header; an existing one may be trimmed first.
				if ( ! System.IO.File.Exists(LogFileName) )
					bNewLog = true;
				else
					ShrinkLog();

				// The open is tried up to five times. The fifth failure is rethrown to the outer
				// handler, which shows the localized error text with the file name and returns
				// false.
				for ( int iTry=0; iTry<5; iTry++ )
				{
					try
					{
						using(System.IO.StreamWriter sw = new System.IO.StreamWriter(LogFileName, true, System.Text.Encoding.UTF8))
						{
							if ( bNewLog )
								sw.WriteLine(LogHeader);

							sw.WriteLine(strEntry);
						}
						return true;
					}
					catch
					{
						if ( iTry == 4 )
							throw;
					}
				}
				return false;
			}
			catch ( System.Exception x )
			{
				string msg = LSC.SysConti.GetSystemText("Project.LogfileError");
				string dmsg = string.Format(msg, LogFileName, x.Message);
				MessageBox.Show(dmsg);

				return false;
			}
		}
	}

	/// <summary>
	/// MoveNext always returns false and Current is always null, so any loop over it ends
	/// immediately.
	/// </summary>
	class EmptyEnumerator : System.Collections.IEnumerator
	{
		internal EmptyEnumerator()
		{}

		public bool MoveNext()
		{
			return false;
		}
		public void Reset()
		{}
		public Object Current
		{
			get { return null; }
		}
	}
}
