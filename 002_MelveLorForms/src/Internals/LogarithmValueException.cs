namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Fehler, der auftritt, wenn der MinWert <=0 oder MaxWert <= MinWert ist.
	/// </summary>
	public class LogarithmValueException : System.Exception
	{
		/// <summary>
		/// Raised because a logarithmic scale needs a positive minimum and a maximum greater than
		/// it.
		/// </summary>
		public LogarithmValueException()
			: base("MinValue<=0 or MaxValue<=MinValue! Calculation of logarithmic scale not possible.")
		{
		}
	}
}
