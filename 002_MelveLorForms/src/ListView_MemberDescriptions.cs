namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ListView class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ListView_MemberDescriptions
    {
        /* Used by ListView class. */
        public const string ClassDescription = "Steuerelement, das ein mehrspaltiges Listenfeld darstellt";
        /// <summary>
        /// CellChanged reports changes made through the user interface, not changes made from code.
        /// </summary>
        public const string CellChanged = "Wird ausgelöst, wenn sich der Inhalt des Steuerelementes durch eine Oberflächeninteraktion ändert";
        public const string Columns = "Gibt die Spalten des Listensteuerelementes als Auflistung zurück";
        /// <summary>
        /// Items and Columns both return collections; the Items text also carries a trailing
        /// newline.
        /// </summary>
        public const string Items = "Gibt die Zeilen des Listensteuerelementes als Auflistung zurück\n";
        public const string SelectedItem = "Gibt die im Steuerelement selektierte Zeile zurück";
    }
}
