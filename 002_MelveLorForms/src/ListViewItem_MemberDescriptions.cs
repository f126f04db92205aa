namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ListViewItem class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ListViewItem_MemberDescriptions
    {
        /* Used by ListViewItem class. */
        public const string SubItems = "Erlaubt den Zugriff auf die übergebenen Werte der Listenzeile";
        /// <summary>
        /// SubItems describes the values handed in to the row and Values the values actually shown,
        /// so the two are separate members and should not be merged.
        /// </summary>
        public const string Values = "Erlaubt den Zugriff auf die angezeigten Werte der Listenzeile";
    }
}
