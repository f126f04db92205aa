namespace MelveLor.Internals.Trend
{
	/// <summary>
	/// interface of a trend archive (MelveLor.Trend.Archive)
	/// </summary>
	internal interface IArchive
	{
	}

	/// <summary>
	/// interface of the notes of an archive (MelveLor.Trend.ArchiveNotes)
	/// </summary>
	internal interface IArchiveNotes
	{
	}

	/// <summary>
	/// interface of the custom parameters of an archive (MelveLor.Trend.CustomParameters)
	/// </summary>
	internal interface ICustomParameters
	{
	}

	/// <summary>
	/// interface of the display parameters of a trend (MelveLor.Trend.DisplayParameters)
	/// </summary>
	internal interface IDisplayParameters
	{
	}

	/// <summary>
	/// interface of a trend (MelveLor.Trend.Trend)
	/// </summary>
	internal interface ITrend
	{
	}

	/// <summary>
	/// interface of the parameters of a trend (MelveLor.Trend.ParameterConfig)
	/// </summary>
	internal interface IParameterConfig
	{
	}
}
