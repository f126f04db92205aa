namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ListViewNumericalColumn class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ListViewNumericalColumn_MemberDescriptions
    {
        /* Used by ListViewNumericalColumn class. */
        public const string LocalizedHeaderText = "Legt entweder als sprachumschaltbarer oder als fester Text die Spaltenkopfbeschriftung fest";
    }
}
