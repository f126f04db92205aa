/*
 * Event data for a log-off: the prior user and whether the log-off was automatic, both fixed at
 * construction.
 */
using System;

namespace MelveLor.UserManagement
{
  public class LogOffEventArgs : EventArgs
  {
    private User m_User;
    private bool m_bAuto;

    internal LogOffEventArgs(User user, bool auto)
    {
      m_User = user;
      m_bAuto = auto;
    }

    public User CurrentUser
    {
      get
      {
        return this.m_User;
      }
    }

    public bool AutoLoggedOff
    {
      get
      {
        return this.m_bAuto;
      }
    }
  }
}
