/*
 * Two value directions, Primary and Secondary. Primary is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum ValueDirections
    {
        Primary,
        Secondary
    }
}
