namespace MelveLor.LanguageSwitching
{
    /// <exclude/>
    class LanguageChangeEventArgs_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Eindeutige Kennung der Sprache nach der Sprachumschaltung
        /// </summary>
        internal const string NewLCID = "Eindeutige Kennung der Sprache nach der Sprachumschaltung";
    }
}
