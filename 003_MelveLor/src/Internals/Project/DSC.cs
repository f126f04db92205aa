/*
 * Holds a single DesignSystemLink, created on the first TheLink access and returned to every later
 * caller.
 */
namespace MelveLor.Internals.Project
{
    internal class DSC
    {
        static DesignSystemLink m_Link = null;

        internal static DesignSystemLink TheLink
        {
            get
            {
                if (m_Link == null)
                    m_Link = new DesignSystemLink();
                return m_Link;
            }
        }
    }
}
