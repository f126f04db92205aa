namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Die Exception wird geworfen, wenn der MinWert gleich dem MaxWert ist.
	/// </summary>
	public class SameValueException : System.Exception
	{
		/// <summary>
		/// Raised when a scale has zero span, which leaves no range to divide.
		/// </summary>
		public SameValueException()
			: base("MinValue==MaxValue! Calculation of scale not possible.")
		{
		}
	}
}
