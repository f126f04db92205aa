using System;

namespace MelveLor.Alarm
{
	/// <summary>
	/// Description of AlarmStates.
	/// </summary>
	[Flags]
	public enum AlarmStates
	{
		/// <summary>
		/// These are flags so filters can combine them; a single alarm carries one value.
		/// </summary>
		None				= 0x00,
		Active				= 0x01,
		Inactive			= 0x02,
		ActiveAck			= 0x04,
		InactiveAck			= 0x08,
		Cleared				= 0x10,
		Reactivated			= 0x20,
		/// <summary>
		/// An alarm that came again: the list controls move it to the top.
		/// </summary>
		AlarmStateForward	= Reactivated,
	}
}
