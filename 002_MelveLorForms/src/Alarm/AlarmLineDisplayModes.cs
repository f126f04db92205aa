/*
 * Chooses between a single-line and a column layout for alarm lines. SingleLine is zero, the
 * default.
 */
namespace MelveLor.Forms.Alarm
{
    public enum AlarmLineDisplayModes
    {
        SingleLine,
        Columns
    }
}
