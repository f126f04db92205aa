/*
 * Places the output region's label on top or to the left. LabelTop is the default.
 */
namespace MelveLor.Forms
{
    public enum VarOutRegionLayouts
    {
        LabelTop,
        LabelLeft
    }
}
