namespace MelveLor.UserManagement {
	/// <summary>
	/// LogOnSuccess
	/// Telling the result of a LogOn to the user management
	/// </summary>
	public enum LogOnSuccess {
		/// <summary>
		/// Succeeded is 2 here, not 0, so a default LogOnSuccess reads as UnknownUser. Compare
		/// explicitly against the success codes.
		/// </summary>
		UnknownUser,
		InvalidPassword,
		Succeeded,
		SucceededChangePasswordSoon,
		UserDeactivated,
		PasswordExpired,
		TooManyFailedLogOns,
		RenewPassword,
		TooLongSinceLastLogon,
		NoCorrespondingLocalUserClass,
		CantAccessDomainInfo,
		MethodCallFailed
	}
}
