namespace MelveLor.LanguageSwitching
{
    /// <exclude/>
    class StateTextChangeEventArgs_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt die Ursache der Textänderung an
        /// </summary>
        internal const string Cause = "Gibt die Ursache der Textänderung an";
    }
}
