namespace MelveLor.UserManagement {
	/// <summary>
	/// AddGroupSuccess
	/// Telling the result of an AddGroup operation to the user management
	/// </summary>
	public enum AddGroupSuccess {
		/// <summary>
		/// Values are implicit. Inserting a member renumbers every later result code.
		/// </summary>
		Succeeded,
		GroupAlreadyDefined,
		MethodCallFailed,
		WrongParam,
		UnknownRight,
		UnableToSaveGroup,
	}
}
