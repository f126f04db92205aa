using System;

namespace MelveLor.Trend {
	/// <summary>
	/// Codes allowing to distinguish between the possible causes of dataupdates
	/// </summary>
	[Flags()]
	public enum TickerCodes {
		/// <summary>
		/// a new file was created, all points are new
		/// </summary>
		NewFile = 0x1,
		/// <summary>
		/// the current file was swapped, the points are valid
		/// </summary>
		SwappedFile = 0x2,
		/// <summary>
		/// the file was cleared, no points
		/// </summary>
		ClearedFile = 0x4
	}
}
