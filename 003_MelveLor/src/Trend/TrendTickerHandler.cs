namespace MelveLor.Trend {
	/// <summary>
	/// Event handler for the <see cref="TrendTickerEventArgs">TrendTicker</see> event
	/// </summary>
	///
	/// <param name="sender">Sender of the event</param>
	/// <param name="e">Event arguments</param>
	public delegate void TrendTickerHandler(
		object sender,
		TrendTickerEventArgs e
	);
}
