/*
 * German texts for one column of the 'Table' control: alignment, header text, name, sortability,
 * visibility and width.
 */
namespace MelveLor.Forms.Printing
{
    class TableColumn_MemberDescriptions
    {
        public const string ClassDescription = "Kapselt die Informationen einer Spalte des 'Table'-Steuerelementes";

        public const string Alignment = "Legt die horizontale Ausrichtung der Informationen in der Spalte fest";

        /// <summary>
        /// The HeaderText text: the caption shown in the list header.
        /// </summary>
        public const string HeaderText = "Legt fest, welcher Text als Spaltenbeschreibung im Listenkopf dargestellt wird";

        public const string InternalWidth = "";

        public const string Name = "Legt den Namen der Spalte fest";

        /// <summary>
        /// The Sortable text: whether list contents can be sorted by this column's content.
        /// </summary>
        public const string Sortable = "Legt fest, ob der Listeninhalt nach dem Inhalt der Spalte sortiert werden kann";

        public const string Visible = "Legt fest, ob die Spalte sichtbar sein soll";

        public const string Width = "Legt die Breite der Spalte fest";
    }
}
