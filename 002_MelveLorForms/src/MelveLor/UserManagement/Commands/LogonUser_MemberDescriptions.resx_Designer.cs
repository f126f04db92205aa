#pragma warning disable 1591

namespace MelveLor.UserManagement.Commands {
    /// <summary>
    ///   Looks up a localized string similar to Meldet den angegebenen Benutzer an.
    /// </summary>
    internal class LogonUser_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Meldet den angegebenen Benutzer an.
        /// </summary>
        public const string ClassDescription = "Meldet den angegebenen Benutzer an";
        
        /// <summary>
        ///   Looks up a localized string similar to Passwort des Benutzers.
        /// </summary>
        public const string Password = "Passwort des Benutzers";
        
        /// <summary>
        ///   Looks up a localized string similar to Anmeldename.
        /// </summary>
        public const string User = "Anmeldename";
    }
}

#pragma warning restore 1591
