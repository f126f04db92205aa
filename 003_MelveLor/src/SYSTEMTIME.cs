/*
 * Mirrors the Win32 SYSTEMTIME structure for interop. It has eight 16-bit fields in the native
 * order, each marshalled as unsigned, so the fields must keep this order and count.
 */
using System.Runtime.InteropServices;

namespace MelveLor
{
	/// <summary>
	/// Native SYSTEMTIME layout.
	/// </summary>
	internal struct SYSTEMTIME
	{
		[MarshalAs(UnmanagedType.U2)]
		internal short Year;
		[MarshalAs(UnmanagedType.U2)]
		internal short Month;
		[MarshalAs(UnmanagedType.U2)]
		internal short DayOfWeek;
		[MarshalAs(UnmanagedType.U2)]
		internal short Day;
		[MarshalAs(UnmanagedType.U2)]
		internal short Hour;
		[MarshalAs(UnmanagedType.U2)]
		internal short Minute;
		[MarshalAs(UnmanagedType.U2)]
		internal short Second;
		[MarshalAs(UnmanagedType.U2)]
		internal short Milliseconds;
	}
}
