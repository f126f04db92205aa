#region using

using System.Collections;
using MelveLor.Internals.UserManagement;

#endregion

namespace MelveLor.UserManagement
{
	#region GroupDesc
	/// <summary>
	/// Delivers all users of the designated group.
	/// </summary>
	public class GroupUsers:IEnumerable
	{
		#region Attributes

		// Name of group
		string m_strGroup;

		// System manager to process the users and right to each user.
		UserSystemManager m_usm;

		// Contains all Users to this group in an array.
		User [] m_users;

		#endregion

		#region Ctor

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="strGroup">
		/// Name of group
		/// </param>
		internal GroupUsers(string strGroup)
		{
			m_strGroup = strGroup;
			m_usm = UserManagerContainer.GetSystemManager();
			// Users are loaded lazily on first access by GetUsers.
			m_users = null;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Loads the users in a suitable variable
		/// </summary>
		/// <returns>
		/// Returns true, if the users are loaded sucessfully
		/// </returns>
		private bool GetUsers()
		{
			// The loaded array is cached for the life of this object, so later changes to the
			// group are not seen.
			if ( m_users != null )
				return true;

			string[] secondTier;
			m_usm.GetUsers(m_strGroup,out secondTier);
			// A null result means the group could not be read, and the caller treats the
			// collection as empty.
			if ( secondTier == null )
				return false;
			m_users = new User[secondTier.Length];
			for ( int i=0 ; i<secondTier.Length ; i++ )
				m_users[i] = m_usm.GetUser(secondTier[i]);
			return true;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Indexer function
		/// </summary>
		public User this[int index]
		{
			get
			{
				// An index out of range throws once the users are loaded.
				if ( GetUsers() )
					return m_users[index];
				return null;
			}
		}

		/// <summary>
		/// All users of the designated group.
		/// </summary>
		public int Count
		{
			get
			{
				if ( GetUsers() )
					return m_users.Length;
				return 0;
			}
		}
		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Get an enumerator to run throug the 
		/// collection of users.
		/// </summary>
		/// <returns>
		/// The enumerator of the array.
		/// </returns>
		public IEnumerator GetEnumerator()
		{
			if ( GetUsers() )
				return m_users.GetEnumerator();
			// A failed load yields an empty enumeration instead of null.
			return new EmptyEnumerator();
		}
		#endregion

		#region Add, Remove (User)

		/// <summary>
		/// Adds an new user
		/// </summary>
		/// <param name="newUser">
		/// New User which should me added
		/// </param>
		/// <returns>
		/// Returns 
		/// >0 - if the user has been added.
		/// but then maybe the user needs a change of 
		/// the password on first logon.
		/// or a different error.
		/// </returns>
		public AddUserSuccess Add(User newUser)
		{
			// Adding goes straight to the system manager; the cached user array is not refreshed.
			return m_usm.AddUser(newUser);
		}

		/// <summary>
		/// Add a new groupUser to the system, calculating
		/// the compliance to user and password rules. 
		/// In case of a password violation, the user
		/// will be queued in the ObligationList, and may not login 
		/// until the user's password will be obliged to a change.
		/// </summary>
		/// <param name="newUser">
		/// The new user to add.
		/// </param>
		/// <param name="userCompliance">
		/// Result of the user's RaldeRen-User-Definition compliance
		/// </param>
		/// <param name="passwordCompliance">
		/// Result of the user's RaldeRen-Password-Definition compliance
		/// </param>
		/// <returns>
		/// Access granted/ denied codes for query of the success,
		/// or an detailed error code for the fails.
		/// </returns>
		public ValidatedAddUserSuccess Add(User newUser,
			out UserCompliance userCompliance,
			out PasswordCompliance passwordCompliance)
		{
			return m_usm.AddUser(newUser,
				out userCompliance,
				out passwordCompliance);
		}

		/// <summary>
		/// deletes the user
		/// </summary>
		/// <param name="name">
		/// name of user which should be deleted
		/// </param>
		/// <returns>
		/// Returns true if user could be deleted.
		/// </returns>
		public bool Remove(string name)
		{
			// Removing does not refresh the cached user array.
			return m_usm.RemoveUser(name);
		}
		#endregion
	}
	#endregion

    #region GroupRights
	/// <summary>
	/// Class to represent collection of rights of a group.
	/// </summary>
	public class GroupRights: IEnumerable
	{
		#region Attributes

		/// <summary>
		/// Contains the right names of the group.
		/// </summary>
		ArrayList m_strRights;

		// Group name to add or remove rights to the right database 
		// container.
		string m_strGroup;

		// User system manager.
		UserSystemManager m_usm;
		#endregion

		#region Constructor
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="strRights">
		/// Array of rights.
		/// </param>
		/// <param name="strGroup">
		/// The group
		/// </param>
		internal GroupRights(ArrayList strRights,string strGroup)
		{
			m_strGroup = strGroup;
			// A null list becomes an empty one, so Count and the enumerator never see null.
			m_strRights = ( strRights == null ? new ArrayList() : strRights);
			m_usm = UserManagerContainer.GetSystemManager();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Counts the rights of the group.
		/// </summary>
		public int Count
		{
			get { return m_strRights.Count; }
		}

		/// <summary>
		/// Tries to get the right at the given index.
		/// </summary>
		/// <param name="index">Index of right to get.</param>
		/// <returns>Right if its found otherwise null is returned.</returns>
		public Right this[int index]
		{
			get
			{
				// Only the upper bound is checked; a negative index throws.
				if ( index < m_strRights.Count )
					return m_usm.GetRight((string)m_strRights[index]);
				return null;
			}
		}
		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Gives an anumerator for the right of the group.
		/// </summary>
		/// <returns>Enumerator of all rights</returns>
		public IEnumerator GetEnumerator()
		{
			if ( m_strRights.Count == 0 )
				return new EmptyEnumerator();
			// Rights are resolved at enumeration time, and a right that cannot be resolved appears
			// as null.
			Right [] rights = new Right[m_strRights.Count];
			for ( int i=0 ; i<m_strRights.Count ; i++ )
				rights[i] = m_usm.GetRight((string)m_strRights[i]);
			return rights.GetEnumerator();
		}
		#endregion

		#region Methods

		/// <summary>
		/// Adds a new right to a group.
		/// </summary>
		/// <param name="name">Name of the right which should 
		/// be added to the group.</param>
		/// <returns>True, right is correct and not in the group
		/// yet and could be added.</returns>
		public bool Add(string name)
		{
			//check if right is in group's list or if it is defined
			if ( m_strRights.Contains(name) )
				return false;
			// A name with no right definition is rejected before anything changes.
			if ( m_usm.GetRightDef(name) == null )
				return false;
			// The local list is updated before the system call, so it keeps the name even if
			// AddRightToGroup fails.
			m_strRights.Add(name);
			return m_usm.AddRightToGroup(name,m_strGroup);
		}

		/// <summary>
		/// Adds an array of new rights to a group.
		/// </summary>
		/// <param name="names">Name of the right which should 
		/// be added to the group.</param>
		/// <returns>True, rights are correct and not in the group
		/// yet and could be added.</returns>
		public bool Add(string[] names)
		{
			bool bRet = true;
			foreach(string name in names)
			{
				// The remaining names are still processed after a failure; the result is false if
				// any single add failed.
				if ( !Add(name) )
					bRet = false;
			}
			return bRet;
		}

		/// <summary>
		/// Remove an existing right from group.
		/// </summary>
		/// <param name="name">Name of the right which should 
		/// leave the group.</param>
		/// <returns>True, if right is correct and leaves the group
		/// successfully. False, is returned if the right is 
		/// not correct or if any level of the system services
		/// has a problem.</returns>
		public bool Remove(string name)
		{
			if ( !m_strRights.Contains(name) )
				return false;
			// The local list drops the name even if the system call below fails.
			m_strRights.Remove(name);
			return m_usm.RemoveRightFromGroup(name,m_strGroup);
		}

		/// <summary>
		/// Remove an array of rights
		/// </summary>
		/// <param name="names">Names of the rights which should 
		/// leave the group.</param>
		/// <returns>True, if right is correct and leaves the group
		/// successfully. False, is returned if the right is 
		/// not correct or if any level of the system services
		/// has a problem.</returns>
		public bool Remove(string[] names)
		{
			bool bRet = true;
			foreach(string name in names)
			{
				// Every name is tried; the result is false if any single removal failed.
				if ( !Remove(name) )
					bRet = false;
			}
			return bRet;
		}

		/// <summary>
		/// Sets rights and removes all others
		/// </summary>
		/// <param name="names">Names of the rights which should 
		/// be set for the group.</param>
		/// <returns>Returns false if a right couldn't be set</returns>
		public bool Set(string[] names)
		{
			bool bRet = true;
			// This replaces only the local list; no system add or remove calls are made for the
			// group.
			m_strRights.Clear();
			foreach(string name in names)
			{
				// Undefined names are skipped but make the result false.
				if ( m_usm.GetRightDef(name) != null )
					m_strRights.Add(name);
				else
					bRet = false;
			}
			return bRet;
		}
		#endregion
	}
	#endregion

    #region UserGroup
    /// <summary>
	/// Class to hold all informations of a user group.
	/// </summary>
	public class UserGroup
	{
		#region Attributes
		// name of group.
		string m_strGroup;

		// comment of group.
		string m_strComment;

		// AutoLogOff Time
		int m_nAutoLogOff;

		// Maximum failed logons 
		int m_nMaxFailedLogOns;
	
		// Time for renewing password
		int m_nRenewPassword;

		// Localizable text of the group
		string m_strLocalizableText;

		//Additional parameters added with RaldeRen.NET
		//***NEW SINCE RALDEREN.NET 1.0***

		// Comment hint time
		int m_nRenewPasswordHintTime;

		// User exclusion time
		int m_nUserExclusionTime;

		// Exclude inactive user time
		int m_nExcludeInactiveUserTime;

		// Propose last user time
		int m_nProposeLastUserTime;

		// Minimum password age
		int m_nMinimumPasswordAge;

		// User group level
		int m_nLevel;

		//End of additional parameters added with RaldeRen.NET
	
		// Right of group.
		ArrayList m_strRights;

		// Can group member be romoved
		bool m_bUsersRemovable;

		UserSystemManager m_usm;
		#endregion
		
		#region Construtor
		
		/// <summary>
		/// Consturctor
		/// </summary>
		public UserGroup()
		{
			m_usm = UserManagerContainer.GetSystemManager();
			// Only the first three integer settings are reset here; the others keep the default of
			// 0.
			InitMembers();
		}

		internal void SetRightNames(string[] rights)
		{
			// The given array is copied, so later changes to the caller's array do not affect the
			// group.
			if ( rights==null )
				m_strRights = new ArrayList();
			else
				m_strRights = new ArrayList(rights);
		}

		/// <summary>
		/// Initializes the members.
		/// Called within the constructor.
		/// </summary>
		private void InitMembers()
		{
			m_strComment = m_strGroup = 
				m_strLocalizableText = "";

			m_nAutoLogOff = m_nMaxFailedLogOns = 
				m_nRenewPassword = 0;

			m_bUsersRemovable = true;

			m_strRights = new ArrayList();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Determines if the group's users can be removed.
		/// </summary>
		public bool UsersRemovable
		{
			get { return m_bUsersRemovable; }
			set { m_bUsersRemovable = value; }
		}

		/// <summary>
		/// auto logoff time of user (in sec)
		/// </summary>
		public int AutoLogOffTime
		{
			get { return m_nAutoLogOff;	}
			set { m_nAutoLogOff = value;}
		}

		/// <summary>
		/// time of chaning the password (in days)
		/// </summary>
		public int RenewPasswordInterval
		{
			get { return m_nRenewPassword;}
			set { m_nRenewPassword = value;}
		}

		/// <summary>
		/// time of inform to chaning the password (in days)
		/// </summary>
		public int RenewPasswordHintTime
		{
			get { return m_nRenewPasswordHintTime;}
			set { m_nRenewPasswordHintTime = value;}
		}

		/// <summary>
		/// Count of allowed wrong logons
		/// </summary>
		public int MaxFailedLogOns
		{
			get { return m_nMaxFailedLogOns; }
			set { m_nMaxFailedLogOns = value;}
		}

		/// <summary>
		/// time of exluding the user (in days)
		/// </summary>
		public int UserExclusionTime
		{
			get { return m_nUserExclusionTime;}
			set { m_nUserExclusionTime = value;}
		}

		/// <summary>
		/// time of exluding the inactive user (in days)
		/// </summary>
		public int ExcludeInactiveUserTime
		{
			get { return m_nExcludeInactiveUserTime;}
			set { m_nExcludeInactiveUserTime = value;}
		}

		/// <summary>
		/// time of propose for put in last user in login dialog (in days)
		/// </summary>
		public int ProposeLastUserTime
		{
			get { return m_nProposeLastUserTime;}
			set { m_nProposeLastUserTime = value;}
		}

		/// <summary>
		/// minimum age of password (in days)
		/// </summary>
		public int MinimumPasswordAge
		{
			get { return m_nMinimumPasswordAge;}
			set { m_nMinimumPasswordAge = value;}
		}


		/// <summary>
		/// Group name
		/// </summary>
		public string Name
		{
			get { return m_strGroup; }
			set { m_strGroup = value; }
		}

		/// <summary>
		/// Group comment
		/// </summary>
		public string Comment
		{
			get { return m_strComment; }
			set { m_strComment = value; }
		}

		/// <summary>
		/// Get/set the localizable text, which is the name of the
		/// string, which is associated to the string in the
		/// text system's storage.
		/// </summary>
		public string LocalizableText
		{
			get { return m_strLocalizableText; }
			set { m_strLocalizableText = value; }
		}

		/// <summary>
		/// Get the text, which is read from the text system's
		/// storage.
		/// </summary>
		public string Text
		{
			get {
				// Without a localizable key the group name is shown.
				if ( !string.IsNullOrEmpty(m_strLocalizableText) )
				{
					string txt = 
						LanguageSwitching.Localization.GetText( LanguageSwitching.TextTypes.ServerSystem,
						m_strLocalizableText);
					// An empty lookup, or a text equal to the key without its first character,
					// counts as untranslated, and the group name is shown instead.
					if ( string.IsNullOrEmpty(txt) ||
						m_strLocalizableText.Substring(1)==txt )
						return m_strGroup;
					else
						return txt;
				}else
					return m_strGroup;
			}
			// Setting Text sets the localizable key, not the displayed text.
			set { m_strLocalizableText = value; }
		}

		/// <summary>
		/// Get/set the user group level
		/// </summary>
		public int Level
		{
			get{return m_nLevel;}
			set{m_nLevel = value;}
		}

		/// <summary>
		/// Group users
		/// </summary>
		public GroupUsers Users
		{
			// A new collection is built on each call, so its cached user list starts empty each
			// time.
			get{ return new GroupUsers(Name); }
		}

		/// <summary>
		/// Care with this, but sometimes it is usefull to get the
		/// rights of a group without retrieving the rights themself.
		/// To get the right themself use the group's rights property.
		/// </summary>
		public string[] RightNames
		{
			get 
			{ 
				// An empty array is returned, never null.
				if ( m_strRights == null || m_strRights.Count <= 0)
					return new string[0];
				string[] rightNames = new string[m_strRights.Count];
				m_strRights.CopyTo(rightNames);
				return rightNames;
			}
		}

		/// <summary>
		/// Rights of the group
		/// </summary>
		public GroupRights Rights
		{
			// The list is passed without copying, so changes through GroupRights also change this
			// group's RightNames.
			get { return new GroupRights(m_strRights,Name); }
		}

		#endregion
	}
	#endregion

    #region PasswordCompliance
    /// <summary>
	/// Results of the password policy checks.
	/// </summary>
	public class PasswordCompliance 
	{
		/// <summary>
		/// String description
		/// </summary>
		/// <returns>Compliant or Violations</returns>
		public override string ToString()
		{
			// The text shows only the overall result, not which policies failed.
			return Compliant ? "Compliant" : "Violations";
		}

		/// <summary>
		/// Gets the compliance of minimum length policy
		/// </summary>
        PolicyCompliance m_eMinimumLength = PolicyCompliance.NotChecked;

		/// <summary>
		/// Gets the compliance of maximum length policy
		/// </summary>
        PolicyCompliance m_eMaximumLength = PolicyCompliance.NotChecked;

		/// <summary>
		/// Gets the compliance of must contain letters policy
		/// </summary>
        PolicyCompliance m_eMustContainLetters = PolicyCompliance.NotChecked;

		/// <summary>
		/// Gets the compliance of must contain digits policy
		/// </summary>
        PolicyCompliance m_eMustContainDigits = PolicyCompliance.NotChecked;

		/// <summary>
		/// Gets the compliance of must contain special characters policy
		/// </summary>
        PolicyCompliance m_eMustContainSpecialCharacters = PolicyCompliance.NotChecked;

		/// <summary>
		/// Gets the compliance of must contain upper and lower case policy
		/// </summary>
        PolicyCompliance m_eMustContainUpperandLowerCase = PolicyCompliance.NotChecked;

		/// <summary>
		/// Gets the compliance of maximum subsequent equal chars policy
		/// </summary>
        PolicyCompliance m_eMaximumSubsequentEqualChars = PolicyCompliance.NotChecked;

		/// <summary>
		/// Gets the compliance of minimum different chars policy
		/// </summary>
        PolicyCompliance m_eMinimumDifferentChars = PolicyCompliance.NotChecked;

		/// <summary>
		/// Gets the compliance of minimum different chars to prior pw policy
		/// </summary>
        PolicyCompliance m_eMinimumDiffCharsToPriorPW = PolicyCompliance.NotChecked;

		/// <summary>
		/// Gets the compliance of password aging count policy
		/// </summary>
        PolicyCompliance m_ePasswordAgingCount = PolicyCompliance.NotChecked;

		/// <summary>
		/// Gets the compliance of password aging time policy
		/// </summary>
        PolicyCompliance m_ePasswordAgingTime = PolicyCompliance.NotChecked;

		/// <summary>
		/// Gets the compliance of forbidden passwords policy
		/// </summary>
        PolicyCompliance m_eForbiddenPasswords = PolicyCompliance.NotChecked;

		/// <summary>
		/// Gets the compliance of User name unequal password policy
		/// </summary>
        PolicyCompliance m_eUserNameUnequalPassword = PolicyCompliance.NotChecked;

        #region Public getter properties

        /// <summary>
		/// Compliant if all tests are compliant
		/// </summary>
		public bool Compliant
		{
			get
			{
				// NotChecked counts as compliant; only an explicit Violated fails the whole check.
				return !(m_eMinimumLength == PolicyCompliance.Violated || 
					m_eMaximumLength == PolicyCompliance.Violated || 
					m_eMustContainLetters == PolicyCompliance.Violated || 
					m_eMustContainDigits == PolicyCompliance.Violated || 
					m_eMustContainSpecialCharacters == PolicyCompliance.Violated || 
					m_eMustContainUpperandLowerCase == PolicyCompliance.Violated || 
					m_eMaximumSubsequentEqualChars == PolicyCompliance.Violated || 
					m_eMinimumDifferentChars == PolicyCompliance.Violated || 
					m_eMinimumDiffCharsToPriorPW == PolicyCompliance.Violated || 
					m_ePasswordAgingCount == PolicyCompliance.Violated || 
					m_ePasswordAgingTime == PolicyCompliance.Violated || 
					m_eForbiddenPasswords == PolicyCompliance.Violated || 
					m_eUserNameUnequalPassword == PolicyCompliance.Violated );
			}
		}

		/// <summary>
		/// Gets the compliance of minimum length policy
		/// </summary>
		public PolicyCompliance MinimumLength
		{
			get{return m_eMinimumLength;}
            internal set { m_eMinimumLength = value; }
		}

		/// <summary>
		/// Gets the compliance of maximum length policy
		/// </summary>
		public PolicyCompliance MaximumLength
		{
			get{return m_eMaximumLength;}
            internal set { m_eMaximumLength = value; }
		}

		/// <summary>
		/// Gets the compliance of must contain letters policy
		/// </summary>
		public PolicyCompliance MustContainLetters
		{
			get{return m_eMustContainLetters;}
            internal set { m_eMustContainLetters = value; }
		}

		/// <summary>
		/// Gets the compliance of must contain digits policy
		/// </summary>
		public PolicyCompliance MustContainDigits
		{
			get{return m_eMustContainDigits;}
            internal set { m_eMustContainDigits = value; }
		}

		/// <summary>
		/// Gets the compliance of must contain special characters policy
		/// </summary>
		public PolicyCompliance MustContainSpecialCharacters
		{
			get{return m_eMustContainSpecialCharacters;}
            internal set { m_eMustContainSpecialCharacters = value; }
		}

		/// <summary>
		/// Gets the compliance of must contain upper and lower case policy
		/// </summary>
		public PolicyCompliance MustContainUpperandLowerCase
		{
			get{return m_eMustContainUpperandLowerCase;}
            internal set { m_eMustContainUpperandLowerCase = value; }
		}

		/// <summary>
		/// Gets the compliance of maximum subsequent equal chars policy
		/// </summary>
		public PolicyCompliance MaximumSubsequentEqualChars
		{
			get{return m_eMaximumSubsequentEqualChars;}
            internal set { m_eMaximumSubsequentEqualChars = value; }
		}

		/// <summary>
		/// Gets the compliance of minimum different chars policy
		/// </summary>
		public PolicyCompliance MinimumDifferentChars
		{
			get{return m_eMinimumDifferentChars;}
            internal set { m_eMinimumDifferentChars = value; }
		}

		/// <summary>
		/// Gets the compliance of minimum different chars to prior pw policy
		/// </summary>
		public PolicyCompliance MinimumDiffCharsToPriorPW
		{
			get{return m_eMinimumDiffCharsToPriorPW;}
            internal set { m_eMinimumDiffCharsToPriorPW = value; }
		}

		/// <summary>
		/// Gets the compliance of password aging count policy
		/// </summary>
		public PolicyCompliance PasswordAgingCount
		{
			get{return m_ePasswordAgingCount;}
            internal set { m_ePasswordAgingCount = value; }
		}

		/// <summary>
		/// Gets the compliance of password aging time policy
		/// </summary>
		public PolicyCompliance PasswordAgingTime
		{
			get{return m_ePasswordAgingTime;}
            internal set { m_ePasswordAgingTime = value; }
		}

		/// <summary>
		/// Gets the compliance of forbidden passwords policy
		/// </summary>
		public PolicyCompliance ForbiddenPasswords
		{
			get{return m_eForbiddenPasswords;}
            internal set { m_eForbiddenPasswords = value; }
		}

		/// <summary>
		/// Gets the compliance of User name unequal password policy
		/// </summary>
		public PolicyCompliance UserNameUnequalPassword
		{
			get{return m_eUserNameUnequalPassword;}
            internal set { m_eUserNameUnequalPassword = value; }
		}
        #endregion

    }
	#endregion
}
