#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Legt die Farbe der Hauptgitternetzlinien fest.
    /// </summary>
    internal class XYGraphGrid_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Farbe der Hauptgitternetzlinien fest.
        /// </summary>
        public const string MajorLineColor = "Legt die Farbe der Hauptgitternetzlinien fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Farbe der Nebengitternetzlinien fest.
        /// </summary>
        public const string MinorLineColor = "Legt die Farbe der Nebengitternetzlinien fest";
    }
}

#pragma warning restore 1591
