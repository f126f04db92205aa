/*
 * Print border styles None, Default and Solid. None is zero, the default.
 */
namespace MelveLor.Forms.Printing
{
    public enum BorderStyles
    {
        None,
        Default,
        Solid
    }
}
