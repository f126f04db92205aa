/*
 * Contract for how one alarm state is shown: image, text, localization ID, and foreground and
 * background colours.
 */
using System.Drawing;

namespace MelveLor.Internals.Alarm
{
	/// <summary>
	/// Summary description for Alarm.
	/// </summary>
	internal interface IAlarmStateInfo
	{
		Image Image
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
		Color ForeColor
		{
			get;
		}
		Color BackColor
		{
			get;
		}
	}
}
