namespace MelveLor.UserManagement {
	/// <summary>
	/// ValidatedChangePasswordSuccess
	/// Telling the result of a ValidatedChangePassword operation to the user management
	/// </summary>
	public enum ValidatedChangePasswordSuccess {
		/// <summary>
		/// Values are implicit. The order differs from ValidatePasswordSuccess, so equal names do
		/// not mean equal numbers.
		/// </summary>
		Succeeded,
		UnknownUser,
		ViolatedPolicies,
		OldPasswordInvalid,
		MinimumPasswordAge,
		UnableToSavePassword,
		MethodCallFailed,
		CantAccessDomainInfo
	}
}
