#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Legt die Farbe der vertikalen Markierungslinie fest.
    /// </summary>
    internal class TrendMarker_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Farbe der vertikalen Markierungslinie fest.
        /// </summary>
        public const string LineColor = "Legt die Farbe der vertikalen Markierungslinie fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt die Schnittpunkte der Markierungslinie mit den Trendkurven als Feld vom &apos;MarkerPoint&apos;-Objekten zurück.
        /// </summary>
        public const string MarkerPoints = "Gibt die Schnittpunkte der Markierungslinie mit den Trendkurven als Feld vom \'Mark" +
            "erPoint\'-Objekten zurück";
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        public const string OuterRect = "";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Position der Markierungslinie im Steuerelement fest.
        /// </summary>
        public const string Position = "Legt die Position der Markierungslinie im Steuerelement fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Funktion des Schiebereglers für die Markierungslinie fest.
        /// </summary>
        public const string Slider = "Legt die Funktion des Schiebereglers für die Markierungslinie fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den Zeitstempel zurück, auf dem die Markierungslinie die Zeitachse schneidet.
        /// </summary>
        public const string TimeStamp = "Gibt den Zeitstempel zurück, auf dem die Markierungslinie die Zeitachse schneidet";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob die Markierungslinie sichtbar sein soll.
        /// </summary>
        public const string Visible = "Legt fest, ob die Markierungslinie sichtbar sein soll";
    }
}

#pragma warning restore 1591
