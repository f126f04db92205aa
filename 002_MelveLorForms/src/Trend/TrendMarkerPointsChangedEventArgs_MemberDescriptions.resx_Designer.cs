#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Beschreibt die Schnittpunkte der Trendkurven mit der Markierungslinie.
    /// </summary>
    internal class TrendMarkerPointsChangedEventArgs_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Beschreibt die Schnittpunkte der Trendkurven mit der Markierungslinie.
        /// </summary>
        public const string MarkerPoints = "Beschreibt die Schnittpunkte der Trendkurven mit der Markierungslinie";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt die Zeit des Wertes zurück, der durch die Markierungslinie selektiert wird.
        /// </summary>
        public const string Time = "Gibt die Zeit des Wertes zurück, der durch die Markierungslinie selektiert wird";
    }
}

#pragma warning restore 1591
