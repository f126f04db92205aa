/*
 * Holds German description texts for a date and time output control, one string constant per
 * member plus ClassDescription.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class DateTimeOut_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement zur Ausgabe von Datum und Uhrzeit";
        public const string DateTimeFormat = "Legt das Format der Datums-/Zeitangabe fest";
        public const string Font = "Ruft die Schriftart für die Anzeige von Text im Steuerelement ab oder legt diese fest";
        public const string FontClass = "Legt einen Satz von unterschiedlichen Schriftarten fest";
        /// <summary>
        /// Mode selects which date/time value the control shows, while Value on the next line sets
        /// a value directly.
        /// </summary>
        public const string Mode = "Legt fest, welcher Datums-/Uhrzeit-Wert im Steuerelement dargestellt werden soll";
        public const string Value = "Legt den Wert fest, der im Steuerelement angezeigt wird";
    }
}
