/*
 * Places the input region's label on top or to the left. LabelTop is the default.
 */
namespace MelveLor.Forms
{
    public enum VarInRegionLayouts
    {
        LabelTop,
        LabelLeft
    }
}
