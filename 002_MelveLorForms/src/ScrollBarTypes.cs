/*
 * Distinguishes a horizontal scroll bar from a vertical one. HScrollBar is zero.
 */
namespace MelveLor.Forms
{
    public enum ScrollBarTypes
    {
        HScrollBar,
        VScrollBar
    }
}
