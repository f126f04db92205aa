/*
 * Reads the ArchiveSystem branch of the project file into the trend system and keeps an index of
 * the data files for one trend storage. TrendFileIndex holds the header of the current data file
 * and a history of older headers ordered newest first, and saves that history to a binary index
 * file in the storage path. BuildFileIndex is the entry point. It moves files from the archive
 * path into the storage path, loads the current header, and tries the saved index. When the index
 * cannot be read, it rebuilds the history from the file headers, sorts it and saves a new index.
 * PutCurrentHeaderToHistory moves the current header to the front of that history.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Collections;

using MelveLor;
using MelveLor.Internals.PInvokeOPCClient;
using MelveLor.Internals.Project;
using MelveLor.Internals;

namespace MelveLor.Internals.Trend 
{
	// arch.xml parser ///////////////////////////////////////////////////////////////
	internal class ProjectReader : IProjectReader
	{
		internal ProjectReader()
		{
		}
		public string RootElementName
		{
			get { return "ArchiveSystem"; }
		}

		/// <summary>
		/// Passes the reader to the global trend system, and Init's result becomes the result for
		/// this branch.
		/// </summary>
		public bool ReadProjectBranch(XmlTextReader reader)
		{
			CTrendSystem ts = CTrendSystem.GlobalInstance;
			return ts.Init(reader);
		}
	}
	////////////////////////////////////////////////////////////////

	internal class TrendFileIndex
	{
		private TrendStorage		m_trend;
		private TrendFileHeader		m_current;
		private ArrayList			m_headers;

		internal TrendFileIndex(TrendStorage ts)
		{
			m_trend = ts;
			m_headers = new ArrayList();
			m_current = new TrendFileHeader();
		}

		internal void ResetCurrentHeader()
		{
			m_current = new TrendFileHeader();
		}

		/// <summary>
		/// Adding a title that is already in the history replaces its old entry instead of
		/// duplicating it: if the history holds titles B and A and the current title is A, the old
		/// A entry is removed and the current header, renamed to strNewName, goes in front of B.
		/// </summary>
		internal void PutCurrentHeaderToHistory(string strNewName)
		{
			// look up, whether old file has already been in list
			TrendFileHeader oldFileHeader = null;
			foreach (TrendFileHeader th in m_headers)
			{
				if (th.FileTitle == m_current.FileTitle)
					oldFileHeader = th;
			}

			// remove old entry
			if (oldFileHeader != null) m_headers.Remove(oldFileHeader);
			
			// put current info to history
			m_current.Name = strNewName;
			// Inserting at index 0 keeps the newest-first order that SortFileHeaders produces.
			m_headers.Insert(0, m_current);
			// A fresh header starts here, so the header now in the history is no longer changed
			// through CurrentHeader.
			m_current = new TrendFileHeader();
		}

		/// <summary>
		/// Fills four parallel arrays in history order, with index i describing the same file in
		/// each, and returns their length; on an exception it returns 0.
		/// </summary>
		internal int EnumDataFiles(out string[] strFile, out DateTime[] dtFrom, out DateTime[] dtTo, out int[] nSamples)
		{
			strFile			= null;
			dtFrom			= null;	
			dtTo			= null;
			nSamples		= null;

			try
			{
				int size = m_headers.Count;
				// Instantiate structures for enum
				strFile			= new string[size];
				dtFrom			= new DateTime[size];	
				dtTo			= new DateTime[size];
				nSamples		= new int[size];

				int idx = 0;
				foreach (TrendFileHeader current in m_headers)
				{
					strFile[idx]		= current.FileTitle;
					dtFrom[idx]			= current.From;
					dtTo[idx]			= current.To;
					nSamples[idx]		= current.SampleCount;
					idx ++;
				}
				return size;
			}		
			catch
			{}
			return 0;
		}

		/// <summary>
		/// Works like the four-array overload but without sample counts.
		/// </summary>
		internal int EnumDataFiles(out string[] strFile, out DateTime[] dtFrom, out DateTime[] dtTo)
		{
			strFile			= null;
			dtFrom			= null;	
			dtTo			= null;

			try
			{
				int size = m_headers.Count;
				// Instantiate structures for enum
				strFile			= new string[size];
				dtFrom			= new DateTime[size];	
				dtTo			= new DateTime[size];

				int idx = 0;
				foreach (TrendFileHeader current in m_headers)
				{
					strFile[idx]		= current.FileTitle;
					dtFrom[idx]			= current.From;
					dtTo[idx]			= current.To;
					idx ++;
				}
				return size;
			}		
			catch
			{}
			return 0;
		}

		internal TrendFileHeader CurrentHeader
		{
			get { return m_current; }
			set { m_current = value; }
		}

		internal ArrayList HistoricalHeaders
		{
			get { return m_headers; }
		}

		/// <summary>
		/// Writes an Int32 version 1 and an Int32 file count, then for each file the title as a
		/// length-prefixed string, the start and end times as doubles converted by OPCClient, and
		/// the Int32 sample count. With an empty history nothing is written and the method still
		/// returns true.
		/// </summary>
		internal bool SyncSaveFileIndex()
		{
			bool bFailed = false;
			FileStream fs = null;
			BinaryWriter b = null;
			string strFileName = m_trend.Path + FileTools.DirSep + m_trend.IndexFileName;
			try
			{
				// retrieve file names, starting date, ending date from trend files
				string[] strFile;
				DateTime[] dtFrom;
				DateTime[] dtTo;
				int[] nSamples;

				int size = EnumDataFiles(
					out strFile,
					out dtFrom,
					out dtTo,
					out nSamples);

				if (size > 0)
				{
					// FileMode.Create truncates an existing index, so each save fully replaces the
					// old one.
					fs = new FileStream(strFileName, FileMode.Create);
					b = new BinaryWriter(fs);

					// write to index
					b.Write(1);				// version
					b.Write(size);			// number of files

					for (int i=0; i<size; i++)
					{
						b.Write(strFile[i]);
						double Value = OPCClient.DateTimeToDouble(dtFrom[i]);
						b.Write(Value);
						Value = OPCClient.DateTimeToDouble(dtTo[i]);
						b.Write(Value);
						b.Write(nSamples[i]);
					}
				}
				return true;
			}
			catch
			{
				bFailed = true;
			}
			finally
			{
				if (b != null) b.Close();
				if (fs != null) fs.Close();
				// A partly written index is deleted, so ReadFileIndex never sees a truncated file
				// and BuildFileIndex rebuilds next time.
				if (bFailed && File.Exists(strFileName)) File.Delete(strFileName); ;
			}
			return !bFailed;
		}

		/// <summary>
		/// Reads the layout written by SyncSaveFileIndex and appends one header per entry to the
		/// history. Returns false when the file is missing, and also deletes it when the version is
		/// not 1, when the stored count differs from the number of historical files on disk, or
		/// when reading throws.
		/// </summary>
		internal bool ReadFileIndex()
		{
			bool bFailed = false;
			FileStream fs = null;
			BinaryReader b = null;
			string strFileName = m_trend.Path + FileTools.DirSep + m_trend.IndexFileName;
			try
			{
				// we can't start if no file exists
				if (!File.Exists(strFileName)) return false;

				fs = new FileStream(strFileName, FileMode.Open);
				b = new BinaryReader(fs);
				
				int nVersion = b.ReadInt32();
				if (nVersion != 1) 
				{
					bFailed = true;
					return false;
				}

				int nCountCompare = b.ReadInt32();

				string[]	archFiles = Directory.GetFiles(m_trend.Path, m_trend.HistoricalFileSearchPattern);
				// if number of historical files changes, index needs refresh
				if (nCountCompare != archFiles.Length)
				{
					bFailed = true;
					return false;
				}

				for (int i=0; i<nCountCompare; i++)
				{
					string	strName			= b.ReadString();
					double	dtValue			= b.ReadDouble();
					double	dtValue2		= b.ReadDouble();
					int		nSamples		= b.ReadInt32();
					TrendFileHeader aHeader = new TrendFileHeader();
					// The stored title is expanded to a full path by appending the trend name, the
					// archive name and the .CTH extension.
					aHeader.Name			= m_trend.Path + FileTools.DirSep + strName + "." + m_trend.Name + "." + m_trend.Archive.Name + ".CTH";
					aHeader.From			= OPCClient.DoubleToDateTime(dtValue);
					aHeader.To				= OPCClient.DoubleToDateTime(dtValue2);
					aHeader.SampleCount		= nSamples;
					// Entries are appended without clearing first; if reading fails part way
					// through, BuildFileIndex clears the list before rebuilding.
					m_headers.Add(aHeader);
				}		
				return true;
			}
			catch
			{
				bFailed = true;
			}
			finally
			{
				if (b != null) b.Close();
				if (fs != null) fs.Close();
				if (bFailed && File.Exists(strFileName)) File.Delete(strFileName);
			}
			return !bFailed;
		}

		/// <summary>
		/// Moves current and historical files from the archive path into the storage path under the
		/// same file names. Each move has its own catch, so a file that cannot be moved stays in
		/// place without stopping the rest.
		/// </summary>
		internal void MoveToNewStructure()
		{
			try
			{
				// getting all trend files in archive path
				string[] archFiles			= Directory.GetFiles(m_trend.Archive.Path, m_trend.CurrentFileSearchPattern);
				string[] archFilesHist		= Directory.GetFiles(m_trend.Archive.Path, m_trend.HistoricalFileSearchPattern);

				string strOldFileName, strNewFileName;
				if (archFiles != null)
				{
					foreach (string archFileName in archFiles)
					{
						try
						{
							strOldFileName = archFileName;
							strNewFileName = m_trend.Path + FileTools.DirSep + Path.GetFileName(archFileName);
							File.Move(strOldFileName, strNewFileName);
						}
						catch
						{
						}
					}
				}

				if (archFilesHist != null)
				{
					foreach (string archHistFileName in archFilesHist)
					{
						try
						{
							strOldFileName = archHistFileName;
							strNewFileName = m_trend.Path + FileTools.DirSep + Path.GetFileName(archHistFileName);
							File.Move(strOldFileName, strNewFileName);
						}
						catch
						{
						}
					}
				}
			}
			catch
			{
			}
		}

		internal void BuildFileIndex()
		{
			// Moving first lets the searches below find files that were still in the archive path.
			MoveToNewStructure();

			string[] archFiles = Directory.GetFiles(m_trend.Path, m_trend.CurrentFileSearchPattern);
			if (archFiles != null && archFiles.Length > 0)
			{
				// Only the first matching current file supplies the current header, and if reading
				// it yields null the existing header stays.
				TrendFileHeader ctd = TrendFileHeader.RetrieveBasicHeaderFromFile(archFiles[0], false);
				if (ctd != null) m_current = ctd;
			}

			if (!ReadFileIndex())
			{
				string[] archFilesHist = Directory.GetFiles(m_trend.Path, m_trend.HistoricalFileSearchPattern);
			
				// Clearing drops any entries that ReadFileIndex appended before it failed.
				m_headers.Clear();
				foreach (string archFileName in archFilesHist)
				{
					TrendFileHeader ctd = TrendFileHeader.RetrieveBasicHeaderFromFile(archFileName, false);
					if (ctd != null) m_headers.Add(ctd);
				}

				// sort historical trend files (newest first)
				m_headers.Sort(new SortFileHeaders());			
				// The result is not checked; a failed save only means the next BuildFileIndex
				// scans the files again.
				SyncSaveFileIndex();
			}
		}
	}

	// sorts data file headers by end time (newest first)
	class SortFileHeaders: IComparer
	{
		/// <summary>
		/// Orders by To, descending: if x ends at 10:00 and y at 12:00, it returns 1 and x sorts
		/// after y. Any object that is not a TrendFileHeader compares as equal.
		/// </summary>
		public int Compare(object x, object y)
		{
			if (x is TrendFileHeader && y is TrendFileHeader)
			{
				DateTime dt1 = ((TrendFileHeader)x).To;
				DateTime dt2 = ((TrendFileHeader)y).To;
				if (dt1 == dt2) return 0;
				return (dt1 < dt2) ? 1 : -1;
			}
			return 0;
		}
	}
}
