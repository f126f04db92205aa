/*
 * Holds one user group's settings, rights and member list in memory, and moves them between three
 * forms: XML attributes (read by ReadGroupAttributes, written by WriteGroupBranch), the public
 * UserGroup object (made by CopyToExternalGroup, read by CopyFromExternalGroup) and lists from the
 * runtime file. The admin and super groups are virtual: they report fixed placeholder names, drop
 * renames, and ignore AddUser, RemoveUser and CopyFromExternalGroup. The super group also reports
 * int.MaxValue as its level and every right known to the system manager. Edits to rights and users
 * set ChangedDuringRuntime or SavedDuringRuntime. WriteGroupBranch writes the settings, rights and
 * checksum only while ChangedDuringRuntime is set.
 */
using System;
using System.Xml;
using System.Collections;
using MelveLor.Internals;
using MelveLor.Internals.XML;
using MelveLor.Internals.Project;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.LanguageSwitching;
using MelveLor.UserManagement;

namespace MelveLor.Internals.UserManagement
{
	/// <summary>
	/// Beschreibt eine Benutzergruppe
	/// </summary>
	internal class UserGroupDefinition
	{
		#region Fields

		private bool m_bSuperGroup = false;
		private bool m_bAdminGroup = false;
		/// <summary>
		/// Set by AddRight, RemoveRight and CopyFromExternalGroup; decides whether WriteGroupBranch
		/// emits the full attribute set, rights and checksum, or only the name.
		/// </summary>
		private bool m_bChangedDuringRuntime = false;
		/// <summary>
		/// Set by every user add or remove and by any assignment to ChangedDuringRuntime.
		/// </summary>
		private bool m_bSavedDuringRuntime;
		private bool m_bDeleted = false;

		private int m_nUserExclusionTime = 0;
		private int m_nExcludeInactiveUserTime = 0;
		private int m_nProposeLastUserTime = 0;
		private int m_nMinimumPasswordAge = 0;

		#region Readable/Writable Properties durch Metadata vorhanden

		private string m_strName = "";
		private string m_strComment = "";
		private int m_nAutoLogOffTime = 0;
		private bool m_bUsersRemovable = false;
		private int m_nMaxFailedLogOns = 0;
		#endregion // Readable/Writable Properties durch Metadata vorhanden

		#region Readable/Writable Properties manuell

		private int m_nRenewPasswordInterval = 0;
		private int m_nLevel = 0;
		private int m_nRenewPasswordHintTime = 0;
		#endregion // Readable/Writable Properties manuell

		#region Andere Fields

		/// <summary>
		/// Members as UserDefinition objects; stays null until a list is set or added, and most
		/// methods here treat null as an empty group.
		/// </summary>
		private ArrayList m_users = null;
		/// <summary>
		/// Right names as strings; null means no list yet, which ContainsRight, RemoveRight and
		/// RightsString treat as empty, while Rights returns null for it.
		/// </summary>
		private ArrayList m_rights = null;
		#endregion // Andere Fields

		#endregion // Fields

		#region Properties

		/// <summary>
		/// True for the admin or super group; such groups keep no separate user entries, drop
		/// renames and ignore CopyFromExternalGroup.
		/// </summary>
		internal bool IsVirtual
		{
			get
			{
				return ( m_bSuperGroup || m_bAdminGroup );
			}
		}

		internal bool SuperGroup
		{
			get
			{
				return m_bSuperGroup;
			}
			set
			{
				m_bSuperGroup = value;
			}
		}

		internal bool AdminGroup
		{
			get
			{
				return m_bAdminGroup;
			}
			set
			{
				m_bAdminGroup = value;
			}
		}

		internal bool ChangedDuringRuntime
		{
			get
			{
				return m_bChangedDuringRuntime;
			}
			set
			{
				// Any assignment, even of false, also marks the group as saved during runtime.
				SavedDuringRuntime = true;
				m_bChangedDuringRuntime = value;
			}
		}

