/*
 * Portrait or landscape page orientation. Portrait is zero, the default.
 */
namespace MelveLor.Forms.Printing
{
    public enum PageOrientation
    {
        Portrait,
        Landscape
    }
}
