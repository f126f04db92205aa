/*
 * German descriptions for a list view column collection: an event when a column is added or
 * removed, item access, a language-change event, and a width applied to all columns.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ListViewColumnCollection_MemberDescriptions
	{
		public const string CollectionChanged = "Wird ausgelöst, wenn eine Spalte hinzugefügt oder gelöscht wurde";
		public const string Item = "Zugriff auf ein Element der Auflistung";
		public const string LanguageChange = "Wird ausgelöst, wenn die Sprache im Projekt umgestellt wird";
		/// <summary>
		/// Width sets one width shared by all columns.
		/// </summary>
		public const string Width = "Legt die Breite für alle Spalten gemeinsam fest";
	}
	#pragma warning restore 1591
}
