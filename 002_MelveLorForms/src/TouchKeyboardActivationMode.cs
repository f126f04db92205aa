/*
 * Opens the touch keyboard on a click or a double-click. OnClick is the default.
 */
namespace MelveLor.Forms
{
    public enum TouchKeyboardActivationMode
    {
        OnClick,
        OnDoubleClick
    }
}
