using System.Diagnostics.CodeAnalysis;

namespace MelveLor.Forms.Trend
{
    /// <summary>
    /// <para>Eigenschaft für die Kurvendarstellung in der Legende</para>
    /// <para>Property for the displayed curves in the legend</para>
    /// </summary>
    [SuppressMessage(
       "Microsoft.Naming",
       "CA1717:OnlyFlagsEnumsShouldHavePluralNames",
       Justification = "")]
    public enum TrendLegendProperties
    {
        /// <summary>
        /// <para>Kurvenfarbe</para>
        /// <para>Curvecolor</para>
        /// </summary>
        Color,

        /// <summary>
        /// <para>Kurvenstil</para>
        /// <para>Curvestyle</para>
        /// </summary>
        Style,

        /// <summary>
        /// <para>Archivbezeichner (Variablenalias)</para>
        /// <para>Archive identifier (variable alias)</para>
        /// </summary>
        ArchiveText,

        /// <summary>
        /// <para>Legendentext</para>
        /// <para>Legend text</para>
        /// </summary>
        TrendText,

        /// <summary>
        /// <para>Minimalwert für Kurve</para>
        /// <para>Minimumvalue for curve</para>
        /// </summary>
        Minimum,

        /// <summary>
        /// <para>Maximalwert für Kurve</para>
        /// <para>Maximumvalue for curve</para>
        /// </summary>
        Maximum,

        /// <summary>
        /// <para>Wert der Markierungslinie an der Stelle, an der die Maus gerade in die "TrendLegend" geht</para>
        /// <para>Markervalue on position where mouse currently moves into "TrendLegend"</para>
        /// </summary>
        MarkedValue,

        /// <summary>
        /// <para>Maßeinheit für Kurve</para>
        /// <para>Measure for curve</para>
        /// </summary>
        Unit,

        /// <summary>
        /// <para>Variablenbeschreibung</para>
        /// <para>Variable description</para>
        /// </summary>
        ItemText
    }
}