		internal bool SavedDuringRuntime { get => m_bSavedDuringRuntime; set => m_bSavedDuringRuntime = value; }

		internal bool Deleted
		{
			get
			{
				return m_bDeleted;
			}
			set
			{
				m_bDeleted = value;
			}
		}

		internal int UserExclusionTime
		{
			get
			{
				return m_nUserExclusionTime;
			}
			set
			{
				m_nUserExclusionTime = value;
			}
		}

		internal int ExcludeInactiveUserTime
		{
			get
			{
				return m_nExcludeInactiveUserTime;
			}
			set
			{
				m_nExcludeInactiveUserTime = value;
			}
		}

		internal int ProposeLastUserTime
		{
			get
			{
				return m_nProposeLastUserTime;
			}
			set
			{
				m_nProposeLastUserTime = value;
			}
		}

		internal int MinimumPasswordAge
		{
			get
			{
				return m_nMinimumPasswordAge;
			}
			set
			{
				m_nMinimumPasswordAge = value;
			}
		}


		#region Readable/Writable Properties durch Metadata vorhanden

		/// <summary>
		/// The admin check comes first, so a group flagged as both returns "$UserAdminGroup$";
		/// writes are dropped for virtual groups so their placeholder name cannot be overwritten.
		/// </summary>
		internal string Name
		{
			get
			{
				if ( AdminGroup )
					return "$UserAdminGroup$";
				else if ( SuperGroup )
					return "$SuperUserGroup$";
				else
					return m_strName;
			}
			set
			{
				if ( !IsVirtual )
					m_strName = value;
			}
		}

		internal string Comment
		{
			get
			{
				return m_strComment;
			}
			set
			{
				m_strComment = value;
			}
		}

		internal int AutoLogOffTime
		{
			get
			{
				return m_nAutoLogOffTime;
			}
			set
			{
				m_nAutoLogOffTime = value;
			}
		}

		internal bool UsersRemovable
		{
			get
			{
				return m_bUsersRemovable;
			}
			set
			{
				m_bUsersRemovable = value;
			}
		}

		internal int MaxFailedLogOns
		{
			get
			{
				return m_nMaxFailedLogOns;
			}
			set
			{
				m_nMaxFailedLogOns = value;
			}
		}
		#endregion // Readable/Writable Properties durch Metadata vorhanden

		#region Readable/Writable Properties manuell

		internal string LocalizableName
		{
			get
			{
				return 
					( ( Name != null ) && ( Name.Length > 0 ) )
					? "@UserSystem.UserGroups." + Name : "";
			}
		}

		internal string Text
		{
			get
			{
				if ( !string.IsNullOrEmpty( LocalizableName ) )
				{
					string text = MelveLor.LanguageSwitching.Localization.GetText( TextTypes.ServerSystem, LocalizableName );
					// The lookup counts as missing when it is empty or equals the key without its
					// leading '@', e.g. "UserSystem.UserGroups.Ops"; then the raw name is shown
					// instead.
					if ( string.IsNullOrEmpty( text ) || ( LocalizableName.Substring(1) == text ) )
						return Name;
					return text;
				}
				return Name;
			}
		}

		internal int RenewPasswordInterval
		{
			get
			{
				return m_nRenewPasswordInterval;
			}
			set
			{
				m_nRenewPasswordInterval = value;
			}
		}

		/// <summary>
		/// The super group always reports int.MaxValue, and setting Level on it has no effect.
		/// </summary>
		internal int Level
		{
			get
			{
				if ( SuperGroup )
					return int.MaxValue;
				else
					return m_nLevel;
			}
			set
			{
				if ( !SuperGroup )
					m_nLevel = value;
			}
		}

		internal int RenewPasswordHintTime
		{
			get
			{
				return m_nRenewPasswordHintTime;
			}
			set
			{
				m_nRenewPasswordHintTime = value;
			}
		}
		#endregion // Readable/Writable Properties manuell

