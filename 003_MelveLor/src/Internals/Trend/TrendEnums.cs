namespace MelveLor.Internals.Trend
{
	/// <summary>
	/// How an archive takes its samples (attribute SampleMode of an archive)
	/// </summary>
	internal enum RealSampleModes
	{
		/// <summary>
		/// samples are given from within the runtime only
		/// </summary>
		Internal,
		/// <summary>
		/// a sample each scan time, synchronous to the trend ticker
		/// </summary>
		Synchron,
		/// <summary>
		/// a sample each scan time, with the elapsed time of the cycle
		/// </summary>
		Asynchron,
		/// <summary>
		/// a sample each time the trigger variable changes
		/// </summary>
		Trigger,
		/// <summary>
		/// a sample on each change, every one of them saved
		/// </summary>
		SaveAll,
		/// <summary>
		/// a sample on each change of the value only
		/// </summary>
		ChangeOnly,
		/// <summary>
		/// x values are given by a variable
		/// </summary>
		ChangeX,
		/// <summary>
		/// samples are saved on demand only
		/// </summary>
		SaveManually,
		/// <summary>
		/// the archive only shows existing data
		/// </summary>
		Viewer
	}

	/// <summary>
	/// Where the samples of an archive are kept (attribute Location: false is RAM, true is HD)
	/// </summary>
	internal enum RecordLocations
	{
		/// <summary>
		/// in memory only
		/// </summary>
		RAM = 0,
		/// <summary>
		/// on disk
		/// </summary>
		HD = 1
	}

	/// <summary>
	/// How an archive records (attribute Type)
	/// </summary>
	internal enum RecordModes
	{
		/// <summary>
		/// up to MaxSamples, the oldest samples are dropped
		/// </summary>
		Cyclic,
		/// <summary>
		/// without end, in one file after the other
		/// </summary>
		Infinite
	}

	/// <summary>
	/// How an archive stores its files (attribute StoreMode)
	/// </summary>
	internal enum StoreModes
	{
		/// <summary>
		/// the samples are saved to the file
		/// </summary>
		Save = 1
	}

	/// <summary>
	/// Kind of trend stored in a trend file
	/// </summary>
	internal enum TrendTypes
	{
		/// <summary>
		/// values over time
		/// </summary>
		YT
	}

	/// <summary>
	/// What a trend job does
	/// </summary>
	internal enum TrendJobType
	{
		None,
		Read,
		Save,
		ChangeLastX,
		CheckForMaxSamples,
		CheckForNewFile,
		ArchiveStartNewFile,
		ArchiveFinalizeFile
	}

	/// <summary>
	/// Result of a trend job
	/// </summary>
	internal enum TrendJobResults
	{
		None,
		Succeeded,
		Failed
	}

	/// <summary>
	/// handler for the ticker of an archive (TickerCodes)
	/// </summary>
	internal delegate void OnInternalArchiveTicker(int nEventCode);

	/// <summary>
	/// handler for new samples of a trend
	/// </summary>
	internal delegate void InternalNewTrendDataEventHandler(string strTrend, int nValueCount, object objXValues, object objYValues, object objStates);
}
