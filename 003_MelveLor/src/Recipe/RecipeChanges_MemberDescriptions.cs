namespace MelveLor.Recipe
{
    /// <exclude/>
    class RecipeChanges_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Anzahl der Elemente in der Auflistung
        /// </summary>
        internal const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// Zugriff auf ein Element der Auflistung
        /// </summary>
        internal const string Item = "Zugriff auf ein Element der Auflistung";
        /// <summary>
        /// Legt den Endzeitpunkt fest, der zur Filterung der Daten genutzt werden kann
        /// </summary>
        internal const string MaxTime = "Legt den Endzeitpunkt fest, der zur Filterung der Daten genutzt werden kann";
        /// <summary>
        /// Legt den Startzeitpunkt fest, der zur Filterung der Daten genutzt werden kann
        /// </summary>
        internal const string MinTime = "Legt den Startzeitpunkt fest, der zur Filterung der Daten genutzt werden kann";
        /// <summary>
        /// Legt eine Benutzernamen fest, der zur Filterung der Daten genutzt wird
        /// </summary>
        internal const string User = "Legt eine Benutzernamen fest, der zur Filterung der Daten genutzt wird";
    }
}
