using System;

namespace MelveLor.Project {

	/// <summary>
	/// Configuration flags telling which advanced features can/must be used from chosen configuration
	/// </summary>
	[Flags()]
	public enum ConfigurationFlags {
		/// <summary>
		/// if this option is set the extende unit conversion is directed over the system conversion of values from IEC61131-3
		/// </summary>
		ExtendedUnitConversion = 0x1,
		/// <summary>
		/// if this option is set the extended execution of limit events is used (only 4 limit events allowed per tag)
		/// </summary>
		ExtendedLimitEvents = 0x2,
		/// <summary>
		/// if this or'ed value set this option the Screen closing and opening will use Events to finish all open action before the next screen operation
		/// is taken
		/// </summary>
		DoEventsOnFormChange = 0x4
	}
}
