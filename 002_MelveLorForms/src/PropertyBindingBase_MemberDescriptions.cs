namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the PropertyBindingBase class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class PropertyBindingBase_MemberDescriptions
    {
        /* Used by PropertyBindingBase class. */
        public const string PropertyBindingChanged = "";
        /// <summary>
        /// These members have an empty description, so they show no description text.
        /// </summary>
        public const string PropertyName = "";
        public const string Value = "";
    }
}
