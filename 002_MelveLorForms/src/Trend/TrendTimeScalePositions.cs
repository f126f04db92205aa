namespace MelveLor.Forms.Trend
{
    /// <summary>
    /// <para>Positionsmarkierung der Zeitachse</para>
    /// <para>No Readprotectin</para>
    /// <para>Positionmarker of the timescale</para>
    /// <para>Readprotection: no</para>
    /// </summary>
    public enum TrendTimeScalePositions
    {
        /// <summary>
        /// <para>Anzeige der ersten Zeit</para>
        /// <para>Viewing of the first time</para>
        /// </summary>
        Primary,

        /// <summary>
        /// <para>Anzeige der zweiten Zeit</para>
        /// <para>Viewing of the second time</para>
        /// </summary>
        Secondary,

        /// <summary>
        /// <para>Anzeige beider Zeiten</para>
        /// <para>Viewing of both times</para>
        /// </summary>
        Both
    }
}
