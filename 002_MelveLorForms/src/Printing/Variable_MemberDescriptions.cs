/*
 * German texts for a control that prints a process variable's value on a printer form. It has
 * separate areas for the item description (Label) and the unit text (Unit), plus a layout for
 * where the description area sits.
 */
namespace MelveLor.Forms.Printing
{
    class Variable_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement zur Ausgabe eines Prozessvariablenwertes auf einem Druckerformular";

        public const string FontClass = "Legt den Bezug auf eine Fontklasse aus der Sprachumschaltung fest";

        /// <summary>
        /// The Format text limits itself to numeric process values.
        /// </summary>
        public const string Format = "Legt das Ein-/Ausgabeformat bei numerischen Prozesswerten fest";

        public const string Label = "Legt das Aussehen des Bereiches fest, der die Itembeschreibung darstellt";

        public const string RegionLayout = "Legt die Position des Bereiches fest, der die Prozessvariablenbeschreibung enthält";

        public const string TextAlign = "Legt die Position des Textes innerhalb des Steuerelementes fest";

        public const string Unit = "Legt das Aussehen des Bereiches fest, der den Einheitentext darstellt";

        /// <summary>
        /// The verbatim prefix changes nothing here, since the text holds no quotes or backslashes.
        /// </summary>
        public const string UseItemText = @"Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll";

        /// <summary>
        /// UseItemUnit's text: the unit text comes from the active unit conversion.
        /// </summary>
        public const string UseItemUnit = "Legt fest, ob als Einheitentext der Text der aktiven Einheitenumrechnung angezeigt werden soll";

        public const string VWItem = "Anbindung an eine Prozessvariable";
    }
}