		#endregion // Properties

		#region Internal methods

		/// <summary>
		/// Stores the caller's list object itself, so later changes through this group show up in
		/// that same list; SavedDuringRuntime is not touched.
		/// </summary>
		internal void SetUsers( ArrayList lstUsers )
		{
			m_users = lstUsers;
		}

		/// <summary>
		/// Appends without checking for duplicate names, unlike AddUser, and creates the list on
		/// first use.
		/// </summary>
		internal void AddUsersFromRuntimeFile( ArrayList lstUsers )
		{
			if ( m_users == null )
				m_users = new ArrayList();
			m_users.AddRange( lstUsers );
			SavedDuringRuntime = true;
		}

		/// <summary>
		/// An existing entry with the same Name is replaced in place, so re-adding a user by name
		/// swaps the object instead of duplicating it; otherwise the user is appended.
		/// </summary>
		internal void AddUser( UserDefinition ud )
		{
			if ( IsVirtual )	// kann nicht aufgeteilt abgelegt werden
				return;

			if ( m_users == null )
				m_users = new ArrayList();
			SavedDuringRuntime = true;
			for ( int i = 0; i < m_users.Count; i ++ )
			{
				UserDefinition udCompare = m_users[i] as UserDefinition;
				if ( udCompare.Name == ud.Name )
				{
					m_users[i] = ud;
					return;
				}
			}
			m_users.Add( ud );
		}

		internal void RemoveUser( UserDefinition ud )
		{
			if ( IsVirtual )	// können nicht aufgeteilt abgelegt werden
				return;

			if ( m_users == null )
				return;
			// ArrayList.Remove matches with Equals on the given object, whereas AddUser matches by
			// Name.
			m_users.Remove( ud );
			SavedDuringRuntime = true;
		}

		/// <summary>
		/// Returns null for a missing or empty list, but an empty array when every member is
		/// flagged Deleted; deleted users are always skipped.
		/// </summary>
		internal string[] GetUserNames()
		{
			if ( ( m_users == null ) || ( m_users.Count == 0 ) )
				return null;
			else
			{
                System.Collections.Generic.List<string> users = new System.Collections.Generic.List<string>();

                foreach ( UserDefinition ud in m_users )
                    if ( !ud.Deleted )
                        users.Add( ud.Name );

                return users.ToArray();
			}
		}

		/// <summary>
		/// Exact, case-sensitive comparison against the stored names only; the super group's
		/// implicit rights reported by Rights are not consulted here.
		/// </summary>
		internal bool ContainsRight( string strRight )
		{
			if ( m_rights == null )
				return false;
			else
			{
				foreach ( string strCheck in m_rights )
				{
					if ( strRight == strCheck )
						return true;
				}
				return false;
			}
		}

		internal void SetRights( ArrayList lstRights )
		{
			m_rights = lstRights;
		}

		/// <summary>
		/// Empties the list in place without marking the group changed or requesting a save.
		/// </summary>
		internal void ClearRights()
		{
			if ( m_rights == null )
				return;
			m_rights.Clear();
		}

		/// <summary>
		/// Replaces the current rights with the given ones, keeping the same list object, and flags
		/// no change.
		/// </summary>
		internal void AddRightsFromRuntimeFile( ArrayList lstRights )
		{
			if ( m_rights == null )
				m_rights = new ArrayList();
			else
				m_rights.Clear();
			m_rights.AddRange( lstRights );
		}

		/// <summary>
		/// Returns false for a name already present and leaves the flags untouched; a new right
		/// marks the group changed and calls InstallSaveUserRequest on the system manager.
		/// </summary>
		internal bool AddRight( string strNew )
		{
			if ( m_rights == null )
				m_rights = new ArrayList();
			foreach ( string strCheck in m_rights )
			{
				if ( strNew == strCheck )
					return false;
			}
			m_rights.Add( strNew );
			ChangedDuringRuntime = true;
			UMC.SysConti.InstallSaveUserRequest();
			return true;
		}

