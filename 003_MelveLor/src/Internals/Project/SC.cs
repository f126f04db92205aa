/*
 * Gives static shared access to one lazily created SystemsContainer and to two flags that
 * StopFileAccess sets to halt file reading and writing.
 */
using MelveLor;

namespace MelveLor.Internals.Project
{
	/// <summary>
	/// Shorthand
	/// </summary>
	internal class SC
	{
		/// <summary>
		/// Volatile so that other threads see the change.
		/// </summary>
		static volatile bool stopWriting=false;
        static volatile bool stopReading = false;

        static SystemsContainer m_sys = null;

        internal static bool StopWriting
        {
            get { return stopWriting;}
        }

        internal static bool StopReading
        {
            get { return stopReading; }
        }
        internal static void StopFileAccess()
		{

            stopWriting = true;

            stopReading = true;
		}

        /// <summary>
        /// Created on first use and reused afterwards.
        /// </summary>
        internal static SystemsContainer SysConti
        {
            get
            {
                if (m_sys == null)
                    m_sys = new SystemsContainer();
                return m_sys;
            }
        }
	}
}
