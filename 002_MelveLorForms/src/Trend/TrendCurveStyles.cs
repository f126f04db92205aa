namespace MelveLor.Forms.Trend
{
    /// <summary>
    /// <para>Art des Verlaufs der Kurve</para>
    /// <para>Style of outline </para>
    /// </summary>
    public enum TrendCurveStyles
    {
        /// <summary>
        /// <para>Interpolierte Darstellung</para>
        /// <para>Interpolated display</para>
        /// </summary>
        Interpolated,

        /// <summary>
        /// <para>Stufenförmige Darstellung</para>
        /// <para>Step-shaped display</para>
        /// </summary>
        Step
    }
}
