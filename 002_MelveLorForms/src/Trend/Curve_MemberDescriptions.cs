/*
 * German texts for a trend curve's line color, style and width, and an event raised when a
 * property change requires redrawing the curve.
 */
namespace MelveLor.Forms.Trend
{
    class Curve_MemberDescriptions
    {
        public const string LineColor = "Legt die Farbe der Trendkurve fest";

        public const string LineStyle = "Legt die Linienart der Kurve fest";

        public const string LineWidth = "Legt die Linienbreite der Trendkurve fest";

        public const string ViewChanged = "Wird ausgelöst, wenn die Änderung einer Eigenschaft das Neuzeichnen der Kurve verlangt";
    }
}