		/// <summary>
		/// The super group reports every right name from the system manager, whatever its stored
		/// list holds; other groups get a copy of their list, or null when none was ever set.
		/// </summary>
		internal string[] Rights
		{
			get
			{
				if ( SuperGroup )
				{
					UserSystemManager usm = UMC.SysConti;
					return usm.GetAllRightNames();
				}
				else
				{
					if ( m_rights == null )
						return null;
					else
					{
                        string[] rights = new string[m_rights.Count];
                        for ( int i = 0; i < m_rights.Count; i ++ )
							rights[i] = m_rights[i] as string;
						return rights;
					}
				}
			}
		}

		/// <summary>
		/// Each right is followed by a semicolon, e.g. rights A and B give "A;B;"; no rights give
		/// an empty string. The super group gets only its stored rights here.
		/// </summary>
		internal string RightsString
		{
			get
			{
				if ( ( m_rights == null ) || ( m_rights.Count == 0 ) )
					return "";
				else
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					foreach ( string strFull in m_rights )
						sb.Append( strFull + ";" );
					return sb.ToString();
				}
			}
		}

		internal bool RemoveRight( string strRemove )
		{
			if ( m_rights == null )
				return false;
			else
			{
				// Removing inside the foreach works only because the method returns at once,
				// before the enumerator advances.
				foreach ( string strFull in m_rights )
				{
					if ( strRemove == strFull )
					{
						m_rights.Remove( strFull );
						ChangedDuringRuntime = true;
						UMC.SysConti.InstallSaveUserRequest();
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Values come through this class's getters, so virtual groups export their placeholder
		/// name and the super group its int.MaxValue level; rights are passed only from a non-empty
		/// stored list.
		/// </summary>
		internal UserGroup CopyToExternalGroup()
		{
			LanguageSwitchingManager langi = LSC.SysConti;
			UserGroup ug = new UserGroup();
			ug.Name = this.Name;
			ug.LocalizableText = this.LocalizableName;
			ug.Comment = this.Comment;
			ug.AutoLogOffTime = this.AutoLogOffTime;
			ug.UsersRemovable = this.UsersRemovable;
			ug.Level = this.Level;
			ug.MaxFailedLogOns = this.MaxFailedLogOns;
			ug.RenewPasswordInterval = this.RenewPasswordInterval;
			ug.RenewPasswordHintTime = this.RenewPasswordHintTime;
			ug.UserExclusionTime = this.UserExclusionTime;
			ug.ExcludeInactiveUserTime = this.ExcludeInactiveUserTime;
			ug.ProposeLastUserTime = this.ProposeLastUserTime;
			ug.MinimumPasswordAge = this.MinimumPasswordAge;

			if ( ( m_rights != null ) && ( m_rights.Count > 0 ) )
			{
				string[] rights = new string[m_rights.Count];
				for ( int i = 0; i < m_rights.Count; i ++ )
					rights[i] = m_rights[i] as string;
				ug.SetRightNames( rights );
			}

			return ug;
		}

		/// <summary>
		/// Virtual groups ignore the call entirely; values go through the setters, so their rules
		/// apply.
		/// </summary>
		internal void CopyFromExternalGroup( UserGroup grp )
		{
			if ( IsVirtual )
				return;

			Name						= grp.Name;
			Comment						= grp.Comment;
			AutoLogOffTime				= grp.AutoLogOffTime;
			UsersRemovable				= grp.UsersRemovable;
			Level						= grp.Level;
			MaxFailedLogOns				= grp.MaxFailedLogOns;
			RenewPasswordInterval		= grp.RenewPasswordInterval;
			RenewPasswordHintTime		= grp.RenewPasswordHintTime;
			UserExclusionTime			= grp.UserExclusionTime;
			ExcludeInactiveUserTime		= grp.ExcludeInactiveUserTime;
			ProposeLastUserTime			= grp.ProposeLastUserTime;
			MinimumPasswordAge			= grp.MinimumPasswordAge;

			// The rights list is always reset under rights-based authorization; otherwise it is
			// reset only when the external group brings rights of its own.
			if ( UMC.SysConti.AuthorizationSystem == MelveLor.UserManagement.AuthorizationSystemTypes.Rights )
			{
				if ( m_rights != null )
					m_rights.Clear();
				else
					m_rights = new ArrayList();
			}

			if ( grp.Rights.Count > 0 )
			{
				// Only the Name of each external right is kept.
				string[] arr = new string[grp.Rights.Count];
				for ( int i = 0; i < grp.Rights.Count; i ++ )
					arr[i] = grp.Rights[i].Name;
				if ( m_rights == null )
					m_rights = new ArrayList();
				else
					m_rights.Clear();
				m_rights.AddRange( arr );
			}

			// Set last, so the next WriteGroupBranch writes the full attribute set and the rights.
			ChangedDuringRuntime		= true;
		}
		#endregion // Internal methods

		/// <summary>
		/// Returns false, with nCheck 0, when the Name attribute is absent or empty; otherwise
		/// loads every setting from the current element's attributes, using 0 or false for absent
		/// ones.
		/// </summary>
		internal bool ReadGroupAttributes( XmlTextReader reader, bool readProjectConfig, out int nCheck )
		{
			nCheck = 0;
			Name = XMLTools.ReadStringAttribute( reader, "Name", "" );
			if ( ( Name == null ) || ( Name.Length == 0 ) )
				return false;
			Comment = XMLTools.ReadStringAttribute( reader, "Cmt", "" );
			AutoLogOffTime = XMLTools.ReadIntAttribute( reader, "AutoLogOffTime", 0 );
			UsersRemovable = XMLTools.ReadBoolAttribute( reader, "PermitDelete", false );
			MaxFailedLogOns = XMLTools.ReadIntAttribute( reader, "InvalidateAfterFailedLogOns", 0 );
			Level = XMLTools.ReadIntAttribute( reader, "Level", 0 );
			RenewPasswordInterval = XMLTools.ReadIntAttribute( reader, "RenewPassword", 0 );
			RenewPasswordHintTime = XMLTools.ReadIntAttribute( reader, "RenewPasswordHintTime", 0 );
			UserExclusionTime = XMLTools.ReadIntAttribute( reader, "UserExclusionTime", 0 );
			ExcludeInactiveUserTime = XMLTools.ReadIntAttribute( reader, "ExcludeInactiveUserTime", 0 );
			ProposeLastUserTime = XMLTools.ReadIntAttribute( reader, "ProposeLastUserTime", 0 );
			MinimumPasswordAge = XMLTools.ReadIntAttribute( reader, "MinimumPasswordAge", 0 );
			nCheck = XMLTools.ReadIntAttribute( reader, "Checksum", 0 );
			Deleted = XMLTools.ReadBoolAttribute( reader, "Deleted", false );
			// WriteGroupBranch adds 42 to the checksum of a deleted group, so subtracting it here
			// gives back the value computed from name, level and rights.
			if ( Deleted )
				nCheck -= 42;
			return true;
		}

		/// <summary>
		/// Writes one UserGroup element. Returns false if SC.StopWriting is set right after the
		/// name or if any exception occurs. Otherwise returns true, even when StopWriting cut the
		/// user loop short.
		/// </summary>
		internal bool WriteGroupBranch( XmlTextWriter writer )
		{
			string strOut;
			int nCheck;

			try
			{
				UserSystemManager usm = UMC.SysConti;
				writer.WriteStartElement( "UserGroup" );
				writer.WriteAttributeString( "Name", Name );
				if ( SC.StopWriting )
				{
					writer.WriteEndElement();	// UserGroup
					return false;
				}
				// Ablaufattribute nur schreiben, wenn Gruppe geändert wurde
				XMLTools.WriteBoolAttribute( writer, "ChangedDuringRuntime", ChangedDuringRuntime, true );
				if ( ChangedDuringRuntime )
				{
					XMLTools.WriteStringAttribute( writer, "Cmt", Comment, "" );
					XMLTools.WriteIntAttribute( writer, "AutoLogOffTime", AutoLogOffTime, 0 );
					XMLTools.WriteBoolAttribute( writer, "PermitDelete", UsersRemovable, false );
					XMLTools.WriteIntAttribute( writer, "InvalidateAfterFailedLogOns", MaxFailedLogOns, 0 );
					XMLTools.WriteIntAttribute( writer, "Level", Level, 0 );
					XMLTools.WriteIntAttribute( writer, "RenewPassword", RenewPasswordInterval, 0 );
					XMLTools.WriteIntAttribute( writer, "RenewPasswordHintTime", RenewPasswordHintTime, 0 );
					XMLTools.WriteIntAttribute( writer, "UserExclusionTime", UserExclusionTime, 0 );
					XMLTools.WriteIntAttribute( writer, "ExcludeInactiveUserTime", ExcludeInactiveUserTime, 0 );
					XMLTools.WriteIntAttribute( writer, "ProposeLastUserTime", ProposeLastUserTime, 0 );
					XMLTools.WriteIntAttribute( writer, "MinimumPasswordAge", MinimumPasswordAge, 0 );
					// The checksum input is the name, then the level, then under rights-based
					// authorization each right in stored order, e.g. "Ops", 5, rights A and B give
					// "Ops5AB".
					strOut = Name + Level.ToString();
					if ( usm.AuthorizationSystem == MelveLor.UserManagement.AuthorizationSystemTypes.Rights )
					{
						if ( m_rights != null )
						{
							foreach ( object o in m_rights )
							{
								string strRight = (string) o;
								strOut += strRight;
							}
						}
					}

					XMLTools.WriteBoolAttribute( writer, "Deleted", Deleted, false );

					nCheck = usm.CryptString( strOut );
					if ( Deleted )
						nCheck += 42;
					// The default argument nCheck + 1 can never equal nCheck, so the checksum is
					// never passed as its own default.
					XMLTools.WriteIntAttribute( writer, "Checksum", nCheck, nCheck + 1 );

					if ( usm.AuthorizationSystem == MelveLor.UserManagement.AuthorizationSystemTypes.Rights )
					{
						writer.WriteStartElement( "Rights" );
						if ( m_rights != null )
						{
							foreach ( object o in m_rights )
							{
								string strRight = (string) o;

								writer.WriteStartElement( "Right" );
								writer.WriteAttributeString( "Name", strRight );
								writer.WriteEndElement();	// Right
							}
						}
						writer.WriteEndElement();	// Rights
					}
				}
				// The Users element is written even for unchanged groups, but it holds only users
				// whose own ChangedDuringRuntime flag is set.
				writer.WriteStartElement( "Users" );
				if ( m_users != null )
				{
					foreach ( UserDefinition ud in m_users )
					{
						if ( SC.StopWriting )
						{
							break;
						}
						if ( ud.ChangedDuringRuntime )
							ud.WriteUserAttributes( writer, Name );
					}
				}
				writer.WriteEndElement();	// Users
				writer.WriteEndElement();	// UserGroup
				return true;
			}
			catch ( Exception )
			{
			}
			return false;
		}

		/// <summary>
		/// Flags every member not yet changed, so the next WriteGroupBranch includes it; returns
		/// true if at least one flag was newly set.
		/// </summary>
		internal bool SetUsersChangedFlag()
		{
			bool bRet = false;

			foreach ( UserDefinition ud in m_users )
			{
				if ( !ud.ChangedDuringRuntime )
				{
					ud.ChangedDuringRuntime = true;
					bRet = true;
				}
			}
			return bRet;
		}
	}
}
