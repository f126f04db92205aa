namespace MelveLor.UserManagement {
	/// <summary>
	/// ChangeUserSuccess
	/// Telling the result of a ChangeUser operation to the user management
	/// </summary>
	public enum ChangeUserSuccess {
		/// <summary>
		/// Values follow declaration order and do not line up with AddUserSuccess. Map by name,
		/// never by number.
		/// </summary>
		Succeeded,
		UnknownUser,
		UnknownUserClass,
		UnableToSaveUser,
		InvalidPasswordLength,
		InvalidPassword,
		MethodCallFailed,
		NoCharactersInPassword,
		NoNumbersInPassword,
		PasswordMustContainSpecialCharacters,
		ForbiddenPassword,
		FullUserExists,
		MachineCodeExists,
		LockedPassword,
		InvalidUserClass
	}
}
