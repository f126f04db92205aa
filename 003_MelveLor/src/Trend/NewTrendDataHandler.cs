namespace MelveLor.Trend {
	/// <summary>
	/// Event handler for the OnNewTrendData event
	/// </summary>
	///
	/// <param name="sender">Sender of the event</param>
	/// <param name="e">Event arguments</param>
	public delegate void NewTrendDataHandler(
		object sender,
		NewTrendDataEventArgs e
	);
}
