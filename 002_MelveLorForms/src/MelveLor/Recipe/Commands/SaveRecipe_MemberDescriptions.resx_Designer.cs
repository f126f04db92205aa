#pragma warning disable 1591

namespace MelveLor.Recipe.Commands {
    /// <summary>
    ///   Looks up a localized string similar to Speichert die Rezeptwerte als Datei.
    /// </summary>
    internal class SaveRecipe_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Speichert die Rezeptwerte als Datei.
        /// </summary>
        public const string ClassDescription = "Speichert die Rezeptwerte als Datei";
    }
}

#pragma warning restore 1591
