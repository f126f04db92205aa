/*
 * Holds German description texts for the single-line alarm control and its column header settings,
 * as internal const strings named after the members they describe. Texts beginning with "Wird
 * ausgelöst" describe events, while those beginning with "Legt" or "Gibt" describe settings and
 * read values.
 */
namespace MelveLor.Forms.Alarm {
    internal class AlarmLine_MemberDescriptions {
        /// <summary>
        /// ClassDescription names the control as a whole, and the other constants follow its
        /// members. ChangeAlarm and ClearAlarm both refer to the alarm held in CurrentAlarm: one
        /// covers a change to it and the other its removal.
        /// </summary>
        public const string ClassDescription = "Steuerelement, das eine Alarmzeile repräsentiert";

        public const string AlarmFilter = "Legt den Filter für die anzuzeigenden Alarme fest";
        public const string ChangeAlarm = "Wird ausgelöst, wenn die in der Eigenschaft 'CurrentAlarm' angegebene Alarminformation sich geändert hat";
        public const string ClearAlarm = "Wird ausgelöst, wenn die in der Eigenschaft 'CurrentAlarm' angegebene Alarminformation gelöscht wird";
        public const string Columns = "Legt die anzuzeigenden Alarminformationen fest";
        public const string CurrentAlarm = "Gibt den aktuell im Steuerelement angezeigten Alarm zurück";
        public const string DateTimeFormat = "Legt die Datums-/Zeitformatierung der Alarminformationen für die Anzeige fest";
        public const string DisplayMode = "Legt fest, wie ein Alarm im Steuerelement dargestellt wird";
        public const string Font = "Ruft die Schriftart für die Anzeige von Text im Steuerelement ab oder legt diese fest";
        public const string FontClass = "Legt den Bezug auf eine Fontklasse aus der Sprachumschaltung fest";
        public const string Header = "Legt das Aussehen der Spaltenköpfe fest";
        public const string SortMode = "Legt das Verhalten des Steuerelementes beim Auftreten neuer Alarme fest";
        public const string SupportedCommands = "Unterstützt die MelveLor Infrastruktur";
        public const string TextAlign = "Legt die Textausrichtung im Steuerelement fest";
        /// <summary>
        /// ToggleAlarm is the event raised on a switch between alarms in toggle mode, which
        /// ToggleAlarms below turns on as cyclic switching among several pending alarms.
        /// </summary>
        public const string ToggleAlarm = "Wird ausgelöst, wenn im Togglemodus zwischen den Alarmen gewechselt wird";
        public const string ToggleAlarms = "Legt fest, ob zwischen mehreren anstehenden Alarmen zyklisch umgeschaltet werden soll";
    }

    internal class AlarmLineHeader_MemberDescriptions {
        public const string Font = "Legt die Schriftart der Spaltenköpfe fest";
        public const string FontClass = "Legt den Bezug zu einer Fontklasse fest";
        /// <summary>
        /// InternalFont carries the same generic infrastructure text as SupportedCommands in
        /// AlarmLine_MemberDescriptions, not a description of its own.
        /// </summary>
        public const string InternalFont = "Unterstützt die MelveLor Infrastruktur";
        public const string ViewChanged = "Wird ausgelöst, wenn sich die Ansicht der Spaltenköpfe ändert";
        public const string Visible = "Legt fest, ob die Spaltenköpfe/die beschreibenden Texte sichtbar sein sollen";
    }
}
