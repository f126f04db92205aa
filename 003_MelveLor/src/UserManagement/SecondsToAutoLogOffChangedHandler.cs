namespace MelveLor.UserManagement {
	/// <summary>
	/// Event handler for the OnSecondsToAutoLogOffChanged event
	/// </summary>
	///
	/// <param name="sender">Sender of the event</param>
	/// <param name="e">Event arguments</param>
	public delegate void SecondsToAutoLogOffChangedHandler(
		object sender,
		SecondsToAutoLogOffChangedEventArgs e
	);
}
