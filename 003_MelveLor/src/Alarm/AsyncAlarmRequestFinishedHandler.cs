namespace MelveLor.Alarm
{
	/// <summary>
	/// Handles the RequestHistoricAlarmsAsync-Event.
	/// </summary>
	public delegate void AsyncAlarmRequestFinishedHandler(object sender, AsyncRequestSuccessArgs e);
}
