/*
 * Exposes trend archives and their data files. Archives wraps each archive that the global trend
 * system reports in an Archive object, and while it holds none it retries that load on later
 * access. DataFile is a read-only record of one data file's name and time range, and it builds the
 * file's notes and custom parameters on demand.
 */
using System;
using System.Collections;
using MelveLor.Internals.Trend;


namespace MelveLor.Trend 
{
	///////////////////////////////////////////////////////////////////////////////////
	// class DataFile
	// represents a trend data file
	public class DataFile
	{
		private	string		m_strName;
		private	DateTime	m_dtFrom;
		private	DateTime	m_dtTo;
		private string		m_strArchive;

		/// <summary>
		/// The end time parameter comes before the start time.
		/// </summary>
		internal DataFile(string strArchive, string strFile, DateTime to, DateTime from)
		{
			m_strArchive	= strArchive;
			m_strName		= strFile;
			m_dtFrom		= from;
			m_dtTo			= to;
		}
		public string FileName
		{
			get {return m_strName;}
		}

		public DateTime MinTime
		{
			get{return m_dtFrom;}
		}

		public DateTime MaxTime
		{
			get {return m_dtTo;}
		}

		public ArchiveNotes Notes
		{
			// A new ArchiveNotes is built on every read, keyed by archive and file name.
			get {return new ArchiveNotes(m_strArchive, m_strName);}
		}

        public CustomParameters Parameters		
        {
            get { return new CustomParameters(m_strArchive, m_strName); }
        }
	}


	////////////////////////////////////////////////////////////////////////////
	// class Archives
	// represents all archives defined in arch.xml
	public class Archives : IEnumerable, IDisposable
	{
		private		Archive[]	m_arch = null;			// return array all archives

		internal Archives()
		{
			GetAllArchives();
		}
	
		public void Dispose()
		{
		}

		private int GetAllArchives()
		{
			CArchiveDefinition[] internalArchArray;
			int nCount = CTrendSystem.GlobalInstance.GetArchives(out internalArchArray);
			// When nothing is reported m_arch stays null, which makes the members below try the
			// load again.
			if (nCount == 0 || internalArchArray == null) return 0;
			
			m_arch = new Archive[internalArchArray.Length];
			for (int i=0; i<nCount; i++) m_arch[i] = new Archive(internalArchArray[i]);
			return nCount;
		}


		///////////////////////////////////////////////////////////////////////////////////////
		// properties

		public int Count
		{
			// With no archives loaded, reading Count triggers a reload and returns its count, so
			// Count can become nonzero later.
			get { return (m_arch == null) ? GetAllArchives() : m_arch.GetLength(0); }
		}
			
		public Archive this[string name] 
		{ 
			get	
			{
				if (m_arch == null) GetAllArchives();
				if (m_arch == null) return null;
				for (int i=0; i<m_arch.Length; i++) 
				{
					// Uses an exact, case-sensitive comparison; the first match wins, and null is
					// returned when no archive matches.
					if (m_arch[i].Name == name) return m_arch[i];
				}
				return null;
			}
		}

		public Archive this[int index] 
		{
			get 
			{
				if (m_arch == null) GetAllArchives();
				if (m_arch == null) return null;
				if (index < 0 || index >= m_arch.GetLength(0)) throw new IndexOutOfRangeException();
				return m_arch[index]; 
			}
		}

		#region IEnumerable Members
		public IEnumerator GetEnumerator()
		{
			if (m_arch == null) GetAllArchives();
			return (m_arch == null) ? new EmptyEnumerator() : m_arch.GetEnumerator();
		}

		#endregion
	}
}
