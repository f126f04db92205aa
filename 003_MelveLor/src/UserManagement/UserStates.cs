namespace MelveLor.UserManagement {
	/// <summary>
	/// Possible states of a user reflecting various issues like aging etc.
	/// </summary>
	public enum UserStates {
		/// <summary>
		/// Deactivated is 0, so a default UserStates value means deactivated, not Unknown.
		/// </summary>
		Deactivated,
		Active,
		Invalidated,
		PasswordExpired,
		Unknown
	}
}
