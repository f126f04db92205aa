/*
 * Keeps a process-wide list of numbered groups of IOptionGroupMember objects and relays selection,
 * editability and edit start/stop from one member to the others. Groups are found by linear search
 * on Number. A group is created on the first attach to its number and dropped when its last member
 * is detached. Each Group operation skips the calling member and members with a different
 * ParentForm, so equal group numbers on different forms do not affect each other.
 */
using System.Collections;
using System.Windows.Forms;

namespace MelveLor.Forms
{
	/// <summary>
	/// Verteilt die Optionen in Gruppen.
	/// </summary>
	internal class OptionGroups
	{
		#region Fields
		/// <summary>
		/// Static, so one list of Group objects serves every form in the process.
		/// </summary>
		private static ArrayList m_Groups = new ArrayList();
		#endregion Fields

		#region Construction Destruction
		public OptionGroups()
		{
		}
		#endregion Construction Destruction

		#region Methods
		public static void AttachMember( int groupNo, IOptionGroupMember member )
		{
			// Reuses the group with this number or creates one; the member is added even if
			// already present, so attaching twice stores it twice.
			if ( m_Groups.Count > 0 )
			{
				foreach ( Group group in m_Groups )
				{
					if ( group.Number == groupNo )
					{
						group.AddMember( member );
						return;
					}
				}
			}
			{
				Group group = new Group( groupNo );
				group.AddMember( member );
				m_Groups.Add( group );
			}
		}

		public static void DetachMember( int groupNo, IOptionGroupMember member )
		{
			if ( m_Groups.Count == 0 )
				return;
			foreach ( Group group in m_Groups )
			{
				if ( group.Number == groupNo )
				{
					// Removing from m_Groups inside the foreach is followed at once by return, so
					// the enumerator is never advanced after the list changed, which would throw.
					group.RemoveMember( member );
					if ( group.IsEmpty() )
						m_Groups.Remove( group );
					return;
				}
			}
		}

		/// <summary>
		/// Like the other relay methods, finds the group by number and does nothing when no such
		/// group exists.
		/// </summary>
		public static void SetOptionToMember( int groupNo, IOptionGroupMember member )
		{
			if ( m_Groups.Count == 0 )
				return;
			foreach ( Group group in m_Groups )
			{
				if ( group.Number == groupNo )
				{
					group.SetOptionToMember( member );
					return;
				}
			}
		}

		public static void SetEditControl( int groupNo, IOptionGroupMember member, bool editControl )
		{
			if ( m_Groups.Count == 0 )
				return;
			foreach ( Group group in m_Groups )
			{
				if ( group.Number == groupNo )
				{
					group.SetEditControl( member, editControl );
					return;
				}
			}
		}

		public static void StartEdit( int groupNo, IOptionGroupMember member )
		{
			if ( m_Groups.Count == 0 )
				return;
			foreach ( Group group in m_Groups )
			{
				if ( group.Number == groupNo )
				{
					group.StartEdit( member );
					return;
				}
			}
		}

		public static void StopEdit( int groupNo, IOptionGroupMember member, bool transmitEditResult )
		{
			if ( m_Groups.Count == 0 )
				return;
			foreach ( Group group in m_Groups )
			{
				if ( group.Number == groupNo )
				{
					group.StopEdit( member, transmitEditResult );
					return;
				}
			}
		}
		#endregion

		internal class Group
		{
			#region Fields
			private int m_nNumber = -1;
			private ArrayList m_Member = new ArrayList();
			#endregion Fields

			#region Construction Destruction
			public Group() : base()
			{
			}

			public Group(int number) : this()
			{
				m_nNumber = number;
			}
			#endregion Construction Destruction

			#region Properties
			public int Number
			{
				get
				{
					return m_nNumber;
				}
				set
				{
					m_nNumber = value;
				}
			}
			#endregion Properties

			#region Methods
			public bool IsEmpty()
			{
				return m_Member.Count == 0;
			}

			public void AddMember( IOptionGroupMember member )
			{
				m_Member.Add( member );
			}

			public void RemoveMember( IOptionGroupMember member )
			{
				// ArrayList.Remove drops only the first occurrence, so a member attached twice
				// needs two detaches.
				if ( m_Member.Count > 0 )
					m_Member.Remove( member );
			}

			public void SetOptionToMember( IOptionGroupMember member )
			{
				foreach ( IOptionGroupMember m in m_Member )
				{
					// Members are compared by reference; the calling member is left alone, and
					// only others on the same ParentForm are reset.
					if ( m != member && m.ParentForm == member.ParentForm )
						m.ResetState();
				}
			}

			public void SetEditControl( IOptionGroupMember member, bool editControl)
			{
				foreach ( IOptionGroupMember m in m_Member )
				{
					if ( m != member && m.ParentForm == member.ParentForm )
					{
						m.Editable = editControl;
					}
				}
			}

			public void StartEdit( IOptionGroupMember member )
			{
				foreach ( IOptionGroupMember m in m_Member )
				{
					if ( m != member && m.ParentForm == member.ParentForm )
						m.StartOptionGroupEdit();
				}
			}

			public void StopEdit( IOptionGroupMember member, bool transmitEditResult )
			{
				foreach ( IOptionGroupMember m in m_Member )
				{
					if ( m != member && m.ParentForm == member.ParentForm )
						m.StopOptionGroupEdit( transmitEditResult );
				}
			}
			#endregion Methods
		}
	}
}
