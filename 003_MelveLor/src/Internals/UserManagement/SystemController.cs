/*
 * Turns the user-management subsystem on and off through UMC.SysConti: Start sets its Runtime
 * flag, then initializes password expiry; Stop clears the flag, then resets it; each logs an
 * informational event and returns true.
 */
using MelveLor.Internals.Project;

namespace MelveLor.Internals.UserManagement
{
	internal class SystemController : ISystemController
	{
		internal SystemController() {}

		#region Implementation of ISystemController
		
		public int PriorityInStartOrder 
		{
			get {return 3;}
		}
		
		public bool Start() 
		{
			UMC.SysConti.Runtime = true;
			UMC.SysConti.InitPasswordExpiry();
			Tools.EventLog.Log(EventSource.UserManagement, 
				EventCategory.Informational, "Project.Started");
			return(true);
		}
		
		public bool Stop() 
		{
			UMC.SysConti.Runtime = false;
			UMC.SysConti.ResetSystem();
			Tools.EventLog.Log(EventSource.UserManagement, 
				EventCategory.Informational, "Project.Stopped");
			return(true);
		}

		public bool EnterSaveState() 
		{
			UMC.SysConti.EnterSaveState();
			return(true);
		}
		
		public IProjectReader SystemProjectReader 
		{
			// Builds a new ProjectReader on every get, so callers never share one instance.
			get {return (IProjectReader) new ProjectReader();}
		}

		public bool ResetSystem() 
		{
			// Returns false and leaves UMC.SysConti untouched; only Stop calls its ResetSystem.
			return false;	
		}

		#endregion
	}
}
