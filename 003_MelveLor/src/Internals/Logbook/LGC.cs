/*
 * Gives access to one shared LoggingSystem, created on the first read of SysConti and reused for
 * every later access.
 */
namespace MelveLor.Internals.Logbook
{
	internal class LGC
	{
        internal static LoggingSystem SysConti
        {
            get
            {
                if (m_man == null)
                    m_man = new LoggingSystem();

                return m_man;
            }
        }

        private static LoggingSystem m_man = null;
	}
}
