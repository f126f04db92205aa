#pragma warning disable 1591

namespace MelveLor.Recipe.Commands {
    /// <summary>
    ///   Looks up a localized string similar to Speichert die Rezeptwerte aus dem Rezeptpuffer in einer Rezeptdatei. Der Name der Rezep" +
    ///   tdatei wird dabei vom Benutzer über einen Dialog ausgewählt.
    /// </summary>
    internal class ShowSaveRecipeDialog_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Speichert die Rezeptwerte aus dem Rezeptpuffer in einer Rezeptdatei. Der Name der Re" +
        ///   zeptdatei wird dabei vom Benutzer über einen Dialog ausgewählt.
        /// </summary>
        public const string ClassDescription = "Speichert die Rezeptwerte aus dem Rezeptpuffer in einer Rezeptdatei. Der Name der Re" +
            "zeptdatei wird dabei vom Benutzer über einen Dialog ausgewählt";
    }
}

#pragma warning restore 1591
