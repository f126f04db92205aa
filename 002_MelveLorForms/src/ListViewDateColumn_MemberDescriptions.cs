namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ListViewDateColumn class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ListViewDateColumn_MemberDescriptions
    {
        /* Used by ListViewDateColumn class. */
        public const string DateTimeFormat = "Legt das Datums-/Zeitformat fest";
    }
}
