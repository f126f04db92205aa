namespace MelveLor.Forms.Trend
{
    /// <summary>
    /// <para>Zoomverhalten der Skalierung</para>
    /// <para>Zoombehaviour of the scaling</para>
    /// </summary>
    public enum ZoomScaleBehaviors
    {
        /// <summary>
        /// <para>Skalierung unverändert</para>
        /// <para>Scaling unchanged</para>
        /// </summary>
        NonSpecific,

        /// <summary>
        /// <para>Skalierung wird am Stand des maximalen bzw. minimalen Zeitbereichs fixiert, wenn dies aufgrund des vollständig gezoomten Diagrammausschnittes erreicht wird</para>
        /// <para>Scaling is fixed at the state of maximum or minimum range, if this will be attained, caused by the completely zoomed postage stamp</para>
        /// </summary>
        HoldAtBorders,

        /// <summary>
        /// <para>Gezoomter Diagrammausschnitt wird bei der Skalierung verschoben, wenn eine Skalierung aufgrund des Zoomfenstervergrößern über den Zeiteingabebereich hinausgehen würde</para>
        /// <para>Zoomed plotting area will be shifted, if a scaling caused by zoom window exceeds the timerange</para>
        /// </summary>
        TranslateRelativ
    }
}
