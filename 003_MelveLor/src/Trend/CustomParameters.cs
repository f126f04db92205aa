using System;
using System.IO;

namespace MelveLor.Trend
{
    /// <summary>
    /// Custom parameter store of a trend file; values are neither read nor stored
    /// </summary>
    public class CustomParameters : Internals.Trend.ICustomParameters
    {
        private string m_strArchive;
        private string m_strFile;

        /// <summary>
        /// Pass Archive and File To ctor
        /// </summary>
        /// <param name="strArchive">archive name</param>
        /// <param name="strFile">file name</param>
        internal CustomParameters(string strArchive, string strFile)
        {
            m_strArchive = strArchive;
            m_strFile = strFile;
        }

        /// <summary>
        /// Read custom values
        /// </summary>
        /// <param name="defaultValue"></param>
        /// <param name="section">name of the section (key, should not contain '\' )</param>
        /// <param name="entry">name of value</param>
        /// <returns>always null</returns>
        public object Read(string section, string entry, object defaultValue)
        {
            try
            {
                // Always returns null, so the default value is never returned.
                return null;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Read custom values (default value not supplied)
        /// </summary>
        /// <param name="section">Name of the section / key (does not contain '\')</param>
        /// <param name="entry">Name of the value</param>
        /// <returns>always null</returns>
        public object Read(string section, string entry)
        {
            // Arguments are passed as (entry, null, "") to the three-argument overload; the result
            // is null in any case.
            return Read(entry, null, "");
        }

        /// <summary>
        /// Write custom values; the value is not stored
        /// </summary>
        /// <param name="section">name of the section</param>
        /// <param name="entry">Name of the value</param>
        /// <param name="entryValue">Value itself</param>
        /// <returns>always true</returns>
        public bool Write(string section, string entry, Object entryValue)
        {
            try
            {
                // Reports success without storing the value.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Enumerate the sections
        /// </summary>
        /// <returns>always null</returns>
        public string[] GetSections()
        {
            try
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Enumerate the sections and values
        /// </summary>
        /// <param name="section">name of the searched section</param>
        /// <param name="entries">string array with the entry names</param>
        /// <param name="values">Array with values</param>
        /// <returns>number of entries</returns>
        public int GetEntries(string section, out string[] entries, out System.Array values)
        {
            return GetEntries(section, "", out entries, out values);
        }

        /// <summary>
        /// Enumerate the sections and values
        /// </summary>
        /// <param name="section"></param>
        /// <param name="fileName">no used</param>
        /// <param name="entries">string array with the entry names (always null)</param>
        /// <param name="values">Array with values (always null)</param>
        /// <returns>number of entries (always 0)</returns>
        public int GetEntries(string section, string fileName, out string[] entries, out System.Array values)
        {
            // Callers must handle null arrays together with a count of 0.
            entries = null;
            values = null;
            return 0;
        }


        /// <summary>
        /// Delete section; does nothing
        /// </summary>
        /// <param name="section">name of the subkey / section (e.g. '//entry1//entry2' )</param>
        public void DeleteSection(string section)
        {
        }

        /// <summary>
        /// Delete entry; does nothing
        /// </summary>
        /// <param name="section">name of the subkey / section (e.g. '//entry1//entry2' )</param>
        /// <param name="entry">name of the entry which should be deleted</param>
        public void DeleteEntry(string section, string entry)
        {
        }
    }
}	
