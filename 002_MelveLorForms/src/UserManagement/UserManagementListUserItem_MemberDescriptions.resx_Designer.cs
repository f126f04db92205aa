#pragma warning disable 1591

namespace MelveLor.Forms.UserManagement {
    /// <summary>
    ///   Looks up a localized string similar to Gibt den Wert für den Parameter \&quot;maschineller Code\&quot; zurück.
    /// </summary>
    internal class UserManagementListUserItem_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den Wert für den Parameter \&quot;maschineller Code\&quot; zurück.
        /// </summary>
        public const string Code = "Gibt den Wert für den Parameter \"maschineller Code\" zurück";
        
        /// <summary>
        ///   Looks up a localized string similar to Kommentar zum Benutzer.
        /// </summary>
        public const string Comment = "Kommentar zum Benutzer";
        
        /// <summary>
        ///   Looks up a localized string similar to Zeitpunkt der Deaktivierung.
        /// </summary>
        public const string DeactivationTime = "Zeitpunkt der Deaktivierung";
        
        /// <summary>
        ///   Looks up a localized string similar to Voller Name des Benutzers.
        /// </summary>
        public const string FullName = "Voller Name des Benutzers";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den sprachumschaltbaren Text der Benutzergruppe zurück.
        /// </summary>
        public const string Group = "Gibt den sprachumschaltbaren Text der Benutzergruppe zurück";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den Namen der Benutzergruppe zurück.
        /// </summary>
        public const string GroupName = "Gibt den Namen der Benutzergruppe zurück";
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        public const string InitialPassword = "";
        
        /// <summary>
        ///   Looks up a localized string similar to Anmeldename des Benutzers.
        /// </summary>
        public const string Name = "Anmeldename des Benutzers";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt zurück, wie oft der Benutzer noch versuchen kann, sich anzumelden, bevor er gesp" +
        ///   errt wird.
        /// </summary>
        public const string RemainingLogOns = "Gibt zurück, wie oft der Benutzer noch versuchen kann, sich anzumelden, bevor er g" +
            "esperrt wird";
        
        /// <summary>
        ///   Looks up a localized string similar to Angabe der Gültigkeit des aktuellen Passwortes in Tagen.
        /// </summary>
        public const string RenewPassword = "Angabe der Gültigkeit des aktuellen Passwortes in Tagen";
        
        /// <summary>
        ///   Looks up a localized string similar to Gibt den Zustand des Benutzers an.
        /// </summary>
        public const string State = "Gibt den Zustand des Benutzers an";
    }
}

#pragma warning restore 1591
