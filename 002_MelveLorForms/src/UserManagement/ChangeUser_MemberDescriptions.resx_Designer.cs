#pragma warning disable 1591

namespace MelveLor.Forms.UserManagement {
    /// <summary>
    ///   Looks up a localized string similar to Öffnet den Dialog zum Ändern der Einstellungen des im Steuerelement markierten Benutzers.
    /// </summary>
    internal class ChangeUser_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Öffnet den Dialog zum Ändern der Einstellungen des im Steuerelement markierten Be" +
        ///   nutzers.
        /// </summary>
        public const string ClassDescription = "Öffnet den Dialog zum Ändern der Einstellungen des im Steuerelement markierten Be" +
            "nutzers";
    }
}

#pragma warning restore 1591
