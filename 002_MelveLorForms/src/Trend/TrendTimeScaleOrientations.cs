namespace MelveLor.Forms.Trend
{
    /// <summary>
    /// <para>Orientierung der Zeitachse</para>
    /// <para>Readschutz: nein</para>
    /// <para>Orientation of the timescale</para>
    /// <para>Read Protection: no</para>
    /// </summary>
    public enum TrendTimeScaleOrientations
    {
        /// <summary>
        /// <para>Achse wird von rechnts nach links aufgebaut (neue Werte links)</para>
        /// <para>Axis is assembled from right to left (new values top left)</para>
        /// </summary>
        RightLeft,

        /// <summary>
        /// <para>Achse wird von links nach rechts aufgebaut (neue Werte rechts)</para>
        /// <para>Axis is assembled from left to rigth (new values top right)</para>
        /// </summary>
        LeftRight,

        /// <summary>
        /// <para>Achse wird von unten nach oben aufgebaut (neue Werte oben)</para>
        /// <para>Axis is assembled from bottom to top (new values top)</para>
        /// </summary>
        BottomTop,

        /// <summary>
        /// <para>Achse wird von oben nach unten aufgebaut (neue Werte unten)</para>
        /// <para>Axis is assembled from top to bottom (new values top bottom)</para>
        /// </summary>
        TopBottom
    }
}
