#pragma warning disable 1591

namespace MelveLor.Recipe.Commands {
    /// <summary>
    ///   Looks up a localized string similar to Schaltet die Ansicht der verbundenen Steuerelemente zurück auf die Werte im Prozess.
    /// </summary>
    internal class StopRecipeEdit_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Schaltet die Ansicht der verbundenen Steuerelemente zurück auf die Werte im Prozess.
        /// </summary>
        public const string ClassDescription = "Schaltet die Ansicht der verbundenen Steuerelemente zurück auf die Werte im Prozes" +
            "s";
    }
}

#pragma warning restore 1591
