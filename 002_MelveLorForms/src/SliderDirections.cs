/*
 * Vertical or horizontal slider direction. Vertical, not Horizontal, is zero and therefore the
 * default.
 */
namespace MelveLor.Forms
{
    public enum SliderDirections
    {
        Vertical,
        Horizontal
    }
}
