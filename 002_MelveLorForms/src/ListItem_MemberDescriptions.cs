namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ListItem class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ListItem_MemberDescriptions
    {
        /* Used by ListItem class. */
        public const string ClassDescription = "Klasse, die ein Element einer Elementeliste repräsentiert";
        /// <summary>
        /// The wording here differs from the ListBox texts for the same names; each class keeps its
        /// own constants, so an edit to one does not carry over to the other.
        /// </summary>
        public const string BackColor = "legt die Hintergrundfarbe des Listenelementes fest";
        /// <summary>
        /// This text names the Selected property by its literal value 'True', so it has to follow
        /// any rename of that member.
        /// </summary>
        public const string BackColorSelected = "Legt die Hintergrundfarbe für Selected= 'True' fest";
        public const string ForeColor = "Legt die Schriftfarbe des Listenelementes";
        public const string ForeColorSelected = "Legt die Schriftfarbe des markierten Listenelementes fest";
        public const string ItemHeight = "Legt die Höhe des Listenelementes fest";
        public const string Selected = "Legt den Selektionszustand des Listenelementes fest";
        public const string Tag = "Legt eine frei wählbare Zusatzinformation zum Listenelement fest";
        public const string Text = "Legt den Text des Listenelementes fest";
    }
}
