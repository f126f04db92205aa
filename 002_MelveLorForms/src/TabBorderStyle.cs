/*
 * Five tab border styles, from None through the user-defined variants. None is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum TabBorderStyle
    {
        None,
        Single,
        ButtonUp,
        UserDef,
        UserDefSingle
    }
}
