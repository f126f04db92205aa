namespace MelveLor.Alarm
{
	/// <summary>
	/// This Delegate handles Events of the AlarmTicker Object
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
    public delegate void AlarmTickerHandler(object sender, AlarmTickerEventArgs e);
}
