/*
 * German descriptions for automatic date/time scale division. These texts match the numeric scale
 * texts except that RulerSpacing speaks of grid lines, and UseWeek takes the place of
 * DivisionType.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ScaleDateTimeAutoAlignment_MemberDescriptions
	{
		public const string Enabled = "Aktiviert die automatische Skaleneinteilung";
		public const string PropertyChanged = "Wird ausgelöst, wenn sich eine Eigenschaft ändert";
		public const string RulerSpacing = "Gibt den minimalen Abstand (in Pixeln) zwischen zwei Rasterlinien an.\n";
		public const string ScaleSpacing = "Gibt den minimalen Abstand zwischen zwei Skalenbeschriftungswerten bezogen auf die aktuell verwendete Schriftart an.";
		/// <summary>
		/// UseWeek allows weeks as a grid unit when dividing the scale.
		/// </summary>
		public const string UseWeek = "Legt fest, ob bei der Skalenaufteilung auch Wochen als Raster verwendet werden sollen";
	}
	#pragma warning restore 1591
}
