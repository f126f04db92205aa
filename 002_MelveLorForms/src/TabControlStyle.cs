/*
 * Holds a single style, Normal, which is therefore also the only valid default.
 */
namespace MelveLor.Forms
{
    public enum TabControlStyle
    {
        Normal
    }
}
