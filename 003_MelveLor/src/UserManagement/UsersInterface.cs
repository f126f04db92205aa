using System;
using System.Collections;

using System.Security.Cryptography;

namespace MelveLor.UserManagement
{
	/// <summary>
	/// Takes its own snapshot of user names when created, independent of the list held by Users.
	/// </summary>
	internal class UsersEnumerator : IEnumerator 
	{
		string[]	m_strUsers;
		int			m_nEnumIndex	= -1;
		int			m_nEnumCount	= 0;

		internal UsersEnumerator ()
		{
			MelveLor.Internals.UserManagement.UserSystemManager usm = MelveLor.Internals.UserManagement.UserManagerContainer.GetSystemManager();

			// If GetAllUsers fails the count stays 0, so MoveNext returns false at once.
			if (usm.GetAllUsers (out m_strUsers))
				m_nEnumCount = m_strUsers.GetUpperBound (0) + 1;
		}

		#region IEnumerator Members

		public bool MoveNext ()
		{
			return (++m_nEnumIndex < m_nEnumCount);
		}

		public void Reset ()
		{
			m_nEnumIndex = -1;
		}

		public object Current
		{
			get 
			{
				// Each read of Current looks the user up again by name rather than returning a
				// cached object.
				return User.Get (m_strUsers[m_nEnumIndex]);
			}
		}

		#endregion
	}

	/// <summary>
    /// The Users class manages the User objects.
    /// Users can be Added, Removed or changed.
	/// </summary>
	/// <remarks>You can create a list of users
    /// by calling the GetEnumerator method to use it with
    /// a "foreach" statement.</remarks>
	public class Users : IEnumerable
    {
		string[] m_strUsers;
		int m_nEnumCount;
		Internals.UserManagement.UserSystemManager m_usm = Internals.UserManagement.UserManagerContainer.GetSystemManager();

		internal Users ()
		{
			Refresh();
		}

		/// <summary>
		/// Reloads the name list; the int indexer and Count only reflect the last refresh.
		/// </summary>
		internal void Refresh()
		{
			if (m_usm.GetAllUsers (out m_strUsers))
				m_nEnumCount = m_strUsers.Length;
			else
				m_nEnumCount = 0;
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator ()
		{
			// Enumeration fetches a fresh user list, so it can differ from Count and the int
			// indexer until Refresh runs.
			return new UsersEnumerator ();
		}

		public AddUserSuccess Add (User newUser)
		{
			AddUserSuccess auSuccess = m_usm.AddUser (newUser);

			// The cached name list is reloaded only on success, keeping Count in step with the
			// manager.
			if (auSuccess == AddUserSuccess.Succeeded)
				Refresh();

			return auSuccess;
		}

		public ValidatedAddUserSuccess Add (User newUser, out UserCompliance userCompliance, 
			out PasswordCompliance passwordCompliance)
		{
			ValidatedAddUserSuccess auSuccess = m_usm.AddUser(newUser, out userCompliance,out
				passwordCompliance);

			if (auSuccess == ValidatedAddUserSuccess.Succeeded)
				Refresh();

			return auSuccess;
		}

        /// <summary>
        /// Removes a user with <paramref name="name"/>.
        /// </summary>
        /// <param name="name">Username of the user which should be deleted.</param>
        /// <returns>True, if the user was correctly deleted. False, if the user could
        /// not be deleted. This happens if the user is unknown or still in the list of
        /// logged in users.</returns>
		public bool	Remove (string name)
        {
			if (m_usm.RemoveUser (name))
            {
				Refresh();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Indexes the cached names from the last Refresh and looks up the user by name on each
		/// access.
		/// </summary>
		public User this[int index]
		{
			get 
			{
				if (index < 0 || index >= m_nEnumCount)
					throw new IndexOutOfRangeException ();

				return User.Get (m_strUsers[index]);
			}
		}

		/// <summary>
		/// Goes straight to the manager with no cache and no bounds check.
		/// </summary>
		public User this[string name]
		{
			get 
			{
				return m_usm.GetUser (name);
			}
		}

		public int Count
		{
			get 
			{
				return m_nEnumCount;
			}
		}

		/// <summary>
		/// Change does not refresh the name list; a change that leaves names alone keeps the cache
		/// valid.
		/// </summary>
		public ChangeUserSuccess Change (User changedUser)
		{
			return m_usm.ChangeUser (changedUser);
		}

		public ValidatedChangeUserSuccess Change (User changedUser, out PasswordCompliance compliance)
		{
			return m_usm.ChangeUser (changedUser, out compliance);
		}

		#endregion
	}
}
