#pragma warning disable 1591

namespace MelveLor.Recipe.Commands {
    /// <summary>
    ///   Looks up a localized string similar to Schaltet die Ansicht der verbundenen Steuerelemente auf die Werte im Rezeptpuffer.
    /// </summary>
    internal class StartRecipeEdit_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Schaltet die Ansicht der verbundenen Steuerelemente auf die Werte im Rezeptpuffer.
        /// </summary>
        public const string ClassDescription = "Schaltet die Ansicht der verbundenen Steuerelemente auf die Werte im Rezeptpuffer" +
            "";
    }
}

#pragma warning restore 1591
