namespace MelveLor.UserManagement {
	/// <summary>
	/// ValidatedAddUserSuccess
	/// Telling the result of a ValidatedAddUser operation to the user management
	/// </summary>
	public enum ValidatedAddUserSuccess {
		/// <summary>
		/// Values follow declaration order. Codes shared with AddUserSuccess have different
		/// numbers, so map them by name.
		/// </summary>
		Succeeded,
		ViolatedPolicies,
		UserExists,
		UnableToSaveUser,
		FullUserExists,
		MachineCodeExists,
		UnknownGroup,
		MethodCallFailed,
		CantAccessDomainInfo
	}
}
