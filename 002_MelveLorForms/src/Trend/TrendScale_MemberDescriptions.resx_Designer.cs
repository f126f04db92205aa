#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt.
    /// </summary>
    internal class TrendScale_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt.
        /// </summary>
        public const string AutoAlignment = "Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Anzahl der Nachkommastellen fest oder verschiebt ganzzahlige Werte um die angegebene Anzahl von Dezimalstellen.
        /// </summary>
        public const string DecPoint = "Legt die Anzahl der Nachkommastellen fest oder verschiebt ganzzahlige Werte um die ang" +
            "egebene Anzahl von Dezimalstellen";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Schriftart für die Skalenwerte fest.
        /// </summary>
        public const string Font = "Legt die Schriftart für die Skalenwerte fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Schriftfarbe für die Skalenwerte fest.
        /// </summary>
        public const string ForeColor = "Legt die Schriftfarbe für die Skalenwerte fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt das Zahlenformat der Skalenwerte fest.
        /// </summary>
        public const string Format = "Legt das Zahlenformat der Skalenwerte fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den umgerechneten Maximalwert unter berücksichtigung der DecPoint-Eigenschaft zurück.
        /// </summary>
        public const string FormattedMaxValue = "Gibt den umgerechneten Maximalwert unter berücksichtigung der DecPoint-Eigensch" +
            "aft zurück";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den umgerechneten Minimalwert unter berücksichtigung der DecPoint-Eigenschaft zurück.
        /// </summary>
        public const string FormattedMinValue = "Gibt den umgerechneten Minimalwert unter berücksichtigung der DecPoint-Eigensch" +
            "aft zurück";
        
        /// <summary>
        ///   Looks up a localized string similar to Unterstützt die MelveLor Infrastruktur.
        /// </summary>
        public const string InternalFont = "Unterstützt die MelveLor Infrastruktur";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, wie die Grenzen des Wertebereiches auf der Skala aufgeführt werden.
        ///
        ///.
        /// </summary>
        public const string LimitsVisibility = "Legt fest, wie die Grenzen des Wertebereiches auf der Skala aufgeführt werden.\n" +
            "";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, wie die Grenzen des Wertebereiches auf der Skala aufgeführt werden.
        ///
        ///.
        /// </summary>
        public const string LimitsVisibilty = "Legt fest, wie die Grenzen des Wertebereiches auf der Skala aufgeführt werden.\n" +
            "";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob die Skalenaufteilung logarithmisch oder linear eingeteilt werden soll.
        /// </summary>
        public const string Logarithm = "Legt fest, ob die Skalenaufteilung logarithmisch oder linear eingeteilt werden soll";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Schrittweite der Skalenwerte fest.
        /// </summary>
        public const string MajorAlignment = "Legt die Schrittweite der Skalenwerte fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den Maximalwert der Skala zurück.
        /// </summary>
        public const string MaxValue = "Gibt den Maximalwert der Skala zurück";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Schrittweite der Nebengitternetzlinien im Diagramm fest.
        /// </summary>
        public const string MinorAlignment = "Legt die Schrittweite der Nebengitternetzlinien im Diagramm fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den Minimalwert der Skala zurück.
        /// </summary>
        public const string MinValue = "Gibt den Minimalwert der Skala zurück";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Position der Skala fest.
        /// </summary>
        public const string Position = "Legt die Position der Skala fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, wo der Einheitentext in der Skala angezeigt wird.
        /// </summary>
        public const string UnitLayout = "Legt fest, wo der Einheitentext in der Skala angezeigt wird";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den Einheitentext zurück.
        /// </summary>
        public const string UnitText = "Gibt den Einheitentext zurück";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob die Skala sichtbar sein soll.
        /// </summary>
        public const string Visible = "Legt fest, ob die Skala sichtbar sein soll";
    }
}

#pragma warning restore 1591
