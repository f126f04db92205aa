namespace MelveLor.Forms.Trend
{
    /// <summary>
    /// <para>Zeiteinheit für die Schrittweiteneinstellungen auf den Steuerelementen 'TrendTimeAxis' und 'TrendTimeScale'</para>
    /// <para>Time unit for stepping adjustment to controls 'TrendTimeAxis' und 'TrendTimeScale'</para>
    /// </summary>
    public enum TrendTimeShiftIntervals
    {
        /// <summary>
        /// <para>Sekunde</para>
        /// <para>Second</para>
        /// </summary>
        inSecound,

        /// <summary>
        /// <para>Minute</para>
        /// <para>Minute</para>
        /// </summary>
        inMinute,

        /// <summary>
        /// <para>Stunde</para>
        /// <para>Hour</para>
        /// </summary>
        inHour,

        /// <summary>
        /// <para>Tag</para>
        /// <para>Day</para>
        /// </summary>
        inDay,

        /// <summary>
        /// <para>Monat</para>
        /// <para>Month</para>
        /// </summary>
        inMonth,

        /// <summary>
        /// <para>Jahr</para>
        /// <para>Year</para>
        /// </summary>
        inYear
    }
}
