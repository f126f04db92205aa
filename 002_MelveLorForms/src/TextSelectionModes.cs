/*
 * Never or always selects text. Never is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum TextSelectionModes
    {
        Never,
        Always
    }
}
