/*
 * Describes one logbook storage file for callers. It finds the internal storage file by name
 * through the shared storage index. It then copies the file's historic flag, full name, overall
 * time range, and available users and categories into a HistoricalLoggingFilter. The lookup runs
 * in the constructor through SetFileInfos. Setting Name alone does not repeat it.
 */
using System;
using MelveLor.Internals.XML;

using Internals = MelveLor.Internals;


namespace MelveLor.Logbook
{
    /// <summary>
    /// Summary description for HistoricalLoggingFile.
    /// </summary>
    public class HistoricalLoggingFile
    {
        private string m_strFile;
        private Internals.Logbook.LoggingStorageFile m_internalFile = null;
        private HistoricalLogging m_log = null;
        private string m_strFullName = "";
        private bool m_bHistorical = false;
        /// <summary>
        /// Created with the instance and returned by FileInfo. A caller can replace it, and
        /// SetFileInfos then fills the replacement.
        /// </summary>
        private HistoricalLoggingFilter m_Filter = new HistoricalLoggingFilter();
        internal HistoricalLoggingFile() { }
        internal HistoricalLoggingFile(string fileName, HistoricalLogging log)
        {
            m_log = log;
            m_strFile = fileName;
            // A null name is normalised to an empty string so later checks and lookups never see
            // null.
            if (m_strFile == null) m_strFile = "";
            SetFileInfos();
        }
        public string Name
        {
            get { return m_strFile; }
            set
            {
                m_strFile = value;
                if (m_strFile == null) m_strFile = "";
            }
        }
        public string FullName { get { return m_strFullName; } }
        public override string ToString()
        {
            // Returns Void when there is no name or no storage file was found. Otherwise it shows
            // Historical or Current, the name, and the min to max times.
            if (String.IsNullOrEmpty(m_strFile) || m_internalFile == null) return "Void";
            if (m_bHistorical)
            {
                return "Historical: " + Name + " | " + XMLTools.DTToAttributeString(m_Filter.MinTime) + " -> " + XMLTools.DTToAttributeString(m_Filter.MaxTime);
            }
            else
            {
                return "Current: " + Name + " | " + XMLTools.DTToAttributeString(m_Filter.MinTime) + " -> " + XMLTools.DTToAttributeString(m_Filter.MaxTime);
            }
        }
        internal void SetFileInfos()
        {
            try
            {
                m_internalFile = Internals.Logbook.LGC.SysConti.Storage.Index.FindStorageFile(m_strFile);
                // The filter is cleared before the lookup so an unknown name leaves it empty.
                // However, FullName and the historic flag keep their earlier values. Exceptions
                // are swallowed, leaving whatever had been set by then.
                m_Filter.Clear();
                if (m_internalFile != null)
                {
                    m_bHistorical = m_internalFile.Historic;
                    m_Filter.MaxTime = m_internalFile.MaxTimeOfAll;
                    m_Filter.MinTime = m_internalFile.MinTimeOfAll;
                    m_strFullName = m_internalFile.Name;
                    if (m_internalFile.AvailableFilters != null)
                    {
                        m_Filter.Users = m_internalFile.AvailableFilters.GetUsers();
                        // Categories are requested with the filter's EntryTypes as left by Clear.
                        m_Filter.Categories = m_internalFile.AvailableFilters.GetCategories(m_Filter.EntryTypes);
                    }
                }
            }
            catch { }
        }
        public HistoricalLoggingFilter FileInfo
        {
            get { return m_Filter; }
            set { m_Filter = value; }
        }
	}
}
