/*
 * German texts for the trend value under the marker line at three stages: raw, converted, and
 * converted then formatted as a string.
 */
namespace MelveLor.Forms.Trend
{
    class MarkerPoint_MemberDescriptions
    {
        /// <summary>
        /// CalculatedValue is the converted value; FormattedValue also applies the 'TrendScale'
        /// DecPoint setting.
        /// </summary>
        public const string CalculatedValue = "Gibt den umgerechneten Wert unter der Markierungslinie zurück";

        public const string Curve = "Gibt das 'Curves'-Objekt der Trendkurve zurück";

        public const string FormattedValue = "Gibt den umgerechneten Wert unter der Markierungslinie als String zurück, wobei die Einstellung DecPoint im 'TrendScale'-Objekt zusätzlich berücksichtigt wird.\n";

        /// <summary>
        /// RawValue ignores the display unit class.
        /// </summary>
        public const string RawValue = "Gibt den Wert unter unter der Markierungslinie ohne Berücksichtigung der \"Einheitenklasse (Anzeige)\" zurück";

        /// <summary>
        /// The Valid text: whether a real trend value lies under the marker line.
        /// </summary>
        public const string Valid = "Gibt zurück, ob ein realer Trendwert unter der Markierungslinie liegt";

        /// <summary>
        /// The Value text marks it obsolete and points to the three values above.
        /// </summary>
        public const string Value = "Diese Eigenschaft ist obsolet. Verwenden Sie stattdessen 'RawValue', 'CalculatedValue' oder 'FormattedValue'";
    }
}
