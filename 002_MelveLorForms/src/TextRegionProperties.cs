/*
 * Visible only within its assembly. Lists ten text region properties, from Text, colors and font
 * through Visibility and ExternalText.
 */
namespace MelveLor.Forms
{
    internal enum TextRegionProperties
    {
        Text,
        BackColor,
        ForeColor,
        Font,
        FontClass,
        TextAlign,
        Border,
        SizeRatio,
        Visibility,
        ExternalText
    }
}
