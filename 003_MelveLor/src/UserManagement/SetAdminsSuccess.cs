namespace MelveLor.UserManagement {
	/// <summary>
	/// SetAdminsSuccess
	/// Telling the result of the SetAdministrators operation to the user management
	/// </summary>
	public enum SetAdminsSuccess {
		/// <summary>
		/// Succeeded is 0 by position. Inserting a member renumbers every later result code.
		/// </summary>
		Succeeded,
		UserIsLoggedOn,
		MethodCallFailed,
		NotValidForAuthorizationSystem
	}
}
