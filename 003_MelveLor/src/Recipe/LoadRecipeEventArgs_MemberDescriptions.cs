namespace MelveLor.Recipe
{
    /// <exclude/>
    class LoadRecipeEventArgs_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt ein Feld von 'RecipeErrorParam'-Objekten zurück, dass die Rezeptwerte beschreibt, die beim Lesen aus der Datei einen Fehler verursachten
        /// </summary>
        internal const string ErrorParams = "Gibt ein Feld von 'RecipeErrorParam'-Objekten zurück, dass die Rezeptwerte beschreibt, die beim Lesen aus der Datei einen Fehler verursachten";
        /// <summary>
        /// Gibt den Namen der Rezeptdatei zurück, aus der die Rezeptwerte in den Rezeptpuffer geladen werden sollten
        /// </summary>
        internal const string FileName = "Gibt den Namen der Rezeptdatei zurück, aus der die Rezeptwerte in den Rezeptpuffer geladen werden sollten";
        /// <summary>
        /// Gibt den von der Rezeptdefinition zur Zeit verwendeten Pfad für die Rezeptdateien zurück
        /// </summary>
        internal const string FilePath = "Gibt den von der Rezeptdefinition zur Zeit verwendeten Pfad für die Rezeptdateien zurück";
        /// <summary>
        /// Gibt zurück, ob der Methodenaufruf 'Load' erfolgreich war
        /// </summary>
        internal const string Result = "Gibt zurück, ob der Methodenaufruf 'Load' erfolgreich war";
    }
}
