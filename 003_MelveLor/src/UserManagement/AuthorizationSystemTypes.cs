namespace MelveLor.UserManagement {
	/// <summary>
	/// AuthorizationSystemTypes
	/// Defining the authorization system, which decides about the enabled state of authorized objects
	/// how is the UserClass defined
	/// using a level system, or a rights system
	/// </summary>
	public enum AuthorizationSystemTypes {
		/// <summary>
		/// Level
		/// - an level (chosen 0..15)
		/// - UserClass is the current user level
		/// - AuthorizationLevel is the required level which is >= defining to be enabled
		/// - UserRights are not considered
		/// </summary>
		Level = 0,
		/// <summary>
		/// Rights
		/// - right numbers (1..48)
		/// - UserClass is the group number with combination of the following right numbers (bitcoded by or)
		/// - AuthorizationRights is the required right numbers which are >= defining to be enabled (bitcoded by or)
		/// - UserLevels are not considered
		/// </summary>
		Rights,
	}
}
