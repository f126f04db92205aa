/*
 * Event data carrying one blink state, which is set at construction and is read-only.
 */
using System;

namespace MelveLor.Services
{
  public class BlinkEventArgs : EventArgs
  {
    private bool m_bBlinkState;

    internal BlinkEventArgs(bool bBlinkState)
    {
      this.m_bBlinkState = bBlinkState;
    }

    public bool BlinkState
    {
      get
      {
        return this.m_bBlinkState;
      }
    }
  }
}
