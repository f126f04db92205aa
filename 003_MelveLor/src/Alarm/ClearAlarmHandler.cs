namespace MelveLor.Alarm
{
	/// <summary>
	/// This Delegate handles clear events of alarms
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
    public delegate void ClearAlarmHandler(object sender, System.EventArgs e);
}
