namespace MelveLor.Recipe
{
    /// <exclude/>
    class RecipeClass_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt die Informationen der Änderungshistorie für die aktuell im Rezeptpuffer geladene Datei zurück
        /// </summary>
        internal const string Changes = "Gibt die Informationen der Änderungshistorie für die aktuell im Rezeptpuffer geladene Datei zurück";
        /// <summary>
        /// Gibt den aktuellen Pfad der Rezeptdateien zurück oder legt ihn fest
        /// </summary>
        internal const string CurrentPath = "Gibt den aktuellen Pfad der Rezeptdateien zurück oder legt ihn fest";
        /// <summary>
        /// Gibt ein Objekt zum Zugriff auf die Rezeptdateien zurück
        /// </summary>
        internal const string Files = "Gibt ein Objekt zum Zugriff auf die Rezeptdateien zurück";
        /// <summary>
        /// Signalisiert das Ende der 'Get'-Operation
        /// </summary>
        internal const string GetDone = "Signalisiert das Ende der 'Get'-Operation";
        /// <summary>
        /// Gibt zurück, ob die vom Objekt verwendeten "unmanaged code"-Resourcen freigegen sind
        /// </summary>
        internal const string IsDisposed = "Gibt zurück, ob die vom Objekt verwendeten \"unmanaged code\"-Resourcen freigegen sind";
        /// <summary>
        /// Gibt an, ob der Rezepteditiermodus aktiv ist
        /// </summary>
        internal const string IsEditing = "Gibt an, ob der Rezepteditiermodus aktiv ist";
        /// <summary>
        /// Signalisiert das Ende der 'Load'-Operation
        /// </summary>
        internal const string LoadDone = "Signalisiert das Ende der 'Load'-Operation";
        /// <summary>
        /// Name der Rezeptdefinition
        /// </summary>
        internal const string Name = "Name der Rezeptdefinition";
        /// <summary>
        /// Gibt die Notizen zur im Rezeptpuffer geladenen Datei zurück
        /// </summary>
        internal const string Notes = "Gibt die Notizen zur im Rezeptpuffer geladenen Datei zurück";
        /// <summary>
        /// Signalisiert das Ende der 'Save'-Operation
        /// </summary>
        internal const string SaveDone = "Signalisiert das Ende der 'Save'-Operation";
        /// <summary>
        /// Signalisiert das Ende der 'Set'-Operation
        /// </summary>
        internal const string SetDone = "Signalisiert das Ende der 'Set'-Operation";
    }
}
