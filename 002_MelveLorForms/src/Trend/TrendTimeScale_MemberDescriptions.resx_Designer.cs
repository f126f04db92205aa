#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt.
    /// </summary>
    internal class TrendTimeScale_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt.
        /// </summary>
        public const string AutoAlignment = "Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt das Format der Datums-/Zeitwerte an der Zeitachse fest.
        /// </summary>
        public const string DateTimeFormat = "Legt das Format der Datums-/Zeitwerte an der Zeitachse fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Schriftart für die Datums-/Zeitangabe an der Zeitsachse fest.
        /// </summary>
        public const string Font = "Legt die Schriftart für die Datums-/Zeitangabe an der Zeitsachse fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Schriftfarbe für die Datums-/Zeitangabe an der Zeitsachse fest.
        /// </summary>
        public const string ForeColor = "Legt die Schriftfarbe für die Datums-/Zeitangabe an der Zeitsachse fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt die älteste im Diagramm angezeigte  Zeit zurück.
        /// </summary>
        public const string From = "Gibt die älteste im Diagramm angezeigte  Zeit zurück";
        
        /// <summary>
        ///   Looks up a localized string similar to Bestimmt das Raster der Zeitangaben und der Hauptgitternetzlinien, die von der Zeitachse ausgehen.
        /// </summary>
        public const string MajorAlignment = "Bestimmt das Raster der Zeitangaben und der Hauptgitternetzlinien, die von der Z" +
            "eitachse ausgehen";
        
        /// <summary>
        ///   Looks up a localized string similar to Bestimmt das Raster der Nebengitternetzlinien, die von der Zeitachse ausgehen.
        /// </summary>
        public const string MinorAlignment = "Bestimmt das Raster der Nebengitternetzlinien, die von der Zeitachse ausgehen";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob die aktuell einlaufenden Werte angezeigt oder ob die Ansicht auf einen früheren Zeitpunkt umgeschaltet werden soll.
        /// </summary>
        public const string Online = "Legt fest, ob die aktuell einlaufenden Werte angezeigt oder ob die Ansicht auf einen frü" +
            "heren Zeitpunkt umgeschaltet werden soll";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Anzeigerichtung im Steuerelement fest.
        /// </summary>
        public const string Orientation = "Legt die Anzeigerichtung im Steuerelement fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt einen Abstand zwischen Zeitachsenwerten und Diagrammfläche fest.
        /// </summary>
        public const string PlotAreaPitch = "Legt einen Abstand zwischen Zeitachsenwerten und Diagrammfläche fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, wo die Zeitachse dargestellt wird.
        /// </summary>
        public const string Position = "Legt fest, wo die Zeitachse dargestellt wird";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, welcher Zeitraum durch die Diagrammfläche dargestellt wird.
        /// </summary>
        public const string Resolution = "Legt fest, welcher Zeitraum durch die Diagrammfläche dargestellt wird";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die jüngste im Diagramm angezeigte  Zeit fest.
        /// </summary>
        public const string To = "Legt die jüngste im Diagramm angezeigte  Zeit fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob die Skalenwerte der Zeitachse angezeigt werden.
        /// </summary>
        public const string Visible = "Legt fest, ob die Skalenwerte der Zeitachse angezeigt werden";
    }
}

#pragma warning restore 1591
