namespace MelveLor.UserManagement {
	/// <summary>
	/// Event handler for the OnAuthorizationChanged event
	/// </summary>
	///
	/// <param name="sender">Sender of the event</param>
	/// <param name="e">Event arguments</param>
	/// <note>
	/// The value of IsEnabled in AuthorizationEventArgs is always an old value,
	/// as the event is fired before the state change to make it possible to stop the event. You
	/// can however access the new state using the AuthorizationMode property of your Authorization
	/// object.
	/// </note>
	public delegate void AuthorizationChangedHandler(
		object sender,
		AuthorizationEventArgs e
	);
}
