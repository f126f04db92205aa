namespace MelveLor.Trend {

	/// <summary>
	/// Hysteresis mode
	/// </summary>
	/// <remarks>Note that only values approaching the displayed range are hysteretized</remarks>
	public enum HysteresisModes {
		/// <summary>
		/// No hysteresis
		/// </summary>
		NoHysteresis,
		/// <summary>
		/// Absolute value hysteresis
		/// </summary>
		Absolute = 0x1,
		/// <summary>
		/// Hysteresis specified as promille of maximum/minimum range
		/// </summary>
		/// <remarks>Due to the definition of hysteresis as a value with respect to which a trend value
		/// must change before creating a new file entry this mode uses the maximum and minimum values of
		/// of the trend.</remarks>
		PromilleMaxMin = 0x2,
		/// <summary>
		/// Hysteresis specified as promille of the current trend value
		/// </summary>
		PromilleValue = 0x3
	}
}
