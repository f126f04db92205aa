using System;
using MelveLor.Alarm;

namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// Summary description for Alarm.
	/// </summary>
	internal interface IAlarmItemBase
	{
		/// <summary>
		/// Is the name of the Alarm-Tag.
		/// <example>name = AL15</example>
		/// </summary>
		string Name
		{
			// The tag name of the alarm.
			get;
		}
		
		/// <summary>
		/// The alarm-message without localization-resolving:
		/// <example>"The oven temperatur at @Tag1 is too high!"</example>
		/// </summary>
		string Text
		{
			// In AlarmItemBase, literal "\n" sequences are turned into newlines and an empty item
			// gives "".
			get;
		}
		
		/// <summary>
		/// The localization-ID (may be empty>
		/// </summary>
		string LocalizableText
		{
			// An empty item returns "(Empty)".
			get;
		}
		
		/// <summary>
		/// Alarm is Active..., says the state of the alarm.
		/// </summary>
		AlarmStates State
		{
			// An empty item reports Inactive.
			get;
		}
		
		/// <summary>
		/// Gets the state info.
		/// </summary>
		AlarmStateInfo StateInfo
		{
			get;
		}
		
		/// <summary>
		/// When was the Alarm raised.
		/// </summary>
		DateTime ActivationTime
		{
			// DateTime.MinValue for an empty item; the same holds for the other times.
			get;
		}
		
		/// <summary>
		/// When was the Alarm deactivated.
		/// </summary>
		DateTime DeactivationTime
		{
			get;
		}
		
		/// <summary>
		/// When was the Alarm acknowledged.
		/// </summary>
		DateTime AcknowledgeTime
		{
			get;
		}
		
		/// <summary>
		/// How often was the Alarm active?
		/// </summary>
		int ActivationCounter
		{
			// Zero for an empty item.
			get;
		}

		/// <summary>
		/// The priority the alarm.
		/// </summary>
		int Priority
		{
			get;
		}

		/// <summary>
		/// 
		/// </summary>
		int Param2
		{
			get;
		}

		/// <summary>
		/// 
		/// </summary>
		string LocalizableParam1
		{
			get;
		}

		/// <summary>
		/// 
		/// </summary>
		string Param1
		{
			get;
		}

		/// <summary>
		/// Login of the Person, administrating the Alarm.
		/// </summary>
		string User
		{
			get;
		}
		
		/// <summary>
		/// Monitoringstation of the Alarm.
		/// </summary>
		/// 
		string Machine
		{
			get;
		}
		/// <summary>
		/// Gets the class.
		/// </summary>
		AlarmClass Class
		{
			get;
		}
		/// <summary>
		/// Gets the group.
		/// </summary>
		AlarmGroup Group
		{
			get;
		}
	}
}
