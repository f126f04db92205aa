namespace MelveLor.LanguageSwitching
{
    /// <exclude/>
    class LocalizedFont_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Name der Fontklasse aus der Projektdatenbank
        /// </summary>
        internal const string FontClass = "Name der Fontklasse aus der Projektdatenbank";
    }
}
