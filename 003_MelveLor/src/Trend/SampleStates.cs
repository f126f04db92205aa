using System;

namespace MelveLor.Trend {
	/// <summary>
	/// Sample states signalize whether a value is only a standard value or if specific conditions like
	/// hysteresis occured at this sample
	/// </summary>
	[Flags()]
	public enum SampleStates {
		/// <summary>
		/// No flag, standard value
		/// </summary>
		Standard = 0x0,
		/// <summary>
		/// Maximum value in a filtered trend
		/// </summary>
		MaxValue = 0x1,
		/// <summary>
		/// Minimum value in a filtered trend
		/// </summary>
		MinValue = 0x2,
		/// <summary>
		/// Substituted maximum
		/// </summary>
		SubstitutedMaxValue = 0x4,
		/// <summary>
		/// Substituted minimum
		/// </summary>
		SubstitutedMinValue = 0x8,
		/// <summary>
		/// ErrorValue
		/// </summary>
		ErrorValue = 0x10,
		/// <summary>
		/// Hysteresis was true and caused a change in the trend
		/// </summary>
		HysteresisValue = 0x20,
		/// <summary>
		/// Bad quality value
		/// </summary>
		BadQuality = 0x1000000,
		/// <summary>
		/// The trend was not recording (its archive was inactive)
		/// </summary>
		Deaktiviert = 0x2000000,
		/// <summary>
		/// Value when trend recording starts
		/// </summary>
		StartedRecording = 0x4000000,
		/// <summary>
		/// First value in a new or swapped archive
		/// </summary>
		ArchiveCleared = 0x8000000,
		/// <summary>
		/// First point in a new file
		/// </summary>
		FirstValueinNewFile = 0x10000000,
		/// <summary>
		/// Value outside specified interval
		/// </summary>
		OutsideInterval = 0x20000000,
		/// <summary>
		/// Same Y and New X
		/// </summary>
		SameYNewX = 0x40000000
	}
}
