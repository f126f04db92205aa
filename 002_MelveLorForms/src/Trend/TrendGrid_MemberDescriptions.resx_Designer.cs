#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Legt die Farbe der Hauptgitternetzlinien auf der Zeitachse fest.
    /// </summary>
    internal class TrendGrid_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Farbe der Hauptgitternetzlinien auf der Zeitachse fest.
        /// </summary>
        public const string ColorXMajor = "Legt die Farbe der Hauptgitternetzlinien auf der Zeitachse fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Farbe der Nebengitternetzlinien auf der Zeitachse fest.
        /// </summary>
        public const string ColorXMinor = "Legt die Farbe der Nebengitternetzlinien auf der Zeitachse fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Farbe der Hauptgitternetzlinien auf der Werteachse fest.
        /// </summary>
        public const string ColorYMajor = "Legt die Farbe der Hauptgitternetzlinien auf der Werteachse fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Farbe der Nebengitternetzlinien auf der Werteachse fest.
        /// </summary>
        public const string ColorYMinor = "Legt die Farbe der Nebengitternetzlinien auf der Werteachse fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Wird ausgelöst, wenn sich eine Eigenschaft im Objekt ändert.
        /// </summary>
        public const string PropertyChanged = "Wird ausgelöst, wenn sich eine Eigenschaft im Objekt ändert";
    }
}

#pragma warning restore 1591
