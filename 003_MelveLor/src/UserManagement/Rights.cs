using System;
using System.Collections;
using MelveLor.Internals.UserManagement;

namespace MelveLor.UserManagement
{
	/// <summary>
	/// This class represents all rights in an <see cref="MelveLor.UserManagement.UserManager">UserManager</see>.<BR>
	/// It can be used to enumerate and search rights. Furthermore it is used to create new rights.
	/// </summary>
	/// <threadsafety instance="true"/>
	public class Rights:IEnumerable
	{
		private Right[] m_rights = null;
		private UserSystemManager m_usm = UserManagerContainer.GetSystemManager();
		private int m_nEnumCount = 0;
		/// <summary>
		/// Constructor. There is no possibility to get a <see cref="Rights"/> – Object because it can be only used by the static <see cref="UserManager"/>.
		/// </summary>
		internal Rights()
		{
			Refresh();
		}
		/// <summary>
		/// Refreshes the internal list of all rights. Called after creation or deletion of a right.
		/// </summary>
		internal void Refresh()
		{
			m_rights = m_usm.GetAllRights();
			// A null result from the manager counts as an empty list.
			m_nEnumCount = m_rights != null ? m_rights.Length : 0;
		}
		/// <summary>
		/// Adds a new right to the rights container and to the groups which are named in the GroupNames – property of <see cref="Right">Right</see> - Object.
		/// <seealso cref="MelveLor.UserManagement.Right"/> 
		/// </summary>
		/// <param name="newRight">The right to be registered.</param>
		/// <returns>An <see cref="MelveLor.UserManagement.AddRightSuccess"/> .</returns>
		public AddRightSuccess Add(Right newRight)
		{
			if (newRight == null)
				return AddRightSuccess.WrongParam;

			// Passes the negation of Active as the last argument.
			AddRightSuccess asuc = m_usm.CreateRight(newRight.Name, newRight.Comment, newRight.LocalizableText, !newRight.Active);

			if (asuc == AddRightSuccess.Succeeded)
			{
				// Group membership is added only after the right exists. Groups are refreshed only
				// when names were given.
				if (newRight.GroupNames != null && newRight.GroupNames.Length > 0)
				{
					m_usm.AddRightToGroups(newRight.Name, newRight.GroupNames);
					UserManager.Groups.Refresh();
				}
				this.Refresh();
			}

			return asuc;
		}
		/// <summary>
		/// This method removes the right and also removes all references in all groups to the right.
		/// </summary>
		/// <param name="name">The name of the right to be removed.</param>
		/// <returns>True if no error occurred else false.</returns>
		public bool Remove(string name)
		{
			if (m_usm.DeleteRight(name))
			{
				// Both caches are reloaded, because deleting a right also changes the groups.
				UserManager.Groups.Refresh();
				this.Refresh();
				return true;
			}
			else
				return false;
		}
		/// <summary>
		/// Retrieves the right which matches the name parameter. This method is equivalent to call the Item - Property
		/// </summary>
		public Right this[string name]
		{
			get
			{
				return m_usm.GetRight(name);
			}
		}
		/// <summary>
		/// Retrieves the right which is at the index position in the list of all rights.
		/// </summary>
		/// <exception cref="System.IndexOutOfRangeException"> if index is smaller than zero or greater or equal to the <see cref="Count"/> - Property.</exception>
		public Right this[int index]
		{
			get
			{
				// Checks against the snapshot from the last Refresh, not the manager's current
				// state.
				if (index < 0 || index >= m_nEnumCount)
					throw new IndexOutOfRangeException();
					
				return m_rights[index];
			}
		}
		/// <summary>
		/// Returns the count of all <see cref="Right"/> objects
		/// </summary>
		public int Count
		{
			get
			{
				return m_nEnumCount;
			}
		}
		/// <summary>
		/// Changes the properties of a <see cref="Right"/>.
		/// </summary>
		/// <returns>A <see cref="ChangeRightSuccess"/> object.</returns>
		/// <param name="changedRight">The new parameters of the right. The name of this right must be the same as the existing right to be changed. As the Name is primary key it can not be changed here.</param>
		public ChangeRightSuccess Change(Right changedRight)
		{
			// A null argument is reported as an unknown right.
			if (changedRight == null)
				return ChangeRightSuccess.UnknownRight;

			ChangeRightSuccess csuc = m_usm.ChangeRight(changedRight);

			if (csuc == ChangeRightSuccess.Succeeded)
			{
				if (changedRight.GroupNames != null && changedRight.GroupNames.Length > 0)
					UserManager.Groups.Refresh();
				this.Refresh();
			}

			return csuc;
		}
		/// <summary>
		/// Retrieves an <see cref="System.Collections.IEnumerator"/> which can be used to enumerate all rights.
		/// </summary>
		/// <returns>An <see cref="System.Collections.IEnumerator"/> object.</returns>
		/// <remarks>The <see cref="MelveLor.UserManagement.Rights"/> class implements the <see cref="System.Collections.IEnumerable"/> interface. Therefore
		/// it is valid to use it directly inside a foreach statement.<BR></remarks>
		public IEnumerator GetEnumerator()
		{
			// Enumerates the array snapshot. Changes after the last Refresh are not seen.
			if (m_rights != null)
				return m_rights.GetEnumerator();

			return new EmptyEnumerator();
		}
	}
}
