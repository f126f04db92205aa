#pragma warning disable 1591

namespace MelveLor.Forms.UserManagement {
    /// <summary>
    ///   Looks up a localized string similar to Öffnet den Dialog zum Hinzufügen eines neuen Benutzers.
    /// </summary>
    internal class AddUser_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Öffnet den Dialog zum Hinzufügen eines neuen Benutzers.
        /// </summary>
        public const string ClassDescription = "Öffnet den Dialog zum Hinzufügen eines neuen Benutzers";
    }
}

#pragma warning restore 1591
