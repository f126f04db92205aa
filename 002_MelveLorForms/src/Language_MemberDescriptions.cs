/*
 * Holds German description texts for a component that controls the application language: culture,
 * language change event, LCID and project languages.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class Language_MemberDescriptions
    {
        public const string ClassDescription = "Komponente zur Steuerung der Sprache in der Applikation";
        public const string Culture = "Systemabhängige Informationen der aktuell eingestellten Applikationssprache";
        public const string LanguageChange = "Signalisiert einen Wechsel der im Projekt aktiven Sprache";
        /// <summary>
        /// LCID is the Windows locale identifier of the language currently set.
        /// </summary>
        public const string LCID = "Eindeutige Kennung der aktuell in der Applikation eingestellten Sprache";
        public const string ProjectLanguages = "Gibt als Auflistung die im Projekt vorhandenen Sprachen zurück";
    }
}
