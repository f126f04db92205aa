using System;

namespace MelveLor.Project {
	/// <summary>
	/// Delegate type to describe the structure of event handling callbacks to receive the PreShutdown event.
	/// </summary>
	/// <param name="sender">The sending object.</param>
	/// <param name="e">Event arguments.</param>
	public delegate void PreShutdownHandler(object sender, EventArgs e);
}
