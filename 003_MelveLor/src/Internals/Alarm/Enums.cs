namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// 
	/// </summary>
	internal	enum		AlarmEvent
	{
		Init,
		Clear,
		New,
		Change,
		Toggle,
	}

	/// <summary>
	/// 
	/// </summary>
	internal	enum		AcknowledgeModes
	{
		/// <summary>
		/// The numeric values match the "Ack" XML attribute that CAlarmClassDefinition casts from.
		/// </summary>
		AckReset		= 0,
		AckOnce			= 1,
		AckTwice		= 2,
		NoAck			= 3,
	}

	/// <summary>
	/// 
	/// </summary>
	internal	enum		HistoricalArchiveMode
	{
		Proceeded,
		Ringbuffer,
		SaveToLogbook,
	}
}
