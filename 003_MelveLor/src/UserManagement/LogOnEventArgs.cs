/*
 * Event data carrying the newly logged-on user, fixed at construction.
 */
using System;

namespace MelveLor.UserManagement
{
  public class LogOnEventArgs : EventArgs
  {
    private User m_User;

    internal LogOnEventArgs(User user)
    {
      this.m_User = user;
    }

    public User CurrentUser
    {
      get
      {
        return this.m_User;
      }
    }
  }
}
