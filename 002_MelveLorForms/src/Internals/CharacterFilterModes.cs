/*
 * Selects no character filtering, filename filtering or path name filtering.
 */
namespace MelveLor.Forms.Internals
{
    public enum CharacterFilterModes
    {
        None,
        Filename,
        Pathname
    }
}
