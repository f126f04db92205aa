#pragma warning disable 1591

namespace MelveLor.Forms.UserManagement {
    /// <summary>
    ///   Looks up a localized string similar to Legt den Namen der Spalte fest.
    /// </summary>
    internal class UsersViewColumn_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Namen der Spalte fest.
        /// </summary>
        public const string Name = "Legt den Namen der Spalte fest";
        
        /// <summary>
        ///   Looks up a localized string similar to Legt den Inhalt der Spalte fest.
        /// </summary>
        public const string UserManagementListProperty = "Legt den Inhalt der Spalte fest";
    }
}

#pragma warning restore 1591
