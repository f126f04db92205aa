#pragma warning disable 1591

namespace MelveLor.Recipe.Commands {
    /// <summary>
    ///   Looks up a localized string similar to Löscht die Rezeptdatei.
    /// </summary>
    internal class DeleteRecipe_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Löscht die Rezeptdatei.
        /// </summary>
        public const string ClassDescription = "Löscht die Rezeptdatei";
    }
}

#pragma warning restore 1591
