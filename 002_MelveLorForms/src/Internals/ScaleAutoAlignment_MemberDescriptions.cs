/*
 * German descriptions for automatic scale division. DivisionType lists the allowed step widths,
 * and two spacing rules limit density. Lines need a minimum pixel gap, and labels a minimum gap
 * measured against the current font.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ScaleAutoAlignment_MemberDescriptions
	{
		/// <summary>
		/// The step widths named by DivisionType limit what the automatic re-division may choose.
		/// </summary>
		public const string DivisionType = "Gibt die Schrittweiten an, die bei der automatischen Neueinteilung der Skala verwendet werden können. \n";
		public const string Enabled = "Aktiviert die automatische Skaleneinteilung";
		public const string PropertyChanged = "Wird ausgelöst, wenn sich eine Eigenschaft ändert";
		/// <summary>
		/// RulerSpacing is in pixels, while ScaleSpacing below is measured against the current
		/// font.
		/// </summary>
		public const string RulerSpacing = "Gibt den minimalen Abstand (in Pixeln) zwischen zwei Skalenlinien an.\n";
		public const string ScaleSpacing = "Gibt den minimalen Abstand zwischen zwei Skalenbeschriftungswerten bezogen auf die aktuell verwendete Schriftart an.";
	}
	#pragma warning restore 1591
}
