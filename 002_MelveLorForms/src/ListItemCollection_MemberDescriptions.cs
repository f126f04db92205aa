namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ListItemCollection class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ListItemCollection_MemberDescriptions
    {
        /* Used by ListItemCollection class. */
        public const string BackColor = "Legt die Hintergrundfarbe für alle Elemente der Auflistung gemeinsam fest";
        /// <summary>
        /// BackColorSelected, ForeColorSelected and ItemHeight repeat the ListBox wording word for
        /// word; keep them in step by hand, because nothing links the copies.
        /// </summary>
        public const string BackColorSelected = "Legt die Hintergrundfarbe des markierten Listenelementes fest";
        public const string CollectionChanged = "Meldet die Änderung eines Elementes in der Auflistung";
        public const string CollectionCleared = "Meldet das Löschen aller Elemente aus der Auflistung";
        /// <summary>
        /// Like several texts in this group, this one ends in a trailing newline.
        /// </summary>
        public const string ForeColor = "Legt die Textfarbe für alle Elemente der Auflistung gemeinsam fest\n";
        public const string ForeColorSelected = "Legt die Schriftfarbe des markierten Listenelementes fest";
        public const string Item = "Zugriff auf ein Element der Auflistung";
        public const string ItemHeight = "Legt die minimale Höhe der Listenelemente fest oder gibt sie zurück";
    }
}
