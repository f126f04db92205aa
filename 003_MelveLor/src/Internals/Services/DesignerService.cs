using static MelveLor.Internals.Project.SC;
using MelveLor.Internals.Project;
using static MelveLor.Internals.Project.DSC;

namespace MelveLor.Internals.Services
{
    /// <summary>
    /// Tracks design mode locally; the flag is set only by EnterDesignProject and cleared by
    /// ExitDesignProject.
    /// </summary>
    public class DesignerService : IDesignerService
    {
        private bool m_bDesignModeActive = false;
        public DesignerService()
        {
        }
        #region IDesignerService Members

        public bool EnterDesignProject(string name, object communicator)
        {
            // Design mode is attempted only after the link connects; a failed connect returns
            // false and leaves the flag unchanged.
            if (TheLink.Connect())
            {
                // The flag mirrors the result of EnterDesignMode, so a refused entry keeps
                // DesignModeActive false.
                m_bDesignModeActive = TheLink.EnterDesignMode(name, communicator);
                return m_bDesignModeActive;
            }
            else
                return false;
        }

        public void ExitDesignProject()
        {
            // The flag is cleared even if the link was never connected.
            TheLink.ExitDesignMode();
            m_bDesignModeActive = false;
        }
        /// <summary>
        /// Provides the current project name e.g. the virtual project file name without the extension
        /// </summary>
        public string ProjectName
        {
            get
            {
                return SysConti.SystemConfig.ProjectName;
            }
        }
        /// <summary>
        /// Provides the current project file name e.g. the virtual project file name 
        /// with the extension
        /// </summary>
        public string ProjectFileName
        {
            get
            {
                // The file name is the project name plus ".vwn", e.g. "Plant" gives "Plant.vwn".
                return SysConti.SystemConfig.ProjectName + ".vwn";
            }
        }
        /// <summary>
        /// Provides the current project path
        /// </summary>
        public string ProjectPath
        {
            get
            {
                return SysConti.SystemConfig.ProjectPath;
            }
        }
        /// <summary>
        /// Must return true when designer mode was entered
        /// </summary>
        public bool DesignModeActive
        {
            get { return m_bDesignModeActive; }
        }
        #endregion
    }
}
