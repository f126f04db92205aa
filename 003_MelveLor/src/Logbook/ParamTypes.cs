namespace MelveLor.Logbook {
	/// <summary>
	/// Possible Types of Parameters for Logbook entries
	/// </summary>
	public enum ParamTypes {
		/// <summary>
		/// These are plain sequential codes, not flags, so they must never be OR-combined.
		/// </summary>
		UserDefined = 0x0,
		ItemValue = 0x1,
		ItemText = 0x2,
		LocalizedText = 0x3
	}
}
