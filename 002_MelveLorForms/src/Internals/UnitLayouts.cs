/*
 * Places a unit at the maximum value, at the minimum value, or behind the scale values.
 */
namespace MelveLor.Forms.Internals
{
    public enum UnitLayouts
    {
        AtMaxValue,
        AtMinValue,
        BehindScaleValues
    }
}
