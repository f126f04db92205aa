namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ListViewTextColumn class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ListViewTextColumn_MemberDescriptions
    {
        /* Used by ListViewTextColumn class. */
        public const string LocalizedHeaderText = "Legt entweder als sprachumschaltbarer oder als fester Text die Spaltenkopfbeschriftung fest";
    }
}
