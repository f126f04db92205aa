/*
 * Event data for a finished asynchronous request, holding only the success flag set by internal
 * code.
 */
namespace MelveLor.Alarm
{
	using System;

	/// <summary>
	/// Description of AsyncRequestSuccessArgs.
	/// </summary>
	public class AsyncRequestSuccessArgs : EventArgs
	{
		private	bool m_bSuccess;
		internal AsyncRequestSuccessArgs(bool bSuccess)
		{
			m_bSuccess = bSuccess; 
		}

		public bool Success
		{
			get { return m_bSuccess; }
		}
	}
}
