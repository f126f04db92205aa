/*
 * Event data carrying an authorization result that internal code sets once and handlers only read.
 */
using System;

namespace MelveLor.UserManagement
{
  public class AuthorizationEventArgs : EventArgs
  {
    private bool m_bAuthorized;

    internal AuthorizationEventArgs(bool authorized)
    {
      m_bAuthorized = authorized;
    }

    public bool IsAuthorized
    {
      get
      {
        return m_bAuthorized;
      }
    }
  }
}
