#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Steuerelement, dass die Steuerung der Zeitachse eines &apos;TrendChart&apos; ermöglicht.
    /// </summary>
    internal class TrendTime_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Steuerelement, dass die Steuerung der Zeitachse eines &apos;TrendChart&apos; ermöglicht.
        /// </summary>
        public const string ClassDescription = "Steuerelement, dass die Steuerung der Zeitachse eines \'TrendChart\' ermöglicht";
        
        /// <summary>
        ///   Looks up a localized string similar to Umrandung des Steuerelementes.
        /// </summary>
        public const string Border = "Umrandung des Steuerelementes";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt das Datums-/Zeitformatformat fest, wenn &apos;DisplayMode&apos; auf &apos;DateTimeIn&apos; eingestellt ist.
        /// </summary>
        public const string DateTimeInProperties = "Legt das Datums-/Zeitformatformat fest, wenn \'DisplayMode\' auf \'DateTimeIn\' e" +
            "ingestellt ist";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Darstellung der Bedienoberfläche fest
        ///.
        /// </summary>
        public const string DisplayMode = "Legt die Darstellung der Bedienoberfläche fest\n";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt das Intervall für den schnellen Vor-/Rücklauf fest.
        /// </summary>
        public const string LargeChange = "Legt das Intervall für den schnellen Vor-/Rücklauf fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt das Erscheinungsbild der Bildlaufleiste fest, wenn &apos;DisplayMode&apos; auf &apos;ScrollBar&apos; eingestellt ist.
        /// </summary>
        public const string ScrollBarProperties = "Legt das Erscheinungsbild der Bildlaufleiste fest, wenn \'DisplayMode\' auf \'Scrol" +
            "lBar\' eingestellt ist";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt das Intervall für den normalen Vor-/Rücklauf fest.
        /// </summary>
        public const string SmallChange = "Legt das Intervall für den normalen Vor-/Rücklauf fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob die Eigenschaften &apos;LargeChange&apos; und &apos;SmallChange&apos; automatisch an eine geänderte Zeitskalenauflösung angepasst werden sollen.
        /// </summary>
        public const string SynchronizeScrollChange = "Legt fest, ob die Eigenschaften \'LargeChange\' und \'SmallChange\' automatisch an eine" +
            " geänderte Zeitskalenauflösung angepasst werden sollen";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt das &apos;TrendChart&apos;-Steuerelement fest, dessen Zeitachse gesteuert werden soll.
        /// </summary>
        public const string TrendChart = "Legt das \'TrendChart\'-Steuerelement fest, dessen Zeitachse gesteuert werden soll";
    }
}

#pragma warning restore 1591
