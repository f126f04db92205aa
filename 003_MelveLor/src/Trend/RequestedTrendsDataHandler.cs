namespace MelveLor.Trend {
	/// <summary>
	/// Event handler for the OnRequestedTrendsData event
	/// </summary>
	///
	/// <param name="sender">Sender of the event</param>
	/// <param name="e">Event arguments</param>
	public delegate void RequestedTrendsDataHandler(
		object sender,
		RequestedTrendsDataEventArgs e
	);
}
