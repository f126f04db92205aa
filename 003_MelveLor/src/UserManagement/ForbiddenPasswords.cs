namespace MelveLor.UserManagement
{
	using System;
	using System.Collections;

	/// <summary>
	/// This class wraps the functionality of the <see cref="PasswordConfig.ForbiddenPasswords">ForbiddenPasswords</see> class
	/// in form of a propertys. 
	/// </summary>
	public class ForbiddenPasswords : IEnumerable
	{
		#region Properties
		/// <summary>
		/// Get the enumerator for the list of forbidden passwords
		/// </summary>
		/// <returns>
		/// a <see cref="IEnumerator">IEnumerator</see> that enumerates the password
		/// </returns>
		public System.Collections.IEnumerator GetEnumerator()
		{
			// No state is held here; every call reads the shared password configuration, so all
			// instances see the same list.
			return(MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.ForbiddenPasswords.PasswordList.GetEnumerator());
		}
		#endregion
		#region Methods
		/// <summary>
		/// Add a password into the list of forbidden passwords
		/// </summary>
		/// <param name="password">The password to be added in plain text</param>
		/// <returns>
		/// true if successful, false if failed (already in list)
		/// </returns>
		public bool Add(String password)
		{
			// Returns false when the password is already in the list, so duplicates are never
			// stored.
			return MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.ForbiddenPasswords.Add(password);
		}
		/// <summary>
		/// Removes a password from the list of forbidden passwords
		/// </summary>
		/// <param name="password">The password to be removed</param>
		/// <returns>
		/// true, if the password was successfully removed, false if it cannot be found
		/// </returns>
		public bool Remove(String password)
		{
			return MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.ForbiddenPasswords.Remove(password);
		}

		/// <summary>
		/// Query whether a password is forbidden
		/// </summary>
		/// <param name="password">The password to test</param>
		/// <returns>
		/// <c>true</c> if it is in the list,
		/// <c>false</c> otherwise
		/// </returns>
		public bool IsForbidden(string password)
		{
			return MelveLor.Internals.UserManagement.UMC.SysConti.PasswordConfig.ForbiddenPasswords.IsForbidden(password);
		}
		#endregion
	}
}
