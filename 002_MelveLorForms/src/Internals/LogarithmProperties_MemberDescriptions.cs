/*
 * German descriptions for logarithmic display settings: an on switch, the logarithm base, change
 * notification and optional grid lines between values.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class LogarithmProperties_MemberDescriptions
	{
		public const string Enabled = "Legt fest, ob die logarithmische Darstellung angezeigt werden soll";
		/// <summary>
		/// LogBase sets the logarithm's base, which fixes the spacing of the logarithmic grid.
		/// </summary>
		public const string LogBase = "Legt die Basis des Logarithmus fest";
		public const string PropertyChanged = "Wird ausgelöst, sobald sich eine Eigenschaft im Objekt ändert";
		public const string ShowLines = "Legt fest, ob die im logarithmischen Raster liegenden Linien zwischen den Werten angezeigt werden";
	}
	#pragma warning restore 1591
}
