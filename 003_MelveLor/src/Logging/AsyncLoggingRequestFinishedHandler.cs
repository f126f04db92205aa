namespace MelveLor.Logging {

	/// <summary>
	/// Event handler for the OnAsyncLoggingRequestFinished event
	/// </summary>
	///
	/// <param name="sender">Sender of the event</param>
	/// <param name="e">Event arguments</param>
	public delegate void AsyncLoggingRequestFinishedHandler(object sender, AsyncRequestSuccessArgs e);
}
