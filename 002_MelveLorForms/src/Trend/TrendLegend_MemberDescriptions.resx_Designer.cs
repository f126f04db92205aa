#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Steuerelement das eine Legende zu einem &apos;TrendChart&apos; anzeigt.
    /// </summary>
    internal class TrendLegend_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Steuerelement das eine Legende zu einem &apos;TrendChart&apos; anzeigt.
        /// </summary>
        public const string ClassDescription = "Steuerelement das eine Legende zu einem \'TrendChart\' anzeigt";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die angezeigten Informationen im Steuerelement fest.
        /// </summary>
        public const string Columns = "Legt die angezeigten Informationen im Steuerelement fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, zu welchem &apos;TrendChart&apos;-Steuerelement auf dem Formular die Legende dargestellt werden soll.
        /// </summary>
        public const string TrendChart = "Legt fest, zu welchem \'TrendChart\'-Steuerelement auf dem Formular die Legende darge" +
            "stellt werden soll";
    }
}

#pragma warning restore 1591
