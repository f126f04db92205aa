namespace MelveLor.Trend {
	/// <summary>
	/// filter modes for a trend value
	/// </summary>
	public enum FilterModes {
		/// <summary>
		/// each value is written to the trend file
		/// </summary>
		NoFilter,
		/// <summary>
		/// at each sampling time the average value of all captured values since the last
		/// sampling is written (available only in SyncToKernel-mode)
		/// </summary>
		/// <remarks>Please note that a trigger expression also alters the average period.</remarks>
		AverageValue,
		/// <summary>
		/// at each sampling time averaging begins, and an average is written at next sampling time
		/// (similar to AverageValue, but with a one sample delay, available only in SyncToKernel-mode)
		/// </summary>
		Averaging,
		/// <summary>
		/// at each sampling time the maximum value of all captured values since the last
		/// sampling is written (available only in SyncToKernel-mode)
		/// </summary>
		Max,
		/// <summary>
		/// at each sampling time the minimum value of all captured values since the last
		/// sampling is written
		/// (available only in SyncToKernel-mode)
		/// </summary>
		Min
	}
}
