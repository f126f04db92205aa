/*
 * Chooses whether a list view column shows a VWItem's value, its text or its unit.
 */
namespace MelveLor.Forms
{
    public enum ListViewVWItemColumnModes
    {
        ShowVWItemValue,
        ShowVWItemText,
        ShowVWItemUnit
    }
}
