/*
 * Wraps calls into the native DLL named by m_strDll, plus SysFreeString from oleaut32, behind
 * checked methods. The first read of DllExists runs a probe call once and caches whether the DLL
 * could be called; most wrappers then return 0 or do nothing when it could not. Exceptions from
 * native calls are caught and written to EventLog instead of reaching the caller. String results
 * come back as BSTR pointers, which GetBSTRContent turns into managed strings and frees.
 */
using System;
using MelveLor;
using static MelveLor.Tools;
using System.Runtime.InteropServices;

namespace MelveLor.Internals.PInvokeOPCClient
   {
   internal static class RaldeRenOS
      {
      /// <summary>
      /// Set only by ChkCheckIfDllExists; false until a probe call succeeds.
      /// </summary>
      static bool	m_bDllExists	= false;
      /// <summary>
      /// Once true it is never reset, so DllExists probes at most once; only ChkDisableWindowsKeys
      /// probes again afterwards.
      /// </summary>
      static bool	m_bDllChecked	= false;

      /// <summary>
      /// Const so that every DllImport attribute below can use it as the library name.
      /// </summary>
      private const string	m_strDll = "VWN64EPC.dll";
      internal static string NativeDll
         {
         get { return m_strDll; }
         }

      internal static bool DllExists
         {
         get
            {
            // The flag is set after the probe whatever its outcome, so a failed probe stays cached
            // as false.
            if(m_bDllChecked == false)
               {
               ChkCheckIfDllExists();
               m_bDllChecked	= true;
               }
            return m_bDllExists;
            }
         }

      #region native functions
      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern int CheckIfDllExists();

      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern int ReadLicFile(string strProjectPath);

      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern int GetLicString([MarshalAs(UnmanagedType.LPWStr)]string strSection, [MarshalAs(UnmanagedType.LPWStr)]string strKey, out IntPtr pbstrVal);

      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern int GetLicInt([MarshalAs(UnmanagedType.LPWStr)]string strSection, [MarshalAs(UnmanagedType.LPWStr)]string strKey, int nDefault);

      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern int GetFirstMAC(out IntPtr pbstrMAC);

      [DllImport("oleaut32.dll", CharSet = CharSet.Unicode)]
      static extern void SysFreeString(IntPtr bstrToFree);

      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern void SetNotificationWindow(IntPtr handle);

      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern void InstallKeyListener();

      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern void DeinstallKeyListener();

      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern void DisableWindowsKeys(int nDisable);

      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern void InstallSpecialKeyFilter(int nFilterF1, int nFilterF10);

      [DllImport(m_strDll, CharSet = CharSet.Unicode)]
      static extern void ShutdownWindows(int nReboot, int nForce);
      #endregion native functions

      #region checked wrapper functions
      /// <summary>
      /// Any successful return from the probe sets m_bDllExists, and the native result is passed
      /// back. A MissingMethodException clears it and logs a fatal entry. Any other exception is
      /// logged as an error and leaves the flag as it was, false unless an earlier probe succeeded.
      /// </summary>
      internal static int ChkCheckIfDllExists()
         {
         try
				{
            int nRes = CheckIfDllExists();
            m_bDllExists = true;
            return nRes;
            }
         catch(MissingMethodException)
            {
            m_bDllExists	= false;
            EventLog.Log(EventSource.Project, EventCategory.Fatal, "Project.MissingDll", m_strDll);
            return 0;
            }
         catch(Exception e)
            {
            EventLog.ExceptionLog(EventSource.Project, EventCategory.Error, "OPCClient.Exception", e, "Project.MissingDll", e.Message);
            return 0;
            }
         }

      internal static int ChkReadLicFile(string strProjectPath)
         {
			// Returns 0 without calling native code when the DLL is not available, the same value
			// as a caught exception, so callers cannot tell those cases apart.
			if(!DllExists) return 0;
			try 
				{
				return ReadLicFile(strProjectPath);
				}
			catch(Exception e)
				{
				EventLog.ExceptionLog(EventSource.Project, EventCategory.Error, "OPCClient.Exception", e, "ReadLicFile", e.Message);
				return 0;
				}
         }

      internal static int ChkGetLicString(string strSection, string strKey, out IntPtr pbstrVal)
         {
			// The out pointer is zeroed first so that it is assigned on the early-return and
			// exception paths. GetBSTRContent then yields "" for it.
			pbstrVal = IntPtr.Zero;
			if(!DllExists) return 0;
         try
            {
            return GetLicString(strSection, strKey, out pbstrVal);
            }
         catch(Exception e)
				{
				EventLog.ExceptionLog(EventSource.Project, EventCategory.Error, "OPCClient.Exception", e, "GetLicString", e.Message);
				return 0;
				}
         }

      /// <summary>
      /// When the call throws, the caller's default is returned, unlike the other wrappers, which
      /// return 0.
      /// </summary>
      internal static int ChkGetLicInt(string strSection, string strKey, int nDefault)
         {
			if(!DllExists) return 0;
         try
            {
            return GetLicInt(strSection, strKey, nDefault);
            }
         catch(Exception e)
				{
				EventLog.ExceptionLog(EventSource.Project, EventCategory.Error, "OPCClient.Exception", e, "XXX", e.Message);
				return nDefault;
				}
         }

      /// <summary>
      /// Like ChkGetLicString, the returned pointer is a BSTR the caller must pass to
      /// GetBSTRContent so that it gets freed.
      /// </summary>
      internal static int ChkGetFirstMAC(out IntPtr pbstrMAC)
         {
			pbstrMAC = IntPtr.Zero;
			if(!DllExists) return 0;
         try
				{
				return GetFirstMAC(out pbstrMAC);
				}
			catch(Exception e)
				{
				EventLog.ExceptionLog(EventSource.Project, EventCategory.Error, "OPCClient.Exception", e, "GetFirstMAC", e.Message);
				return 0;
				}
         }

      /// <summary>
      /// Does not check DllExists, because SysFreeString comes from oleaut32, not the native DLL.
      /// </summary>
      internal static void ChkSysFreeString(IntPtr bstrToFree)
         {
         try 
            {
            SysFreeString(bstrToFree);
            }
         catch(Exception e)
            {
				EventLog.ExceptionLog(EventSource.Project, EventCategory.Error, "OPCClient.Exception", e, "SysFreeString", e.Message);
            }
         }

		
      /// <summary>
      /// Copies the Unicode string up to its terminator, then frees the BSTR, so the pointer must
      /// not be used or freed again afterwards. A zero pointer gives "" and frees nothing.
      /// </summary>
      internal static string GetBSTRContent(IntPtr pbstrValue)
         {
         if(pbstrValue == IntPtr.Zero) return "";
         string strRes = Marshal.PtrToStringUni(pbstrValue);
         ChkSysFreeString(pbstrValue);
         return strRes;
         }

      /// <summary>
      /// Unlike the other wrappers, exceptions from this call are not caught here.
      /// </summary>
      internal static void ChkSetNotificationWindow(IntPtr handle)
         {
         if(!DllExists) return;
         SetNotificationWindow(handle);
         }
      internal static void ChkInstallKeyListener()
         {
			if(!DllExists) return;
         try
            {
            InstallKeyListener();
            }
         catch(Exception e)
            {
				EventLog.ExceptionLog(EventSource.Project, EventCategory.Error, "OPCClient.Exception", e, "InstallKeyListener", e.Message);
            }
         }

      internal static void ChkDeinstallKeyListener()
         {
			if(!DllExists) return;
         try
            {
            DeinstallKeyListener();
            }
         catch(Exception e)
            {
				EventLog.ExceptionLog(EventSource.Project, EventCategory.Error, "OPCClient.Exception", e, "DeinstallKeyListener", e.Message);
            }
         }

      internal static void ChkDisableWindowsKeys(int nDisable)
         {
         // When the cached check says the DLL is absent, this re-runs the probe directly; if that
         // succeeds m_bDllExists becomes true, and later DllExists reads return true as well.
         if(!DllExists)
            {
            ChkCheckIfDllExists();
            if(!m_bDllExists)
               return;
            }
         try
            {
            DisableWindowsKeys(nDisable);
            }
         catch(Exception e)
            {
				EventLog.ExceptionLog(EventSource.Project, EventCategory.Error, "OPCClient.Exception", e, "DisableWindowsKeys", e.Message);
            }
         }

      internal static void ChkInstallSpecialKeyFilter(int nFilterF1, int nFilterF10)
         {
			if(!DllExists) return;
         try
            {
            InstallSpecialKeyFilter(nFilterF1, nFilterF10);
            }
         catch(Exception e)
            {
				EventLog.ExceptionLog(EventSource.Project, EventCategory.Error, "OPCClient.Exception", e, "InstallSpecialKeyFilter", e.Message);
            }
         }

      /// <summary>
      /// Both arguments are passed through as ints; their meaning is decided by the native
      /// function.
      /// </summary>
      internal static void ChkShutdownWindows(int nReboot, int nForce)
         {
			if(!DllExists) return;
         try
            {
            ShutdownWindows(nReboot, nForce);
            }
         catch(Exception e)
            {
				EventLog.ExceptionLog(EventSource.Project, EventCategory.Error, "OPCClient.Exception", e, "ShutdownWindows", e.Message);
            }
         }
      #endregion checked wrapper functions
      }
   }
