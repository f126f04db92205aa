/*
 * Two style directions, Primary and Secondary. Primary is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum StyleDirections
    {
        Primary,
        Secondary
    }
}
