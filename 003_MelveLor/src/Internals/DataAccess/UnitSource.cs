namespace MelveLor.Internals.DataAccess
{
	/// <summary>
	/// What caused a unit conversion notification.
	/// </summary>
	internal enum UnitSource
	{
		/// <summary>No unit change.</summary>
		None,
		/// <summary>The process unit changed.</summary>
		Process,
		/// <summary>A display unit switched by a variable changed.</summary>
		Variable,
		/// <summary>A display unit switched by the language changed.</summary>
		Language,
	}
}
