namespace MelveLor.LanguageSwitching
{
	/// <summary>
	/// Tells whether a <see cref="DateTimeFormat"/> returns the date, the time or both, and in
	/// which order. Date | Time gives DateTime.
	/// </summary>
	public enum DateTimeMode
	{
		DateOnly	= 1,
		TimeOnly	= 2,
		DateTime	= 3,
		TimeDate	= 4,
		DateCRTime	= 5,
		TimeCRDate	= 6,
		Date		= DateOnly,
		Time		= TimeOnly,
		Long		= DateTime,
		OADate		= DateTime,
	}
}
