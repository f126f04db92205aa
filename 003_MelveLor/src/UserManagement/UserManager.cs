/*
 * Exposes the user system as static members and relays its events for each instance. All static
 * calls go to the UserSystemManager that UMC.SysConti supplies when the type initializes. The
 * Users, Groups and Rights objects are created on first access and reused afterward. Each instance
 * subscribes to four manager events in its constructor, re-raises them with itself as sender, and
 * stops receiving them once Dispose runs. Exceptions from handlers are caught and logged, so they
 * never go back to the manager.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MelveLor.Internals.UserManagement;
using static MelveLor.Tools;

namespace MelveLor.UserManagement
{
  public class UserManager : IDisposable
  {
    /// <summary>
    /// Shared by all instances and static members, so one log-on state lies behind every
    /// UserManager.
    /// </summary>
    private static MelveLor.Internals.UserManagement.UserSystemManager m_usm = UMC.SysConti;
    private static Config m_config = new Config();
    private static Users m_userAdmin = (Users) null;
    private static UserGroups m_groupAdmin = (UserGroups) null;
    private static Rights m_rightsAdmin = (Rights) null;
    /// <summary>
    /// Limits logging in OnSecondsToAutoLogOffChanged to the first failure for this instance;
    /// nothing resets it.
    /// </summary>
    private bool m_bErrorsReported = false;
    /// <summary>
    /// Makes Dispose detach only once; later calls do nothing.
    /// </summary>
    private bool m_bLinked;
    private SecondsToAutoLogOffChangedHandler m_SecondsToAutoLogOffChanged;
    private AutoLogOffHandler m_AutoLogOffQuery;
    private UserLoggedOffHandler m_UserLoggedOff;
    private UserLoggedOnHandler m_UserLoggedOn;

    /// <summary>
    /// Relays do nothing until handlers are added to this instance's events, since each one returns
    /// early on a null delegate.
    /// </summary>
    public UserManager()
    {
      m_usm.UserLoggedOn += new UserSystemManager.LogOnHandler(this.OnUserLoggedOn);
      m_usm.UserLoggedOff += new UserSystemManager.LogOffHandler(this.OnUserLoggedOff);
      m_usm.UserLogOffAutoQuery += new UserSystemManager.AutoLogOffHandler(this.OnUserLogOffAutoQuery);
      m_usm.SecondsToAutoLogOffChanged += new UserSystemManager.SecondsToAutoLogOffChangedHandler(this.OnSecondsToAutoLogOffChanged);
      m_bLinked = true;
    }

    public void Dispose()
    {
      if (this.m_bLinked)
      {
        m_usm.UserLoggedOn -= new UserSystemManager.LogOnHandler(this.OnUserLoggedOn);
        m_usm.UserLoggedOff -= new UserSystemManager.LogOffHandler(this.OnUserLoggedOff);
        m_usm.UserLogOffAutoQuery -= new UserSystemManager.AutoLogOffHandler(this.OnUserLogOffAutoQuery);
        m_usm.SecondsToAutoLogOffChanged -= new UserSystemManager.SecondsToAutoLogOffChangedHandler(this.OnSecondsToAutoLogOffChanged);
        this.m_bLinked = false;
      }
    }

    public static AuthorizationSystemTypes AuthorizationSystem
    {
      get
      {
        return UserManager.m_usm.AuthorizationSystem;
      }
    }

    public static User CurrentUser
    {
      get
      {
        return UserManager.m_usm.CurrentUser;
      }
    }

    public static string CurrentUserName
    {
      get
      {
        // Returns an empty string rather than null when no user is logged on.
        if (UserManager.m_usm.CurrentUser != null)
          return UserManager.m_usm.CurrentUser.Name;
        return "";
      }
    }

    public static string ComputerName
    {
      get
      {
        return SystemInformation.ComputerName;
      }
    }

    /// <summary>
    /// The manager expects rights before fullName, so the arguments are reordered here; the level
    /// overload does the same.
    /// </summary>
    public static SetAdminsSuccess SetUserAdmin(string name, string password, string fullName, string[] rights, int autoLogoff)
    {
      return UserManager.m_usm.SetUserAdmin(name, password, rights, fullName, autoLogoff);
    }

    public static SetAdminsSuccess SetUserAdmin(string name, string password, string fullName, int level, int autoLogoff)
    {
      return UserManager.m_usm.SetUserAdmin(name, password, level, fullName, autoLogoff);
    }

    public static SetAdminsSuccess SetSuperUser(string name, string password, string fullName)
    {
      return UserManager.m_usm.SetSuperUser(name, password, fullName);
    }

    public static Config Config
    {
      get
      {
        return UserManager.m_config;
      }
    }

    /// <summary>
    /// The overloads without a code argument pass null as the code.
    /// </summary>
    public static LogOnSuccess VerifyUser(string name, string password)
    {
      return UserManager.m_usm.VerifyUser(name, password, (string) null);
    }

    public static LogOnSuccess VerifyUser(string name, string password, string code)
    {
      return UserManager.m_usm.VerifyUser(name, password, code);
    }

    public static LogOnSuccess LogOn(string name, string password, string code)
    {
      return UserManager.m_usm.LogOn(name, password, code);
    }

    public static LogOnSuccess LogOn(string name, string password)
    {
      return UserManager.m_usm.LogOn(name, password, (string) null);
    }

    public static bool LogOff()
    {
      return UserManager.m_usm.LogOff();
    }

    public static int SecondsToAutoLogOff
    {
      get
      {
        return UserManager.m_usm.SecondsToAutoLogOff;
      }
    }

    public static string ProposedLastUser
    {
      get
      {
        return UserManager.m_usm.RuntimeConfig.ProposedLastUser;
      }
    }

    public static Users Users
    {
      get
      {
        // Created on first read and never replaced afterward, so every caller gets the same
        // instance.
        if (UserManager.m_userAdmin == null)
          UserManager.m_userAdmin = new Users();
        return UserManager.m_userAdmin;
      }
    }

    public static UserGroups Groups
    {
      get
      {
        if (UserManager.m_groupAdmin == null)
          UserManager.m_groupAdmin = new UserGroups();
        return UserManager.m_groupAdmin;
      }
    }

    public static Rights Rights
    {
      get
      {
        if (UserManager.m_rightsAdmin == null)
          UserManager.m_rightsAdmin = new Rights();
        return UserManager.m_rightsAdmin;
      }
    }

    [Browsable(false)]
    public event SecondsToAutoLogOffChangedHandler SecondsToAutoLogOffChanged
    {
      // Synchronized accessors lock on this instance while handlers are added or removed.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        this.m_SecondsToAutoLogOffChanged += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        this.m_SecondsToAutoLogOffChanged -= value;
      }
    }

    [Browsable(false)]
    public event AutoLogOffHandler AutoLogOffQuery
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        this.m_AutoLogOffQuery += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        this.m_AutoLogOffQuery -= value;
      }
    }

    [Browsable(false)]
    public event UserLoggedOffHandler UserLoggedOff
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        this.m_UserLoggedOff += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        this.m_UserLoggedOff -= value;
      }
    }

    [Browsable(false)]
    public event UserLoggedOnHandler UserLoggedOn
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        this.m_UserLoggedOn += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        this.m_UserLoggedOn -= value;
      }
    }

    private void OnUserLoggedOff(User priorUser, bool autoLoggedOff)
    {
      try
      {
        if (this.m_UserLoggedOff == null)
          return;
        LogOffEventArgs e = new LogOffEventArgs(priorUser, autoLoggedOff);
        this.m_UserLoggedOff((object) this, e);
      }
      catch (Exception ex)
      {
        EventLog.Log(EventSource.UserManagement, EventCategory.Error, "UserManagement.Exception", (object) ex, (object) "UserManager.Fire_AuthorizationChanged", (object) ex.Message);
      }
    }

    /// <summary>
    /// All handlers share one AutoLogOffEventArgs, so a later handler sees and can overwrite an
    /// earlier handler's CancelAutoLogOff. The last value written decides.
    /// </summary>
    private void OnUserLogOffAutoQuery(User priorUser)
    {
      try
      {
        if (this.m_AutoLogOffQuery == null)
          return;
        AutoLogOffEventArgs e = new AutoLogOffEventArgs(priorUser);
        this.m_AutoLogOffQuery((object) this, e);
        if (!e.CancelAutoLogOff)
          return;
        // This runs only after every handler has returned and the final flag is true.
        UserManager.m_usm.CancelAutoLogOff();
      }
      catch (Exception ex)
      {
        EventLog.ExceptionLog(EventSource.UserManagement, EventCategory.Error, "UserManagement.Exception", ex, (object) "UserManager.OnUserLogOffAutoQuery", (object) ex.Message);
      }
    }

    private void OnUserLoggedOn(User newUser)
    {
      try
      {
        if (this.m_UserLoggedOn == null)
          return;
        LogOnEventArgs e = new LogOnEventArgs(newUser);
        this.m_UserLoggedOn((object) this, e);
      }
      catch (Exception ex)
      {
        EventLog.ExceptionLog(EventSource.UserManagement, EventCategory.Error, "UserManagement.Exception", ex, (object) "UserManager.OnUserLoggedOn", (object) ex.Message);
      }
    }

    /// <summary>
    /// Only the first handler failure for this instance is logged; later ones are caught without a
    /// log entry.
    /// </summary>
    private void OnSecondsToAutoLogOffChanged(int nSeconds)
    {
      try
      {
        if (this.m_SecondsToAutoLogOffChanged == null)
          return;
        SecondsToAutoLogOffChangedEventArgs e = new SecondsToAutoLogOffChangedEventArgs(nSeconds);
        this.m_SecondsToAutoLogOffChanged((object) this, e);
      }
      catch (Exception ex)
      {
        if (!this.m_bErrorsReported)
          EventLog.ExceptionLog(EventSource.UserManagement, EventCategory.Error, "UserManagement.Exception", ex, (object) "UserManager.OnSecondsToAutoLogOffChanged", (object) ex.Message);
        this.m_bErrorsReported = true;
      }
    }
  }
}
