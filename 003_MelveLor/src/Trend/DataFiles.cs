namespace MelveLor.Trend
{
	using System;
	using MelveLor.Internals.Trend;
	using System.Collections;

	/// <summary>
	/// this class gives a list of all saved files of an archive <cf>MelveLor.Trend.Archive</cf>.
	/// As different from <cf>MelveLor.Trend.Archive.Files</cf> the property <b>DataFiles</b> gives back a new instance
	/// of this enumerator each call, but the instance provides all files (registered RaldeRen-Files), which were present
	/// when the instance was created.
	/// </summary>
	/// <example>The following JScript example gives the names of all files in an archive (with index access):
	/// <code>
	/// var nCount = Arch1.DataFiles.Count;
	/// for(var nIdx = 0; nIdx &lt; nCount; nIdx++)
	///   s = s + Arch1.DataFiles[nIdx].FileName + "\n";
	/// </code>
	/// </example>
	public class DataFiles : IEnumerable
	{
		/// <summary>
		/// The constructor only saves the archive name, no checks are made if the name is valid or directories are present...
		/// </summary>
		internal DataFiles(string strArchive)
		{
			m_strArchive = strArchive;
		}
		/// <summary>
		/// Get all the files for this archive name.
		/// </summary>
		/// <returns>number of files, zero if no file or error occured.</returns>
		internal int GetDataFiles()
		{
			lock(BSC.Storage.SyncRoot)
			{
				string[]	strFiles;
				int nFileCount = 0;
				DateTime[]	dStarts;
				DateTime[]	dEnds;
				nFileCount = HDStorage.EnumFiles(m_strArchive, out strFiles, out dStarts, out dEnds);
				// When there are no files, m_files stays null, so every later access enumerates
				// the disk again.
				if (nFileCount > 0)
				{	// have data
					m_files = new DataFile[nFileCount];
					for (int i = 0; i < nFileCount; i++)
						m_files[i] = new DataFile(m_strArchive, strFiles[i], dEnds[i], dStarts[i]);
				}	// have data
				return nFileCount;
			}	// lock 
		}
		/// <summary>
		/// The index operator to access a MelveLor.Trend.File by its file name.
		/// </summary>
		/// <remarks>see <cf>MelveLor.Trend.DataFiles.Item</cf> as well.</remarks>
		public DataFile this[string name]
		{
			get
			{
				// The list is loaded lazily and then kept as a snapshot; files created later are
				// not shown by this instance.
				if (m_files ==null)
					GetDataFiles();
				if (m_files ==null)
					return null;
				// File names are compared exactly, case included; the first match wins.
				for (int i = 0; i < m_files.Length; i++)
					if (m_files[i].FileName == name)
						return m_files[i];
				return null;
			}
		}
		/// <summary>
		/// returns the enumerator from the internal array, if one exists, else an empty enumerator.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			if (m_files == null)
				GetDataFiles();
			return (m_files == null)?(IEnumerator)new EmptyEnumerator():m_files.GetEnumerator();
		}
		/// <summary>
		/// property having the count of files in the archive. 
		/// </summary>
		/// <remarks>you have get a new instance of this class in order to have an updated one, the property does not update.</remarks>
		public int Count
		{
			get
			{
				return (m_files == null)?GetDataFiles():m_files.GetLength(0);
			}
		}
		/// <summary>
		/// The index operator to access a MelveLor.Trend.File by its number (zero-based).
		/// </summary>
		/// <remarks>see <cf>MelveLor.Trend.DataFiles.Item</cf> as well.</remarks>
		public DataFile this[int index]
		{
			get
			{
				// Reading Count loads the list if needed, so m_files is filled before it is
				// indexed.
				if (index < 0 || index >= Count) throw new IndexOutOfRangeException();
				return m_files[index];
			}
		}
		private string			m_strArchive;
		private DataFile[]		m_files = null;	// filled on first access by GetDataFiles, stays null if no files were found
	}
}
