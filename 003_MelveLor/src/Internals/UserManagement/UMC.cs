/*
 * Creates one UserSystemManager on first access to SysConti and returns that instance afterwards.
 */
namespace MelveLor.Internals.UserManagement
{
    internal class UMC
    {
        static UserSystemManager m_man = null;
        internal static UserSystemManager SysConti
        {
            get
            {
                if (m_man == null) m_man = new UserSystemManager();
                return m_man;
            }
        }
    }
}
