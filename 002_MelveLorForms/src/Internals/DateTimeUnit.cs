/*
 * Eight time units in ascending order of size, from Milliseconds at zero up to Years.
 */
namespace MelveLor.Forms.Internals
{
    public enum DateTimeUnit
    {
        Milliseconds,
        Seconds,
        Minutes,
        Hours,
        Days,
        Weeks,
        Months,
        Years
    }
}
