namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Die Ausnahme wird geworfen, wenn ScaleAlign oder RulerAlign so klein ist,
	/// dass bei der Einteilung zu viele Werte entstehen würden für die verwendete Range.
	/// </summary>
	public class DivisionsOutOfRangeException : System.Exception
	{
		/// <summary>
		/// Raised when the chosen step sizes are so small against the min-to-max span that too many
		/// divisions would result.
		/// </summary>
		public DivisionsOutOfRangeException()
			: base("ScaleAlign/RulerMajorAlign/RulerMinorAlign is too small for MinValue/MaxValue! This will result in too many divisions.")
		{
		}
	}
}
