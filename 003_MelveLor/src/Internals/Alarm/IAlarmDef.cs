namespace MelveLor.Internals.Alarm
{
	using MelveLor.Alarm;	

	/// <summary>
	/// 
	/// <see cref="MelveLor.Internals.Alarm.IAlarmDef" />
	/// </summary>
	internal interface IAlarmDef
	{
		/// <summary>
		/// Name of the Alarm is the TagName.
		/// </summary>
		string			Name
		{
			get;
		}
	
		/// <summary>
		/// Numeric alarm identifier; AlarmItemBase uses it as its hash and equality key.
		/// </summary>
		uint	ID
		{
			get;
			set;
		}

		string	LocalizableText
		{
			get;
			set;
		}

		int	Priority
		{
			get;
			set;
		}
		/// <summary>
		/// Whether the alarm triggers on a low signal.
		/// </summary>
		bool	LowActive
		{
			get;
		}

		string	LocalizableParam1
		{
			get;
			set;
		}

		int	Param2
		{
			get;
			set;
		}

		AlarmClass	Class
		{
			get;
			set;
		}

		AlarmGroup	Group
		{
			get;
			set;
		}

		/// <summary>
		/// Read-only here, as an int.
		/// </summary>
		int		AcknowledgeMode
		{
			get;
		}
	}
}
