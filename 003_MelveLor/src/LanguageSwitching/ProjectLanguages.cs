using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;

using C = MelveLor.Internals.LanguageSwitching;

namespace MelveLor.LanguageSwitching
{
	/// <summary>
    /// The class ProjectLanguages provides access to the project
    /// wide language switching settings.
	/// </summary>
	public class ProjectLanguages : IEnumerable
	{
		private ProjectLanguage[] m_langs = null;

		public ProjectLanguages ()
		{
		}

		private int GetProjectLanguages ()
		{
			int[]		LCIDs;
			string[]	strNames;

			// Asks the language-switching manager for the project languages; LCIDs and names come
			// back as parallel arrays indexed alike.
			int	nCount = C.LSC.SysConti.GetProjectLanguages (
                out LCIDs, out strNames
            );

			// On zero languages m_langs stays null, so every later access asks the manager again.
			if (nCount == 0)
				return 0;

			m_langs = new ProjectLanguage[nCount];

			for (int i = 0 ; i < nCount ; i++)
				m_langs[i] = new ProjectLanguage (LCIDs[i], strNames[i]);

			return nCount;
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator ()
		{
			// Languages are loaded lazily on first enumeration and kept from then on.
			if (m_langs == null)
				GetProjectLanguages ();
			if (m_langs == null)
				return new EmptyEnumerator ();

			return m_langs.GetEnumerator ();
		}

		public int Count
		{
			get 
            {
				// The first read of Count fills the cache as a side effect and returns the loaded
				// count.
				if (m_langs == null)
                    return GetProjectLanguages ();
                else
					return m_langs.GetLength (0);
			}
		}

		/// <summary>
		/// Accesses ProjectLanguage objects identified by
        /// an index.
		/// </summary>
		public ProjectLanguage this[int index]
		{
			get
			{
				// Reading Count here makes sure m_langs is loaded before it is indexed.
				if (index < 0 || index >= Count)
					throw new IndexOutOfRangeException ();

				return m_langs[index];
			}
		}

		#endregion
	}

	/// <summary>
    /// The ProjectLanguage class represents the LCID and the name
    /// of a Project Language.
	/// </summary>
	public class ProjectLanguage
	{
		private int    m_nLCID;
		private string m_strName;

		public ProjectLanguage (int LCID, string name)
		{
			m_nLCID   = LCID;
			m_strName = name;
		}

		/// <summary>
		/// Retrieves a .NET culture information object for that
        /// ProjectLanguage
		/// </summary>
		public CultureInfo Culture
		{
			get
			{
				// A new CultureInfo is built on every read; an LCID the system does not know makes
				// the constructor throw.
				CultureInfo	ci = new CultureInfo (m_nLCID);
				return ci;
			}
		}

		public int LCID
		{
			get
			{
				return m_nLCID;
			}
		}

		public string Name
		{
			get 
			{
				return m_strName;
			}
		}
	}
}
