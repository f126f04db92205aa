namespace MelveLor.Internals.Trend
{
	/// <summary>
	/// Allows the trend system to be controlled from within the project   
	/// </summary>
	internal class SystemController: Project.ISystemController
	{
		/// <summary>
		/// Create the controller for the trend system singleton
		/// </summary>
		internal SystemController()
		{
			// Fetching the singleton here creates it at construction, so Start, Stop and
			// EnterSaveState do not pay its creation cost.
			m_TrendSystem = CTrendSystem.GlobalInstance; // make sure it is now, so the subsequent calls don't get delayed
		}
		/// <summary>
		/// Return the order in which this part can be started
		/// </summary>
		public int PriorityInStartOrder { get {return 3;} }
		/// <summary>
		/// Wraps CTrendSystem.Start() see
		/// </summary>
		public bool Start()
		{
			m_TrendSystem.Start(); // system is already defined and can be used
			MelveLor.Tools.EventLog.Log(EventSource.Trend, EventCategory.Informational, "Project.Started");	// starting category
			return(true);
		}
		/// <summary>
		/// Wraps CTrendSystem.Stop() see
		/// </summary>
		public bool Stop()
		{
			m_TrendSystem.Stop(); // system is already defined and can be used
			MelveLor.Tools.EventLog.Log(EventSource.Trend, EventCategory.Informational, "Project.Stopped");	// Ending category
			return(true);
		}
		/// <summary>
		/// Handle entering a safe state 
		/// </summary>
		/// <returns>
		/// always true
		/// </returns>
		public bool EnterSaveState()
		{
			m_TrendSystem.EnterSaveState();
			return true;
		}
		/// <summary>
		/// Return a reader to read the necessary info from the project tree
		/// </summary>
		public Project.IProjectReader SystemProjectReader
		{
			get
			{
				return new ProjectReader();
			}
		}

		/// <summary>
		/// Returns true
		/// </summary>
		public bool ResetSystem()
		{
			// No reset work is done; the call always reports success.
			return true;
		}
		private CTrendSystem	m_TrendSystem;		// the member variable
	}
}
