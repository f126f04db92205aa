/*
 * Event data for an automatic log-off query: handlers read the user and may set CancelAutoLogOff,
 * which starts false and is read back once they have all run.
 */
using System;

namespace MelveLor.UserManagement
{
  public class AutoLogOffEventArgs : EventArgs
  {
    private User m_User;
    private bool m_bCancelAutoLogOff;

    internal AutoLogOffEventArgs(User user)
    {
      this.m_bCancelAutoLogOff = false;
      this.m_User = user;
    }

    public User CurrentUser
    {
      get
      {
        return this.m_User;
      }
    }

    public bool CancelAutoLogOff
    {
      get
      {
        return this.m_bCancelAutoLogOff;
      }
      set
      {
        this.m_bCancelAutoLogOff = value;
      }
    }
  }
}
