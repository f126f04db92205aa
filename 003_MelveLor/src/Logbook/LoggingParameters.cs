/*
 * Exposes an array of internal logging parameter definitions as a read-only collection. Every
 * index access, name lookup and enumeration converts the definitions with CopyToExternal. The
 * count is fixed at construction, and a null array counts as empty.
 */
using System;
using System.Collections;

using KernelInternal = MelveLor.Internals;
using MelveLor.Internals.Logbook;
using MelveLor.Internals.DataAccess;

namespace MelveLor.Logbook
{
    public class LoggingParameters
    {
        private int m_nEnumCount;
        private KernelInternal.Logbook.LogParamDef[] m_paramDefs;

        internal LoggingParameters(KernelInternal.Logbook.LogParamDef[] paramDefs)
        {
            m_paramDefs = paramDefs;
            if (m_paramDefs == null)
                m_nEnumCount = 0;
            else
                m_nEnumCount = m_paramDefs.Length;
        }

        public IEnumerator GetEnumerator()
        {
            // Enumeration runs over a new array built for this call.
            return CopyParamsFromInternal().GetEnumerator();
        }

        /// <summary>
        /// Gets the number elements of the collection
        /// </summary>
        public int Count
        {
            get { return m_nEnumCount; }
        }
        /// <summary>
        /// Gets the element with the specified index
        /// </summary>
        public LoggingParameter this[int index]
        {
            get
            {
                // Bounds are checked against the count taken at construction; outside 0 to Count-1
                // an IndexOutOfRangeException is thrown rather than null returned.
                if (index >= 0 && index < m_nEnumCount)
                    return m_paramDefs[index].CopyToExternal();
                else
                    throw new IndexOutOfRangeException();
            }
        }
	    /// <summary>
        /// Gets the element with the spedified name
        /// </summary>
        public LoggingParameter this[string paramName]
        {
            get
            {
                // Returns the first definition whose name is equal by case-sensitive string
                // comparison, or null when none matches or the collection is empty.
                if (m_nEnumCount == 0)
                    return null;
                foreach(KernelInternal.Logbook.LogParamDef lpD in m_paramDefs)     
                {
                    if(lpD.Name == paramName)
                        return lpD.CopyToExternal();
                }
                
                return null;
            }
        }

        private LoggingParameter[] CopyParamsFromInternal()
        {
            if (m_paramDefs == null || m_paramDefs.Length == 0)
                return new LoggingParameter[0];

            // The array has exactly one slot per definition, filled in array order.
            LoggingParameter[] lParams = new LoggingParameter[m_paramDefs.Length];
            int i = 0;
            foreach (KernelInternal.Logbook.LogParamDef lpD in m_paramDefs)
            {
                lParams[i] = lpD.CopyToExternal();
                ++i;
            }
            return lParams;
        }
    }
}
