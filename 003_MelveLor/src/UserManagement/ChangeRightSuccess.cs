namespace MelveLor.UserManagement {
	/// <summary>
	/// ChangeRightSuccess
	/// Telling the result of a ChangeRight operation to the user management
	/// </summary>
	public enum ChangeRightSuccess {
		/// <summary>
		/// Values are implicit. Inserting a member renumbers every later result code.
		/// </summary>
		Succeeded,
		UnknownRight,
		UnableToSaveRight,
		MethodCallFailed,
		UnknownGroup,
	}
}
