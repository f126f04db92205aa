namespace MelveLor.Forms.Trend
{
    /// <summary>
    /// <para>Definiert, wie die Kurvenfarbe der 'TrendLegend' angezeigt wird</para>
    /// <para>Schreibgeschützt? nein</para>
    /// <para>Defines how the graphs color of 'TrendLegend' is drawn </para>
    /// <para>Readonly? no</para>
    /// </summary>
    public enum TrendLegendColorModes
    {
        /// <summary>
        /// <para>Kurvenfarbe wird als Textfarbe angezeigt</para>
        /// <para>Curvecolor is displayed as textcolor</para>
        /// </summary>
        CurveAsTextColor,

        /// <summary>
        /// <para>Kurvenfarb wird als Hintergrundfarbe angezeigt</para>
        /// <para>Curvecolor is displayed as backgroundcolor</para>
        /// </summary>
        CurveAsBackColor
    }
}
