/*
 * Plugs the logging system into project start-up through ISystemController, reporting priority 2
 * for the start order. Start and Stop forward to LGC.SysConti, write an informational event log
 * entry whether or not that call succeeded, and return its result. EnterSaveState flushes the
 * history cache only when the power failure configuration asks for it, and always returns true.
 */
using System;
using System.Diagnostics;

using MelveLor.Internals.Project;
using SC=MelveLor.Internals.Project.SC;

namespace MelveLor.Internals.Logbook
{
    class SystemController : ISystemController
    {
        internal SystemController()
        {
        }
      
		#region ISystemController Members

		public int PriorityInStartOrder
		{
			get { return 2; }
		}

		public bool Start()
		{
			bool ret = LGC.SysConti.StartLoggingSystem();
            Tools.EventLog.Log(EventSource.Logging, EventCategory.Informational, "Project.Started");
            return ret;
		}

		public bool Stop()
		{
			bool ret = LGC.SysConti.StopLoggingSystem ();
            Tools.EventLog.Log(EventSource.Logging, EventCategory.Informational, "Project.Stopped");
            return ret;
		}

		public bool EnterSaveState()
		{
			PowerFailureConfig pfc = SC.SysConti.SystemConfig.PowerFailure;

			if (pfc.SaveLoggingCache)
			{
				// Flush cached logging data
				LGC.SysConti.Storage.FlushHistoryCache ();
			}
			
			return true;
		}

		public IProjectReader SystemProjectReader
        {
			get { return new ProjectReader (); }
		}

        public Boolean ResetSystem()
        {
            return true;
        }
		
		#endregion
    }
}
