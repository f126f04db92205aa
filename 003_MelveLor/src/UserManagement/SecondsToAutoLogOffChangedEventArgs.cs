/*
 * Event data carrying a seconds count for automatic log-off, fixed at construction.
 */
using System;

namespace MelveLor.UserManagement
{
  public class SecondsToAutoLogOffChangedEventArgs : EventArgs
  {
    private int m_nSeconds;

    internal SecondsToAutoLogOffChangedEventArgs(int seconds)
    {
      this.m_nSeconds = seconds;
    }

    public int SecondsToAutoLogOff
    {
      get
      {
        return this.m_nSeconds;
      }
    }
  }
}
