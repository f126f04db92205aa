#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Legt die Hintergrundfarbe der Diagrammfläche fest.
    /// </summary>
    internal class XYGraphPlotArea_MemberDescriptions {
        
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
    }
}

#pragma warning restore 1591
