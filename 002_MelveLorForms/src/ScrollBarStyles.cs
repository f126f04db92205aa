/*
 * Holds a single style, Touch, which is therefore also the only valid default.
 */
namespace MelveLor.Forms
{
    public enum ScrollBarStyles
    {
        Touch
    }
}
