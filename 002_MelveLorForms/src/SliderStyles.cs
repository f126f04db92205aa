/*
 * Three slider looks: Graphical, Thumb and Arrow. Graphical is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum SliderStyles
    {
        Graphical,
        Thumb,
        Arrow
    }
}
