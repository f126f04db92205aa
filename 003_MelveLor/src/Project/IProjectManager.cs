namespace MelveLor.Project {
	/// <summary>
	/// What the outside world does with the project, see <see cref="ProjectManager"/>.
	/// </summary>
	public interface IProjectManager {
		/// <summary>
		/// Starts loading the project and its systems.
		/// </summary>
		bool RunProject(string projectName);

		/// <summary>
		/// Shuts the project down.
		/// </summary>
		void ShutdownProject();

		/// <summary>
		/// Shuts the project and then Windows down.
		/// </summary>
		void ShutdownProjectAndWindows(bool reboot, bool forceShutdown);

		int StartDelay { get; set; }

		bool DisableWindowsKeys { get; set; }

		event InitReadyHandler InitReady;

		event PreShutdownHandler PreProjectShutdown;

		event ProjectShutdownFinishedHandler ProjectShutdownFinished;
	}
}
