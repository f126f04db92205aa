namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the PropertyBindingCollection class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class PropertyBindingCollection_MemberDescriptions
    {
        /* Used by PropertyBindingCollection class. */
        public const string Item = "";
    }
}
