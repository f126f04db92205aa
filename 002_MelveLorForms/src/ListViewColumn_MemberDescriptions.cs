namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ListViewColumn class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ListViewColumn_MemberDescriptions
    {
        /* Used by ListViewColumn class. */
        public const string ColumnType = "Gibt den spezifischen Spaltentyp zurück";
        public const string HeaderText = "Gibt den Text auf dem Spaltenkopf zurück";
        /// <summary>
        /// The same LocalizedHeaderText text also appears in the numerical and text column classes;
        /// change all three copies together.
        /// </summary>
        public const string LocalizedHeaderText = "Legt entweder als sprachumschaltbarer oder als fester Text die Spaltenkopfbeschriftung fest";
    }
}
