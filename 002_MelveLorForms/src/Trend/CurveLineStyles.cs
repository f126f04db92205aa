namespace MelveLor.Forms.Trend
{
    /// <summary>
    /// <para>Stil der Kurvenlinie</para>
    /// <para>Style of curve outline</para>
    /// </summary>
    public enum CurveLineStyles
    {
        /// <summary>
        /// <para>Linie wird als doppeltbreite durchgehende Linie gezeichnet</para>
        /// <para>Outline is drawn as solid line with double width </para>
        /// </summary>
        Solid,

        /// <summary>
        /// <para>Linie wird gestrichelt gezeichnet</para>
        /// <para>Outline is dashed drawn</para>
        /// </summary>
        Dash,

        /// <summary>
        /// <para>Linie wird gepunktet gezeichnet</para>
        /// <para>Outline is dotted drawn</para>
        /// </summary>
        Dot,

        /// <summary>
        /// <para>Linie wird mit Strich Punkt dargestellt</para>
        /// <para>Outline is drawn with dash dot</para>
        /// </summary>
        DashDot,

        /// <summary>
        /// <para>Linie wird mit Strich Punkt Punkt dargestellt</para>
        /// <para>Outline is drawn with dash dot dot</para>
        /// </summary>
        DashDotDot
    }

}
