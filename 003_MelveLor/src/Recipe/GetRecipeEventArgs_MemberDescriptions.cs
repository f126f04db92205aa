namespace MelveLor.Recipe
{
    /// <exclude/>
    class GetRecipeEventArgs_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt zurück, ob der Methodenaufruf 'Get' erfolgreich war
        /// </summary>
        internal const string Result = "Gibt zurück, ob der Methodenaufruf 'Get' erfolgreich war";
    }
}
