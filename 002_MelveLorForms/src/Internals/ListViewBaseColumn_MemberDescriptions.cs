/*
 * German descriptions for a list view column: alignment, header text, name, whether the list can
 * sort by it, visibility and width.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ListViewBaseColumn_MemberDescriptions
	{
		public const string Alignment = "Legt die horizontale Ausrichtung der Informationen in der Spalte fest";
		public const string HeaderText = "Legt fest, welcher Text als Spaltenbeschreibung im Listenkopf dargestellt wird";
		public const string Name = "Legt den Namen der Spalte fest";
		/// <summary>
		/// Sortable allows sorting the list by this column's content.
		/// </summary>
		public const string Sortable = "Legt fest, ob der Listeninhalt nach dem Inhalt der Spalte sortiert werden kann";
		public const string Visible = "Legt fest, ob die Spalte sichtbar sein soll";
		public const string Width = "Legt die Breite der Spalte fest";
	}
	#pragma warning restore 1591
}
