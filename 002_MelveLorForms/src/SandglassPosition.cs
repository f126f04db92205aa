/*
 * Positions the sandglass at the screen center or manually. CenterScreen is the default.
 */
namespace MelveLor.Forms
{
    public enum SandglassPosition
    {
        CenterScreen,
        Manual
    }
}
