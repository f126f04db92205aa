/*
 * Gives static, read-only access to the loaded project. Name, path, comment, versions and
 * developer are read from the system configuration on each call. Run or design mode comes from
 * DAController.SysConti.Runtime, and the Configuration flags are built from three configuration
 * booleans.
 */
using System;
using Project = MelveLor.Internals.Project;
using MelveLor.Internals.DataAccess;
using DAController = MelveLor.Internals.DataAccess.DAC;

namespace MelveLor.Project
{
    public class ProjectInfo
    {
        /// <summary>
        /// The private constructor keeps this static-only class from being instantiated.
        /// </summary>
        private ProjectInfo()
        {
        }

        public static string Path
        {
            get { return Project::SC.SysConti.SystemConfig.ProjectPath; }
        }
        public static string Name
        {
            get { return Project::SC.SysConti.SystemConfig.ProjectName; }
        }
        public static string Comment
        {
            get { return Project::SC.SysConti.SystemConfig.ProjectComment; }
        }
        public static string Version
        {
            get { return Project::SC.SysConti.SystemConfig.ProjectVersion; }
        }
        public static string Developer
        {
            get { return Project::SC.SysConti.SystemConfig.Developer; }
        }
        public static string CreatedWithVersion
        {
            get { return Project::SC.SysConti.SystemConfig.CreatedWithVersion; }
        }
        public static bool IsInRunMode
        {
            get { return DAController.SysConti.Runtime;}
        }
        public static bool IsInDesignMode
        {
            get { return !DAController.SysConti.Runtime; }
        }

        public static ConfigurationFlags Configuration
        {
            get 
            {
                // Starts with no flags and sets one flag for each enabled setting. Example: with
                // only DoEventsOnFormChange enabled, the result is just
                // ConfigurationFlags.DoEventsOnFormChange.
                ConfigurationFlags flags = 0;
                if (Project::SC.SysConti.SystemConfig.NewLimitEvents)
                   flags |= ConfigurationFlags.ExtendedLimitEvents;
                if (Project::SC.SysConti.SystemConfig.NewUnitConversion)
                    flags |= ConfigurationFlags. ExtendedUnitConversion;
                if (Project::SC.SysConti.SystemConfig.DoEventsOnFormChange)
                    flags |= ConfigurationFlags.DoEventsOnFormChange;

                return flags;
            }
        }
    }
}
