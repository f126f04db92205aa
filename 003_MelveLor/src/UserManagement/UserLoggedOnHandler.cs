namespace MelveLor.UserManagement {

	/// <summary>
	/// Event handler for the OnUserLoggedOn event
	/// </summary>
	public delegate void UserLoggedOnHandler(
		object sender,
		LogOnEventArgs e
	);
}
