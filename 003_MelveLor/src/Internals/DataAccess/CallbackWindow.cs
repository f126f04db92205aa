using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using MelveLor.DataAccess;
using MelveLor.Internals.Project;
using MelveLor.Internals.PInvokeOPCClient;
using MelveLor.Internals.Services;
using static MelveLor.Tools;

namespace MelveLor.Internals.DataAccess
{
	/// <summary>
	/// Hidden window of the application thread. The native helper library posts its notifications
	/// to it (new OPC values, the key presses and releases of its key listener, the power failure
	/// message); work of other threads is posted to it, so it runs on the application thread.
	/// </summary>
	internal class CallbackWindow : Control
	{
		/// <summary>
		/// New values of the native OPC client: WParam is the number of records, LParam a block of
		/// NativeDataChange records that the window releases with FreeNativeArray.
		/// </summary>
		internal const int WM_NEWDATA = 0x8000 + 1;	// WM_APP + 1

		/// <summary>
		/// A key press or release of the native key listener: WParam greater than 0 for pressed,
		/// LParam the virtual key code with the modifier bits 0x100 Shift, 0x200 Ctrl, 0x400 Alt.
		/// </summary>
		internal const int WM_KEYPRESS = 0x8000 + 2;	// WM_APP + 2

		/// <summary>
		/// One new value, in the native form of OPCClient's ReadItem.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct NativeDataChange
		{
			public int nClientHandle;
			public int nVt;
			public int nIntVal;
			public int nQuality;
			public double dDblVal;
			public double dTimeStamp;
			public IntPtr pStrVal;
			public IntPtr pArrVal;
			public int nCount;
		}

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		static extern int RegisterWindowMessage(string strMessage);

		private ICallback m_callback;
		private int m_nPowerFailureMsg = 0;

		internal CallbackWindow(ICallback callback)
		{
			m_callback = callback;
		}

		/// <summary>
		/// Registers the window message that announces a power failure. Where registering fails,
		/// no power failure message can arrive.
		/// </summary>
		internal void InitializePowerFailure(PowerFailureConfig config)
		{
			if (config == null || config.MessageType != PowerFailureMessageType.WindowMessage) return;
			try
			{
				m_nPowerFailureMsg = RegisterWindowMessage(config.MessageName);
			}
			catch (Exception)
			{
				m_nPowerFailureMsg = 0;
			}
		}

		/// <summary>
		/// Creates the window on the calling thread, which becomes the application thread, and hands
		/// it to the native helper library as its notification window.
		/// </summary>
		internal void CreateMe()
		{
			CreateHandle();
			RaldeRenOS.ChkSetNotificationWindow(Handle);
		}

		internal bool IsApplicationThread
		{
			get { return !InvokeRequired; }
		}

		/// <summary>
		/// Runs the callback on the application thread and returns at once.
		/// </summary>
		internal void AsyncOperationPost(SendOrPostCallback callback)
		{
			BeginInvoke(callback, new object[] { null });
		}

		/// <summary>
		/// Sets the system error flag of the source on the application thread and returns at once.
		/// </summary>
		internal void AsyncSetSystemError(EventSource source)
		{
			if (!IsHandleCreated) return;
			BeginInvoke(new Action<EventSource>(SetSystemError), source);
		}

		private void SetSystemError(EventSource source)
		{
			switch (source)
			{
				case EventSource.DataAccess:		SystemErrors.SetDataAccess(); break;
				case EventSource.LanguageSwitching:	SystemErrors.SetLanguageSwitching(); break;
				case EventSource.Project:			SystemErrors.SetProject(); break;
				case EventSource.Alarm:				SystemErrors.SetAlarm(); break;
				case EventSource.Recipe:			SystemErrors.SetRecipe(); break;
				case EventSource.UserManagement:	SystemErrors.SetUserManagement(); break;
				case EventSource.Trend:				SystemErrors.SetTrend(); break;
				case EventSource.Logging:			SystemErrors.SetLogging(); break;
				case EventSource.Forms:				SystemErrors.SetForms(); break;
				case EventSource.Drivers:			SystemErrors.SetDrivers(); break;
			}
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_NEWDATA)
			{
				OnNativeData(m.WParam.ToInt32(), m.LParam);
				return;
			}
			if (m.Msg == WM_KEYPRESS)
			{
				KeyServiceManagerContainer.Keys.Fire_OnKeyPress(m.WParam.ToInt32(), m.LParam.ToInt32());
				return;
			}
			if (m_nPowerFailureMsg != 0 && m.Msg == m_nPowerFailureMsg)
			{
				SC.SysConti.LetSystemsEnterSaveState();
				return;
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// Hands one block of new values to the callback as one batch.
		/// </summary>
		private void OnNativeData(int nCount, IntPtr pData)
		{
			try
			{
				m_callback.StartOfNewData(nCount);
				int nSize = Marshal.SizeOf(typeof(NativeDataChange));
				for (int i = 0; i < nCount; i++)
				{
					NativeDataChange dc = (NativeDataChange)Marshal.PtrToStructure(new IntPtr(pData.ToInt64() + i * nSize), typeof(NativeDataChange));
					object value;
					if (OPCClient.NativeToObject(out value, dc.nVt, dc.nIntVal, dc.dDblVal, dc.pStrVal, dc.pArrVal, dc.nCount))
						m_callback.OnNewData(dc.nClientHandle, value, new OPCQuality(dc.nQuality), OPCClient.CheckedDoubleToDateTime(dc.dTimeStamp));
				}
				m_callback.EndOfNewData();
			}
			catch (Exception e)
			{
				EventLog.ExceptionLog(EventSource.DataAccess, EventCategory.Error, "DataAccess.Exception", e, "CallbackWindow.OnNativeData", e.Message);
			}
			finally
			{
				OPCClient.ChkFreeNativeArray(pData);
			}
		}
	}
}
