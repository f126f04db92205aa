namespace MelveLor.UserManagement
{
	/// <summary>
	/// The user management configuration wrapper provides all settings for the user management module.
	/// </summary>
	public class Config
	{
		/// <summary>
		/// Create an instance 
		/// </summary>
		internal Config()
		{}

		/// <summary>
		/// Get the password policy configuration
		/// </summary>
		public PasswordPolicies PasswordPolicies
		{
			// Both policy objects are created once per Config and the same instances are always
			// returned, so changes made to them persist.
			get{return m_pwPol;}
		}
		/// <summary>
		/// Get the config for inactivity logging and super log out
		/// </summary>
		public UserPolicies UserPolicies
		{
			get {return m_userPol;}
		}

		#region private
		private PasswordPolicies m_pwPol = new PasswordPolicies();
		private UserPolicies m_userPol = new UserPolicies();
		#endregion
	}
}
