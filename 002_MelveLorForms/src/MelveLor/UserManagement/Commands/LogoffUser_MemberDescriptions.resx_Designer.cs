#pragma warning disable 1591

namespace MelveLor.UserManagement.Commands {
    /// <summary>
    ///   Looks up a localized string similar to Meldet den aktuell angemeldeten Benutzer ab..
    /// </summary>
    internal class LogoffUser_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Meldet den aktuell angemeldeten Benutzer ab..
        /// </summary>
        public const string ClassDescription = "Meldet den aktuell angemeldeten Benutzer ab.";
    }
}

#pragma warning restore 1591
