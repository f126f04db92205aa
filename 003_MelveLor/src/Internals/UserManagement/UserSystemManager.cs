/*
 * Keeps the user, group and right tables of a user management system, decides who may log on and
 * what the logged-on user may do, and stores runtime changes in an XML file. Users, groups and
 * rights sit in tables keyed by name. A super user and a user admin are held apart from those
 * tables and are checked only by LogOn, GetUser and the name helpers. LogOn runs the private
 * VerifyUser, then builds a snapshot of the user's level or active rights, which IsAuthorized
 * reads until the next LogOn or LogOff. A one-second tick drives auto log-off. Changes set
 * ChangedDuringRuntime flags, and InstallSaveUserRequest turns bursts of them into one delayed
 * SaveChangedConfiguration while Runtime is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using MelveLor.Internals.LanguageSwitching;
using MelveLor.Internals.Logbook;
using MelveLor.Internals.Project;
using static MelveLor.Tools;
using MelveLor.Services;
using MelveLor.Logbook;
using MelveLor.UserManagement;

namespace MelveLor.Internals.UserManagement
{
	internal class UserSystemManager
	{
		/// <summary>
		/// Name used in place of a user when nobody is logged on; its hash is kept in m_nEmptyHash
		/// so FindUser can map it back.
		/// </summary>
		private const string EmptyUser = "-";
		internal const string LogCategory = "UserSystem";
		/// <summary>
		/// Gates InstallSaveUserRequest: while false, changes are made in memory but no delayed
		/// save is scheduled.
		/// </summary>
		private bool m_bRuntime = false;

		/// <summary>
		/// User currently logged on, or null; it can be a table entry, m_super or m_admin.
		/// </summary>
		private UserDefinition m_current = null;
		private UserDefinition m_super = null;
		private UserDefinition m_admin = null;
		/// <summary>
		/// Snapshot built by LogOn: right name to RightDefinition for each non-deleted right of the
		/// current group. The values are the shared RightDefinition objects, so toggling Active
		/// shows up here at once, but rights added to the group later only appear after the next
		/// LogOn.
		/// </summary>
		private Hashtable m_currentRights;
		/// <summary>
		/// Level of the current user's group, used only when AuthorizationSystem is Level; 0 when
		/// nobody is logged on.
		/// </summary>
		private int m_nCurrentLevel;
		/// <summary>
		/// All known rights, including ones marked Deleted, which stay in the table and are skipped
		/// by most readers.
		/// </summary>
		private Dictionary<string,RightDefinition> m_rights;
		private int m_nEmptyHash = 0;
		private UserConfig m_usrCfg = new UserConfig();
		private PasswordConfig m_pwCfg = new PasswordConfig();
		private RuntimeConfig m_rtCfg = new RuntimeConfig();
		private AuthorizationSystemTypes m_eAuthType = AuthorizationSystemTypes.Rights;
		/// <summary>
		/// Time of the last user input or reset; OnOneSecondTick measures idle time from it.
		/// </summary>
		private DateTime m_dtLastAction = TimeTools.Now;
		/// <summary>
		/// Auto log-off limit in seconds for the current user (group minutes times 60); 0 disables
		/// auto log-off.
		/// </summary>
		private int m_nCurrentAutoLogOffSeconds;
		/// <summary>
		/// Set by CancelAutoLogOff, usually from a UserLogOffAutoQuery handler, to veto the pending
		/// auto log-off; cleared again once idle time drops below the limit.
		/// </summary>
		private bool m_bCancelAutoLogOff;
		/// <summary>
		/// Remaining seconds before auto log-off, or -1 when no countdown is running.
		/// </summary>
		private int m_nSecondsToAutoLogOff = -1;
		/// <summary>
		/// User name to UserDefinition; entries marked Deleted stay here until ClearUserFromSystem
		/// removes them.
		/// </summary>
		private Hashtable m_userDefs;
		/// <summary>
		/// Group name to UserGroupDefinition; deleted groups stay here with their Deleted flag set.
		/// </summary>
		private Hashtable m_groupDefs;

		internal UserSystemManager()
		{
			// Precomputed so FindUser can recognise the empty-user marker by hash without a table
			// entry.
			m_nEmptyHash = MyHash.HashOfString(EmptyUser);
			m_rights = new Dictionary<string, RightDefinition>();
			m_currentRights = new Hashtable();
			m_nCurrentLevel = 0;
			m_groupDefs = new Hashtable();
			m_userDefs = new Hashtable();
			AddSystemTexts();
			// Subscribes to the language change so the group text published for the current user
			// is refreshed in the new language.
			LSC.SysConti.InternalLanguageChange += SysConti_InternalLanguageChange;
			// Drives idle-time measurement and auto log-off once per second for the lifetime of
			// this object.
			SC.SysConti.OneSecondTick += OnOneSecondTick;
		}

		private void SysConti_InternalLanguageChange(LanguageSwitchingManager.LanguageChangeEventArgs args)
		{
			UpdateUserAndGroupNames(CurrentUser);
		}

		internal bool Runtime
		{get{return m_bRuntime;} set{m_bRuntime = value;}}

		/// <summary>
		/// Empties rights, groups, users and the authorization snapshot; m_current, m_super and
		/// m_admin are left as they are.
		/// </summary>
		internal void ResetSystem()
		{
			if (m_rights != null) m_rights.Clear();
			if (m_currentRights != null) m_currentRights.Clear();
			m_nCurrentLevel = 0;
			if (m_groupDefs != null) m_groupDefs.Clear();
			if (m_userDefs != null) m_userDefs.Clear();
		}

		/// <summary>
		/// Meant to run once after all groups and users are loaded: groups with a password renew
		/// interval get their users' changed flags set, and a save is requested only if at least
		/// one group reported a change.
		/// </summary>
		internal void InitPasswordExpiry() // One time initialisation after complete system start
		{
			if (m_groupDefs == null) return;
			bool bChanged = false;
			UserGroupDefinition gd;
			foreach (Object o in m_groupDefs.Values) {
				gd = (UserGroupDefinition)o;
				if (gd.RenewPasswordInterval > 0) if (gd.SetUsersChangedFlag()) bChanged = true;
			}
			if (bChanged) UMC.SysConti.InstallSaveUserRequest();
		}

		/// <summary>
		/// Same clearing as ResetSystem, used when the stored data cannot be trusted, so only the
		/// super user and user admin held in fields remain usable.
		/// </summary>
		internal void OnCorruptedFile()
		{
			m_nCurrentLevel = 0;
			if (m_rights != null) m_rights.Clear();
			if (m_currentRights != null) m_currentRights.Clear();
			if (m_groupDefs != null) m_groupDefs.Clear();
			if (m_userDefs != null) m_userDefs.Clear();
		}

		/// <summary>
		/// Hashtable.Add throws on a duplicate or null name; that is caught and reported as false,
		/// leaving the first entry in place.
		/// </summary>
		internal bool AddUserDef(UserDefinition ud)
		{
			try {
				m_userDefs.Add(ud.Name,ud);
				return true;
			} catch (Exception) {}
			return false;
		}

		internal UserDefinition GetUserDef(string strName)
		{
			// Guards null and empty names, since a Hashtable lookup with a null key throws.
			if (strName == null || strName.Length == 0) return null;
			return m_userDefs[strName] as UserDefinition;
		}

		internal bool AddGroupDef(UserGroupDefinition gd)
		{
			try {
				m_groupDefs.Add(gd.Name,gd);
				return true;
			} catch (Exception) {}
			return false;
		}

		/// <summary>
		/// Unlike GetUserDef there is no null guard, so a null name throws from the Hashtable
		/// indexer.
		/// </summary>
		internal UserGroupDefinition GetGroupDef(string strName)
		{
			return m_groupDefs[strName] as UserGroupDefinition;
		}

		/// <summary>
		/// Password change without the policy framework: only table users can change their own
		/// password, the old password must match, then the forbidden list and
		/// CheckGeneralPwdOptions apply. SetNewPassword on the definition has the last word, and
		/// only its success activates the user and writes the log entry.
		/// </summary>
		internal ChangePasswordSuccess ChangePassword(string strUserName, string strNew, string strOld)
		{
			UserDefinition ud = m_userDefs[strUserName] as UserDefinition;
			if (ud == null) return ChangePasswordSuccess.UnknownUser;
			// Stored passwords are CryptString values, so the old password is compared in that
			// form.
			int nOld = CryptString(strOld);
			if (ud.Password != nOld) return ChangePasswordSuccess.OldPasswordInvalid;
			if (PasswordConfig.ForbiddenPasswords.IsForbidden(strNew)) return ChangePasswordSuccess.ForbiddenPassword;
			ChangePasswordSuccess success = CheckGeneralPwdOptions(strNew);
			if (success != ChangePasswordSuccess.Succeeded) return success;
			success = ud.SetNewPassword(CryptString(strNew));
			if (success == ChangePasswordSuccess.Succeeded) {
				ud.State = UserStates.Active;
				LogChangePassword(ud.Name, ud.Fullname);
			}
			return success;
		}

		/// <summary>
		/// Adds a user with the simple password checks, mapping each ChangePasswordSuccess failure
		/// onto the matching AddUserSuccess code; any result without its own mapping becomes
		/// InvalidPassword.
		/// </summary>
		internal AddUserSuccess AddUser(MelveLor.UserManagement.User newUser)
		{
			if (PasswordConfig.ForbiddenPasswords.IsForbidden(newUser.InitialPassword))
				return AddUserSuccess.ForbiddenPassword;
			ChangePasswordSuccess csuccess = CheckGeneralPwdOptions(newUser.InitialPassword);
			if (csuccess != ChangePasswordSuccess.Succeeded) {
				switch (csuccess) {
					case ChangePasswordSuccess.NewPasswordInvalidLength:
						return AddUserSuccess.InvalidPasswordLength;
					case ChangePasswordSuccess.NoCharactersInPassword:
						return AddUserSuccess.NoCharactersInPassword;
					case ChangePasswordSuccess.NoNumbersInPassword:
						return AddUserSuccess.NoNumbersInPassword;
					case ChangePasswordSuccess.PasswordMustContainSpecialCharacters:
						return AddUserSuccess.PasswordMustContainSpecialCharacters;
					default:
						return AddUserSuccess.InvalidPassword;
				}
			}
			UserGroupDefinition gd = GetGroupDef(newUser.GroupName);
			if (gd == null) return AddUserSuccess.UnknownGroup;
			// May be null or an existing entry, possibly a deleted one; AddUserToSystem decides
			// whether an existing entry can be replaced.
			UserDefinition ud = m_userDefs[newUser.Name] as UserDefinition;
			switch (AddUserToSystem(newUser, ud)) {
				case AddUserToSystemSuccess.FullNameExists:
					return AddUserSuccess.FullUserExists;
				case AddUserToSystemSuccess.UserExists:
					return AddUserSuccess.UserExists;
				case AddUserToSystemSuccess.Succeeded:
					return AddUserSuccess.Succeeded;
			}
			return AddUserSuccess.MethodCallFailed;
		}

		/// <summary>
		/// Policy-based add: both compliance objects are always created so callers can read them on
		/// every return path. A deleted user with the same name passes the early check and is
		/// handled by AddUserToSystem.
		/// </summary>
		internal ValidatedAddUserSuccess AddUser(MelveLor.UserManagement.User newUser, out UserCompliance userCompliance, out PasswordCompliance passwordCompliance)
		{
			userCompliance = new UserCompliance();
			passwordCompliance = new PasswordCompliance();
			UserGroupDefinition gd = GetGroupDef(newUser.GroupName);
			if (gd == null) return ValidatedAddUserSuccess.UnknownGroup;
			UserDefinition ud = m_userDefs[newUser.Name] as UserDefinition;
			if (ud != null && !ud.Deleted) return ValidatedAddUserSuccess.UserExists;

			// Both policy checks run before the combined test, so each compliance object is filled
			// even when the other check fails.
			bool success1 = UserConfig.CheckPolicies(newUser.Name, newUser.InitialPassword, ref userCompliance);
			// The existing, possibly deleted, definition is passed so the password policy can look
			// at that user's data.
			bool success2 = PasswordConfig.CheckPolicies(newUser.InitialPassword, "", newUser.Name, ud, ref passwordCompliance);
			if (!success1 || !success2)
				return ValidatedAddUserSuccess.ViolatedPolicies;

			switch (AddUserToSystem(newUser, ud)) {
				case AddUserToSystemSuccess.FullNameExists:
					return ValidatedAddUserSuccess.FullUserExists;
				case AddUserToSystemSuccess.UserExists:
					return ValidatedAddUserSuccess.UserExists;
				case AddUserToSystemSuccess.Succeeded:
					return ValidatedAddUserSuccess.Succeeded;
			}
			return ValidatedAddUserSuccess.MethodCallFailed;
		}
		/// <summary>
		/// Shared tail of both AddUser overloads. An existing entry is replaced only if it is
		/// deleted and its group allows removal; otherwise the name is taken. A new name must also
		/// have a full name not used by any table entry, deleted ones included. The user then gets
		/// the encrypted initial password, is stored, flagged for saving and logged.
		/// </summary>
		private AddUserToSystemSuccess AddUserToSystem(MelveLor.UserManagement.User newUser,UserDefinition ud)
		{
			if (ud != null) {
				if (ud.Group.UsersRemovable && ud.Deleted) {
					// ClearUserFromSystem takes the old entry out of the table and its group so
					// the fresh definition can be added under the same name.
					if (ClearUserFromSystem(ud)) {
						ud = new UserDefinition();
						ud.CopyFromExternalUser(newUser);
					}
				} else {
					return AddUserToSystemSuccess.UserExists;
				}
			}
			if (ud == null) {
				foreach (UserDefinition aud in m_userDefs.Values) {
					if (aud.Fullname == newUser.FullName) {
						return AddUserToSystemSuccess.FullNameExists;
					}
				}
				ud = new UserDefinition();
				ud.CopyFromExternalUser(newUser);
			}
			if (ud != null) {
				ud.Password = CryptString(newUser.InitialPassword);
				// A user in state Unknown starts as PasswordExpired, so VerifyUser returns
				// RenewPassword and LogOn refuses them until a password change.
				if (ud.State == UserStates.Unknown) ud.State = UserStates.PasswordExpired;
				m_userDefs.Add(ud.Name,ud);
				ud.ChangedDuringRuntime = true;
				UMC.SysConti.InstallSaveUserRequest();
				LogAddUser(ud.Name, ud.Fullname, ud.Group.Name, ud.Group.Text);
				return AddUserToSystemSuccess.Succeeded;
			} else return AddUserToSystemSuccess.MethodCallFailed;
		}
		/// <summary>
		/// Changes a table user without the policy framework. A null or empty InitialPassword keeps
		/// the current password. A group change needs an existing target group and may not move a
		/// user from a group with removable users to one without. Validation failures return before
		/// anything is modified; after that the definition is overwritten from changedUser.
		/// </summary>
		internal ChangeUserSuccess ChangeUser(MelveLor.UserManagement.User changedUser)
		{
			UserDefinition ud = m_userDefs[changedUser.Name] as UserDefinition;
			if (ud == null) return ChangeUserSuccess.UnknownUser;
			bool bChangePW = false;
			if (changedUser.InitialPassword != null && changedUser.InitialPassword.Length > 0) {
				if (PasswordConfig.ForbiddenPasswords.IsForbidden(changedUser.InitialPassword)) return ChangeUserSuccess.ForbiddenPassword;
				ChangePasswordSuccess success = CheckGeneralPwdOptions(changedUser.InitialPassword);
				if (success != ChangePasswordSuccess.Succeeded) {
					switch (success) {
						case ChangePasswordSuccess.NewPasswordInvalidLength:
							return ChangeUserSuccess.InvalidPasswordLength;
						case ChangePasswordSuccess.NoCharactersInPassword:
							return ChangeUserSuccess.NoCharactersInPassword;
						case ChangePasswordSuccess.NoNumbersInPassword:
							return ChangeUserSuccess.NoNumbersInPassword;
						case ChangePasswordSuccess.PasswordMustContainSpecialCharacters:
							return ChangeUserSuccess.PasswordMustContainSpecialCharacters;
						default:
							return ChangeUserSuccess.InvalidPassword;
					}
				}
				bChangePW = true;
			}
			bool bChangeGroup = false;
			string strOldGroup = "";
			string strOldGroupText = "";
			// The group is compared by name; the old group is remembered for the log entry before
			// RemoveUser takes the user out of it.
			if (ud.Group.Name != changedUser.GroupName) {
				UserGroupDefinition ngd = m_groupDefs[changedUser.GroupName] as UserGroupDefinition;
				if (ngd == null) return ChangeUserSuccess.UnknownUserClass;
				if (ud.Group.UsersRemovable && (ngd.UsersRemovable == false)) return ChangeUserSuccess.InvalidUserClass;
				UserGroupDefinition ogd = ud.Group;
				ogd.RemoveUser(ud);
				strOldGroup = ogd.Name;
				strOldGroupText = ogd.Text;
				bChangeGroup = true;
			}
			// Logged before CopyFromExternalUser so the old state is still on the definition.
			if (changedUser.State != ud.State)
				LogChangeUserState(ud.Name, ud.Fullname, ud.State, changedUser.State);
			ud.CopyFromExternalUser(changedUser);
			if (bChangePW) {
				ud.Password = CryptString(changedUser.InitialPassword);
				LogChangePassword(ud.Name, ud.Fullname);
			}
			if (bChangeGroup)
				LogChangeUser(ud.Name, ud.Fullname, strOldGroup, strOldGroupText, ud.Group.Name, ud.Group.Text);
			// Every change resets the failed log-on counter to the maximum of the (possibly new)
			// group.
			ud.RemainingLogOns = ud.Group.MaxFailedLogOns;
			UMC.SysConti.InstallSaveUserRequest();
			return ChangeUserSuccess.Succeeded;
		}

		/// <summary>
		/// Checks length, the forbidden list and character classes. Each character counts as a
		/// digit, else a letter, else special, so spaces and punctuation count as special. For
		/// example, "abc123" with special characters required returns
		/// PasswordMustContainSpecialCharacters. Letters are checked before digits and digits
		/// before special characters, so only the first missing class is reported.
		/// </summary>
		internal ChangePasswordSuccess CheckGeneralPwdOptions(string strPwd)
		{
			// A MinimumLength of 0 or less disables the length check, including for null or empty
			// passwords.
			if (PasswordConfig.MinimumLength > 0) {
				if (strPwd == null || strPwd.Length == 0 || strPwd.Length < PasswordConfig.MinimumLength)
					return ChangePasswordSuccess.NewPasswordInvalidLength;
			}
			if (PasswordConfig.ForbiddenPasswords.IsForbidden(strPwd)) return ChangePasswordSuccess.ForbiddenPassword;
			// With no character class required the method returns here, before the password is
			// split into characters.
			if (  PasswordConfig.MustContainLetters == false
				&&PasswordConfig.MustContainDigits == false
				&&PasswordConfig.MustContainSpecialCharacters == false) return ChangePasswordSuccess.Succeeded;

			char[] sNewPW = strPwd.ToCharArray();
			bool chars1=false,chars2=false,chars3=false;
			for (int i=0;i<sNewPW.Length;i++)
			{
				if (char.IsDigit(sNewPW[i])) chars2 = true; else {
					if (char.IsLetter(sNewPW[i])) chars1 = true; else chars3 = true;
				}
			}
			if (PasswordConfig.MustContainLetters == true && chars1 == false)
				return ChangePasswordSuccess.NoCharactersInPassword;
			if (PasswordConfig.MustContainDigits == true && chars2 == false)
				return ChangePasswordSuccess.NoNumbersInPassword;
			if (PasswordConfig.MustContainSpecialCharacters == true && chars3 == false)
				return ChangePasswordSuccess.PasswordMustContainSpecialCharacters;
			return ChangePasswordSuccess.Succeeded;
		}

		/// <summary>
		/// Returns a fresh external copy on each call, so changes to it do not reach the logged-on
		/// definition.
		/// </summary>
		internal User CurrentUser
		{
			get {
				if(m_current == null) return null;
				return m_current.CopyToExternalUser();
			}
		}

		internal UserDefinition CurrentUserDef
		{
			get {
				return m_current;
			}
		}

		/// <summary>
		/// For log entries: the full name when it is set, else the user name, and "-" (EmptyUser)
		/// when nobody is logged on.
		/// </summary>
		internal string CurrentLoggingUserName
		{
			get {
				if (CurrentUserDef != null) return GetConfusingLoggingUserName(CurrentUserDef);
				return EmptyUser;
			}
		}
		internal string CurrentUserName
		{
			get {
				if (CurrentUserDef != null) return GetConfusingUserName(CurrentUserDef);
				return "";
			}
		}

		/// <summary>
		/// The super user and user admin are matched by reference and reported under fixed
		/// placeholders instead of their configured names.
		/// </summary>
		internal string GetConfusingUserName(UserDefinition nameOf)
		{
			if (m_super != null && nameOf==m_super) return "$SuperUser$";
			if (m_admin != null && nameOf==m_admin) return "$UserAdmin$";
			return nameOf.Name;
		}

		internal string GetConfusingLoggingUserName(UserDefinition nameOf)
		{
			if (m_super != null && nameOf==m_super) return "$SuperUser$";
			if (m_admin != null && nameOf==m_admin) return "$UserAdmin$";
			if (!string.IsNullOrEmpty(nameOf.Fullname)) return nameOf.Fullname;
			return nameOf.Name;
		}

		/// <summary>
		/// Replaces the super user with a new definition in its own group marked SuperGroup, which
		/// makes IsAuthorized grant every right in rights mode. It is refused while a user of that
		/// name is logged on.
		/// </summary>
		internal SetAdminsSuccess SetSuperUser(string strUser,string strPwd,string strFullName)
		{
			try {
				if(m_current != null && m_current.Name == strUser) return SetAdminsSuccess.UserIsLoggedOn;
				m_super = new UserDefinition();
				m_super.Name = strUser;
				m_super.Password = CryptString(strPwd);
				m_super.Fullname = strFullName;
				m_super.State = UserStates.Active;
				m_super.Group = new UserGroupDefinition();
				m_super.Group.SuperGroup = true;
				return SetAdminsSuccess.Succeeded;
			} catch (Exception) {
				return SetAdminsSuccess.MethodCallFailed;
			}
		}

		/// <summary>
		/// Rights-mode user admin: refused in level mode or while a user of that name is logged on;
		/// a null or empty rights array throws inside the try and ends as MethodCallFailed. The
		/// admin gets its own group with the given rights and auto log-off time.
		/// </summary>
		internal SetAdminsSuccess SetUserAdmin(string strUser, string strPwd, string[] strRights, string strFullName, int nAutoLogOff)
		{
			try {
				if (AuthorizationSystem == AuthorizationSystemTypes.Level)
					return SetAdminsSuccess.NotValidForAuthorizationSystem;
				if (m_current != null && m_current.Name == strUser) 
					return SetAdminsSuccess.UserIsLoggedOn;
				if (strRights == null || strRights.GetUpperBound(0) < 0)
					throw new ArgumentNullException("rights", "");
				m_admin = new UserDefinition();
				m_admin.Name = strUser;
				m_admin.Password = CryptString(strPwd);
				m_admin.Fullname = strFullName;
				m_admin.State = UserStates.Active;
				m_admin.Group = new UserGroupDefinition();
				m_admin.Group.AdminGroup = true;
				m_admin.Group.AutoLogOffTime = nAutoLogOff;
				if (strRights != null && strRights.Length > 0)
				{
					ArrayList ar = new ArrayList(strRights);
					m_admin.Group.SetRights(ar);
				}
				return SetAdminsSuccess.Succeeded;
			} catch (Exception) {
				return SetAdminsSuccess.MethodCallFailed;
			}
		}

		/// <summary>
		/// Level-mode user admin, refused in rights mode; the level goes on the admin's own group
		/// and LogOn copies it into m_nCurrentLevel.
		/// </summary>
		internal SetAdminsSuccess SetUserAdmin(string strUser, string strPwd, int nLevel, string strFullName, int nAutoLogOff)
		{
			if (AuthorizationSystem == AuthorizationSystemTypes.Rights)
				return SetAdminsSuccess.NotValidForAuthorizationSystem;
			if(m_current != null && m_current.Name == strUser) 
				return SetAdminsSuccess.UserIsLoggedOn;

			m_admin = new UserDefinition();
			m_admin.Name = strUser;					
			m_admin.Password = CryptString(strPwd);
			m_admin.Fullname = strFullName;
			//Gruppe initialisieren:
			m_admin.Group = new UserGroupDefinition();
			m_admin.Group.AdminGroup = true;
			m_admin.Group.AutoLogOffTime = nAutoLogOff;
			m_admin.Group.Level = nLevel;
			return SetAdminsSuccess.Succeeded;
		}

		/// <summary>
		/// Looks in the super user, the user admin and then the table, hiding deleted table users;
		/// exceptions, such as a null name reaching the Hashtable, give null.
		/// </summary>
		internal User GetUser(string strName)
		{
			try {
				if (m_super != null && m_super.Name == strName) return m_super.CopyToExternalUser();
				if (m_admin != null && m_admin.Name == strName) return m_admin.CopyToExternalUser();
				UserDefinition ud = m_userDefs[strName] as UserDefinition;
				if (ud != null && !ud.Deleted) return ud.CopyToExternalUser();
				return null;
			} catch (Exception) {
				return null;
			}
		}

		/// <summary>
		/// Maps a stored name hash back to a user name; deleted users are included in the scan. For
		/// an unknown hash the name is set to "User ?" and false is returned.
		/// </summary>
		internal bool FindUser(int nHash, out string strUser)
		{
			if (nHash == m_nEmptyHash){
				strUser = EmptyUser;
				return true;
			}else{
				foreach (UserDefinition ud in m_userDefs.Values) {
					if (ud.NameHash == nHash) {
						strUser = ud.Name;
						return true;
					}
				}
				strUser = "User ?";
				return false;
			}
		}

		/// <summary>
		/// Counts only users not marked Deleted; it walks the whole table on each call.
		/// </summary>
		internal int UserCount
		{
			get {
				int n = 0;
				foreach (UserDefinition ud in m_userDefs.Values) {
					if (!ud.Deleted) n ++;
				}
				return n;
			}
		}

		/// <summary>
		/// Refuses to remove the logged-on user. Users of a group with removable users are only
		/// marked Deleted and stay in the table; in other groups they are set to Deactivated. Both
		/// cases write the same RemoveUser log entry and request a save.
		/// </summary>
		internal bool RemoveUser(string strName)
		{
			if (m_current != null && m_current.Name == strName) return false;
			UserDefinition ud = m_userDefs[strName] as UserDefinition;
			if (ud == null) return false;
			if (ud.Group.UsersRemovable) {
				ud.Deleted = true;
			} else {
				ud.State = UserStates.Deactivated;
			}
			LogRemoveUser(ud.Name,ud.Fullname,ud.Group.Name,ud.Group.Text);
			UMC.SysConti.InstallSaveUserRequest();
			return true;
		}

		/// <summary>
		/// Takes the entry out of the table and its group for good; refused for a null definition
		/// or the logged-on user.
		/// </summary>
		internal bool ClearUserFromSystem(UserDefinition ud)
		{
			if (ud == null) return false;
			if (m_current != null && m_current.Name == ud.Name) return false;
			m_userDefs.Remove(ud.Name);
			ud.Group.RemoveUser(ud);
			return true;
		}

		/// <summary>
		/// Policy-based user change. The group is checked before the password so a rejected change
		/// leaves the user untouched, and the old group's RemoveUser waits until every check has
		/// passed. An empty InitialPassword keeps the current password.
		/// </summary>
		internal ValidatedChangeUserSuccess ChangeUser(MelveLor.UserManagement.User changedUser, out PasswordCompliance compliance)
		{
			compliance = new PasswordCompliance();

			UserDefinition ud = m_userDefs[changedUser.Name] as UserDefinition;
			if (ud == null) return ValidatedChangeUserSuccess.UnknownUser;

			UserGroupDefinition ogd = null;
			if (ud.Group.Name != changedUser.GroupName) {
				UserGroupDefinition ngd = m_groupDefs[changedUser.GroupName] as UserGroupDefinition;
				if (ngd == null) return ValidatedChangeUserSuccess.UnknownUserClass;
				if (ud.Group.UsersRemovable && (ngd.UsersRemovable == false)) return ValidatedChangeUserSuccess.InvalidUserClass;
				ogd = ud.Group;
			}

			bool bChangePW = false;
			if (changedUser.InitialPassword != null && changedUser.InitialPassword.Length > 0) {
				if (PasswordConfig.CheckPolicies(changedUser.InitialPassword, "", changedUser.Name, ref compliance))
					bChangePW = true;
				else return ValidatedChangeUserSuccess.ViolatedPolicies;
			}
			if (ogd != null) ogd.RemoveUser(ud);
			ud.CopyFromExternalUser(changedUser);
			if (bChangePW)
				ud.Password = CryptString(changedUser.InitialPassword);
			ud.RemainingLogOns = ud.Group.MaxFailedLogOns;
			UMC.SysConti.InstallSaveUserRequest();

			return ValidatedChangeUserSuccess.Succeeded;
		}

		/// <summary>
		/// Checks a proposed password against the policy with no user context and no old password,
		/// without changing anything.
		/// </summary>
		internal ValidatePasswordSuccess ValidatePassword(string strNew, out PasswordCompliance compliance)
		{
			compliance = new PasswordCompliance();

			// Compare new password with password policy
			if (UMC.SysConti.PasswordConfig.CheckPolicies(strNew, null, "", null, ref compliance))
					return ValidatePasswordSuccess.Succeeded;
			return ValidatePasswordSuccess.ViolatedPolicies;
		}

		/// <summary>
		/// Dry run of the validated ChangePassword: user exists, minimum password age, old password
		/// and policy, in that order, with no state change.
		/// </summary>
		internal ValidatePasswordSuccess ValidatePassword (string strUserName, string strNew, string strOld, out PasswordCompliance compliance)
		{
			compliance = new PasswordCompliance();

			// Check if user exists
			UserDefinition ud = m_userDefs[strUserName] as UserDefinition;
			if (ud == null) return ValidatePasswordSuccess.UnknownUser;

			// Check password age
			if (ud.Group.MinimumPasswordAge > 0) {
				if ((TimeTools.Now - ud.PasswordUsedSince).Days < ud.Group.MinimumPasswordAge)
					return ValidatePasswordSuccess.MinimumPasswordAge;
			}

			// Check if old password is valid
			int nOld = CryptString(strOld);
			if (ud.Password != nOld) return ValidatePasswordSuccess.OldPasswordInvalid;

			// Compare new password with password policy
			if (UMC.SysConti.PasswordConfig.CheckPolicies(strNew, strOld, strUserName, ref compliance))
					return ValidatePasswordSuccess.Succeeded;
			return ValidatePasswordSuccess.ViolatedPolicies;
		}

		/// <summary>
		/// Runs the same checks as the validating ValidatePassword and then stores the new
		/// password. Only a successful SetNewPassword sets the user Active, and no log entry is
		/// written here.
		/// </summary>
		internal ValidatedChangePasswordSuccess ChangePassword(string strUserName, string strNew, string strOld, out PasswordCompliance compliance)
		{
			compliance = new PasswordCompliance();

			// Check if user exists
			UserDefinition ud = m_userDefs[strUserName] as UserDefinition;
			if (ud == null) return ValidatedChangePasswordSuccess.UnknownUser;

			// Check password age
			if (ud.Group.MinimumPasswordAge > 0) {
				if ((TimeTools.Now - ud.PasswordUsedSince).Days < ud.Group.MinimumPasswordAge)
					return ValidatedChangePasswordSuccess.MinimumPasswordAge;
			}

			// Check if old password is valid
			int nOld = CryptString(strOld);
			if (ud.Password != nOld) return ValidatedChangePasswordSuccess.OldPasswordInvalid;

			// Compare new password with password policy
			if (!this.PasswordConfig.CheckPolicies(strNew, strOld, "", ud, ref compliance))
				return ValidatedChangePasswordSuccess.ViolatedPolicies;
			int nNew = CryptString(strNew);
			ChangePasswordSuccess success = ud.SetNewPassword(nNew);
			if (success == ChangePasswordSuccess.Succeeded)
				ud.State = UserStates.Active;
			return (ValidatedChangePasswordSuccess)(success==0?0:5);
		}

		/// <summary>
		/// Returns false when the group is unknown or GetUserNames gives null.
		/// </summary>
		internal bool GetUsers(string strGroup, out string[] strUsers)
		{
			strUsers = null;
			UserGroupDefinition gd = m_groupDefs[strGroup] as UserGroupDefinition;
			if (gd == null) return false;
			strUsers = gd.GetUserNames();
			return (strUsers!=null);
		}

		/// <summary>
		/// Counts first and then fills, so the array holds exactly the non-deleted users; with none
		/// it returns false and leaves strUsers null.
		/// </summary>
		internal bool GetAllUsers(out string[] strUsers)
		{
			strUsers = null;
			int nC = 0;
			foreach (Object o in m_userDefs.Values) {
				UserDefinition ud = (UserDefinition)o;
				if (ud.Deleted) continue;
				nC++;
			}
			if (nC == 0) return false;
			strUsers = new string[nC];
			int nD = 0;
			foreach (Object o in m_userDefs.Values) {
				UserDefinition ud = (UserDefinition)o;
				if (ud.Deleted) continue;
				strUsers[nD++] = ud.Name;
			}
			return true;
		}

		/// <summary>
		/// The three configuration objects are created with the manager and never replaced; the
		/// properties return the same instances.
		/// </summary>
		internal UserConfig UserConfig {get{return m_usrCfg;}}
		internal PasswordConfig PasswordConfig {get{return m_pwCfg;}}
		internal RuntimeConfig RuntimeConfig {get{return m_rtCfg;}}

		/// <summary>
		/// Switching between Level and Rights changes how IsAuthorized, LogOn and the right methods
		/// behave; the snapshot of a logged-on user is not rebuilt here.
		/// </summary>
		internal AuthorizationSystemTypes AuthorizationSystem
		{
			get {return m_eAuthType;}
			set {m_eAuthType = value;}
		}

		/// <summary>
		/// Level mode: a negative level is open to everyone, otherwise the object's level must not
		/// exceed the current level (level 5 with current level 3 is refused). Rights mode: an
		/// empty right is open, a SuperGroup user gets everything, and any other user needs the
		/// right in the LogOn snapshot and marked Active.
		/// </summary>
		internal bool IsAuthorized(AuthorizationObject auth)
		{
			if (AuthorizationSystem == AuthorizationSystemTypes.Level) {
				if (auth.Level < 0) return true;
				return auth.Level <= m_nCurrentLevel;
			} else {
				if (auth.Right == null || auth.Right.Length == 0) return true;
				if (m_current != null && m_current.Group.SuperGroup) return true;
				RightDefinition rd = (RightDefinition) m_currentRights[auth.Right];
				return rd!=null && rd.Active;
			}
		}

		/// <summary>
		/// Checks credentials without logging on or touching the snapshot; the super user and user
		/// admin are not searched. A RenewPassword result still counts as a verification for the
		/// log entry. The checks may still change the user's state, counters and LastLogon.
		/// </summary>
		internal LogOnSuccess VerifyUser(string name, string password, string code)
		{
			UserDefinition ud;
			LogOnSuccess success = VerifyUser(name,password,code,false,out ud);
			if (success == LogOnSuccess.Succeeded || success == LogOnSuccess.SucceededChangePasswordSoon || success == LogOnSuccess.RenewPassword)
					LogVerifyUser(ud.Name, ud.Fullname, ud.Group.Name, ud.Group.Text);
			return success;
		}

		/// <summary>
		/// Shared check for LogOn and VerifyUser. The user is found by name, or by code when the
		/// name is null. Time-based locks are applied next, then the password or code is checked
		/// against the failed-attempt counter, then deactivation, locks and password age decide the
		/// result. On success the failed-attempt counter is reset and LastLogon is updated.
		/// </summary>
		private LogOnSuccess VerifyUser(string strUser, string strPassword,string strCode, bool bCheckSuperUsers, out UserDefinition ud)
		{
			ud = null;
			try {
				// At least a name or a code is needed, and without a password only a code can
				// identify the user.
				if (strUser == null && strCode==null) return LogOnSuccess.UnknownUser;
				if (strPassword == null && strCode==null) return LogOnSuccess.UnknownUser;
				if (strUser != null) {
					if (bCheckSuperUsers) {
						if (m_super != null && strUser == m_super.Name) ud = m_super;
						// The admin check runs after the super check, so if both share a name the
						// user admin wins.
						if (m_admin != null && strUser == m_admin.Name) ud = m_admin;
					}
					if (ud == null) ud = m_userDefs[strUser] as UserDefinition;
				} else {
					if (bCheckSuperUsers) {
						if (m_super != null && m_super.Code != null && strCode == m_super.Code) ud = m_super;
						if (m_admin != null && m_admin.Code != null && strCode == m_admin.Code) ud = m_admin;
					}
					if (ud == null) {
						// Code lookup takes the first table entry with that code; the Hashtable
						// order decides which one if codes repeat.
						foreach (UserDefinition aud in m_userDefs.Values) {
							if (aud.Code != null && aud.Code == strCode) {
								ud = aud;
								break;
							}
						}
					}
				}
				if (ud == null || ud.Deleted) return LogOnSuccess.UnknownUser;

				TimeSpan service;
				UserStates oldState;
				// Inactivity lock: with ExcludeInactiveUserTime 30 and a last log-on 31 days ago,
				// the user is Invalidated and refused before the password is even checked. Users
				// who never logged on (MinValue) are exempt.
				if (ud.Group.ExcludeInactiveUserTime > 0 && ud.LastLogon != DateTime.MinValue) {
					service = TimeTools.Now - ud.LastLogon;
					if (service.Days > ud.Group.ExcludeInactiveUserTime) {
						oldState = ud.State;
						ud.State = UserStates.Invalidated;
						ud.ChangedDuringRuntime = true;
                        LogChangeUserState(ud.Name, ud.Fullname, oldState, ud.State);
						return LogOnSuccess.TooLongSinceLastLogon;
					}
				}
				// With a timed exclusion, an Invalidated user whose InvalidatedUntil has passed is
				// reactivated with a full failed-attempt count before the password check.
				if (ud.Group.UserExclusionTime > 0) {
					if (ud.State == UserStates.Invalidated) {
						if (TimeTools.Now > ud.InvalidatedUntil) {
							oldState = ud.State;
							ud.InvalidatedUntil = DateTime.MinValue;
							ud.State = UserStates.Active;
							ud.RemainingLogOns = ud.Group.MaxFailedLogOns;
							ud.ChangedDuringRuntime = true;
							LogChangeUserState(ud.Name, ud.Fullname, oldState, ud.State);
						}
					}
				}
				int nHash;
				if (strPassword != null) {
					// An empty password is accepted for a stored value of 0, which is what
					// CryptString returns for empty input, without computing anything.
					if (ud.Password != 0 || strPassword.Length != 0) {
						nHash = CryptString(strPassword);
						if (nHash != ud.Password) {
							// Wrong password for the user: decrement remaining log ons
							if (ud.Group.MaxFailedLogOns > 0) {
								ud.RemainingLogOns --;
								ud.ChangedDuringRuntime = true;
								if (ud.RemainingLogOns <= 0) {
									// Lock out user for configured timespan
									oldState = ud.State;
									ud.State = UserStates.Invalidated;
									LogChangeUserState(ud.Name, ud.Fullname, oldState, ud.State);
									// Without an exclusion time, InvalidatedUntil is left as it
									// was.
									if (ud.Group.UserExclusionTime > 0) {
										ud.InvalidatedUntil = TimeTools.Now;
										ud.InvalidatedUntil = ud.InvalidatedUntil.AddMinutes(ud.Group.UserExclusionTime);
									}
									return LogOnSuccess.TooManyFailedLogOns;
								}
							}
							return LogOnSuccess.InvalidPassword;
						}
					}
				} else {
					// Code-only log-on: the code must be non-empty and equal the user's code.
					if (strCode != null && strCode.Length > 0) {
						if (strCode != ud.Code) return LogOnSuccess.InvalidPassword;
					} else return LogOnSuccess.InvalidPassword;
				}
				// User is deactivated
				if (ud.State == UserStates.Deactivated) return LogOnSuccess.UserDeactivated;
				// Covers users who are still locked even after a correct password.
				if (ud.State == UserStates.Invalidated) return LogOnSuccess.TooManyFailedLogOns;

				// Check password age
				bool bChange = false;
				// Interval in days: with RenewPasswordInterval 90 and RenewPasswordHintTime 10,
				// days 81 to 90 give SucceededChangePasswordSoon and day 91 sets PasswordExpired
				// and returns PasswordExpired.
				if (ud.Group.RenewPasswordInterval > 0) {
					service = TimeTools.Now.Subtract(ud.PasswordUsedSince);
					if (service.Days > ud.Group.RenewPasswordInterval) {
						ud.ChangedDuringRuntime = true;
						oldState = ud.State;
						ud.State = UserStates.PasswordExpired;
						LogChangeUserState(ud.Name, ud.Fullname, oldState, ud.State);
						return LogOnSuccess.PasswordExpired;
					}
					if (ud.Group.RenewPasswordHintTime > 0) {
						if (service.Days > ud.Group.RenewPasswordInterval - ud.Group.RenewPasswordHintTime)
							bChange = true;
					}
				}
				// Users already in PasswordExpired, such as newly added ones, get RenewPassword,
				// which LogOn does not accept as a log-on.
				if (ud.State == UserStates.PasswordExpired) return LogOnSuccess.RenewPassword;

				// A successful check restores the failed-attempt counter, flagging the user only
				// if it actually changed.
				if (ud.Group.MaxFailedLogOns > 0) {
					if (ud.RemainingLogOns != ud.Group.MaxFailedLogOns) {
						ud.RemainingLogOns = ud.Group.MaxFailedLogOns;
						ud.ChangedDuringRuntime = true;
					}
				}

				// Also updated by plain verification, so the inactivity lock counts from the last
				// successful check.
				ud.LastLogon =TimeTools.Now;
				if (bChange) return LogOnSuccess.SucceededChangePasswordSoon;
				return LogOnSuccess.Succeeded;
			} catch (Exception) {
				return LogOnSuccess.MethodCallFailed;
			}
		}

		/// <summary>
		/// Logs on after VerifyUser (including the super user and user admin) returns Succeeded or
		/// SucceededChangePasswordSoon; every other result is returned unchanged and m_current
		/// stays as it was. On success it sets the auto log-off countdown, makes the user current,
		/// rebuilds the authorization snapshot, then raises AuthorizationChanged and UserLoggedOn
		/// and writes the log entry.
		/// </summary>
		internal LogOnSuccess LogOn(string strUser, string strPassword, string strCode)
		{
			try{
				m_nCurrentAutoLogOffSeconds = 0;
				m_nSecondsToAutoLogOff = -1;
				UserDefinition ud;
				LogOnSuccess success = VerifyUser(strUser,strPassword,strCode,true,out ud);
				if (success != LogOnSuccess.Succeeded && success != LogOnSuccess.SucceededChangePasswordSoon)
					return success;

				// AutoLogOffTime is in minutes: 5 gives 300 seconds; 0 leaves auto log-off off and
				// the countdown at -1.
				m_nCurrentAutoLogOffSeconds = ud.Group.AutoLogOffTime*60;
				if (m_nCurrentAutoLogOffSeconds != 0) m_nSecondsToAutoLogOff = m_nCurrentAutoLogOffSeconds;
				m_current = ud;
				// Starts idle time at zero so the new user is not logged off at once for idleness
				// left over from before.
				ResetTimeOfLastUserAction();
				// Remember user
				UMC.SysConti.RuntimeConfig.ProposedLastUser = m_current.Name;

				// The snapshot is rebuilt from scratch; in rights mode unknown or deleted rights
				// are skipped, and duplicates are stored once.
				m_currentRights.Clear();
				m_nCurrentLevel = 0;
				if (AuthorizationSystem == AuthorizationSystemTypes.Level)
					m_nCurrentLevel = m_current.Group.Level;
				else {
					string[] strRts = m_current.Group.Rights;
					string strRight;
					RightDefinition rd;
					foreach (string strRt in strRts) {
						strRight = strRt;
						rd = GetRightDef(strRight);
						if (rd != null && !rd.Deleted) {
							if (!m_currentRights.ContainsKey(strRight))
								m_currentRights.Add(strRight,rd);
						}
					}
				}

				Fire_AuthorizationChanged();
				Fire_UserLoggedOn(m_current.CopyToExternalUser());
				LogUserLogOn(m_current.Name, m_current.Fullname, m_current.Group.Name, m_current.Group.Text);
				return success;
			}catch(Exception){
				m_currentRights.Clear();
				m_nCurrentLevel = 0;
				m_nCurrentAutoLogOffSeconds = 0;
				return LogOnSuccess.MethodCallFailed;
			}
		}

		internal bool LogOff()
		{
			return LogOff(false);
		}

		/// <summary>
		/// Returns false when nobody is logged on. The log-off time goes into LastLogon, so the
		/// inactivity lock counts from it. State is cleared before the events are raised, so
		/// handlers already see no current user and no rights.
		/// </summary>
		internal bool LogOff(bool bAuto)
		{
			if (m_current == null) return false;
			UserDefinition ub = m_current;
			ub.LastLogon = TimeTools.Now;

			// Remember user
			UMC.SysConti.RuntimeConfig.ProposedLastUser = ub.Name;

			m_current = null;
			m_currentRights.Clear();
			m_nCurrentAutoLogOffSeconds = 0;
			m_nSecondsToAutoLogOff = -1;
			m_nCurrentLevel = 0;

			Fire_AuthorizationChanged();
			Fire_UserLoggedOff(ub.CopyToExternalUser(), bAuto);

			LogUserLogOff(ub.Name, ub.Fullname, bAuto);
			return true;
		}

		/// <summary>
		/// Creates a rights-mode right flagged for saving; an empty name or level mode is rejected.
		/// A deleted right with the same name is replaced, a live one is reported as
		/// RightAlreadyDefined.
		/// </summary>
		internal AddRightSuccess CreateRight(string strName, string strComment, string strLocalizeableName, bool bDisabled)
		{
			try {
				if (strName == null || strName.Length == 0)
					return AddRightSuccess.WrongParam;
				if (AuthorizationSystem == AuthorizationSystemTypes.Level)
					return AddRightSuccess.NotValidForAuthorizationSystem;
				if (m_rights.ContainsKey(strName)) {
					if (!m_rights[strName].Deleted) return AddRightSuccess.RightAlreadyDefined;
					m_rights.Remove(strName);
				}
				RightDefinition rd = new RightDefinition();
				rd.ChangedDuringRuntime = true;
				rd.Name = strName;
				rd.Comment = strComment;
				rd.Active = !bDisabled;
				m_rights.Add(strName,rd);
				UMC.SysConti.InstallSaveUserRequest();
				LogAddRight(rd.Name, rd.Text);
				return AddRightSuccess.Succeeded;
			} catch (Exception) {
				return AddRightSuccess.MethodCallFailed;
			}
		}

		/// <summary>
		/// Adds an existing, non-deleted right to each named group, skipping unknown names. While
		/// ChangeGroup logging is on, a copy of the group is taken before the change so
		/// LogChangeGroup can compare the two. The result is true when at least one group was
		/// touched, even if it already had the right.
		/// </summary>
		internal bool AddRightToGroups(string strRight, string[] strGroups)
		{
			try {
				if (!m_rights.ContainsKey(strRight) || m_rights[strRight].Deleted) return false;
				bool bChanged = false;
				foreach (string strGroup in strGroups) {
					UserGroupDefinition gd = m_groupDefs[strGroup] as UserGroupDefinition;
					if (gd == null) continue;
					MelveLor.UserManagement.UserGroup eg = null;
					bool bLog = IsChangeGroupLogging;
					if (bLog) eg = gd.CopyToExternalGroup();
					gd.AddRight(strRight);
					if (bLog) {
						UserGroupDefinition ngd = new UserGroupDefinition();
						ngd.CopyFromExternalGroup(eg);
						LogChangeGroup(ngd, gd);
					}
					gd.ChangedDuringRuntime = true;
					bChanged = true;
				}
				if (bChanged) UMC.SysConti.InstallSaveUserRequest();
				return bChanged;
			} catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// Adds each known, non-deleted right to one group; unknown or deleted rights are skipped
		/// silently, and false comes back when nothing was added or the group is unknown.
		/// </summary>
		internal bool AddRightsToGroup(string[] strRights, string strGroup)
		{
			try {
				bool bChanged = false;
				UserGroupDefinition gd = m_groupDefs[strGroup] as UserGroupDefinition;
				if (gd == null) return false;
				foreach (string strRight in strRights) {
					if (!m_rights.ContainsKey(strRight) || m_rights[strRight].Deleted) continue;
					gd.AddRight(strRight);
					gd.ChangedDuringRuntime = true;
					bChanged = true;
				}
				if (bChanged) InstallSaveUserRequest();
				return bChanged;
			} catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Updates Active and Comment of a known right; because the snapshot holds the same
		/// RightDefinition, the new Active value takes effect for the logged-on user at once,
		/// without an AuthorizationChanged event.
		/// </summary>
		internal ChangeRightSuccess ChangeRight(MelveLor.UserManagement.Right changedRight)
		{
			RightDefinition rd = GetRightDef(changedRight.Name);
			if (rd == null) return ChangeRightSuccess.UnknownRight;
			rd.ChangedDuringRuntime = true;
			rd.Active = changedRight.Active;
			rd.Comment = changedRight.Comment;
			InstallSaveUserRequest();
			return ChangeRightSuccess.Succeeded;
		}

		internal bool AddRightToGroup(string strRight, string strGroup)
		{
			string[] sGroup = new string[1];
			sGroup[0] = strGroup;
			return AddRightToGroups(strRight, sGroup);
		}

		/// <summary>
		/// Removes a right from each named group, skipping unknown groups; deleted rights can still
		/// be removed since only their presence in the table is checked.
		/// </summary>
		internal bool RemoveRightFromGroups(string strRight, string[] strGroups)
		{
			try {
				if (!m_rights.ContainsKey(strRight)) return false;
				bool bChanged = false;
				foreach (string strGroup in strGroups) {
					UserGroupDefinition gd = m_groupDefs[strGroup] as UserGroupDefinition;
					if (gd == null) continue;
					gd.RemoveRight(strRight);
					gd.ChangedDuringRuntime = true;
					bChanged = true;
				}
				if (bChanged) InstallSaveUserRequest();
				return bChanged;
			} catch (Exception)
			{
				return false;
			}
		}
		internal bool RemoveRightsFromGroup(string[] strRights, string strGroup)
		{
			try {
				bool bChanged = false;
				UserGroupDefinition gd = m_groupDefs[strGroup] as UserGroupDefinition;
				if (gd == null) return false;
				foreach (string strRight in strRights) {
					if (!m_rights.ContainsKey(strRight)) continue;
					gd.RemoveRight(strRight);
					gd.ChangedDuringRuntime = true;
					bChanged = true;
				}
				if (bChanged) InstallSaveUserRequest();
				return bChanged;
			} catch (Exception)
			{
				return false;
			}
		}

		internal bool RemoveRightFromGroup(string strRight, string strGroup)
		{
			string[] sGroup = new string[1];
			sGroup[0] = strGroup;
			return RemoveRightFromGroups(strRight,sGroup);
		}


		/// <summary>
		/// Replaces a group's rights with those in the list that exist in the rights table, deleted
		/// ones included; unknown names are dropped. A save is requested even when the list is
		/// empty.
		/// </summary>
		internal bool ChangeGroupRights(string[] strRights, string strGroup)
		{
			try {
				UserGroupDefinition gd = m_groupDefs[strGroup] as UserGroupDefinition;
				if (gd == null) return false;
				gd.ClearRights();
				gd.ChangedDuringRuntime = true;
				foreach (string strRight in strRights) {
					RightDefinition rd = GetRightDef(strRight);
					if (rd == null) continue;
					gd.AddRight(strRight);
				}
				InstallSaveUserRequest();
				return true;
			} catch (Exception)
			{
				return false;
			}
		}

		internal bool ActivateRight(string right)
		{
			string[] aRights = new string[1];
			aRights[0] = right;
			return ActivateRights(aRights);
		}

		internal bool ActivateRights(string[] rights)
		{
			try {
				return ChangeRightsActiveState(rights,true);
			} catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Counts only real transitions: rights already in the target state, or unknown ones,
		/// change nothing. AuthorizationChanged is raised only when a changed right is in the
		/// current user's snapshot, since only then does IsAuthorized give a different answer.
		/// </summary>
		private bool ChangeRightsActiveState(string[] strRights,bool bActive)
		{
			bool bChanged = false;
			bool bChangeAuth = false;
			foreach (string right in strRights)
			{
				RightDefinition rd = GetRightDef(right);
				if (rd != null) {
					if (rd.Active != bActive) {
						bChanged = true;
						rd.Active = bActive;
						if (bActive)
							LogActivateRight(rd.Name, rd.Text);
						else
							LogDeactivateRight(rd.Name, rd.Text);
						if (m_currentRights.ContainsKey(right)) bChangeAuth = true;
					}
				}
			}
			if (bChanged) InstallSaveUserRequest();
			if (bChangeAuth) Fire_AuthorizationChanged();
			return bChanged;
		}

		internal bool DeactivateRight(string right)
		{
			string[] aRights = new string[1];
			aRights[0] = right;
			return DeactivateRights(aRights);
		}

		internal bool DeactivateRights(string[] rights)
		{
			try {
				return ChangeRightsActiveState(rights,false);
			} catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Marks a right deleted but leaves it in the table and in the groups; LogOn skips deleted
		/// rights and VerifyGroupRights strips them from groups. An unknown name makes the
		/// Dictionary indexer throw, which ends as false.
		/// </summary>
		internal bool DeleteRight(string name)
		{
			try {
				RightDefinition rd = m_rights[name];
				if (rd == null || rd.Deleted) return false;
				rd.Deleted = true;
				rd.ChangedDuringRuntime = true;
				LogRemoveRight(rd.Name, rd.Text);
				return true;
			} catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Returns null in level mode and an empty array if reading the table fails; deleted rights
		/// are left out.
		/// </summary>
		internal string[] GetAllRightNames()
		{
			if (AuthorizationSystem == AuthorizationSystemTypes.Level)
				return null;
			try {
				List<String> al = new List<string>();
				foreach (RightDefinition rd in m_rights.Values)
					if (!rd.Deleted) al.Add(rd.Name);
				return al.ToArray();
			} catch (Exception) {
				return new string[0];
			}
		}

		internal MelveLor.UserManagement.Right[] GetAllRights()
		{
			if (AuthorizationSystem == AuthorizationSystemTypes.Level)
				return null;
			try {
				List<MelveLor.UserManagement.Right> al = new List<MelveLor.UserManagement.Right>();
				foreach (RightDefinition rd in m_rights.Values)
					if (!rd.Deleted) al.Add(rd.CopyToExternalRight());
				return al.ToArray();
			} catch (Exception) {
				return null;
			}
		}

		internal MelveLor.UserManagement.Right GetRight(string strName)
		{
			RightDefinition rd = GetRightDef(strName);
			if (rd != null && !rd.Deleted) return rd.CopyToExternalRight();
			else return null;
		}

		/// <summary>
		/// Returns copies of the groups holding the right, deleted groups included, or null when
		/// none do.
		/// </summary>
		internal MelveLor.UserManagement.UserGroup[] GetGroups(string strRight)
		{
			try {
				ArrayList al = new ArrayList();
				foreach (UserGroupDefinition gd in m_groupDefs.Values) {
					if (gd.ContainsRight(strRight))
						al.Add(gd);
				}
				if (al.Count == 0) return null;
				MelveLor.UserManagement.UserGroup[] arg = new MelveLor.UserManagement.UserGroup[al.Count];
				for (int i = 0; i < al.Count; i++)
					arg[i] = (al[i] as UserGroupDefinition).CopyToExternalGroup();
				return arg;
			} catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// A duplicate name makes Dictionary.Add throw, which is reported as false and keeps the
		/// first definition.
		/// </summary>
		internal bool AddRightDefinition(RightDefinition rd)
		{
			try {
				m_rights.Add(rd.Name,rd);
				return true;
			} catch (Exception) {}
			return false;
		}

		/// <summary>
		/// Unknown names (KeyNotFoundException) and null names both come back as null; deleted
		/// rights are still returned.
		/// </summary>
		internal RightDefinition GetRightDef(string strName)
		{
			try {
				return m_rights[strName];
			} catch (Exception) {}
			return null;
		}

		internal int RightCount
		{
			get {
				int n = 0;
				foreach (RightDefinition rd in m_rights.Values) {
					if (!rd.Deleted) n++;
				}
				return n;
			}
		}

		/// <summary>
		/// Rights mode only: strips from each group the rights that are unknown or deleted. Names
		/// are collected first and removed after the scan of that group; the list is cleared per
		/// group.
		/// </summary>
		internal void VerifyGroupRights()
		{
			if (AuthorizationSystem != AuthorizationSystemTypes.Rights) return;
			ArrayList al = new ArrayList();
			foreach (UserGroupDefinition gd in m_groupDefs.Values) {
				string[] sRights = gd.Rights;
				if (sRights != null && sRights.Length > 0) {
					foreach (string strRight in sRights) {
						RightDefinition rd = GetRightDef(strRight);
						if (rd == null || rd.Deleted) al.Add(strRight);
					}
					if (al.Count > 0) {
						foreach (string strRight in al) {
							gd.RemoveRight(strRight);
						}
						gd.ChangedDuringRuntime = true;
					}
				}
				al.Clear();
			}
		}

		/// <summary>
		/// The private groups of the super user and user admin are returned only while that account
		/// is logged on.
		/// </summary>
		internal MelveLor.UserManagement.UserGroup GetGroup(string strName)
		{
			UserGroupDefinition gd = m_groupDefs[strName] as UserGroupDefinition;
			if (gd != null) return gd.CopyToExternalGroup();
			else {
				if (m_super != null && m_current == m_super && strName == m_super.Group.Name) return m_super.Group.CopyToExternalGroup();
				else if (m_admin != null && m_current == m_admin && strName == m_admin.Group.Name) return m_admin.Group.CopyToExternalGroup();
				else return null;
			}
		}

		/// <summary>
		/// Removes the right from every group, deleted ones included, then adds it to the named
		/// groups; the right itself is not checked against the table. True means at least one named
		/// group existed.
		/// </summary>
		internal bool ChangeRightGroups(string strRight, string[] strGroups)
		{
			// Remove right from all groups and add to the supplied groups
			foreach (Object o in m_groupDefs.Values) {
				UserGroupDefinition ug = (UserGroupDefinition)o;
				ug.RemoveRight(strRight);
			}
			bool bChanged = false;
			foreach (string strGroup in strGroups) {
				UserGroupDefinition gd = m_groupDefs[strGroup] as UserGroupDefinition;
				if (gd == null) continue;
				bChanged = true;
				gd.AddRight(strRight);
			}
			if (bChanged) UMC.SysConti.InstallSaveUserRequest();
			return bChanged;
		}

		/// <summary>
		/// The placeholder names of the built-in admin groups are reserved. A deleted group with
		/// removable users can be replaced by a new one of the same name; any other existing name
		/// is refused.
		/// </summary>
		internal AddGroupSuccess AddGroup(MelveLor.UserManagement.UserGroup newGroup)
		{
			if (newGroup == null) return AddGroupSuccess.WrongParam;
			if (newGroup.Name.StartsWith("$") && (newGroup.Name == "$UserAdminGroup$" || newGroup.Name == "$SuperUserGroup$"))
				return AddGroupSuccess.GroupAlreadyDefined;

			if (m_groupDefs.ContainsKey(newGroup.Name)) {
				UserGroupDefinition ogd = m_groupDefs[newGroup.Name] as UserGroupDefinition;
				if (ogd.Deleted && ogd.UsersRemovable) m_groupDefs.Remove(newGroup.Name);
				else return AddGroupSuccess.GroupAlreadyDefined;
			}
			UserGroupDefinition gd = new UserGroupDefinition();
			gd.CopyFromExternalGroup(newGroup);
			gd.ChangedDuringRuntime = true;
			m_groupDefs.Add(gd.Name,gd);

			LogAddGroup(gd);
			UMC.SysConti.InstallSaveUserRequest();
			return AddGroupSuccess.Succeeded;
		}

		/// <summary>
		/// When ChangeGroup logging is on, the new settings are built into a temporary definition
		/// first so the old and new values can be compared before the group is overwritten.
		/// </summary>
		internal ChangeGroupSuccess ChangeGroup(MelveLor.UserManagement.UserGroup changedGroup)
		{
			UserGroupDefinition gd = m_groupDefs[changedGroup.Name] as UserGroupDefinition;
			if (gd == null) return ChangeGroupSuccess.UnknownGroup;

			if (IsChangeGroupLogging)
			{
				UserGroupDefinition newGd = new UserGroupDefinition();
				newGd.CopyFromExternalGroup(changedGroup);
				LogChangeGroup(gd, newGd);
			}

			gd.CopyFromExternalGroup(changedGroup);
			gd.ChangedDuringRuntime = true;
			UMC.SysConti.InstallSaveUserRequest();
			return ChangeGroupSuccess.Succeeded;
		}

		/// <summary>
		/// A group with users can only be deleted if its users are removable; they are then marked
		/// Deleted along with the group. Deleted groups count as unknown here.
		/// </summary>
		internal ChangeGroupSuccess DeleteGroup(string name)
		{
			UserGroupDefinition gd = m_groupDefs[name] as UserGroupDefinition;
			if (gd == null || gd.Deleted) return ChangeGroupSuccess.UnknownGroup;
			string[] us = gd.GetUserNames();
			if (us != null) {
				if (!gd.UsersRemovable) return ChangeGroupSuccess.DeleteNotPermitted;
				foreach (string strUser in us) {
					UserDefinition user = m_userDefs[strUser] as UserDefinition;
					if (user != null) {
						user.Deleted = true;
						user.ChangedDuringRuntime = true;
					}
				}
			}
			gd.Deleted = true;
			gd.ChangedDuringRuntime = true;
			UMC.SysConti.InstallSaveUserRequest();
			LogRemoveGroup(gd.Name, gd.Text);
			return ChangeGroupSuccess.Succeeded;
		}

		internal int GroupCount
		{
			get {
				// Skips non-deleted-group counting when the table is empty.
				if (m_groupDefs.Count == 0) return 0;
				int nCount = 0;
				foreach (UserGroupDefinition gd in m_groupDefs.Values) {
					if (gd != null && !gd.Deleted) nCount ++;
				}
				return nCount;
			}
		}

		/// <summary>
		/// The array is sized from GroupCount, so it holds exactly the non-deleted groups; null
		/// when there are none.
		/// </summary>
		internal MelveLor.UserManagement.UserGroup[] GetGroups()
		{
			int nC = GroupCount;
			if (nC == 0) return null;
			MelveLor.UserManagement.UserGroup[] aRes = new MelveLor.UserManagement.UserGroup[nC];
			int i = 0;
			foreach (UserGroupDefinition gd in m_groupDefs.Values) {
				if (gd != null && !gd.Deleted) {
					aRes[i] = gd.CopyToExternalGroup();
					i++;
				}
			}
			return aRes;
		}

		internal void ResetTimeOfLastUserAction()
		{
			m_dtLastAction = TimeTools.Now;
		}

		/// <summary>
		/// Any input seen since the last tick restarts the idle period. Idle seconds are rounded to
		/// an int before the check.
		/// </summary>
		private void OnOneSecondTick()
		{
			if (UserInputInfoClass.UserInputChanged) ResetTimeOfLastUserAction();
			TimeSpan ts = TimeTools.Now.Subtract(m_dtLastAction);
			OnUserIdleTime(Convert.ToInt32(ts.TotalSeconds));
		}

		/// <summary>
		/// A limit of 0 means nobody is logged on or the group has no auto log-off. Below the
		/// limit, the remaining seconds are published: limit 300 and 120 idle seconds give 180. At
		/// the limit, UserLogOffAutoQuery handlers may call CancelAutoLogOff; if none does, the
		/// user is logged off automatically.
		/// </summary>
		private void OnUserIdleTime(int Seconds)
		{
			if (m_nCurrentAutoLogOffSeconds == 0) return;
			if (Seconds >= m_nCurrentAutoLogOffSeconds) {
				// After a veto the check returns here each second until input brings idle time
				// below the limit, which clears the veto again.
				if (m_bCancelAutoLogOff) return;
				try {
					Fire_UserLogOffAutoQuery(CurrentUser);
				} catch (Exception) {}
				if (!m_bCancelAutoLogOff) LogOff(true);
			} else {
				m_nSecondsToAutoLogOff = m_nCurrentAutoLogOffSeconds - Seconds;
				Fire_SecondsToAutoLogOffChanged(m_nCurrentAutoLogOffSeconds - Seconds);
				m_bCancelAutoLogOff = false;
			}
		}

		internal void CancelAutoLogOff()
		{
			m_bCancelAutoLogOff = true;
		}

		internal int SecondsToAutoLogOff
		{get{return m_nSecondsToAutoLogOff;}}

		internal delegate void LogOffHandler(User priorUser, bool autoLoggedOff);
		internal event LogOffHandler UserLoggedOff;
		/// <summary>
		/// Handler exceptions are logged, not rethrown; a throwing handler also skips clearing the
		/// published user values, which come after the call.
		/// </summary>
		private void Fire_UserLoggedOff(User priorUser, bool autoLoggedOff)
		{
			try {
				if (UserLoggedOff != null) UserLoggedOff(priorUser, autoLoggedOff);
				UpdateUserAndGroupNames(null);
			} catch (Exception ex) {
				EventLog.ExceptionLog(
					EventSource.UserManagement,
					EventCategory.Error,
					"UserManagement.Exception",
					ex,
					"UserSystemManager.Fire_UserLoggedOff",
					ex.Message);
			}
		}

		internal delegate void LogOnHandler(User newUser);
		internal event LogOnHandler UserLoggedOn;
		private void Fire_UserLoggedOn(User newUser)
		{
			try {
				if (UserLoggedOn != null) UserLoggedOn(newUser);
				UpdateUserAndGroupNames (newUser);
			} catch (Exception ex) {
				EventLog.ExceptionLog(
					EventSource.UserManagement,
					EventCategory.Error,
					"UserManagement.Exception",
					ex,
					"UserSystemManager.Fire_UserLoggedOn",
					ex.Message);
			}
		}

		/// <summary>
		/// Publishes the current user's name, full name, group name, group text and level as
		/// __CURRENT_USER values; with no user they are cleared and the level is -1. The countdown
		/// value is reset to 0 in both cases.
		/// </summary>
		private void UpdateUserAndGroupNames(User newUser)
		{
			if (newUser == null) {
				AppService.VWSet("__CURRENT_USER.NAME", "");
				AppService.VWSet("__CURRENT_USER.FULLNAME", "");
				AppService.VWSet("__CURRENT_USER.GROUPNAME", "");
				AppService.VWSet("__CURRENT_USER.GROUPTEXT", "");
				AppService.VWSet("__CURRENT_USER.LEVEL", -1);
			}
			else {
				AppService.VWSet("__CURRENT_USER.NAME", newUser.Name);
				AppService.VWSet("__CURRENT_USER.FULLNAME", newUser.FullName);
				AppService.VWSet("__CURRENT_USER.GROUPNAME", newUser.GroupName);
				if (newUser.Group == null) {
					AppService.VWSet("__CURRENT_USER.GROUPTEXT", "");
					// With no group object, the level is published as an empty string, not a
					// number.
					AppService.VWSet("__CURRENT_USER.LEVEL", "");
				} else {
					AppService.VWSet("__CURRENT_USER.GROUPTEXT", newUser.Group.Text);
					AppService.VWSet("__CURRENT_USER.LEVEL", newUser.Group.Level);
				}
			}
			AppService.VWSet("__CURRENT_USER.SECONDS_TO_AUTOLOGOFF", 0);
		}

		internal delegate void AutoLogOffHandler(User priorUser);
		internal event AutoLogOffHandler UserLogOffAutoQuery;
		private void Fire_UserLogOffAutoQuery(User priorUser)
		{
			try {
				if (UserLogOffAutoQuery != null) UserLogOffAutoQuery(priorUser);
			} catch (Exception ex) {
				EventLog.ExceptionLog(
					EventSource.UserManagement,
					EventCategory.Error,
					"UserManagement.Exception",
					ex,
					"UserSystemManager.Fire_UserLogOffAutoQuery",
					ex.Message);
			}
		}

		/// <summary>
		/// Makes a failing countdown update log only its first exception; the flag is never
		/// cleared.
		/// </summary>
		private bool m_bErrorReported = false;
		internal delegate void SecondsToAutoLogOffChangedHandler(int nSeconds);
		internal event SecondsToAutoLogOffChangedHandler SecondsToAutoLogOffChanged;
		private void Fire_SecondsToAutoLogOffChanged(int nSeconds)
		{
			try {
				if (SecondsToAutoLogOffChanged != null)
					SecondsToAutoLogOffChanged(nSeconds);
				AppService.VWSet("__CURRENT_USER.SECONDS_TO_AUTOLOGOFF", nSeconds);
 			} catch (Exception ex) {
				if (!m_bErrorReported) EventLog.ExceptionLog(
					EventSource.UserManagement,
					EventCategory.Error,
					"UserManagement.Exception",
					ex,
					"UserSystemManager.Fire_SecondsToAutoLogOffChanged",
					ex.Message);
				m_bErrorReported = true;
			}
		}

		internal delegate void AuthorizationChangedHandler();
		internal event AuthorizationChangedHandler AuthorizationChanged;
		private void Fire_AuthorizationChanged()
		{
			try {
				if (AuthorizationChanged != null) AuthorizationChanged();
			} catch (Exception ex) {
				EventLog.ExceptionLog(
					EventSource.UserManagement,
					EventCategory.Error,
					"UserManagement.Exception",
					ex,
					"UserSystemManager.Fire_AuthorizationChanged",
					ex.Message);
			}
		}

		/// <summary>
		/// Turns a string into the 32-bit value stored as a password. Each char gives two bytes,
		/// low then high. Each byte, times a byCP entry chosen by position mod 5, is added to one
		/// of three sums chosen by position mod 3, and a fourth sum adds its set-bit count times
		/// the first sum; all sums wrap at 256. Null or empty input gives 0.
		/// </summary>
		internal int CryptString(string strText)
		{
			if (strText == null || strText.Length == 0) return 0;
			byte[] byCP = { 7,11,13,17,19};
			byte[] bySum = new byte[4];
			char[] sAnsi = strText.ToCharArray();
			byte by;
			for (int i=0;i<sAnsi.Length*2;i++)
			{
				if (i%2 == 0) by = (byte)(sAnsi[i/2] & 0xFF);
				else by = (byte)((sAnsi[i/2] >> 8) & 0xFF);
				// Trace for "A" (0x41): byte 0 adds 0x41*7, so bySum[0] = 455 mod 256 = 199 and
				// bySum[3] = 2*199 mod 256 = 142; the zero high byte adds nothing.
				bySum[i%3]    += (byte)(by * byCP[i%5]);
				bySum[3]      += (byte)(CountBits(by) * bySum[0]);
			}
			int nRes = 0;
			// Interleaves the four sums: bit i of the result is bit i/4 of bySum[i%4], so bits 0
			// to 3 are the lowest bits of sums 0 to 3. Bit 31 can be set, so results may be
			// negative.
			for (int i=0;i<32;i++)
				nRes |= ((bySum[i%4] >> (i/4))&1)<<i;

			return nRes;
		}

		/// <summary>
		/// Counts set bits, for example 2 for 0x41.
		/// </summary>
		private byte CountBits(byte byIn)
		{
			byte n;
			byte res = 0;
			for (n = 0; n < 8; n++) res += (byte)((byIn >> n) & 1);
			return res;
		}

		internal string RuntimeFileName
		{
			get {
				SystemsContainer SYS = SC.SysConti;
				return string.Format("{0}{1}.urc", SYS.SystemConfig.RuntimeCfgPath, SYS.SystemConfig.ProjectName);
			}
		}
		/// <summary>
		/// Writes the whole runtime file again: runtime, password and user policies, then groups
		/// whose SavedDuringRuntime is set, wrapped in a single UserGroups element only if there is
		/// at least one, then, in rights mode, changed rights and the forbidden passwords.
		/// StopWriting is checked before starting and in each loop; stopping part-way still closes
		/// the file and returns true.
		/// </summary>
		internal bool SaveChangedConfiguration()
		{
			if (SC.StopWriting) return false;
			string strFile = RuntimeFileName;
			XmlTextWriter w = new XmlTextWriter(strFile,System.Text.Encoding.UTF8);
			w.Formatting = Formatting.Indented;
			w.Indentation = 1;
			w.IndentChar = '\t';
			w.WriteStartElement("MelveLorUserManagementFile");
			w.WriteComment("1.1");
			RuntimeConfig.SaveRuntimeConfig(w);
			PasswordConfig.SavePasswordPolicies(w);
			UserConfig.SaveUserPolicies(w);
			bool bFirst = false;
			foreach (UserGroupDefinition gd in m_groupDefs.Values)
			{
				if (SC.StopWriting) {break;}
				if (gd.SavedDuringRuntime) {
					if (!bFirst) {
						w.WriteStartElement("UserGroups");
						bFirst = true;
					}
					gd.WriteGroupBranch(w);
				}
			}
			if (bFirst) w.WriteEndElement();
			if (AuthorizationSystem == AuthorizationSystemTypes.Rights) {
				bFirst = false;
				string strCRC32 = "";
				bool bGot = false;
				foreach (RightDefinition rd in m_rights.Values)
				{
					if (rd.ChangedDuringRuntime) {
						bGot = true;
						// The checksum input is each changed right's name plus a status digit: 3
						// for deleted and inactive, 2 for deleted, 1 for active and nothing for
						// inactive, so an active right "Op" adds "Op1".
						strCRC32 += rd.Name;
						if (rd.Deleted && !rd.Active)
							strCRC32 += "3";
						else {
							if (rd.Deleted)
								strCRC32 += "2";
							else if (rd.Active)
								strCRC32 += "1";
						}
					}
				}
				if (bGot && !SC.StopWriting) {
					w.WriteStartElement("Rights");
					int nCheck = CryptString(strCRC32);
					XML.XMLTools.WriteIntAttribute(w,"Checksum",nCheck,nCheck+1);
					foreach (RightDefinition rd in m_rights.Values)
					{
						if (SC.StopWriting) {break;}
						if (rd.ChangedDuringRuntime) rd.WriteRightAttributes(w);
					}
					w.WriteEndElement();
				}
				PasswordConfig.ForbiddenPasswords.SaveForbiddenPasswords(w);
			}
			w.WriteEndElement();
			w.Close();
			return true;
		}

		private System.Windows.Forms.Timer m_timer = null;

		/// <summary>
		/// Collapses bursts of change requests into one save: the first request starts a one-second
		/// Windows Forms timer, and later ones return while it is pending. Because that timer ticks
		/// on the UI message loop, the save runs there.
		/// </summary>
		internal void InstallSaveUserRequest()
		{
			if (!Runtime) return;
			if (m_timer != null) return;
			m_timer = new System.Windows.Forms.Timer();
			m_timer.Tick += OnDelayedSave;
			m_timer.Interval = 1000;
			m_timer.Enabled = true;
		}

		/// <summary>
		/// Single-shot: the timer is detached and disposed first, so a request made during the save
		/// starts a new one.
		/// </summary>
		private void OnDelayedSave(object sender, EventArgs e)
		{
			m_timer.Tick -= OnDelayedSave;
			m_timer.Enabled = false;
			m_timer.Dispose();
			m_timer = null;
			SaveChangedConfiguration();
		}

		/// <summary>
		/// Drops any pending delayed save and writes immediately, unless the power-failure setting
		/// says runtime behaviour is Stop.
		/// </summary>
		internal void EnterSaveState()
		{
			if (m_timer != null) {
				m_timer.Enabled = false;
				m_timer.Dispose();
				m_timer = null;
			}
			PowerFailureConfig pc = SC.SysConti.SystemConfig.PowerFailure;
			if (pc.RuntimeBehavior != PowerFailureRuntimeBehavior.Stop) {
				SaveChangedConfiguration();
			}
		}

		/// <summary>
		/// Registers the default texts for the keys used in messages by the user management;
		/// placeholders such as {0} are filled in by the callers.
		/// </summary>
		private void AddSystemTexts()
		{
			LSC.SysConti.AddSystemText("UserManagement.Caption","Benutzerverwaltung");
			LSC.SysConti.AddSystemText("UserManagement.InvalidRuntimeFile","Die gespeicherten Daten der Benutzerverwaltung enthalten einen Defekt! Es sind nur die administrativen Benutzer verfuegbar! Fehler bei: {0}");
			LSC.SysConti.AddSystemText("UserManagement.CorruptedRuntimeFile","Die gespeicherten Daten der Benutzerverwaltung enthalten einen Defekt oder sind modifiziert worden! Es sind nur die administrativen Benutzer verfuegbar! Fehler bei: {0}");
			LSC.SysConti.AddSystemText("UserManagement.GroupWithNoName","Es wurde eine Gruppe ohne Namen eingelesen. Dieser Eintrag wurden verworfen.");
			LSC.SysConti.AddSystemText("UserManagement.CorruptGroup","Die gespeicherte Gruppe \"{0}\" ist Defekt oder modifiziert worden! Die gespeicherten Daten für diese Gruppe werden verworfen!");
			LSC.SysConti.AddSystemText("UserManagement.CorruptUser","Der gespeicherte Benutzer \"{0}\" in der Gruppe \"{1}\" ist Defekt oder modifiziert worden! Die gespeicherten Daten für diesen Benutzer werden verworfen!");
			LSC.SysConti.AddSystemText("UserManagement.ReaderExc","Das Einlesen der Benutzerdaten hat eine Ausnahme ausgeloest! Fehler bei: {0}");
			LSC.SysConti.AddSystemText("UserManagement.ReadProjectExc","Einlesen der Projektdatei durch das Benutzermanagement im Bereich Settings hat einen Ausnahmefehler erzeugt. Der Reader steht bei {0} und NodeType {1} Meldung : {2}");

			LSC.SysConti.AddSystemText("UserManagement.CantAddRight","Recht {0} konnte nicht hinzugefuegt werden. Eventuell ist es doppelt definiert.");
			LSC.SysConti.AddSystemText("UserManagement.Exception","Im System Benutzerverwaltung ist eine Exception aufgetreten!\r\nFunktion: {0} Beschreibung: {1}");
		}

		/// <summary>
		/// Automatic and manual log-off share the same two parameters and differ only by event
		/// name.
		/// </summary>
		internal void LogUserLogOff(string strUser, string strFullName, bool bAutomatic)
		{
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(1, strUser);
			lp[1] = new LoggingParameter(2, strFullName);
			if (bAutomatic) LGC.SysConti.Log(LogCategory,"AutoLogOff",lp);
			else LGC.SysConti.Log(LogCategory,"LogOff",lp);
		}

		internal void LogUserLogOn(string strUser, string strFullName, string strGroup, string strGroupText)
		{
			LoggingParameter[] lp = new LoggingParameter[4];
			lp[0] = new LoggingParameter(1, strUser);
			lp[1] = new LoggingParameter(2, strFullName);
			lp[2] = new LoggingParameter(3, strGroup);
			lp[3] = new LoggingParameter(4, strGroupText);
			LGC.SysConti.Log(LogCategory,"LogOn",lp);
		}
		internal void LogVerifyUser(string strUser, string strFullName, string strGroup, string strGroupText)
		{
			LoggingParameter[] lp = new LoggingParameter[4];
			lp[0] = new LoggingParameter(1, strUser);
			lp[1] = new LoggingParameter(2, strFullName);
			lp[2] = new LoggingParameter(3, strGroup);
			lp[3] = new LoggingParameter(4, strGroupText);
			LGC.SysConti.Log(LogCategory,"VerifyUser",lp);
		}
		internal void LogAddUser(string strUser, string strFullName, string strGroup, string strGroupText)
		{
			LoggingParameter[] lp = new LoggingParameter[4];
			lp[0] = new LoggingParameter(1, strUser);
			lp[1] = new LoggingParameter(2, strFullName);
			lp[2] = new LoggingParameter(3, strGroup);
			lp[3] = new LoggingParameter(4, strGroupText);
			LGC.SysConti.Log(LogCategory,"AddUser",lp);
		}
		internal void LogChangeUser(string strUser, string strFullName, string strOldGroup, string strOldGroupText, string strNewGroup, string strNewGroupText)
		{
			LoggingParameter[] lp = new LoggingParameter[6];
			lp[0] = new LoggingParameter(1, strUser);
			lp[1] = new LoggingParameter(2, strFullName);
			lp[2] = new LoggingParameter(3, strOldGroup);
			lp[3] = new LoggingParameter(4, strOldGroupText);
			lp[4] = new LoggingParameter(5, strNewGroup);
			lp[5] = new LoggingParameter(6, strNewGroupText);
			LGC.SysConti.Log(LogCategory,"ChangeUser",lp);
		}
		internal void LogRemoveUser(string strUser, string strFullName, string strGroup, string strGroupText)
		{
			LoggingParameter[] lp = new LoggingParameter[4];
			lp[0] = new LoggingParameter(1, strUser);
			lp[1] = new LoggingParameter(2, strFullName);
			lp[2] = new LoggingParameter(3, strGroup);
			lp[3] = new LoggingParameter(4, strGroupText);
			LGC.SysConti.Log(LogCategory,"RemoveUser",lp);
		}
		internal void LogChangePassword(string strUser, string strFullName)
		{
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(1, strUser);
			lp[1] = new LoggingParameter(2, strFullName);
			LGC.SysConti.Log(LogCategory,"ChangePassword",lp);
		}

		/// <summary>
		/// Built only when the AddGroup event is active, because all twelve group settings are
		/// collected.
		/// </summary>
		internal void LogAddGroup(UserGroupDefinition newGroup)
		{
			if (!LGC.SysConti.IsActiveEvent(LogCategory,"AddGroup")) return;
			LoggingParameter[] lp = new LoggingParameter[12];
			lp[ 0] = new LoggingParameter(1, newGroup.Name);
			lp[ 1] = new LoggingParameter(2, newGroup.Text);
			lp[ 2] = new LoggingParameter(3, newGroup.RightsString);
			lp[ 3] = new LoggingParameter(4, newGroup.UsersRemovable);
			lp[ 4] = new LoggingParameter(5, newGroup.AutoLogOffTime);
			lp[ 5] = new LoggingParameter(6, newGroup.RenewPasswordInterval);
			lp[ 6] = new LoggingParameter(7, newGroup.RenewPasswordHintTime);
			lp[ 7] = new LoggingParameter(8, newGroup.MaxFailedLogOns);
			lp[ 8] = new LoggingParameter(9, newGroup.UserExclusionTime);
			lp[ 9] = new LoggingParameter(10, newGroup.ExcludeInactiveUserTime);
			lp[10] = new LoggingParameter(11, newGroup.ProposeLastUserTime);
			lp[11] = new LoggingParameter(12, newGroup.MinimumPasswordAge);
			LGC.SysConti.Log(LogCategory,"AddGroup",lp);
		}

		internal bool IsChangeGroupLogging
		{get {return LGC.SysConti.IsActiveEvent(LogCategory,"ChangeGroup");}}

		/// <summary>
		/// Always logs the group name and text, then adds parameters only for settings that differ
		/// between old and new; most get an old and new pair, UsersRemovable only the new value.
		/// Nothing is logged when no setting differs.
		/// </summary>
		internal void LogChangeGroup(UserGroupDefinition oldGroup, UserGroupDefinition newGroup)
		{
			bool bChanged = false;
			List<LoggingParameter> al = new List<LoggingParameter>();

			al.Add(new LoggingParameter(1,oldGroup.Name));
			al.Add(new LoggingParameter(2,oldGroup.Text));
			string sr1 = oldGroup.RightsString;
			string sr2 = newGroup.RightsString;
			if (sr1.CompareTo(sr2) != 0) {
				bChanged = true;
				al.Add(new LoggingParameter(3, sr1));
				al.Add(new LoggingParameter(4, sr2));
			}
			if (oldGroup.UsersRemovable != newGroup.UsersRemovable) {
				bChanged = true;
				al.Add(new LoggingParameter(5,newGroup.UsersRemovable));
			}
			if (oldGroup.AutoLogOffTime != newGroup.AutoLogOffTime) {
				 bChanged = true;
				al.Add(new LoggingParameter(6,oldGroup.AutoLogOffTime));
				al.Add(new LoggingParameter(7,newGroup.AutoLogOffTime));
			}
			if (oldGroup.RenewPasswordInterval != newGroup.RenewPasswordInterval) {
				bChanged = true;
				al.Add(new LoggingParameter(8,oldGroup.RenewPasswordInterval));
				al.Add(new LoggingParameter(9,newGroup.RenewPasswordInterval));
			}
			if (oldGroup.RenewPasswordHintTime != newGroup.RenewPasswordHintTime) {
				bChanged = true;
				al.Add(new LoggingParameter(10,oldGroup.RenewPasswordHintTime));
				al.Add(new LoggingParameter(11,newGroup.RenewPasswordHintTime));
			}
			if (oldGroup.MaxFailedLogOns != newGroup.MaxFailedLogOns) {
				bChanged = true;
				al.Add(new LoggingParameter(12,oldGroup.MaxFailedLogOns));
				al.Add(new LoggingParameter(13,newGroup.MaxFailedLogOns));
			}
			if (oldGroup.UserExclusionTime != newGroup.UserExclusionTime) {
				bChanged = true;
				al.Add(new LoggingParameter(14,oldGroup.UserExclusionTime));
				al.Add(new LoggingParameter(15,newGroup.UserExclusionTime));
			}
			if (oldGroup.ExcludeInactiveUserTime != newGroup.ExcludeInactiveUserTime) {
				bChanged = true;
				al.Add(new LoggingParameter(16,oldGroup.ExcludeInactiveUserTime));
				al.Add(new LoggingParameter(17,newGroup.ExcludeInactiveUserTime));
			}
			if (oldGroup.ProposeLastUserTime != newGroup.ProposeLastUserTime) {
				bChanged = true;
				al.Add(new LoggingParameter(18,oldGroup.ProposeLastUserTime));
				al.Add(new LoggingParameter(19,newGroup.ProposeLastUserTime));
			}
			if (oldGroup.MinimumPasswordAge != newGroup.MinimumPasswordAge) {
				bChanged = true;
				al.Add(new LoggingParameter(20,oldGroup.MinimumPasswordAge));
				al.Add(new LoggingParameter(21,newGroup.MinimumPasswordAge));
			}
			if (bChanged)
				LGC.SysConti.Log(LogCategory,"ChangeGroup",al.ToArray());
		}

		internal void LogRemoveGroup(string strGroupName, string strGroupText)
		{
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(1, strGroupName);
			lp[1] = new LoggingParameter(2, strGroupText);
			LGC.SysConti.Log(LogCategory,"RemoveGroup",lp);
		}

		internal void LogAddRight(string strRightName, string strRightText)
		{
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(1, strRightName);
			lp[1] = new LoggingParameter(2, strRightText);
			LGC.SysConti.Log(LogCategory,"AddRight",lp);
		}
		internal void LogRemoveRight(string strRightName, string strRightText)
		{
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(1, strRightName);
			lp[1] = new LoggingParameter(2, strRightText);
			LGC.SysConti.Log(LogCategory,"RemoveRight",lp);
		}
		internal void LogActivateRight(string strRightName, string strRightText)
		{
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(1, strRightName);
			lp[1] = new LoggingParameter(2, strRightText);
			LGC.SysConti.Log(LogCategory,"ActivateRight",lp);
		}
		internal void LogDeactivateRight(string strRightName, string strRightText)
		{
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(1, strRightName);
			lp[1] = new LoggingParameter(2, strRightText);
			LGC.SysConti.Log(LogCategory,"DeactivateRight",lp);
		}

		/// <summary>
		/// Skipped when the state did not change or the event is inactive. States are logged as
		/// numbers; if the event defines parameter 5 or 6 as localized text, the old or new state
		/// is added as text looked up under "@" + source + "." + state, with that key minus the "@"
		/// as fallback.
		/// </summary>
		internal void LogChangeUserState(string strUser, string strFullName, UserStates usOld, UserStates usNew)
		{
			if (usOld == usNew) return;
			if (!LGC.SysConti.IsActiveEvent(LogCategory,"ChangeUserState")) return;
			LogCatDef CategoryDef = LGC.SysConti.Categories[LogCategory] as LogCatDef;
			LogEventDef EventDef = CategoryDef.Events["ChangeUserState"] as LogEventDef;
			List<LoggingParameter> plp = new List<LoggingParameter>();
			plp.Add(new LoggingParameter(1,strUser));
			plp.Add(new LoggingParameter(2,strFullName));
			plp.Add(new LoggingParameter(3,(int)usOld));
			plp.Add(new LoggingParameter(4,(int)usNew));

			foreach (LogParamDef pdf in EventDef.Params)
			{
				if (pdf.Index == 5)
					if (pdf.ParamType == ParamTypes.LocalizedText)
					{
						string sKey = string.Format("@{0}.{1}", pdf.Source, usOld);
						string sDef = LSC.SysConti.GetText(sKey, sKey.Substring(1));
						LoggingParameter lg = new LoggingParameter(true);
						lg.Index = 5;
						lg.ParamType = ParamTypes.LocalizedText;
						lg.Value = sDef;
						plp.Add(lg);
					}

				if (pdf.Index == 6)
					if(pdf.ParamType == ParamTypes.LocalizedText)
					{
						string sKey = string.Format("@{0}.{1}", pdf.Source, usNew);
						string sDef = LSC.SysConti.GetText(sKey, sKey.Substring(1));
						LoggingParameter lg = new LoggingParameter(true);
						lg.Index = 6;
						lg.ParamType = ParamTypes.LocalizedText;
						lg.Value = sDef;
						plp.Add(lg);
					}
			}
			LGC.SysConti.Log(LogCategory,"ChangeUserState",plp.ToArray());
		}

		/// <summary>
		/// The policy logs share an event and use fixed parameter pairs; equal values are not
		/// logged.
		/// </summary>
		internal void LogChangeUserPolicyMinLength(int nOld, int nNew)
		{
			if (nOld == nNew) return;
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(1,nOld);
			lp[1] = new LoggingParameter(2,nNew);
			LGC.SysConti.Log(LogCategory,"ChangeUserPolicy",lp);
		}
		
		internal void LogChangeUserPolicyMaxLength(int nOld, int nNew)
		{
			if (nOld == nNew) return;
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(3,nOld);
			lp[1] = new LoggingParameter(4,nNew);
			LGC.SysConti.Log(LogCategory,"ChangeUserPolicy",lp);
		}

		internal void LogChangePwPolMinLength(int nOld, int nNew)
		{
			if (nOld == nNew) return;
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(1,nOld);
			lp[1] = new LoggingParameter(2,nNew);
			LGC.SysConti.Log(LogCategory,"ChangePasswordPolicy",lp);
		}

		internal void LogChangePwPolMaxLength(int nOld, int nNew)
		{
			if (nOld == nNew) return;
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(3,nOld);
			lp[1] = new LoggingParameter(4,nNew);
			LGC.SysConti.Log(LogCategory,"ChangePasswordPolicy",lp);
		}

		/// <summary>
		/// Flag changes are logged with the new value only, since the old one is its inverse.
		/// </summary>
		internal void LogChangePwPolMustContainLetters(bool bNew)
		{
			LoggingParameter[] lp = new LoggingParameter[1];
			lp[0] = new LoggingParameter(5,bNew);
			LGC.SysConti.Log(LogCategory,"ChangePasswordPolicy",lp);
		}

		internal void LogChangePwPolMustContainDigits(bool bNew)
		{
			LoggingParameter[] lp = new LoggingParameter[1];
			lp[0] = new LoggingParameter(6,bNew);
			LGC.SysConti.Log(LogCategory,"ChangePasswordPolicy",lp);
		}

		internal void LogChangePwPolMustContainSpecialCharacters(bool bNew)
		{
			LoggingParameter[] lp = new LoggingParameter[1];
			lp[0] = new LoggingParameter(7,bNew);
			LGC.SysConti.Log(LogCategory,"ChangePasswordPolicy",lp);
		}

		internal void LogChangePwPolMustContainUpperandLowerCase(bool bNew)
		{
			LoggingParameter[] lp = new LoggingParameter[1];
			lp[0] = new LoggingParameter(8,bNew);
			LGC.SysConti.Log(LogCategory,"ChangePasswordPolicy",lp);
		}

		internal void LogChangePwPolMaximumSubsequentEqualChars(int nOld, int nNew)
		{
			if (nOld == nNew) return;
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(9,nOld);
			lp[1] = new LoggingParameter(10,nNew);
			LGC.SysConti.Log(LogCategory,"ChangePasswordPolicy",lp);
		}

		internal void LogChangePwPolMinimumDifferentChars(int nOld, int nNew)
		{
			if (nOld == nNew) return;
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(11,nOld);
			lp[1] = new LoggingParameter(12,nNew);
			LGC.SysConti.Log(LogCategory,"ChangePasswordPolicy",lp);
		}

		internal void LogChangePwPolMinimumDiffCharsToPriorPW(int nOld, int nNew)
		{
			if (nOld == nNew) return;
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(13,nOld);
			lp[1] = new LoggingParameter(14,nNew);
			LGC.SysConti.Log(LogCategory,"ChangePasswordPolicy",lp);
		}

		internal void LogChangePwPolPasswordAgingCount(int nOld, int nNew)
		{
			if (nOld == nNew) return;
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(15,nOld);
			lp[1] = new LoggingParameter(16,nNew);
			LGC.SysConti.Log(LogCategory,"ChangePasswordPolicy",lp);
		}

		internal void LogChangePwPolPasswordAgingTime(int nOld, int nNew)
		{
			if (nOld == nNew) return;
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(17,nOld);
			lp[1] = new LoggingParameter(18,nNew);
			LGC.SysConti.Log(LogCategory,"ChangePasswordPolicy",lp);
		}

		internal bool IsPasswordPolicyLogging
		{get {return LGC.SysConti.IsActiveEvent(LogCategory,"ChangePasswordPolicy");}}

		internal void LogChangePwPolForbiddenPasswords(string strOld, string strNew)
		{
			LoggingParameter[] lp = new LoggingParameter[2];
			lp[0] = new LoggingParameter(19,strOld);
			lp[1] = new LoggingParameter(20,strNew);
			LGC.SysConti.Log(LogCategory,"ChangePasswordPolicy",lp);
		}

		internal void LogChangePwPolUserNameUnequalPassword(bool bNew)
		{
			LoggingParameter[] lp = new LoggingParameter[1];
			lp[0] = new LoggingParameter(21,bNew);
			LGC.SysConti.Log(LogCategory,"ChangePasswordPolicy",lp);
		}

		/// <summary>
		/// Result of AddUserToSystem, mapped by both AddUser overloads; MethodCallFailed and any
		/// unmapped value end as their MethodCallFailed.
		/// </summary>
		private enum AddUserToSystemSuccess
		{
			Succeeded,
			UserExists,
			FullNameExists,
			MethodCallFailed
		}
	}
}
