using System;
using System.Collections;
using MelveLor.Internals.UserManagement;

namespace MelveLor.UserManagement
{
	/// <summary>
	/// Snapshot of the user groups. It is refreshed after each successful Add, Change or Remove.
	/// </summary>
	public class UserGroups : IEnumerable
	{
		UserGroup[]					m_groups; 
		private	UserSystemManager	m_usm =	UserManagerContainer.GetSystemManager();
		private int					m_nEnumCount = 0;

		#region Ctor
		internal UserGroups()
		{
			this.Refresh();
		}

		internal void Refresh()
		{
			m_groups = m_usm.GetGroups();
			// A null result from the manager is treated as zero groups, so Count and the
			// enumerator still work.
			m_nEnumCount = (m_groups != null) ? m_groups.Length : 0;
		}
		#endregion

		#region API Methods
		/// <summary>
		/// Adds user group to system
		/// </summary>
		public AddGroupSuccess Add(UserGroup newGroup)
		{
			// A null group or one without a name is rejected here without calling the manager.
			if (newGroup == null || String.IsNullOrEmpty(newGroup.Name)) return AddGroupSuccess.WrongParam;

			AddGroupSuccess result = m_usm.AddGroup(newGroup);
			if (result == AddGroupSuccess.Succeeded)
			{
				// refresh Rights only if the added group contains rights
				if (newGroup.RightNames != null && newGroup.RightNames.Length > 0)
					UserManager.Rights.Refresh();
				// The snapshot is reloaded only after success, so a failed add leaves it as it
				// was.
				Refresh();
			}
			return result;
		}

		/// <summary>
		/// Changes a user group in the system
		/// </summary>
		public ChangeGroupSuccess Change(UserGroup changedGroup)
		{
			// changedGroup is dereferenced after a successful change, so a null group is only safe
			// if the manager refuses it.
			ChangeGroupSuccess result = m_usm.ChangeGroup(changedGroup);
			if (result == ChangeGroupSuccess.Succeeded)
			{
				// refresh Rights only if the added group contains rights
				if (changedGroup.RightNames != null && changedGroup.RightNames.Length > 0)
					UserManager.Rights.Refresh();
				Refresh();
			}
			return result;
		}

		/// <summary>
		/// Removes a user group from the system
		/// </summary>
		public ChangeGroupSuccess Remove(string name)
		{
            ChangeGroupSuccess result = m_usm.DeleteGroup(name);
			if (result == ChangeGroupSuccess.Succeeded)
			{
				// A deleted group may have held rights, so rights are always refreshed after a
				// removal.
				UserManager.Rights.Refresh();
				Refresh();
			}
			return result;
		}

		/// <summary>
		/// Returns a user group of the system
		/// </summary>
		public UserGroup this[ string name ] 
		{ 
			get
			{ 
				// Reads the manager directly, so the result can differ from the cached snapshot
				// used by the int indexer.
				return m_usm.GetGroup(name); 
			}
		}

		public UserGroup this[ int index ]
		{
			get 
			{ 
				if (index < 0 || index >= m_nEnumCount) throw new IndexOutOfRangeException();
				return m_groups[index]; 
			}
		}

		public int Count
		{
			get { return m_nEnumCount; }
		}

		#endregion

		#region IEnumerable Members
		public IEnumerator GetEnumerator()
		{
			return (m_groups != null) ? m_groups.GetEnumerator() : new EmptyEnumerator();
		}
		#endregion
	}


	/// <summary>
	/// Results of the user-name length policy checks.
	/// </summary>
	public class UserCompliance 
	{
		private PolicyCompliance m_eMinimumLength = PolicyCompliance.NotChecked;
		private PolicyCompliance m_eMaximumLength = PolicyCompliance.NotChecked;

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// Returns "Compliant" if Compliant is true, otherwise "Violations".
		/// </returns>
		public override string ToString()
		{
			return Compliant? "Compliant" : "Violations";
		}

		/// <summary>
		/// NotChecked counts as compliant; only Violated makes this false.
		/// </summary>
		public bool	Compliant
		{
			get 
			{
				bool bMinLengthNotOk = (m_eMinimumLength == PolicyCompliance.Violated);
				bool bMaxLengthNotOk = (m_eMaximumLength == PolicyCompliance.Violated);
				return !(bMinLengthNotOk || bMaxLengthNotOk);
			}
		}

		public PolicyCompliance MinimumLength
		{
			get { return m_eMinimumLength; }
			internal set { m_eMinimumLength = value; }

		}
			
		public PolicyCompliance MaximumLength
		{
			get { return m_eMaximumLength; }
			internal set { m_eMaximumLength = value; }

		}
	}
}
