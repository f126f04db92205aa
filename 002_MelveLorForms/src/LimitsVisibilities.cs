/*
 * Shows limits never, always, or only when space is available. Never is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum LimitsVisibilities
    {
        Never,
        Always,
        SpaceAvailable
    }
}
