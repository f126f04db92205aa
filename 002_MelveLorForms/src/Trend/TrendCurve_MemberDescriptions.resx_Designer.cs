#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Klasse, die eine Trendkurve im &apos;TrendChart&apos;-Steuerelement repräsentiert.
    /// </summary>
    internal class TrendCurve_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Klasse, die eine Trendkurve im &apos;TrendChart&apos;-Steuerelement repräsentiert.
        /// </summary>
        public const string ClassDescription = "Klasse, die eine Trendkurve im \'TrendChart\'-Steuerelement repräsentiert";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Namen der Archivdefinition fest, aus der die darzustellende Trendkurve stammt.
        /// </summary>
        public const string Archive = "Legt den Namen der Archivdefinition fest, aus der die darzustellende Trendkurve stamm" +
            "t";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den umgerechneten Wert fest, der maximal im Trendiagramm dargestellt wird.
        /// </summary>
        public const string CalculatedMaxValue = "Legt den umgerechneten Wert fest, der maximal im Trendiagramm dargestellt wird";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den umgerechneten Wert fest, der minimal im Trendiagramm dargestellt wird.
        /// </summary>
        public const string CalculatedMinValue = "Legt den umgerechneten Wert fest, der minimal im Trendiagramm dargestellt wird";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt einen Dateinamen für die Abfrage von Daten fest.
        /// </summary>
        public const string FileName = "Legt einen Dateinamen für die Abfrage von Daten fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Farbe der Kurve fest.
        /// </summary>
        public const string LineColor = "Legt die Farbe der Kurve fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Wert fest, der maximal im Trenddiagramm dargestellt wird.
        /// </summary>
        public const string MaxValue = "Legt den Wert fest, der maximal im Trenddiagramm dargestellt wird";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Wert fest, der minimal im Trenddiagramm dargestellt wird.
        /// </summary>
        public const string MinValue = "Legt den Wert fest, der minimal im Trenddiagramm dargestellt wird";
        
        /// <summary>
        ///   Looks up a localized string similar to Bindet Eigenschaftenwerte an Laufzeitdaten.
        /// </summary>
        public const string PropertyBindings = "Bindet Eigenschaftenwerte an Laufzeitdaten";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt das Aussehen der Werteskala zur Kurve fest.
        /// </summary>
        public const string Scale = "Legt das Aussehen der Werteskala zur Kurve fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, wie die Kurve ausgegeben wird.
        /// </summary>
        public const string Style = "Legt fest, wie die Kurve ausgegeben wird";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Namen der Trenddefinition fest, deren Werte durch die Kurve dargestellt werden sollen.
        /// </summary>
        public const string Trend = "Legt den Namen der Trenddefinition fest, deren Werte durch die Kurve dargestellt werden" +
            " sollen";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob eine Einheitenumrechnung in der Kurvendarstellung angezeigt werden soll.
        /// </summary>
        public const string UnitConversion = "Legt fest, ob eine Einheitenumrechnung in der Kurvendarstellung angezeigt werden s" +
            "oll";
    }
}

#pragma warning restore 1591
