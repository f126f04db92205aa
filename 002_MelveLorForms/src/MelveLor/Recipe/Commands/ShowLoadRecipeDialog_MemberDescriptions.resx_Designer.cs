#pragma warning disable 1591

namespace MelveLor.Recipe.Commands {
    /// <summary>
    ///   Looks up a localized string similar to Lädt die Rezeptwerte aus einer Rezeptdatei in den Rezeptpuffer. Der Name der Rezeptda" +
    ///   tei wird dabei vom Benutzer über einen Dialog ausgewählt.
    /// </summary>
    internal class ShowLoadRecipeDialog_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Lädt die Rezeptwerte aus einer Rezeptdatei in den Rezeptpuffer. Der Name der Rezept" +
        ///   datei wird dabei vom Benutzer über einen Dialog ausgewählt.
        /// </summary>
        public const string ClassDescription = "Lädt die Rezeptwerte aus einer Rezeptdatei in den Rezeptpuffer. Der Name der Rezept" +
            "datei wird dabei vom Benutzer über einen Dialog ausgewählt";
    }
}

#pragma warning restore 1591
