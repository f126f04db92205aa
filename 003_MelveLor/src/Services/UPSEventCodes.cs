namespace MelveLor.Services {
	/// <summary>
	/// Possible event codes for the UPSEvent
	/// </summary>
	public enum UPSEventCodes {
		/// <summary>
		/// the system is on battery power
		/// </summary>
		OnBatteryPower = 0x0,
	}
}
