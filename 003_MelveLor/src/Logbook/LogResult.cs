namespace MelveLor.Logbook
{
	/// <summary>
	/// Result of a logbook entry request.
	/// </summary>
	public enum LogResult
	{
		/// <summary>
		/// The entry was accepted and is written asynchronously.
		/// </summary>
		Succeeded,
		/// <summary>
		/// The entry could not be written.
		/// </summary>
		Failed,
		/// <summary>
		/// The logbook, the category or the event is disabled.
		/// </summary>
		Disabled,
		/// <summary>
		/// The category is not defined.
		/// </summary>
		UnknownCategory,
		/// <summary>
		/// The event is not defined in the category.
		/// </summary>
		UnknownEvent,
		/// <summary>
		/// The parameters don't fit the event.
		/// </summary>
		InvalidParameter
	}

	/// <summary>
	/// What a LogDataToStoreRequest handler did with the entry.
	/// </summary>
	public enum LogDataToStoreResults
	{
		/// <summary>
		/// The logbook stores the entry (default).
		/// </summary>
		SaveData,
		/// <summary>
		/// The application has stored the entry itself; the logbook doesn't.
		/// </summary>
		DataSavedByApplication,
		/// <summary>
		/// The entry is not stored.
		/// </summary>
		DontSaveData
	}

	/// <summary>
	/// Handles the LogDataToStoreRequest event.
	/// </summary>
	public delegate void LogDataToStoreRequestHandler(object sender, LogDataToStoreRequestEventArgs e);

	/// <summary>
	/// Handles the AsyncLoggingRequestFinished event.
	/// </summary>
	public delegate void AsyncLoggingRequestFinishedHandler(object sender, AsyncRequestSuccessArgs e);

	/// <summary>
	/// Handles the AsyncLoggingRequestProgress event.
	/// </summary>
	public delegate void AsyncLoggingRequestProgressHandler(object sender, AsyncRequestProgressArgs e);

	/// <summary>
	/// Handles the AsyncFileOperationFinished event.
	/// </summary>
	public delegate void AsyncFileOperationFinishedHandler(object sender, AsyncFileOperationSuccessArgs e);
}
