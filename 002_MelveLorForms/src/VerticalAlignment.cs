/*
 * Top, middle or bottom vertical alignment. Top is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum VerticalAlignment
    {
        Top,
        Middle,
        Bottom
    }
}
