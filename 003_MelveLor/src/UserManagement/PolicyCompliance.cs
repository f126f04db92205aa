namespace MelveLor.UserManagement {

	/// <summary>
	/// Codes signalizing whether a password meets the currently valid password policies
	/// </summary>
	public enum PolicyCompliance {
		/// <summary>
		/// The password is safe for all checked policies
		/// </summary>
		Compliant,
		/// <summary>
		/// The password violates at least one of the checked policies
		/// </summary>
		Violated,
		/// <summary>
		/// The password was not checked against the policies
		/// </summary>
		NotChecked
	}
}
