/*
 * German texts for the column collection of a printable table, including events for added or
 * removed columns and for a project language switch.
 */
namespace MelveLor.Forms.Printing
{
    class TableColumnCollection_MemberDescriptions
    {
        public const string ClassDescription = "Auflistung von Spalten eines druckbaren Tabellensteuerelementes";

        public const string CollectionChanged = "Wird ausgelöst, wenn eine Spalte hinzugefügt oder gelöscht wurde";

        public const string Item = "Zugriff auf ein Element der Auflistung";

        public const string LanguageChange = "Wird ausgelöst, wenn die Sprache im Projekt umgestellt wird";

        /// <summary>
        /// Width's text: one width set for all columns together.
        /// </summary>
        public const string Width = "Legt die Breite für alle Spalten gemeinsam fest";
    }
}
