/*
 * German texts for a control that supplies a recipe definition's file or value information to a
 * printout. The definition is chosen by its name, with settings for visible columns, a sort column
 * index and a sort mode.
 */
namespace MelveLor.Forms.Printing.Recipe
{
    class RecipeTable_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement, das Datei- oder Werteinformationen zu einer Rezeptdefinition für einen Ausdruck zur Verfügung stellt";

        public const string ClassName = "Legt den Namen der Rezeptdefinition fest, deren Informationen (Dateien/Werte) im Steuerelement angezeigt werden sollen";

        public const string Columns = "Legt fest, welche Spalten im Steuerelement sichtbar sein sollen";

        /// <summary>
        /// FileName is worded as read-only and applies in the value view: the name of the loaded
        /// recipe file.
        /// </summary>
        public const string FileName = "Gibt in der Werteansicht den Namen der geladenen Rezeptdatei zurück";

        public const string SortColumn = "Legt den Index der Spalte fest, nach deren Inhalt die Daten sortiert werden sollen";

        public const string SortMode = "Legt fest, wie Daten im Steuerelement sortiert werden";

        /// <summary>
        /// The View text: which view the control shows.
        /// </summary>
        public const string View = "Legt fest, welche Ansicht im Steuerelement angezeigt werden soll";
    }
}
