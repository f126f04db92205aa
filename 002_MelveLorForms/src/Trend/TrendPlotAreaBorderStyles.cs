using System.ComponentModel;

namespace MelveLor.Forms.Trend
{
    /// <summary>
    /// <para>Aufzählungstyp für numerische Konstanten, die den Rahmenart der Diagrammfläche festlegen</para>
    /// <para>Numeric constants that set the style of the plotting area's border</para>
    /// </summary>
    [DescriptionAttribute(@"Legt den Rahmenart der Diagrammfläche fest")]
    public enum TrendPlotAreaBorderStyles
    {
        /// <summary>
        /// <para>Diagrammfläche hat keinen Rahmen</para>
        /// <para>The plotting area has no border</para>
        /// </summary>
        None = 0,

        /// <summary>
        /// <para>Diagrammfläche hat einen durchgehenden schmalen Rahmen</para>
        /// <para>The plotting area has a solid narrow border</para>
        /// </summary>
        FixedSingle = 1
    }
}
