namespace MelveLor.DataAccess
{
    /// <exclude/>
    class EditStateChangeEventArgs_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt den aktuellen Editierstatus zurück
        /// </summary>
        internal const string EditState = "Gibt den aktuellen Editierstatus zurück";
    }
}
