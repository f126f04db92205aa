namespace MelveLor.Alarm
{
	using System;
	using MelveLor.Internals.Alarm;
    using System.Drawing;

	/// <summary>
    /// Description of AlarmGroup.
    /// <see cref="MelveLor.Internals.Alarm.IAlarmGroup" />
	/// </summary>
	public class AlarmGroup : IAlarmGroup
    {
#region PRIVATE MEMBERS
		/// <summary>
		/// Wraps a group definition. ToString and the properties dereference m_Group, so a null
		/// group throws on access.
		/// </summary>
		internal	AlarmGroup(CAlarmGroupDefinition Group)
		{
			m_Group = Group;
		}
		private	CAlarmGroupDefinition	m_Group;

		/// <summary>
		/// Helper Member.
		/// </summary>
		private	AlarmGroup[]			m_SubGroups;
#endregion PRIVATE MEMBERS

#region PUBLIC METHODS
		/// <summary>
		/// Returns the name of the Group/description.
		/// <example>
		/// <code>
		///     public override string ToString()
		///	    {
		///	        return m_Group.Name;
		///	    }
		/// </code>
		/// </example>
		/// </summary>
		///<returns>
		///Returns a System.String containing the name of the Group.
		///</returns>
		public override string ToString()
		{
			return m_Group.Name;
		}
#endregion PUBLIC METHODS
#region PUBLIC PROPERTIES
		#region IAlarmGroup Members

		public string Name
		{
			get
			{
				return m_Group.Name;
			}
			// The setter does nothing; it exists only to satisfy IAlarmGroup.
			set {} // not possible
		}

		public string GroupTree
		{
			get
			{
				return m_Group.GroupTree;
			}
		}

        public string Text
        {
            get
            {
                return (m_Group.Text != null) ? m_Group.Text.Replace("\\n", "\n") : "";
            }
        }

        public string LocalizableText
        {
            get
            {
                return m_Group.TextID;
            }
        }


		public Image Image
		{
			get
			{
				return m_Group.Icon;
			}
		}

		/// <summary>
		/// Gets an enumeration of sub alarm groups.
		/// </summary>
		public EnumerableAlarmGroups SubGroups
		{
			get
			{
				// Sub-group wrappers are built once and cached. If no sub-groups exist the array
				// stays null and is retried on every access.
				if (m_SubGroups == null)
				{
					if (m_Group.SubGroups != null && m_Group.SubGroups.Count > 0)
					{
						int		iCount = m_Group.SubGroups.Count;

						m_SubGroups = new AlarmGroup[iCount];
						for (int i=0; i<iCount; i++)
							m_SubGroups[i] = new AlarmGroup((CAlarmGroupDefinition)m_Group.SubGroups[i]);
					}
				}
				// May wrap a null array when the group has no sub-groups.
				return new EnumerableAlarmGroups(m_SubGroups);
			}
		}
#endregion PUBLIC PROPERTIES
		#endregion


		internal CAlarmGroupDefinition InternalGroupDef
		{
			get
			{
				return m_Group;
			}
		}
	}
}
