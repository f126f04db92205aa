namespace MelveLor.LanguageSwitching
{
    /// <exclude/>
    class LanguageManager_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt Informationen zur aktuell in der Applikation eingestellten Sprache wieder
        /// </summary>
        internal const string CurrentLanguage = "Gibt Informationen zur aktuell in der Applikation eingestellten Sprache wieder";
        /// <summary>
        /// Legt über den "Locale Identifier" die in der Applikation anzuzeigende Sprache fest
        /// </summary>
        internal const string CurrentLCID = "Legt über den \"Locale Identifier\" die in der Applikation anzuzeigende Sprache fest";
        /// <summary>
        /// Gibt als Auflistung die im Projekt vorhandenen Sprachen zurück
        /// </summary>
        internal const string ProjectLanguages = "Gibt als Auflistung die im Projekt vorhandenen Sprachen zurück";

    }
}
