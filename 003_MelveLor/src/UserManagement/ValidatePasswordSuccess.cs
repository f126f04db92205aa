namespace MelveLor.UserManagement {
	/// <summary>
	/// ValidatePasswordSuccess
	/// Telling the result of a ValidatePassword operation to the user management
	/// </summary>
	public enum ValidatePasswordSuccess {
		/// <summary>
		/// Values are implicit. The codes shared with the Validated enums sit at different numbers,
		/// so never cast between them.
		/// </summary>
		Succeeded,
		UnknownUser,
		ViolatedPolicies,
		OldPasswordInvalid,
		MinimumPasswordAge,
		MethodCallFailed,
		CantAccessDomainInfo
	}
}
