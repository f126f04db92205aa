#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Legt die Schriftart fest, mit der Archivnotizen ausgegeben werden.
    /// </summary>
    internal class TrendNotes_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Schriftart fest, mit der Archivnotizen ausgegeben werden.
        /// </summary>
        public const string Font = "Legt die Schriftart fest, mit der Archivnotizen ausgegeben werden";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Schriftfarbe fest, mit der Archivnotizen ausgegeben werden.
        /// </summary>
        public const string ForeColor = "Legt die Schriftfarbe fest, mit der Archivnotizen ausgegeben werden";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt das Symbol fest, das im &apos;TrendChart&apos;-Steuerelement für eine Notiz angezeigt wird, wenn die &apos;Mode&apos;-Eigenschaft auf &apos;Graphical&apos; eingestellt ist.
        /// </summary>
        public const string Image = "Legt das Symbol fest, das im \'TrendChart\'-Steuerelement für eine Notiz angezeigt wird, " +
            "wenn die \'Mode\'-Eigenschaft auf \'Graphical\' eingestellt ist";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, wie Archivnotizen angezeigt werden.
        /// </summary>
        public const string Mode = "Legt fest, wie Archivnotizen angezeigt werden";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob die Anzeige einer Trendnotiz über das im &apos;TrendChart&apos; implementierte Notizenfenster erfolgen soll.
        /// </summary>
        public const string UseDefaultTrendNoteForm = "Legt fest, ob die Anzeige einer Trendnotiz über das im \'TrendChart\' implementi" +
            "erte Notizenfenster erfolgen soll";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob die Archivnotizen angezeigt werden sollen.
        /// </summary>
        public const string Visible = "Legt fest, ob die Archivnotizen angezeigt werden sollen";
    }
}

#pragma warning restore 1591
