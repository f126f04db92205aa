/*
 * Four ways to open the popup info: on focus, on click, on both, or when editing starts.
 */
namespace MelveLor.Forms
{
    public enum PopupInfoActivationModes
    {
        GotFocus,
        Click,
        ClickAndGotFocus,
        StartEditing
    }
}
