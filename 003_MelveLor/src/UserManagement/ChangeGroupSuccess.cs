namespace MelveLor.UserManagement {
	/// <summary>
	/// ChangeGroupSuccess
	/// Telling the result of a ChangeGroup operation to the user management
	/// </summary>
	public enum ChangeGroupSuccess {
		/// <summary>
		/// Values are implicit from 0. Inserting a member renumbers every later result code.
		/// </summary>
		Succeeded,
		UnknownGroup,
		MethodCallFailed,
		UnknownRight,
		UnableToSaveGroup,
		DeleteNotPermitted,
		InvalidGroup
	}
}
