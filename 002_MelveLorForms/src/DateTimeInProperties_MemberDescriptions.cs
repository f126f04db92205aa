/*
 * Holds German description texts for the property set of a date/time input control. These cover
 * colours, fonts, format, button visibility and arrangement, and the edited value. Many of them
 * repeat the texts in DateTimeIn_MemberDescriptions, so an edit to one usually needs the same edit
 * in the other.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class DateTimeInProperties_MemberDescriptions
    {
        public const string BackColor = "Ruft die Hintergrundfarbe für das Steuerelement ab oder legt diese fest";
        public const string DateTimeFormat = "Legt das Format der Datums-/Zeitwerte im Steuerelement fest";
        public const string Font = "Ruft die Schriftart für die Anzeige von Text im Steuerelement ab oder legt diese fest";
        /// <summary>
        /// Describes a set of different fonts, as opposed to the single Font above.
        /// </summary>
        public const string FontClass = "Legt einen Satz von unterschiedlichen Schriftarten fest";
        public const string ForeColor = "Ruft die Vordergrundfarbe des Steuerelements ab oder legt diese fest";
        public const string InternalFont = "Unterstützt die MelveLor Infrastruktur";
        /// <summary>
        /// Arrangement of the buttons that move the input cursor. UpDownStyle gives the arrangement
        /// of the increment and decrement buttons.
        /// </summary>
        public const string LeftRightStyle = "Legt die Anordnung der Schaltflächen fest, die zum Verschieben der Eingabemarke im Steuerelement dienen";
        public const string ShowEnter = "Legt fest, ob die Schaltfläche zum Bestätigen der Eingaben im Steuerelement angezeigt werden soll";
        public const string ShowLeftRight = "Legt fest, ob die Schaltflächen zum Verschieben der Eingabemarke im Steuerelement angezeigt werden sollen";
        /// <summary>
        /// The up and down buttons step each date or time part separately.
        /// </summary>
        public const string ShowUpDown = "Legt fest, ob die Schaltflächen zum inkrementieren/dekrementieren der einzelnen Datums-/Zeitangaben angezeigt werden sollen";
        public const string UpDownStyle = "Legt die Anordnung der Schaltflächen fest, die zum inkrementieren/dekrementieren der Datums-/Zeitangaben im Steuerelement dienen";
        public const string Value = "Legt den Wert der Datums-/Zeitangabe fest, der im Steuerelement zum Bearbeiten angezeigt wird";
    }
}
