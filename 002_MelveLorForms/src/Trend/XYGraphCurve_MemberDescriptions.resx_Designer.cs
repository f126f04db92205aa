#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Auflistung, die die Punkte der Kurve beinhaltet.
    /// </summary>
    internal class XYGraphCurve_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Auflistung, die die Punkte der Kurve beinhaltet.
        /// </summary>
        public const string Points = "Auflistung, die die Punkte der Kurve beinhaltet";
        
        /// <summary>
        ///   Looks up a localized string similar to Bindet Eigenschaftenwerte an Laufzeitdaten.
        /// </summary>
        public const string PropertyBindings = "Bindet Eigenschaftenwerte an Laufzeitdaten";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Namen der Prozessvariablen fest, die die anzuzeigende Anzahl von Kurvenpunkten enthält.
        /// </summary>
        public const string VWItemArrayLength = "Legt den Namen der Prozessvariablen fest, die die anzuzeigende Anzahl von Kurv" +
            "enpunkten enthält";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Namen der Prozessvariablen fest, die als Trigger zum Laden in die Anzeige verwendet wird.
        /// </summary>
        public const string VWItemTrigger = "Legt den Namen der Prozessvariablen fest, die als Trigger zum Laden in die Anzeige" +
            " verwendet wird";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Namen der  Prozessvariablen fest, deren Feldelemente die X-Koordinaten der Kurve enthalten.
        /// </summary>
        public const string VWItemX = "Legt den Namen der  Prozessvariablen fest, deren Feldelemente die X-Koordinaten der K" +
            "urve enthalten";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Namen der  Prozessvariablen fest, deren Feldelemente die Y-Koordinaten der Kurve enthalten.
        /// </summary>
        public const string VWItemY = "Legt den Namen der  Prozessvariablen fest, deren Feldelemente die Y-Koordinaten der K" +
            "urve enthalten";
    }
}

#pragma warning restore 1591
