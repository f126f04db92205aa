namespace MelveLor.Trend {
	/// <summary>
	/// Event handler for the OnNewTrendsData event
	/// </summary>
	///
	/// <param name="sender">Sender of the event</param>
	/// <param name="e">Event arguments</param>
	public delegate void NewTrendsDataHandler(
		object sender,
		NewTrendsDataEventArgs e
	);
}
