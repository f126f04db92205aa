using System;
using System.Resources;

namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// Exception-Klasse für eine ungültige Zeitauflösung im Zusammenspiel mit der Anzeigegenauigkeit.
	/// </summary>
	public class InvalidResolutionAlignmentException : Exception
	{
		/// <summary>
		/// Text used as the message of this exception; it says the Resolution may be at most 1000
		/// times the MajorAlignment.
		/// </summary>
		private const string msg = "Resolution must not be higher than 1000 times the MajorAlignment.\nPlease change the Alignment at first.";
		/// <summary>
		/// Ctor
		/// </summary>
		public InvalidResolutionAlignmentException() : base(msg) {}
	}
}
