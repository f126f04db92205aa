namespace MelveLor.Trend {
	/// <summary>
	/// Event handler for the OnRequestedTrendData event
	/// </summary>
	///
	/// <param name="sender">Sender of the event</param>
	/// <param name="e">Event arguments</param>
	public delegate void RequestedTrendDataHandler(
		object sender,
		RequestedTrendDataEventArgs e
	);
}
