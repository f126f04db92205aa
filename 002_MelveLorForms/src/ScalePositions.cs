/*
 * Two scale positions, Primary and Secondary. Primary is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum ScalePositions
    {
        Primary,
        Secondary
    }
}
