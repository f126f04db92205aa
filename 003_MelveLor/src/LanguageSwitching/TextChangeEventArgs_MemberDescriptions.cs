namespace MelveLor.LanguageSwitching
{
    /// <exclude/>
    class TextChangeEventArgs_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt die Ursache der Textänderung an
        /// </summary>
        internal const string Cause = "Gibt die Ursache der Textänderung an";
    }
}
