namespace MelveLor.Recipe
{
    /// <exclude/>
    class RecipeFile_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt die Informationen der Änderungshistorie für die Datei zurück
        /// </summary>
        internal const string Changes = "Gibt die Informationen der Änderungshistorie für die Datei zurück";
        /// <summary>
        /// Gibt die Beschreibung zum Rezept zurück
        /// </summary>
        internal const string Description = "Gibt die Beschreibung zum Rezept zurück";
        /// <summary>
        /// Gibt den Namen der Datei zurück
        /// </summary>
        internal const string FileName = "Gibt den Namen der Datei zurück";
        /// <summary>
        /// Gibt die zur Datei verfassten Notizen zurück
        /// </summary>
        internal const string Notes = "Gibt die zur Datei verfassten Notizen zurück";
    }



}
