/*
 * Shows the scale and the ruler, either one alone, or the ruler only with the scale invisible.
 */
namespace MelveLor.Forms
{
    public enum ScaleDisplay
    {
        Both,
        ScaleOnly,
        RulerOnly,
        RulerOnlyScaleInvisible
    }
}
