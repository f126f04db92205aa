#pragma warning disable 1591

namespace MelveLor.Recipe.Commands {
    /// <summary>
    ///   Looks up a localized string similar to Lädt die Rezeptwerte aus dem Prozess in den Rezeptpuffer.
    /// </summary>
    internal class GetRecipe_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Lädt die Rezeptwerte aus dem Prozess in den Rezeptpuffer.
        /// </summary>
        public const string ClassDescription = "Lädt die Rezeptwerte aus dem Prozess in den Rezeptpuffer";
    }
}

#pragma warning restore 1591
