#pragma warning disable 1591

namespace MelveLor.Forms.UserManagement {
    /// <summary>
    ///   Looks up a localized string similar to Löscht den im Steuerelement markierten Benutzer.
    /// </summary>
    internal class DeleteUser_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Löscht den im Steuerelement markierten Benutzer.
        /// </summary>
        public const string ClassDescription = "Löscht den im Steuerelement markierten Benutzer";
    }
}

#pragma warning restore 1591
