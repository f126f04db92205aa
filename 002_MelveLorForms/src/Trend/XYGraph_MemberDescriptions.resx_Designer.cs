#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Steuerelement zur Darstellung von X/Y-Diagrammen.
    /// </summary>
    internal class XYGraph_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Steuerelement zur Darstellung von X/Y-Diagrammen.
        /// </summary>
        public const string ClassDescription = "Steuerelement zur Darstellung von X/Y-Diagrammen";
        
        /// <summary>
        ///   Looks up a localized string similar to Umrandung des Steuerelementes.
        /// </summary>
        public const string Border = "Umrandung des Steuerelementes";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die anzuzeigenden Kurven fest.
        /// </summary>
        public const string Curves = "Legt die anzuzeigenden Kurven fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Farben für die Bereichslinien im Diagramm fest.
        /// </summary>
        public const string Grid = "Legt die Farben für die Bereichslinien im Diagramm fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Definiert einen Rand zwischen den Steuerelementeabmessungen und dem Bereich, der vom Steuerelement als Ausgabe verwendet wird.
        /// </summary>
        public const string InnerMargin = "Definiert einen Rand zwischen den Steuerelementeabmessungen und dem Bereich, der vo" +
            "m Steuerelement als Ausgabe verwendet wird";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt das Aussehen der Diagrammfläche fest.
        /// </summary>
        public const string PlotArea = "Legt das Aussehen der Diagrammfläche fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Unterstützt die MelveLor Infrastruktur.
        /// </summary>
        public const string SupportedCommands = "Unterstützt die MelveLor Infrastruktur";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt das Aussehen und die Skalierung der X-Achse fest.
        /// </summary>
        public const string XScale = "Legt das Aussehen und die Skalierung der X-Achse fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt das Aussehen und die Skalierung der Y-Achse fest.
        /// </summary>
        public const string YScale = "Legt das Aussehen und die Skalierung der Y-Achse fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, wie der Benutzer im Steuerelement einen Bereich vergrößern kann.
        /// </summary>
        public const string ZoomMode = "Legt fest, wie der Benutzer im Steuerelement einen Bereich vergrößern kann";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, wo die Skalen dargestellt werden, wenn in das Steuerelement hineingezoomt wird. 
        ///
        ///.
        /// </summary>
        public const string ZoomScaleBehavior = "Legt fest, wo die Skalen dargestellt werden, wenn in das Steuerelement hineingezoomt" +
            " wird. \n\n";
    }
}

#pragma warning restore 1591
