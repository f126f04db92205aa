#pragma warning disable 1591

namespace MelveLor.Forms.UserManagement {
    /// <summary>
    ///   Looks up a localized string similar to Deaktiviert den im Steuerelement markierten Benutzer.
    /// </summary>
    internal class DeActivateUser_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Deaktiviert den im Steuerelement markierten Benutzer.
        /// </summary>
        public const string ClassDescription = "Deaktiviert den im Steuerelement markierten Benutzer";
    }
}

#pragma warning restore 1591
