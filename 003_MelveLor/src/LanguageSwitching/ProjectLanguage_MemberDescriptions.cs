namespace MelveLor.LanguageSwitching
{
    /// <exclude/>
    class ProjectLanguage_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Systemabhängige Informationen der aktuell eingestellten Applikationssprache
        /// </summary>
        internal const string Culture = "Systemabhängige Informationen der aktuell eingestellten Applikationssprache";
        /// <summary>
        /// Eindeutige Kennung der Sprache
        /// </summary>
        internal const string LCID = "Eindeutige Kennung der Sprache";
        /// <summary>
        /// Gibt den systemabhängigen Bezeichner einer Sprachkennung wieder
        /// </summary>
        internal const string Name = "Gibt den systemabhängigen Bezeichner einer Sprachkennung wieder";
    }
}
