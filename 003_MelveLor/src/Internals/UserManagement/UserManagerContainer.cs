/*
 * Hands out the shared UserSystemManager held by UMC.SysConti.
 */
namespace MelveLor.Internals.UserManagement
{
    class UserManagerContainer
    {
        internal static UserSystemManager GetSystemManager()
        {
            return UMC.SysConti;
        }
    }
}
