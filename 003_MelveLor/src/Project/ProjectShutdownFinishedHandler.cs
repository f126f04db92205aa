namespace MelveLor.Project {
	/// <summary>
	/// Event handler for the ProjectShutdownFinished event
	/// </summary>
	///
	/// <param name="sender">Sender of the event</param>
	/// <param name="e">Event arguments</param>
	public delegate void ProjectShutdownFinishedHandler(object sender, System.EventArgs e);
}
