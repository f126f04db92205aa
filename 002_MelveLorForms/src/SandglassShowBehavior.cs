/*
 * Shows the sandglass always or only on load. Always is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum SandglassShowBehavior
    {
        Always,
        ShowOnLoadOnly
    }
}
