using MelveLor.Alarm;

namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// Summary description for Alarm.
	/// </summary>
	internal interface IAlarmClass
	{
		/// <summary>
		/// Class name, together with state-dependent display info.
		/// </summary>
		string	Name
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the state info.
		/// </summary>
		/// <param name="state">The state.</param>
		/// <returns></returns>
		AlarmStateInfo GetStateInfo( AlarmStates state);
	}
}
