namespace MelveLor
{
	/// <summary>
	/// Origin of an item.
	/// </summary>
	public enum ItemSource
	{
		/// <summary>
		/// The numeric values are explicit and should be kept stable.
		/// </summary>
		Application			= 0,
		FromProcess			= 1,
		LanguageSwitching	= 2,
		Project				= 3,
		Alarm				= 4,
		Recipe				= 5,
		UserManagement		= 6,
		Trend				= 7,
		Logging				= 8,
		Driver				= 9,
	}
}
