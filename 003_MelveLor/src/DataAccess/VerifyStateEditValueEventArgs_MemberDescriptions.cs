namespace MelveLor.DataAccess
{
    /// <exclude/>
    class VerifyStateEditValueEventArgs_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Bricht den Schreibvorgang ab
        /// </summary>
        internal const string Cancel = "Bricht den Schreibvorgang ab";
        /// <summary>
        /// Übergabe des umgewandelten Wertes
        /// </summary>
        internal const string EditedState = "Übergabe des umgewandelten Wertes";
        /// <summary>
        /// Übergabe des Wertes
        /// </summary>
        internal const string EditedValue = "Übergabe des Wertes";
    }
}
