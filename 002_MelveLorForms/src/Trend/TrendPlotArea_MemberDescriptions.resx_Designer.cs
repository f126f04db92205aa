#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Legt die Hintergrundfarbe der Diagrammfläche fest.
    /// </summary>
    internal class TrendPlotArea_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Hintergrundfarbe der Diagrammfläche fest.
        /// </summary>
        public const string BackColor = "Legt die Hintergrundfarbe der Diagrammfläche fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Rahmenfarbe der Diagrammfläche fest.
        /// </summary>
        public const string BorderColor = "Legt die Rahmenfarbe der Diagrammfläche fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Rahmenart der Diagrammfläche fest.
        /// </summary>
        public const string BorderStyle = "Legt den Rahmenart der Diagrammfläche fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Abstand zwischen Diagrammfläche und unterer Kante des Steuerelementes fest.
        /// </summary>
        public const string MarginBottom = "Legt den Abstand zwischen Diagrammfläche und unterer Kante des Steuerelementes fes" +
            "t";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Abstand zwischen Diagrammfläche und linker Kante des Steuerelementes fest.
        /// </summary>
        public const string MarginLeft = "Legt den Abstand zwischen Diagrammfläche und linker Kante des Steuerelementes fest" +
            "";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Abstand zwischen Diagrammfläche und rechter Kante des Steuerelementes fest.
        /// </summary>
        public const string MarginRight = "Legt den Abstand zwischen Diagrammfläche und rechter Kante des Steuerelementes fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Abstand zwischen Diagrammfläche und oberer Kante des Steuerelementes fest.
        /// </summary>
        public const string MarginTop = "Legt den Abstand zwischen Diagrammfläche und oberer Kante des Steuerelementes fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Wird ausgelöst, wenn sich eine Eigenschaft im Objekt ändert.
        /// </summary>
        public const string PropertyChanged = "Wird ausgelöst, wenn sich eine Eigenschaft im Objekt ändert";
    }
}

#pragma warning restore 1591
