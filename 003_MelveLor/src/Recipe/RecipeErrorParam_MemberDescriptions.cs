namespace MelveLor.Recipe
{
    /// <exclude/>
    class RecipeErrorParam_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt die Fehlerursache zurück
        /// </summary>
        internal const string Error = "Gibt die Fehlerursache zurück";
        /// <summary>
        /// Gibt den Variablenbezeichner zurück
        /// </summary>
        internal const string Member = "Gibt den Variablenbezeichner zurück";
    }
}
