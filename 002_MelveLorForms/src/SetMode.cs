/*
 * Toggles a bit, sets it, clears it, or uses KeyMode. ToggleBit is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum SetMode
    {
        ToggleBit,
        BitOn,
        BitOff,
        KeyMode
    }
}
