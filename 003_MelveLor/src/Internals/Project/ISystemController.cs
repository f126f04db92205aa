namespace MelveLor.Internals.Project
{
	/// <summary>
	/// A system of the runtime (data access, alarms, logbook, ...) as the SystemsContainer drives
	/// it: it reads its branch of the project file, then is started, stopped or saved.
	/// </summary>
	internal interface ISystemController
	{
		/// <summary>
		/// Systems start in ascending order; 0 to 2 are started before the others.
		/// </summary>
		int PriorityInStartOrder { get; }

		bool Start();

		bool Stop();

		/// <summary>
		/// Saves what must survive a power failure.
		/// </summary>
		bool EnterSaveState();

		/// <summary>
		/// The reader of the system's branch in the project file.
		/// </summary>
		IProjectReader SystemProjectReader { get; }

		bool ResetSystem();
	}

	/// <summary>
	/// Reads one system's branch of the project file.
	/// </summary>
	internal interface IProjectReader
	{
		/// <summary>
		/// Name of the element the branch starts with.
		/// </summary>
		string RootElementName { get; }

		/// <summary>
		/// Reads the branch the reader stands on; on true the reader stands on its end element.
		/// </summary>
		bool ReadProjectBranch(System.Xml.XmlTextReader reader);
	}
}
