/*
 * Contract for writing a log entry tagged with a source and a category; the overloads take zero to
 * three extra parameters to go with the log text.
 */
namespace MelveLor
{
	/// <summary>
	/// Writes events to a log.
	/// </summary>
	public interface IEventLogger
	{
		void Log( EventSource source, EventCategory category, string logText);
		void Log( EventSource source, EventCategory category, string logText, object param1);
		void Log( EventSource source, EventCategory category, string logText, object param1, object param2);
		void Log( EventSource source, EventCategory category, string logText, object param1, object param2, object param3);
	}
}
