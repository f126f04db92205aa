/*
 * Visible only within its assembly: a recipe file dialog either loads or saves. Load is the
 * default.
 */
namespace MelveLor.Forms.Recipe
{
    internal enum RecipeFileDialogModes
    {
        Load,
        Save
    }
}
