/*
 * Either switches an option on or toggles it. On is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum OptionGroupSetModes
    {
        On,
        Toggle
    }
}
