/*
 * Nine scroll actions: small and large steps in each direction, thumb position and tracking, jumps
 * to first and last, and the end of a scroll.
 */
namespace MelveLor.Forms
{
    public enum ScrollEventType
    {
        SmallDecrement,
        SmallIncrement,
        LargeDecrement,
        LargeIncrement,
        ThumbPosition,
        ThumbTrack,
        First,
        Last,
        EndScroll
    }
}
