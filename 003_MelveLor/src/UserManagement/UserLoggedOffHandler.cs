namespace MelveLor.UserManagement {
	/// <summary>
	/// Event handler for the OnUserLoggedOff event
	/// </summary>
	///
	/// <param name="sender">Sender of the event</param>
	/// <param name="e">Event arguments</param>
	public delegate void UserLoggedOffHandler(
		object sender,
		LogOffEventArgs e
	);
}
