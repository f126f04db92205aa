using System.Drawing;
using MelveLor.Alarm;

namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// Summary description for Alarm.
	/// </summary>
	internal interface IAlarmGroup
	{
		/// <summary>
		/// The setter exists, but AlarmGroup ignores writes.
		/// </summary>
		string Name
		{
			get;
			set;
		}

		string GroupTree
		{
			get;
		}

		string Text
		{
			get;
		}

		string LocalizableText
		{
			get;
		}

		/// <summary>
		/// 
		/// </summary>
		Image Image
		{
			get;
		}
		
	}
}
