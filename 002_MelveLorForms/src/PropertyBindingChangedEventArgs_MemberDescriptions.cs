namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the PropertyBindingChangedEventArgs class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class PropertyBindingChangedEventArgs_MemberDescriptions
    {
        /* Used by PropertyBindingChangedEventArgs class. */
        public const string Property = "";
        /// <summary>
        /// Both texts are empty, so no description text is shown for them.
        /// </summary>
        public const string Value = "";
    }
}
