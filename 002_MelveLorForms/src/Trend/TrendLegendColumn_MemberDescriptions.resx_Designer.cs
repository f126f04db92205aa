#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Legt fest, welche Information in der Spalte angezeigt werden soll.
    /// </summary>
    internal class TrendLegendColumn_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, welche Information in der Spalte angezeigt werden soll.
        /// </summary>
        public const string TrendLegendProperty = "Legt fest, welche Information in der Spalte angezeigt werden soll";
    }
}

#pragma warning restore 1591
