#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Legt die Skalierungseigenschaften einer Achse im &apos;XYGraph&apos;-Steuerelement fest.
    /// </summary>
    internal class XYGraphScale_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Skalierungseigenschaften einer Achse im &apos;XYGraph&apos;-Steuerelement fest.
        /// </summary>
        public const string ClassDescription = "Legt die Skalierungseigenschaften einer Achse im \'XYGraph\'-Steuerelement fest" +
            "";
            
        /// <summary>
        ///   Looks up a localized string similar to Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt.
        /// </summary>
        public const string AutoAlignment = "Gibt ein Objekt zurück, dass eine automatische Skalierung unterstützt";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den Zeichenbereich der Skala im Steuerelement zurück.
        /// </summary>
        public const string Bounds = "Gibt den Zeichenbereich der Skala im Steuerelement zurück";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Anzahl der Nachkommastellen fest oder verschiebt ganzzahlige Werte um die angegebene Anzahl von Dezimalstellen.
        /// </summary>
        public const string DecPoint = "Legt die Anzahl der Nachkommastellen fest oder verschiebt ganzzahlige Werte um die ang" +
            "egebene Anzahl von Dezimalstellen";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob eine Pfeilspitze am Ende der Skalenlinie gezeichnet wird.
        /// </summary>
        public const string EndArrow = "Legt fest, ob eine Pfeilspitze am Ende der Skalenlinie gezeichnet wird";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Größe der Pfeilspitze am Ende der Skalenlinie fest.
        /// </summary>
        public const string EndArrowSize = "Legt die Größe der Pfeilspitze am Ende der Skalenlinie fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Schriftart für die Skalenwerte fest.
        /// </summary>
        public const string Font = "Legt die Schriftart für die Skalenwerte fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Farbe des Lineals und der Skalenstriche fest.
        /// </summary>
        public const string ForeColorRuler = "Legt die Farbe des Lineals und der Skalenstriche fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Farbe der Skalenwerte fest.
        /// </summary>
        public const string ForeColorScale = "Legt die Farbe der Skalenwerte fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob die Anzeige eines Wertes am Schnittpunkt der Skalen unterdrückt werden soll.
        /// </summary>
        public const string IsXYScale = "Legt fest, ob die Anzeige eines Wertes am Schnittpunkt der Skalen unterdrückt werden so" +
            "ll";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Stärke der Skalenstriche im Hauptraster fest.
        /// </summary>
        public const string LineWidthMajor = "Legt die Stärke der Skalenstriche im Hauptraster fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Stärke der Skalenstriche im Nebenraster fest
        ///.
        /// </summary>
        public const string LineWidthMinor = "Legt die Stärke der Skalenstriche im Nebenraster fest\n";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den maximal anzeigbaren Wert in der Achse fest.
        /// </summary>
        public const string MaxValue = "Legt den maximal anzeigbaren Wert in der Achse fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den minimal anzeigbaren Wert in der Achse fest
        ///.
        /// </summary>
        public const string MinValue = "Legt den minimal anzeigbaren Wert in der Achse fest\n";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Schnittpunkt mit der anderen Achse fest.
        /// </summary>
        public const string PointOfIntersection = "Legt den Schnittpunkt mit der anderen Achse fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt die Schrittweite der Skalenlinien des Hauptrasters an.
        /// </summary>
        public const string RulerMajorAlign = "Gibt die Schrittweite der Skalenlinien des Hauptrasters an";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt die Schrittweite der Skalenlinien des Unterrasters an.
        /// </summary>
        public const string RulerMinorAlign = "Gibt die Schrittweite der Skalenlinien des Unterrasters an";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, welche Bestandteile der Skala gezeichnet werden.
        /// </summary>
        public const string RulerType = "Legt fest, welche Bestandteile der Skala gezeichnet werden";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt die Schrittweite der Skalenwerte an.
        /// </summary>
        public const string ScaleAlign = "Gibt die Schrittweite der Skalenwerte an";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt das Verhältnis zwischen Linealbreite und Skalenwertebreite fest.
        /// </summary>
        public const string SizeRatio = "Legt das Verhältnis zwischen Linealbreite und Skalenwertebreite fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob die Skala gezeichnet werden soll.
        /// </summary>
        public const string Visible = "Legt fest, ob die Skala gezeichnet werden soll";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Breite der Skala fest.
        /// </summary>
        public const string Width = "Legt die Breite der Skala fest";
    }
}

#pragma warning restore 1591
