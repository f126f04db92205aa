#pragma warning disable 1591

namespace MelveLor.Recipe.Commands {
    /// <summary>
    ///   Looks up a localized string similar to Lädt die Rezeptwerte aus der Datei in den Rezeptpuffer.
    /// </summary>
    internal class LoadRecipe_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Lädt die Rezeptwerte aus der Datei in den Rezeptpuffer.
        /// </summary>
        public const string ClassDescription = "Lädt die Rezeptwerte aus der Datei in den Rezeptpuffer";
    }
}

#pragma warning restore 1591
