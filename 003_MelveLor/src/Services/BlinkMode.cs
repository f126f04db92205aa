namespace MelveLor.Services {
	/// <summary>
	/// Mode of the blinking event
	/// </summary>
	public enum BlinkMode {
		/// <summary>
		/// Only the blinking event is called with the current blinking value
		/// </summary>
		EventOnly = 0x0,
		/// <summary>
		/// Alternating back and forward color values are returned (if available)
		/// </summary>
		BlinkColor = 0x1,
		/// <summary>
		/// An invisibility change request is send which should be directed to RaldeRen
		/// </summary>
		ChangeVisible = 0x2,
		/// <summary>
		/// Other names of the modes above
		/// </summary>
		None = EventOnly,
		Off = EventOnly,
		Color = BlinkColor,
		Visible = ChangeVisible
	}
}
