namespace MelveLor
{
	/// <summary>
	/// Category of a logged event.
	/// </summary>
	public enum EventCategory
	{
		/// <summary>
		/// Severity increases with the value.
		/// </summary>
		Success			= 0,
		Informational	= 1,
		Warning			= 2,
		Error			= 3,
		Fatal			= 4,
	}
}
