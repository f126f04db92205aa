/*
 * Holds one user's account data as plain properties, some of which can only be set inside the
 * assembly. It passes group lookups and password operations to the shared user management object
 * by the user's name. Get returns the user from the system manager instead of creating one.
 */
using System;
using MelveLor.Internals.UserManagement;

namespace MelveLor.UserManagement
{
  public class User
	{
    private string m_strName;
    private string m_strFullName;
    private string m_strComment;
    private UserStates m_State;
    private DateTime m_dtInvalidatedUntil;
    private string m_strGroupName;
    private DateTime m_DeactivationTime;
    private int m_nRemainingLogOns;
    private int m_nRenewPassword;
    private string m_strPassword;
    private string m_strCode;
    private DateTime m_dtLastLogon;
    private DateTime m_dtPasswordUsedSince;

		public static User Get(string name)
		{
			UserSystemManager sysManager = UserManagerContainer.GetSystemManager();
			return  sysManager.GetUser(name);
		}

    private void InitMembers ()
    {
      // Strings start empty rather than null. m_DeactivationTime is not set here and keeps
      // default(DateTime).
      m_strName = m_strFullName = m_strComment = m_strGroupName = "";
      m_State = UserStates.Unknown;
      m_nRemainingLogOns = m_nRenewPassword = 0;
      m_strPassword = m_strCode = "";
      m_dtInvalidatedUntil = DateTime.MinValue;
      m_dtLastLogon = DateTime.MinValue;
      m_dtPasswordUsedSince = DateTime.MinValue;
    }

    public User ()
    {
      InitMembers ();
    }

    public string Name
    {
      get { return (m_strName); }
      set { m_strName = value; }
    }
    public string FullName
    {
      get { return (m_strFullName); }
      set { m_strFullName = value; }
    }
    public string Comment
    {
      get { return (m_strComment); }
      set { m_strComment = value; }
    }

    public string GroupName
    {
      get { return (m_strGroupName); }
      set { m_strGroupName = value; }
    }


    public UserGroup Group
    {
      // Looked up again on every access, so the result follows the current GroupName.
      get { return (MelveLor.Internals.UserManagement.UMC.SysConti.GetGroup (this.GroupName)); }
    }

    public UserStates State
    {
      get { return (m_State); }
      set { m_State = value; }
    }

    public DateTime InvalidatedUntil
    {
      get { return (m_dtInvalidatedUntil); }
      // Internal setters make these values read-only outside the assembly. The user management
      // code keeps them up to date.
      internal set { m_dtInvalidatedUntil = value; }
    }


    public DateTime DeactivationTime
    {
      get { return (m_DeactivationTime); }
      set { m_DeactivationTime = value; }
    }


    public int RemainingLogOns
    {
      get { return (m_nRemainingLogOns); }
      internal set { m_nRemainingLogOns = value; }
    }

    public int RenewPassword
    {
      get { return (m_nRenewPassword); }
      internal set { m_nRenewPassword = value; }
    }

    public string InitialPassword
    {
      get { return (m_strPassword); }
      set { m_strPassword = value; }
    }

    public string Code
    {
      get { return (m_strCode); }
      set { m_strCode = value; }
    }

    public DateTime LastLogon
    {
      get { return (m_dtLastLogon); }
      internal set { m_dtLastLogon = value; }
    }

    public DateTime PasswordUsedSince
    {
      get { return (m_dtPasswordUsedSince); }
      internal set { m_dtPasswordUsedSince = value; }
    }

		public ChangePasswordSuccess ChangePassword(string newPassword, string oldPassword)
    {
      // The initial password is cleared before the change is attempted, whether or not the change
      // succeeds.
      m_strPassword = "";
      return (MelveLor.Internals.UserManagement.UMC.SysConti.ChangePassword(this.Name, newPassword, oldPassword));
    }

		public ValidatePasswordSuccess ValidatePassword(string newPassword, string oldPassword, out PasswordCompliance compliance)
    {
      // The out argument is assigned again by the call below, so callers see the compliance it
      // reports.
      compliance = new PasswordCompliance();

      return (MelveLor.Internals.UserManagement.UMC.SysConti.ValidatePassword(this.Name, newPassword, oldPassword, out compliance));
    }
		public ValidatedChangePasswordSuccess ChangePassword(string newPassword, string oldPassword, out PasswordCompliance compliance)
    {
      // Unlike the overload above, this one leaves InitialPassword unchanged.
      return (MelveLor.Internals.UserManagement.UMC.SysConti.ChangePassword(this.Name, newPassword, oldPassword, out compliance));
    }
  }
}
