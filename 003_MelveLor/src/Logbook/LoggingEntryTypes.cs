using System;

namespace MelveLor.Logbook {
	/// <summary>
	/// array of bool values filtered for the log entry types to show
	/// </summary>
	[Flags()]public enum LoggingEntryTypes {
		None = 0,
		Alarm_Active = 0x1,
		Alarm_Inactive = 0x2,
		Alarm_ActiveAck = 0x4,
		Alarm_InactiveAck = 0x8,
		Alarm_Cleared = 0x10,
		Alarm_Reactivated = 0x20,
		Logbook = 0x10000000,
		/// <summary>
		/// Alarm is the OR of the six alarm bits, 0x3F, and leaves out the Logbook bit.
		/// </summary>
		Alarm = Alarm_Active | Alarm_Inactive | Alarm_ActiveAck | Alarm_InactiveAck

			| Alarm_Cleared | Alarm_Reactivated,
		/// <summary>
		/// -1 has every bit set, so All also includes Logbook and any future flags.
		/// </summary>
		All = -1
	}
}
