namespace MelveLor.Alarm
{
	/// <summary>
	/// This Delegate handles new, change, init and clear events of the current alarms
	/// </summary>
	public delegate void AlarmHandler(object sender, AlarmEventArgs e);
}
