namespace MelveLor.LanguageSwitching
{
    /// <exclude/>
    class LocalizedStateText_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Rückgabe des Textes
        /// </summary>
        internal const string DisplayText = "Rückgabe des Textes";
        /// <summary>
        /// Meldet eine Änderung in der 'DisplayText'-Eigenschaft
        /// </summary>
        internal const string StateTextChange = "Meldet eine Änderung in der 'DisplayText'-Eigenschaft";
        /// <summary>
        /// Angabe des Textnamens für den Status "0"
        /// </summary>
        internal const string Text = "Angabe des Textnamens für den Status \"0\"";
        /// <summary>
        /// Angabe der Textgruppe
        /// </summary>
        internal const string TextGroup = "Angabe der Textgruppe";
        /// <summary>
        /// Angabe des Textnamens für den Status "<>0"
        /// </summary>
        internal const string TextOn = "Angabe des Textnamens für den Status \"<>0\"";
        /// <summary>
        /// Filter für einen Textbereich innerhalb einer Gruppe
        /// </summary>
        internal const string TextPrefix = "Filter für einen Textbereich innerhalb einer Gruppe";
        /// <summary>
        /// Legt fest, wo der angegebene Text gesucht wird
        /// </summary>
        internal const string TextType = "Legt fest, wo der angegebene Text gesucht wird";
        /// <summary>
        /// Legt fest, wie die Texte umgeschaltet werden
        /// </summary>
        internal const string UseTextOn = "Legt fest, wie die Texte umgeschaltet werden";
    }
}
