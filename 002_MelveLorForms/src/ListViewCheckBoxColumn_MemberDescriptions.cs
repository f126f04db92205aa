namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ListViewCheckBoxColumn class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ListViewCheckBoxColumn_MemberDescriptions
    {
        /* Used by ListViewCheckBoxColumn class. */
        public const string CheckSize = "Legt die Größe der Kontrollkästchen fest";
        /// <summary>
        /// The ListView column classes each hold their own copies of shared texts, so the same
        /// member name may be described in several places.
        /// </summary>
        public const string Editable = "Legt fest, ob die Werte in der als Kontrollkästchen dargestellten Spalte bearbeitet werden können";
    }
}
