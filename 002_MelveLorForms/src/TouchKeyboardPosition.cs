/*
 * Places the touch keyboard at the control, centered on its parent, centered on the screen, or
 * manually.
 */
namespace MelveLor.Forms
{
    public enum TouchKeyboardPosition
    {
        AtControl,
        CenterParent,
        CenterScreen,
        Manual
    }
}
