namespace MelveLor.DataAccess
{
    /// <exclude/>
    class VerifyAnalogEditValueEventArgs_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Bricht den Schreibvorgang ab
        /// </summary>
        internal const string Cancel = "Bricht den Schreibvorgang ab";
        /// <summary>
        /// Übergabe des umgerechneten Wertes
        /// </summary>
        internal const string EditedState = "Übergabe des umgerechneten Wertes";
        /// <summary>
        /// Übergabe des Wertes
        /// </summary>
        internal const string EditedValue = "Übergabe des Wertes";
    }
}
