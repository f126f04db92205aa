/*
 * Lazily creates one shared DataAccessManager on the first SysConti access and returns that same
 * instance on every later access.
 */
using System.Windows.Forms;

namespace MelveLor.Internals
{
	namespace DataAccess
	{
        internal class DAC
        {
	        private static DataAccessManager m_man = null;

	        public static DataAccessManager SysConti
	        {
		        get
		        {
			        if (m_man == null)
				        m_man = new DataAccessManager();
			        return m_man;
		        }
	        }
        }
    }
}
