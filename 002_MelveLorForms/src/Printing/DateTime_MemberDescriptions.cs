/*
 * German texts for a control that prints date and time on a printer form, with a font class, a
 * language-switchable format and a text position.
 */
namespace MelveLor.Forms.Printing
{
    class DateTime_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement zur Ausgabe von Datum und Uhrzeit auf einem Druckerformular";

        public const string FontClass = "Legt den Bezug auf eine Fontklasse aus der Sprachumschaltung fest";

        public const string Format = "Legt eine (sprachumschaltbare) Formatierung für die Ausgabe fest";

        public const string TextAlign = "Legt die Position des Textes innerhalb des Steuerelementes fest";

        /// <summary>
        /// VWItem's text: the process variable whose value the control shows.
        /// </summary>
        public const string VWItem = "Legt die Prozessvariable fest, deren Wert im Steuerelement angezeigt wird";
    }
}
