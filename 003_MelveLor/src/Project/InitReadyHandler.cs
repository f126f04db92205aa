namespace MelveLor.Project {
	/// <summary>
	/// Delegate type to describe the structure of event handling callbacks to receive the InitReady event.
	/// </summary>
	///
	/// <param name="sender">The sending object.</param>
	/// <param name="e">Event arguments.</param>
	public delegate void InitReadyHandler(object sender, ProjectManagerEventArgs e);
}
