namespace MelveLor.UserManagement {
	/// <summary>
	/// AddRightSuccess
	/// Telling the result of an AddRight operation to the user management
	/// </summary>
	public enum AddRightSuccess {
		/// <summary>
		/// Values are implicit. Inserting a member renumbers every later result code.
		/// </summary>
		Succeeded,
		RightAlreadyDefined,
		MethodCallFailed,
		WrongParam,
		NotValidForAuthorizationSystem,
		UnableToSaveRight,
	}
}
