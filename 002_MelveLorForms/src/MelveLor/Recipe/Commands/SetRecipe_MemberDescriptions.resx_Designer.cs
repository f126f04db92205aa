#pragma warning disable 1591

namespace MelveLor.Recipe.Commands {
    /// <summary>
    ///   Looks up a localized string similar to Schreibt die aktuellen Werte des Rezeptpuffers in den Prozess.
    /// </summary>
    internal class SetRecipe_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Schreibt die aktuellen Werte des Rezeptpuffers in den Prozess.
        /// </summary>
        public const string ClassDescription = "Schreibt die aktuellen Werte des Rezeptpuffers in den Prozess";
    }
}

#pragma warning restore 1591
