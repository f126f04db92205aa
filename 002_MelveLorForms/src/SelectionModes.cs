/*
 * Allows no selection, a single selection or multiple selections. None is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum SelectionModes
    {
        None,
        One,
        Multi
    }
}
