namespace MelveLor.UserManagement {
	/// <summary>
	/// AddUserSuccess
	/// Telling the result of an AddUser operation to the user management
	/// </summary>
	public enum AddUserSuccess {
		/// <summary>
		/// Values follow declaration order. Append new codes after UnknownGroup so the existing
		/// numbers stay stable.
		/// </summary>
		Succeeded,
		InvalidPasswordLength,
		InvalidPassword,
		UserExists,
		UnableToSaveUser,
		MethodCallFailed,
		NoCharactersInPassword,
		NoNumbersInPassword,
		PasswordMustContainSpecialCharacters,
		ForbiddenPassword,
		FullUserExists,
		MachineCodeExists,
		LockedPassword,
		UnknownGroup
	}
}
