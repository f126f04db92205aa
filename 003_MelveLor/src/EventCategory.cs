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
		/// <summary>
		/// The categories below have no severity of their own; they are logged by their name.
		/// </summary>
		Coding			= 5,
		InvalidArgument	= 6,
		ClientLogic		= 7,
		WarningMessage	= 8,
		Debug			= 9,
		NoEvent			= 10,
		System			= 11,
		DataAccess		= 12,
		Technology		= 13,
		UndefinedObject	= 14,
		ExtractedInformation = 15,
		Recoverable		= 16,
		More			= 17,
		UserManagemennt	= 18,
		OperationalWarning = 19,
		None			= 20,
		Exception		= 21,
		ErrorMessage	= 22,
	}
}
