/*
 * German description texts for a printable table control. They cover background and text colors,
 * with separate values for even and odd rows. They also cover border, columns, cursor, date/time
 * format, font class, grid lines, header, row height and the row collection.
 */
namespace MelveLor.Forms.Printing
{
    class Table_MemberDescriptions
    {
        public const string BackColor = "Legt die Hintergrundfarbe der Tabelle fest";

        /// <summary>
        /// Even and odd rows have separate background constants, and separate text color constants
        /// follow further down.
        /// </summary>
        public const string BackColorItemEven = "Legt die Hintergrundfarbe für die geraden Listenelemente fest";

        public const string BackColorItemOdd = "Legt die Hintergrundfarbe für die ungeraden Listenelemente fest";

        public const string BorderStyle = "Umrandung des Steuerelementes";

        public const string Columns = "Definiert die anzuzeigenden Spalten";

        public const string Count = "";

        public const string CurrentCursor = "Legt den aktuellen Mauszeiger im Steuerelement fest";

        public const string DateTimeFormat = "Legt das Format der Datums-/Zeitwerte im Steuerelement fest";

        public const string FontClass = "Legt den Bezug zu einer Fontklasse aus der Sprachumschaltung fest";

        public const string ForeColor = "Legt die Textfarbe im Ausgabebereich fest";

        public const string ForeColorItemEven = "Legt die Textfarbe für die geraden Listenelemente fest";

        public const string ForeColorItemOdd = "Legt die Textfarbe für die ungeraden Listenelemente fest";

        /// <summary>
        /// The Grid text: lines between individual data fields.
        /// </summary>
        public const string Grid = "Legt fest, ob zwischen den einzelnen Datenfeldern Linien angezeigt werden sollen";

        public const string Header = "Legt das Aussehen des Listenkopfes fest";

        /// <summary>
        /// ItemAutoHeight's text: textual data wraps automatically and the row height adjusts.
        /// </summary>
        public const string ItemAutoHeight = "Legt fest, ob textuelle Daten automatisch umgebrochen werden und eine Anpassung der Höhe einer Zeile vorgenommen wird";

        /// <summary>
        /// The ItemHeight text speaks of a minimum row height.
        /// </summary>
        public const string ItemHeight = "Legt die minimale Höhe einer Zeile fest";

        public const string Items = "Gibt die Zeilen des Listensteuerelementes als Auflistung zurück\n";

        public const string Text = "";

        public const string TextAlign = "";
    }
}
