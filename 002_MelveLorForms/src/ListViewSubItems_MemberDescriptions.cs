namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ListViewSubItems class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ListViewSubItems_MemberDescriptions
    {
        /* Used by ListViewSubItems class. */
        public const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// This copy stays equal to the ListViewItems and ListViewItemValues texts.
        /// </summary>
        public const string Item = "Zugriff auf ein Element der Auflistung";
    }
}
