namespace MelveLor.UserManagement {
	/// <summary>
	/// ChangePasswordSuccess
	/// Telling the result of a ChangePassword operation to the user management
	/// </summary>
	public enum ChangePasswordSuccess {
		/// <summary>
		/// Order defines the values. The password-rule codes differ in position from the
		/// AddUserSuccess codes, so never cast between these enums.
		/// </summary>
		Succeeded,
		UnknownUser,
		OldPasswordInvalid,
		UnableToSavePassword,
		NewPasswordInvalidLength,
		NewPasswordInvalid,
		MethodCallFailed,
		NoCharactersInPassword,
		NoNumbersInPassword,
		PasswordMustContainSpecialCharacters,
		ForbiddenPassword,
		CantAccessDomainInfo,
		LockedPassword
	}
}
