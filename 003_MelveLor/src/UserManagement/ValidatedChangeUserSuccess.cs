namespace MelveLor.UserManagement {
	/// <summary>
	/// ValidatedChangeUserSuccess
	/// Telling the result of a ValidatedChangeUser operation to the user management
	/// </summary>
	public enum ValidatedChangeUserSuccess {
		/// <summary>
		/// Values follow declaration order. This ordering differs from ChangeUserSuccess, so
		/// convert between the two by name, never by cast.
		/// </summary>
		Succeeded,
		ViolatedPolicies,
		UnknownUser,
		UnknownUserClass,
		UnableToSaveUser,
		MethodCallFailed,
		FullUserExists,
		MachineCodeExists,
		InvalidUserClass,
		CantAccessDomainInfo
	}
}
