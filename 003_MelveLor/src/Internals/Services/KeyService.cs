/*
 * Delivers key-press notifications: a single KeyServiceManager is created on first access through
 * KeyServiceManagerContainer.Keys, and Fire_OnKeyPress passes the down flag and key code to every
 * subscriber of OnKeyPress.
 */
using System;

using MelveLor.Diagnostics;
using MelveLor.Services;

namespace MelveLor.Internals.Services
{
	class KeyServiceManagerContainer
	{
		internal static KeyServiceManager Keys
		{
			get
			{
				if ( m_Keys == null )
					m_Keys = new KeyServiceManager();
				return m_Keys;
			}
		}

 		///////////////////////////////
		// Data Members
 		///////////////////////////////
		static KeyServiceManager m_Keys = null;
	}

	class KeyServiceManager
	{
		internal KeyServiceManager()
		{
		}

		internal event OnKeyPressHandler OnKeyPress;

		internal void Fire_OnKeyPress(int nDown, int nCode)
		{
			try
			{
				// When nobody has subscribed the event is null, so nothing is raised.
				if ( OnKeyPress != null )
					OnKeyPress(nDown, nCode);
			}
			catch(Exception e)
			{
				// An exception thrown by any handler is logged and swallowed, so the caller of
				// Fire_OnKeyPress never sees it.
				Tools.EventLog.ExceptionLog(MelveLor.EventSource.Recipe, MelveLor.EventCategory.Error, "Services.Exception", e, "KeyServiceManager.Fire_OnKeyPress", e.Message);
			}
		}
	}
}
