#pragma warning disable 1591

namespace MelveLor.Forms.UserManagement {
    /// <summary>
    ///   Looks up a localized string similar to Steuerelement, das die Benutzer der Applikation in tabellarischer Form darstellt und Funktionen zum Administrieren der Benutzer bereitstellt.
    /// </summary>
    internal class UserManagementList_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Steuerelement, das die Benutzer der Applikation in tabellarischer Form darstellt un" +
        ///   d Funktionen zum Administrieren der Benutzer bereitstellt.
        /// </summary>
        public const string ClassDescription = "Steuerelement, das die Benutzer der Applikation in tabellarischer Form darstellt u" +
            "nd Funktionen zum Administrieren der Benutzer bereitstellt";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob beim Laden des Steuerelementes automatisch Daten angezeigt werden.
        /// </summary>
        public const string AutoUpdate = "Legt fest, ob beim Laden des Steuerelementes automatisch Daten angezeigt werden";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, welche Benutzerinformationan als Spalten im Steuerelement angezeigt werden.
        /// </summary>
        public const string Columns = "Legt fest, welche Benutzerinformationan als Spalten im Steuerelement angezeigt werden";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, wie die Elemente auf den Dialogen zum Hinzufügen oder Ändern eines Benutzers dargestellt werden.
        /// </summary>
        public const string ConfigDialogAppearance = "Legt fest, wie die Elemente auf den Dialogen zum Hinzufügen oder Ändern eine" +
            "s Benutzers dargestellt werden";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, welche Elemente auf den Dialogen zum Hinzufügen oder Ändern eines Benutzers angezeigt werden.
        /// </summary>
        public const string ConfigUserDialog = "Legt fest, welche Elemente auf den Dialogen zum Hinzufügen oder Ändern eines Be" +
            "nutzers angezeigt werden";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, ob vor dem Löschen eines Benutzers eine Abfrage angezeigt werden soll.
        /// </summary>
        public const string ConfirmDelete = "Legt fest, ob vor dem Löschen eines Benutzers eine Abfrage angezeigt werden soll";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den Index der Spalte an, nach deren Inhalt die Daten sortiert werden sollen.
        /// </summary>
        public const string DefaultSortColumn = "Gibt den Index der Spalte an, nach deren Inhalt die Daten sortiert werden sollen";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt fest, wie die Daten sortiert werden sollen.
        /// </summary>
        public const string DefaultSortMode = "Legt fest, wie die Daten sortiert werden sollen";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt zurück, welcher Benutzer im Steuerelement markiert ist.
        /// </summary>
        public const string SelectedUser = "Gibt zurück, welcher Benutzer im Steuerelement markiert ist";
        
        /// <summary>
        ///   Looks up a localized string similar to Unterstützt die MelveLor Infrastruktur.
        /// </summary>
        public const string SupportedCommands = "Unterstützt die MelveLor Infrastruktur";
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        public const string View = "";
    }
}

#pragma warning restore 1591
