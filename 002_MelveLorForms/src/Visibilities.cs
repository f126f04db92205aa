/*
 * Automatic, Never or Always visibility. Automatic is zero and therefore the default.
 */
namespace MelveLor.Forms
{
    public enum Visibilities
    {
        Automatic,
        Never,
        Always
    }
}
