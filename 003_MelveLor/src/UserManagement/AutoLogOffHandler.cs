namespace MelveLor.UserManagement {
	/// <summary>
	/// Event handler for <see cref="AutoLogOffEventArgs"/> event
	/// </summary>
	///
	/// <param name="sender">Sender of the event</param>
	/// <param name="e">Event arguments</param>
	public delegate void AutoLogOffHandler(
		object sender,
		AutoLogOffEventArgs e
	);
}
