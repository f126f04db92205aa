/*
 * Holds description constants for the PropertyBindingChanged, PropertyName and Value members of a
 * property binding.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class IPropertyBinding_MemberDescriptions
    {
        public const string PropertyBindingChanged = "";
        public const string PropertyName = "";
        public const string Value = "";
    }
}
