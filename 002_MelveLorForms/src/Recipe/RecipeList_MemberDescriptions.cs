/*
 * German description texts for a control that shows a recipe definition's file or value
 * information as a table, linked to a 'RecipeClassHandler' component. They cover sorting, view and
 * read-only settings. There are also four end-of-operation events, for Get, Load, Save and Set.
 */
namespace MelveLor.Forms.Recipe
{
    class RecipeList_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement, das Datei- oder Werteinformationen zu einer Rezeptdefinition in Form einer Tabelle darstellt";

        /// <summary>
        /// AutoUpdate's text: whether the control refreshes when other objects change the recipe
        /// buffer through Load or Get.
        /// </summary>
        public const string AutoUpdate = "Legt fest, ob Änderungen am Rezeptpuffer durch Transferfunktionen (Load/Get) anderer Objekte der Inhalt des Steuerelementes automatisch aktualisiert werden soll";

        public const string ClassName = "Legt den Namen der Rezeptdefinition fest, deren Informationen (Dateien/Werte) im Steuerelement angezeigt werden sollen";

        public const string Columns = "Legt fest, welche Spalten im Steuerelement sichtbar sein sollen";

        /// <summary>
        /// DefaultSortColumn is a column index, applied when a new query result is displayed.
        /// </summary>
        public const string DefaultSortColumn = "Legt den Index der Spalte fest, nach deren Inhalt die Daten sortiert werden sollen, wenn ein neues Abfrageergebnis dargestellt wird";

        public const string DefaultSortMode = "Legt fest, wie Daten im Steuerelement sortiert werden";

        public const string FileName = "Gibt in der Werteansicht den Namen der geladenen Rezeptdatei zurück";

        /// <summary>
        /// Unlike the handler's Succeeded/Failed pairs, these texts only signal that an operation
        /// ended.
        /// </summary>
        public const string GetDone = "Signalisiert das Ende der 'Get'-Operation";

        public const string LoadDone = "Signalisiert das Ende der 'Load'-Operation";

        public const string ReadOnly = "Legt fest, ob im Steuerelement Rezeptwerte bearbeitet werden können";

        /// <summary>
        /// The RecipeClass text refers to the definition named by 'ClassName'.
        /// </summary>
        public const string RecipeClass = "Gibt das Objekt zurück, das die Eigenschaften der in 'ClassName' angegebenen Rezeptdefinition kapselt";

        public const string RecipeClassHandler = "Stellt den Bezug zu einer 'RecipeClassHandler'-Komponente her, die den Inhalt des der Liste steuert";

        public const string SaveDone = "Signalisiert das Ende der 'Save'-Operation";

        /// <summary>
        /// SelectedRecipeFile's text: an object giving access to the recipe file selected in the
        /// control.
        /// </summary>
        public const string SelectedRecipeFile = "Gibt ein Objekt zurück, das den Zugriff auf die im Steuerelement selektierte Rezeptdatei ermöglicht";

        public const string SetDone = "Signalisiert das Ende der 'Set'-Operation";

        public const string View = "Legt fest, welche Ansicht im Steuerelement angezeigt werden soll";
    }
}
