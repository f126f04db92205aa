using System.Collections;

namespace MelveLor.Internals.Logbook
{
	/// <summary>
	/// What a logging job asks the storage worker to do.
	/// </summary>
	internal enum LoggingJobTypes
	{
		Nothing,
		Read,
		Save,
		StartNewFile,
		FlushCache,
		SetFilePath,
		RenameFile,
		DeleteFile,
		BackupFile,
		RestoreFile
	}

	/// <summary>
	/// Result of a logging job. A job starts as FileOperation, so a file job that ends before it
	/// sets its result still reports its FileResult.
	/// </summary>
	internal enum LoggingJobResults
	{
		FileOperation,
		Succeeded,
		Failed,
		Progress,
		Stopped
	}

	/// <summary>
	/// Result of reading one entry from a data file.
	/// </summary>
	internal enum ReadDataFileResult
	{
		Succeeded,
		Error,
		StartMarkerNotFound,
		CheckSumWrong,
		InvalidEntryLength
	}

	/// <summary>
	/// When the logbook starts a new file; the values are those of the project's "PageEvent"
	/// attribute.
	/// </summary>
	internal enum FileChangeModes
	{
		ByDay		= 1,
		ByWeek		= 2,
		ByMonth		= 3,
		ByYear		= 4,
		ByTrigger	= 5,
		ByInterface	= 6
	}

	/// <summary>
	/// Index of each alarm value among the parameters of an alarm's logbook entry.
	/// </summary>
	internal enum AlarmParamsInLogbook
	{
		State				= 1,
		StateText			= 2,
		ActivationTime		= 3,
		AcknowledgeTime		= 4,
		DeactivationTime	= 5,
		Param1				= 6,
		Param2				= 7,
		Priority			= 8,
		ActivationCounter	= 9,
		GroupText			= 10,
		ClassName			= 11,
		ClassText			= 12,
		MessageSkeleton		= 13
	}

	/// <summary>
	/// Kind of a record in a logbook filter file.
	/// </summary>
	internal enum FilterTypes
	{
		None,
		User,
		Alarm,
		Event
	}

	/// <summary>
	/// A definition whose text is stored with a logbook entry.
	/// </summary>
	internal interface IStoredText
	{
		string Text { get; }

		string LocalizableText { get; }
	}

	/// <summary>
	/// Enumerable logging categories of the project.
	/// </summary>
	internal interface ILoggingCategories : IEnumerable
	{
	}

	/// <summary>
	/// Enumerable logging events of a category.
	/// </summary>
	internal interface ILoggingEvents : IEnumerable
	{
	}

	/// <summary>
	/// Enumerable historical logging entries.
	/// </summary>
	internal interface IEnumerableLoggingEntries : IEnumerable
	{
	}
}
