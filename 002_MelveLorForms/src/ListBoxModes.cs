/*
 * Chooses an automatic or a manual list box mode. Automatic is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum ListBoxModes
    {
        Automatic,
        Manual
    }
}
