#pragma warning disable 1591

namespace MelveLor.Forms.Trend {
    /// <summary>
    ///   Looks up a localized string similar to Gibt den Namen des Archives an, in dem die Notiz verfasst wurde.
    /// </summary>
    internal class TrendNoteMouseDownEventArgs_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den Namen des Archives an, in dem die Notiz verfasst wurde.
        /// </summary>
        public const string Archive = "Gibt den Namen des Archives an, in dem die Notiz verfasst wurde";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt die Mausaktion an, die auf der Notizdarestllung im Steuerelement ausgeführt wurde.
        /// </summary>
        public const string Mouse = "Gibt die Mausaktion an, die auf der Notizdarestllung im Steuerelement ausgeführt wurde";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den Notiztext zurück.
        /// </summary>
        public const string Text = "Gibt den Notiztext zurück";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den Zeitstempel der Notiz zurück.
        /// </summary>
        public const string Time = "Gibt den Zeitstempel der Notiz zurück";
    }
}

#pragma warning restore 1591
