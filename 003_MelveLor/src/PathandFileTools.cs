using System;
using System.Runtime.InteropServices;

namespace MelveLor
{
	/// <summary>
	/// File and Path Tools
	/// </summary>
	internal class PathandFileTools
	{     

    
		#region ***   imports   ***
		// GetDiskFreeSpaceEx
		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		static extern int GetDiskFreeSpaceEx(
		 string lpDirectoryName,							// directory name
		 out UInt64 lpFreeBytesAvailable,				// bytes available to caller
		 out UInt64 lpTotalNumberOfBytes,				// bytes on disk
		 out UInt64 lpTotalNumberOfFreeBytes				// free bytes on disk
		);
		#endregion

	   
		#region ***   exported functions   ***
		/// <summary>
		/// Get free Space available to caller for path
		/// </summary>
		/// <param name="strDir"></param>
		/// <param name="ulFree"></param>
		/// <returns></returns>
		internal static bool FreeSpaceinDir(string strDir, out UInt64 ulFree)
		{
			// Callers get 0 whenever the call throws, so a false result never carries a stale
			// value.
			ulFree = 0;
			try
			{
				UInt64 i64FreeBytesToCaller;
				UInt64 i64TotalBytes;
				UInt64 i64FreeBytes;
				int dSuccess = GetDiskFreeSpaceEx(strDir, out i64FreeBytesToCaller,
					 out i64TotalBytes, out i64FreeBytes);
				// Only the quota-aware figure for the calling user is returned; total and
				// free-on-disk counts are discarded.
				ulFree = i64FreeBytesToCaller;

				// The native function returns nonzero on success and zero on failure, with the
				// reason in the last Win32 error.
				return dSuccess != 0 ? true : false;

			}
			catch
			{
				return false;
			}
		}
		#endregion
		
	}
}
