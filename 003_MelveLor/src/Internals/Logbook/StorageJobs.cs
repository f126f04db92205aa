using System;

namespace MelveLor.Internals
{
	/// <summary>
	/// State of the worker thread of a storage system (logbook, trend archives).
	/// </summary>
	internal enum ThreadActions
	{
		Active,
		CancelThread,
		Terminated
	}
}

namespace MelveLor.Internals.Recipe
{
	/// <summary>
	/// What a recipe job does.
	/// </summary>
	internal enum JobType
	{
		Empty,
		Get,
		Set,
		Change,
		Load,
		Save
	}
}

namespace MelveLor.Internals.Trend
{
	/// <summary>
	/// Receives the result of a trend job.
	/// </summary>
	internal delegate void JobResultEventHandler(TrendJobResultEventArgs e);
}

namespace MelveLor.Internals.Logbook
{
	/// <summary>
	/// Receives the (interim or final) result of a logging job.
	/// </summary>
	internal delegate void JobResultEventHandler(LoggingJobResultEventArgs e);
}

namespace MelveLor.Logbook
{
	/// <summary>
	/// Result of a file operation (backup, restore, rename, delete, set path).
	/// </summary>
	public enum FileOperationResults
	{
		/// <summary>The operation succeeded.</summary>
		Succeeded,
		/// <summary>The operation failed.</summary>
		Failed,
		/// <summary>The source file was not found.</summary>
		SourceFileNotFound,
		/// <summary>The target file exists already.</summary>
		TargetFileExists,
		/// <summary>The target can't be overwritten.</summary>
		CantOverwriteTarget,
		/// <summary>Copying failed.</summary>
		CopyError,
		/// <summary>Not all files could be handled.</summary>
		IncompleteFiles,
		/// <summary>There is not enough disk space.</summary>
		InsufficientDiskSpace,
		/// <summary>The directory is invalid.</summary>
		InvalidDirectory,
		/// <summary>The file in use can't be deleted.</summary>
		CantDeleteCurrentFile
	}

	/// <summary>
	/// Kind of a file operation.
	/// </summary>
	public enum FileOperationTypes
	{
		/// <summary>No file operation.</summary>
		None,
		/// <summary>A file is backed up.</summary>
		BackupFile,
		/// <summary>A file is restored.</summary>
		RestoreFile,
		/// <summary>A file is renamed.</summary>
		RenameFile,
		/// <summary>The file path is set.</summary>
		SetFilePath,
		/// <summary>A file is deleted.</summary>
		DeleteFile
	}
}
