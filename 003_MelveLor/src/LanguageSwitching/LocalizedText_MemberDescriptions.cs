namespace MelveLor.LanguageSwitching
{
    /// <exclude/>
    class LocalizedText_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt den abgerufenen Text in der aktuell in der Applikation eingestellten Sprache zurück
        /// </summary>
        internal const string DisplayText = "Gibt den abgerufenen Text in der aktuell in der Applikation eingestellten Sprache zurück";
        /// <summary>
        /// Angabe des Textnamens
        /// </summary>
        internal const string Text = "Angabe des Textnamens";
        /// <summary>
        /// Meldet eine Änderung in der 'DisplayText'-Eigenschaft
        /// </summary>
        internal const string TextChange = "Meldet eine Änderung in der 'DisplayText'-Eigenschaft";
        /// <summary>
        /// Angabe der Textgruppe
        /// </summary>
        internal const string TextGroup = "Angabe der Textgruppe";
        /// <summary>
        /// Legt fest, wo der angegebene Text gesucht wird
        /// </summary>
        internal const string TextType = "Legt fest, wo der angegebene Text gesucht wird";
    }
}
