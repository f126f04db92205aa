/*
 * Deactivates variables automatically, never, or when the selected tab changes. Auto is the
 * default.
 */
namespace MelveLor.Forms
{
    public enum VariableDeactivationModes
    {
        Auto,
        Never,
        SelectedTabChange
    }
}
