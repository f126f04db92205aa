/*
 * Holds German description texts for a date/time input control whose input is formatted according
 * to the language and bound to a process variable. There is one string constant per member and no
 * methods or state. Button, format and cursor texts match those in
 * DateTimeInProperties_MemberDescriptions.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class DateTimeIn_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement, dass die Eingabe von (sprachabhängig) formatierten Eingaben von Datums-/Zeitwerten ermöglicht";
        public const string BackColor = "Legt die Hintergrundfarbe im Steuerelemenet fest";
        public const string BackColorButton = "Legt die Hintergrundfarbe der Schaltflächen im Steuerelement fest";
        public const string Border = "Umrandung des Steuerelementes";
        public const string ButtonPosition = "Legt fest, wo die Schltflächen im Steuerelement dargestellt werden";
        public const string ButtonWidth = "Legt die Breite der Schaltflächen im Steuerelement fest";
        public const string Change = "Wird ausgelöst, wenn sich der Datums-/Zeitwert im Steuerelement ändert";
        /// <summary>
        /// Covers only changes made through the control's own functions. Change covers any change
        /// of the date/time value.
        /// </summary>
        public const string ChangedByEditing = "Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird";
        public const string DateTimeFormat = "Legt das Format der Datums-/Zeitwerte im Steuerelement fest";
        /// <summary>
        /// Applies only when EditControl is set to decoupled input; the value is then readable
        /// during editing, before it is reported.
        /// </summary>
        public const string EditableValue = "Gibt den Wert während des Editierens zurück, wenn eine entkoppelte Eingabe über 'editControl' eingestellt ist";
        public const string EditControl = "Legt fest, wann die Eingaben im Steuerelement als geändert gemeldet werden";
        public const string Font = "Ruft die Schriftart für die Anzeige von Text im Steuerelement ab oder legt diese fest";
        public const string FontClass = "Legt einen Satz von unterschiedlichen Schriftarten fest";
        public const string ForeColor = "Legt die Schriftfarbe im Steuerelement fest";
        public const string ForeColorButton = "Legt die Textfarbe der Schaltflächen im Steuerelement fest";
        public const string LeftRightStyle = "Legt die Anordnung der Schaltflächen fest, die zum Verschieben der Eingabemarke im Steuerelement dienen";
        public const string ShowEnter = "Legt fest, ob die Schaltfläche zum Bestätigen der Eingaben im Steuerelement angezeigt werden soll";
        public const string ShowLeftRight = "Legt fest, ob die Schaltflächen zum Verschieben der Eingabemarke im Steuerelement angezeigt werden sollen";
        public const string ShowUpDown = "Legt fest, ob die Schaltflächen zum inkrementieren/dekrementieren der einzelnen Datums-/Zeitangaben angezeigt werden sollen";
        public const string TextAlign = "Legt die Textausrichtung im Steuerelement fest";
        /// <summary>
        /// Describes how the value changes while an up or down button is held pressed.
        /// </summary>
        public const string TimeSettings = "Legt fest, wie der Wert bei gedrückter Up-/Down-Schaltfläche geändert wird";
        public const string UpDownStyle = "Legt die Anordnung der Schaltflächen fest, die zum inkrementieren/dekrementieren der Datums-/Zeitangaben im Steuerelement dienen";
        public const string Value = "Legt den Wert der Datums-/Zeitangabe fest, der im Steuerelement zum Bearbeiten angezeigt wird";
        /// <summary>
        /// Describes the event that checks an entered value before it is taken.
        /// </summary>
        public const string VerifyEditValue = "Ereignis zur Überprüfung des Eingabewertes";
        /// <summary>
        /// VT_DATE is the COM variant date type; the text limits the bound variable to that type.
        /// </summary>
        public const string VWItem = "Legt die Variable vom Datentyp VT_DATE fest, deren Wert im Steuerelement angezeigt oder geschrieben werden soll";
    }
}
