/*
 * Four standard paper sizes plus Custom. A4 is zero, the default.
 */
namespace MelveLor.Forms.Printing
{
    public enum PageFormat
    {
        A4,
        A5,
        Legal,
        Letter,
        Custom
    }
}
