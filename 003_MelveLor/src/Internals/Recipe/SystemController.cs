/*
 * Connects the recipe system manager to the system controller interface. The constructor captures
 * RSC.SysConti, and Start and Stop forward to it, log an informational event and return true. It
 * reports a fixed start order priority of 3 and hands out a new ProjectReader on each access.
 * EnterSaveState and ResetSystem do nothing and return true.
 */
using MelveLor.Internals.Project;

namespace MelveLor.Internals.Recipe
{
    class SystemController : ISystemController
    {
        RecipeSystemManager m_RecipeSystem = null;
        internal SystemController()
        {
            m_RecipeSystem = RSC.SysConti;
        }
        public int PriorityInStartOrder
        {
            get { return 3; }
        }
        /// <summary>
        /// Start the recipe system
        /// </summary>
        public bool Start()
        {
            m_RecipeSystem.Start();
            Tools.EventLog.Log(EventSource.Recipe, EventCategory.Informational, "Project.Started");
            return true;
        }
        /// <summary>
        /// Stop the recipe system
        /// </summary>
        public bool Stop()
        {
            m_RecipeSystem.Stop();
            Tools.EventLog.Log(EventSource.Recipe, EventCategory.Informational, "Project.Stopped");
            return true;
        }
        public bool EnterSaveState()
        {
            return true;
        }
        public IProjectReader SystemProjectReader
        {
            get { return new ProjectReader(); }
        }
        public bool ResetSystem()
        {
            return true;
        }
    }
}
