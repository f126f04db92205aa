#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Legt den Zeitstempel des Kurvenpunktes fest.
    /// </summary>
    internal class XYGraphPoint_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Zeitstempel des Kurvenpunktes fest.
        /// </summary>
        public const string Time = "Legt den Zeitstempel des Kurvenpunktes fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die X-Koordinate des Punktes fest.
        /// </summary>
        public const string XValue = "Legt die X-Koordinate des Punktes fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Y-Koordinate des Punktes fest.
        /// </summary>
        public const string YValue = "Legt die Y-Koordinate des Punktes fest";
    }
}

#pragma warning restore 1591
