#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Legt fest, ob der Schieberegler beim Laden einer Grafik entsprechend verkleinert/vergrößert wird.
    /// </summary>
    internal class TrendSlider_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob der Schieberegler beim Laden einer Grafik entsprechend verkleinert/vergrößert wird.
        /// </summary>
        public const string AutoSize = "Legt fest, ob der Schieberegler beim Laden einer Grafik entsprechend verkleinert/vergrö" +
            "ßert wird";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Grafik fest, die den Schieberegler darstellt.
        /// </summary>
        public const string Image = "Legt die Grafik fest, die den Schieberegler darstellt";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt einen zusätzlichen Abstand zwischen Diagrammfläche und Schieberegler fest.
        /// </summary>
        public const string PlotAreaPitch = "Legt einen zusätzlichen Abstand zwischen Diagrammfläche und Schieberegler fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Größe des Schieberegler fest.
        /// </summary>
        public const string Size = "Legt die Größe des Schieberegler fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die grafische Oberfläche des Schiebereglerknopfes fest.
        /// </summary>
        public const string Style = "Legt die grafische Oberfläche des Schiebereglerknopfes fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob der Schieberegler sichtbar sein soll.
        /// </summary>
        public const string Visible = "Legt fest, ob der Schieberegler sichtbar sein soll";
    }
}

#pragma warning restore 1591
