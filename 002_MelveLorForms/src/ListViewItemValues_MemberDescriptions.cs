namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ListViewItemValues class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ListViewItemValues_MemberDescriptions
    {
        /* Used by ListViewItemValues class. */
        public const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// This is the same text as in the items and subitems collection classes.
        /// </summary>
        public const string Item = "Zugriff auf ein Element der Auflistung";
    }
}
