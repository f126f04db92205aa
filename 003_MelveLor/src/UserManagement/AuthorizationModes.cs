namespace MelveLor.UserManagement {
	/// <summary>
	/// AuthorizationModes
	/// Can be used to block all objects at authorization
	/// the block mode is set be definition at all objects
	/// </summary>
	public enum AuthorizationModes {
		/// <summary>
		/// with Disabled mode the object gets no authorization check
		/// - they are like Enabled
		/// </summary>
		Disabled = 0x0,
		/// <summary>
		/// with Invisible mode the object gets an invisible as a side effect
		/// of authorization check
		/// - they are like Visible
		/// </summary>
		Invisible = 0x1,
	}
}
