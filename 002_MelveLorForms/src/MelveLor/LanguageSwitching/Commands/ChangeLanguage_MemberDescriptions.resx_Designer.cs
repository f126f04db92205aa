#pragma warning disable 1591

namespace MelveLor.LanguageSwitching.Commands {
    /// <summary>
    ///   Looks up a localized string similar to Stellt die Applikationssprache um.
    /// </summary>
    internal class ChangeLanguage_MemberDescriptions {
        
        /// <summary>
        ///   Looks up a localized string similar to Stellt die Applikationssprache um.
        /// </summary>
        public const string ClassDescription = "Stellt die Applikationssprache um";
        
        /// <summary>
        ///   Looks up a localized string similar to Angabe der LCID der Sprache. Die LCID kann aus dem Tabellenkopf der entsprechenden Spra" +
        ///   chspalte im Texteditor entnommen werden.
        /// </summary>
        public const string Language = "Angabe der LCID der Sprache. Die LCID kann aus dem Tabellenkopf der entsprechenden Sprach" +
            "spalte im Texteditor entnommen werden";
    }
}

#pragma warning restore 1591
