/*
 * Shows no scroll bars, a horizontal one, a vertical one, or both. None is zero.
 */
namespace MelveLor.Forms
{
    public enum ScrollBarVisibility
    {
        None,
        Horizontal,
        Vertical,
        Both
    }
}
