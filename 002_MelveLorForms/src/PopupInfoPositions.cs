/*
 * Places the popup info beside or underneath its target. Beside is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum PopupInfoPositions
    {
        Beside,
        Underneath
    }
}
