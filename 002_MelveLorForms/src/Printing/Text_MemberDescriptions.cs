/*
 * German texts for a control that prints fixed, variable-dependent and/or language-switched text
 * on a printer form.
 */
namespace MelveLor.Forms.Printing
{
    class Text_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement, das einen Text (fest, variablenwertbezogen und/oder sprachumgeschaltet) auf einem Druckerformular darstellt";

        public const string FontClass = "Legt den Bezug auf eine Fontklasse aus der Sprachumschaltung fest";

        public const string LocalizedText = "Legt den auf dem Steuerelement angezeigten sprach-/variablengesteuerten Text fest oder gibt ihn zurück";

        public const string TextAlign = "Legt die Position des Textes innerhalb des Steuerelementes fest";

        /// <summary>
        /// UseItemText's text: show only the language-switchable text defined for the bound process
        /// variable.
        /// </summary>
        public const string UseItemText = "Legt fest, dass das Steuerelement nur den zur angebundenen Prozessvariablen festgelegten sprachumschaltbaren Text anzeigen soll";

        /// <summary>
        /// The VWItem text gives two roles: its value change selects the text, or its own
        /// language-switchable text is shown.
        /// </summary>
        public const string VWItem = "Legt die Prozessvariable fest, deren Wertänderung die Auswahl des anzuzeigenden Textes ändert oder deren sprachumschaltbarer Text im Steuerelement dargestellt werden soll";
    }
}
