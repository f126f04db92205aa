namespace MelveLor.Forms.Trend
{
    /// <summary>
    /// <para>Definiert, wie die Zahleneinheit der TrendChartScale angezeigt wird</para>
    /// <para>Schreibgeschützt? ja, da die Eigenschaft "TextTrendScale" aus dem "TrendChart"-Objekt nicht änderbar ist</para>
    /// <para>Defines how the number unit for the TrendChartScale is displayed </para>
    /// <para>Read-only? yes, because the properties "TextTrendScale" of "TrendChart" is not changeable</para>
    /// </summary>
    public enum TrendScaleUnitLayouts
    {
        /// <summary>
        /// <para>Einheit wird in der Skalierung nicht angezeigt</para>
        /// <para>The unit is not displayed in the scaling</para>
        /// </summary>
        None,

        /// <summary>
        /// <para>Einheit wird am Endwert der Skalierung ausgegeben</para>
        /// <para>Einheit wird am Endwert der Skalierung ausgegeben</para>
        /// </summary>
        AtMaxValue,

        /// <summary>
        /// <para>Einheit wird am Startwert der Skalierung ausgegeben</para>
        /// <para>Einheit wird am Startwert der Skalierung ausgegeben</para>
        /// </summary>
        AtMinValue,

        /// <summary>
        /// <para>Einheit wird hinter die Skalierungswerte gesetzt (nur Anzeige am Endwert möglich)</para>
        /// <para>Einheit wird hinter die Skalierungswerte gesetzt (nur Anzeige am Endwert möglich)</para>
        /// </summary>
        BehindScaleValues
    }
}
