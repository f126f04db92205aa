/*
 * German descriptions for a list view row: its position, a unique key, selection state and a
 * free-use tag.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ListViewBaseItem_MemberDescriptions
	{
		public const string Index = "Legt die Position in der Liste fest";
		/// <summary>
		/// Key must be unique per row.
		/// </summary>
		public const string Key = "Legt den eindeutigen Schlüssel der Zeile fest";
		public const string Selected = "Gibt zurück, ob die Zeile im Steuerelement selektiert ist";
		public const string Tag = "Legt eine frei verwendbare Zusatzinformation zur Zeile fest";
	}
	#pragma warning restore 1591
}
