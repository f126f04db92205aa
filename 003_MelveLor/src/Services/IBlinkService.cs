namespace MelveLor.Services
{
	/// <summary>
	/// The application wide synchronized blinking, see <see cref="BlinkService"/>
	/// </summary>
	public interface IBlinkService
	{
		/// <summary>
		/// Occurs on every change of the blink phase
		/// </summary>
		event BlinkHandler DoBlink;

		int BlinkCycle { get; set; }

		bool Enabled { get; set; }

		BlinkMode Mode { get; set; }

		bool CurrentState { get; }
	}
}
