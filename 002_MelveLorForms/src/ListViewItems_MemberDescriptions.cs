namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ListViewItems class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ListViewItems_MemberDescriptions
    {
        /* Used by ListViewItems class. */
        public const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// The Count and Item texts are the same in the three ListView collection classes.
        /// </summary>
        public const string Item = "Zugriff auf ein Element der Auflistung";
    }
}
