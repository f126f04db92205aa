namespace MelveLor.Forms.Trend
{
    /// <summary>
    /// <para>Zoomverhalten der Diagrammfläche</para>
    /// <para>Zoombehaviour of the plotting area</para>
    /// </summary>
    public enum ZoomModes
    {
        /// <summary>
        /// <para>Zoomfunktion ist nicht aktiviert</para>
        /// <para>Zoom function is not activatet</para>
        /// </summary>
        Disabled,

        /// <summary>
        /// <para>Vergrößerung des Diagrammausschnittes mittels eines rechteckigen Markierungsfeldes entsprechend ZoomScaleMode</para>
        /// <para>Enlarging the plotting area manually by a rectangular marker depending on ZoomScaleMode</para>
        /// </summary>
        Rectangle,

        /// <summary>
        /// <para>Vergrößerung des Diagrammausschnittes entsprechend ZoomScaleMode anhand der Koordinaten zweier Mausklicks</para>
        /// <para>Enlarges the plotting area depending on ZoomScaleMode according to the coordinates of two mouseclicks</para>
        /// </summary>
        TwoClicks
    }
}
