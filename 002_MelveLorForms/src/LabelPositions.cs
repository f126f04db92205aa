/*
 * Two label positions, Primary and Secondary. Primary is zero, the default.
 */
namespace MelveLor.Forms
{
    public enum LabelPositions
    {
        Primary,
        Secondary
    }
}
