namespace MelveLor.Forms.Trend
{
    /// <summary>
    /// <para>Anordnung der Skalierung in Bezug auf die Diagrammfläche angeordnet</para>
    /// <para>Arrangement of the scaling in term of ordered plotting area</para>
    /// </summary>
    public enum TrendChartScaleLayouts
    {
        /// <summary>
        /// <para>Skalierung wird manuell platziert</para>
        /// <para>Scaling is placed in manual mode</para>
        /// </summary>
        Manual,

        /// <summary>
        /// <para>Skalierung wird innerhalb der Diagrammfläche platziert</para>
        /// <para>Scaling is placed within the plotting area</para>
        /// </summary>
        Inside,

        /// <summary>
        /// <para>Skalierung wird außerhalb der Diagrammfläche platziert</para>
        /// <para>Scaling is placed outside the plotting area</para>
        /// </summary>
        Outside
    }
}
