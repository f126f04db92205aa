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
		/// <summary>
		/// The default of the project's "Mode" attribute: the alarms go to files of their own.
		/// </summary>
		SeparateDisplayFile = Proceeded,
	}

	/// <summary>
	/// How a group writes the state of its alarms into its state item: all three state bits or
	/// only the acknowledge bit.
	/// </summary>
	internal	enum		StateBitModes
	{
		Full			= 0,
		OnlyAck			= 1,
	}

	/// <summary>
	/// The state value an alarm or group writes into its state item.
	/// </summary>
	[System.Flags]
	internal	enum		InternalStateBits
	{
		/// <summary>
		/// Set in the values 4 (active) and 5 (reactivated).
		/// </summary>
		Active			= 0x04,
	}

	/// <summary>
	/// The alarm states that the history archives (project attribute "SaveStates").
	/// </summary>
	[System.Flags]
	internal	enum		SavedAlarmStates
	{
		In				= 0x01,
		Out				= 0x02,
		Acknowledged	= 0x04,
		ClearedUser		= 0x08,
		All				= In | Out | Acknowledged | ClearedUser,
	}
}
