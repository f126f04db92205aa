/*
 * On reactivation: select nothing, select the first possible tab, or keep the current selection.
 */
namespace MelveLor.Forms
{
    public enum TabReactivationModes
    {
        NoSelection,
        FirstPossible,
        NoChange
    }
}
