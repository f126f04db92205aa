/*
 * Sorts up, down, or not at all. Up, not None, is zero and therefore the default.
 */
namespace MelveLor.Forms
{
    public enum SortModes
    {
        Up,
        Down,
        None
    }
}
