#pragma warning disable 1591

namespace MelveLor.Forms.UserManagement {
    /// <summary>
    ///   Looks up a localized string similar to Legt die Fontklassendefinition für die Schaltflächen der Dialoge fest.
    /// </summary>
    internal class ConfigDialogAppearance_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Fontklassendefinition für die Schaltflächen der Dialoge fest.
        /// </summary>
        public const string FontClassButtons = "Legt die Fontklassendefinition für die Schaltflächen der Dialoge fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Fontklassendefinition für die Titelzeile der Dialoge fest.
        /// </summary>
        public const string FontClassCaptions = "Legt die Fontklassendefinition für die Titelzeile der Dialoge fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Fontklassendefinition für die Eingabeelemente der Dialoge fest.
        /// </summary>
        public const string FontClassInputs = "Legt die Fontklassendefinition für die Eingabeelemente der Dialoge fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die Fontklassendefinition für die Beschriftungen der Dialoge fest.
        /// </summary>
        public const string FontClassLabels = "Legt die Fontklassendefinition für die Beschriftungen der Dialoge fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die minimale Höhe der Schaltflächen auf den Dialogen fest.
        /// </summary>
        public const string MinHeightButtons = "Legt die minimale Höhe der Schaltflächen auf den Dialogen fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt die minimale Höhe der Eingabeelemente auf den Dialogen fest.
        /// </summary>
        public const string MinHeightInputs = "Legt die minimale Höhe der Eingabeelemente auf den Dialogen fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den Abstand der einzelnen Elemente auf den Dialogen an.
        /// </summary>
        public const string Padding = "Gibt den Abstand der einzelnen Elemente auf den Dialogen an";
    }
}

#pragma warning restore 1591
