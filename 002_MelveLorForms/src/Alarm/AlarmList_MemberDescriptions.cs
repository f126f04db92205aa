/*
 * Holds German description texts for the live alarm list control, the historical alarm list, its
 * two event argument types and its column type, as internal const strings named after the members
 * they describe. The live and historical lists share several texts word for word, such as Columns,
 * StateColoring and SupportedCommands, so a wording change to one of them usually belongs in both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelveLor.Forms.Alarm {
    /// <summary>
    /// ClassDescription describes the control itself. Each other constant is named after one of its
    /// properties or events and is listed alphabetically, so a new member's text belongs at its
    /// sorted position.
    /// </summary>
    internal class AlarmList_MemberDescriptions {
        public const string ClassDescription = "Steuerelement, das eine Ansicht auf die aktuell im System anstehenden Alarme erlaubt";

        public const string AlarmFilter = "Legt den Filter für die anzuzeigenden Alarme fest";
        public const string Alarms = "Gibt eine Auflistung der aktuell im Steuerelement angezeigten Alarme zurück";
        /// <summary>
        /// AllowAcknowledge and KeyAcknowledge describe two separate ways to acknowledge from the
        /// list: a double-click on an entry and a key combination.
        /// </summary>
        public const string AllowAcknowledge = "Legt fest, ob im Steuerelement Alarme durch einen Doppelklick auf die entsprechenden Listeneinträge quittiert werden können";
        public const string BackColorSelected = "Legt die Hintergrundfarbe des selektierten Alarms fest";
        public const string Border = "Umrandung des Steuerelementes";
        public const string ChangeAlarm = "Wird ausgelöst, wenn sich der Zustand eines in der Alarmliste angezeigten Alarmsändert";
        public const string ClearAlarm = "Wird ausgelöst, wenn ein Alarm aus der Alarmliste entfernt wird";
        public const string Columns = "Legt die anzuzeigenden Alarminformationen fest";
        public const string CurrentCursor = "Legt den aktuellen Mauszeiger im Steuerelement fest";
        public const string DateTimeFormat = "Legt die Datums-/Zeitformatierung der Alarminformationen für die Anzeige fest";
        public const string FocusRect = "Legt fest, ob die im Steuerelement selektierte Zeile zusätzlich durch ein gestricheltes Rechteck dargestellt wird";
        public const string Font = "Legt die Schriftart der ausgegebenen Alarminformationen fest";
        public const string FontClass = "Legt den Bezuf zu einer Fontklasse fest";
        public const string ForeColorSelected = "Legt die Schriftfarbe des selektierten Alarms fest";
        public const string Grid = "Legt fest, ob die einzelnen Alarminformationen wie in einer Tabelle durch Linien getrennt werden sollen";
        public const string Header = "Legt das Aussehen des Tabellenkopfes fest";
        public const string InitAlarm = "Wird nach dem Laden des Steuerelementes ausgelöst";
        /// <summary>
        /// ItemAutoHeight and ItemHeight belong together. ItemHeight is described as the minimum
        /// entry height, so with auto height on, wrapped text may make an entry taller but not
        /// shorter than that minimum.
        /// </summary>
        public const string ItemAutoHeight = "Legt fest, ob textuelle Alarminformationen automatisch umgebrochen werden und eine Anpassung der Höhe eines Alarmeintrages vorgenommen wird";
        public const string ItemHeight = "Legt die minimale Höhe eines Alarmeintrages fest";
        public const string KeyAcknowledge = "Kodierter Wert der Tastenkombination, die einen Alarm quittiert";
        public const string NewAlarm = "Wird ausgelöst, wenn ein neuer Alarm im System auftritt";
        public const string ScrollBarProperties = "Legt fest, wie die Bildlaufleisten des Steuerelementes dargestellt werden";
        public const string ScrollBarWidth = "Legt die Breite der vertikalen Bildlaufleiste fest";
        /// <summary>
        /// SelectedAlarm, SelectedIndex and SelectedIndexChanged describe one selection seen three
        /// ways: its alarm data, its position in the list, and the event raised when it changes.
        /// </summary>
        public const string SelectedAlarm = "Gibt die Informationen des im Steuerelement selektierten Alarms zurück";
        public const string SelectedIndex = "Gibt den Index des im Steuerelement selektierten Alarms zurück";
        public const string SelectedIndexChanged = "Wird ausgelöst, wenn sich die Selektion im Steuerelement ändert";
        /// <summary>
        /// SortMode has the same text in AlarmLine_MemberDescriptions, where both describe how the
        /// control reacts when new alarms arrive.
        /// </summary>
        public const string SortMode = "Legt das Verhalten des Steuerelementes beim Auftreten neuer Alarme fest";
        public const string StateColoring = "Legt fest, ob zur Darstellung der Alarmzustände die in den Alarmklassendefinitionen angegebenen Farben verwendet werden sollen";
        public const string SupportedCommands = "Unterstützt die MelveLor Infrastruktur";
        public const string SuspendResize = "Legt fest, ob zur Laufzeit die Spaltenbreite angepasst werden darf";
    }

    /// <summary>
    /// Describes the control for recorded rather than current alarms. Its query is started through
    /// UpdateList, whose progress and end are described by the last two constants of this class.
    /// </summary>
    internal class HistoricalAlarmList_MemberDescriptions {
        public const string ClassDescription = "Steuerelement, das die Ansicht auf die vom System aufgezeichnetenen Alarmen ermöglicht";

        public const string Alarms = "Gibt die im Steuerelement dargestellten historischen Alarminformationen als Auflistung zurück";
        public const string AsyncAlarmRequestFinished = "Wird ausgelöst, nachdem neu angeforderte Daten vom Alarmsystem beim Steuerelement angekommen sind";
        public const string Columns = "Legt die anzuzeigenden Alarminformationen fest";
        /// <summary>
        /// DefaultSortColumn is a column index, not a name. Together with DefaultSortMode, it sets
        /// the ordering applied when a new query result is shown.
        /// </summary>
        public const string DefaultSortColumn = "Legt den Index der Spalte fest, nach deren Inhalt die Daten sortiert werden sollen, wenn ein neues Abfrageergebnis dargestellt wird";
        public const string DefaultSortMode = "Legt fest, wie Daten im Steuerelement sortiert werden";
        public const string Filter = "Legt den Filter für die anzuzeigenden Alarme fest";
        public const string HistoricalFile = "Filtert die angezeigten Informationen nach Dateiinhalten";
        /// <summary>
        /// MaxFileTime and MinFileTime are described as returned timestamps of the last and the
        /// first recorded alarm, so together they span the recorded period.
        /// </summary>
        public const string MaxFileTime = "Gibt den Zeitstempel des letzten aufgezeichneten Alarms zurück";
        public const string MinFileTime = "Gibt den Zeitstempel des ersten aufgezeichneten Alarms zurück";
        public const string SelectedAlarm = "Gibt das im Steuerelement selektierte Element zurück";
        public const string StateColoring = "Legt fest, ob zur Darstellung der Alarmzustände die in den Alarmklassendefinitionen angegebenen Farben verwendet werden sollen";
        public const string SupportedCommands = "Unterstützt die MelveLor Infrastruktur";
        /// <summary>
        /// Describes holding back drawing inside the control while new data is inserted.
        /// </summary>
        public const string SuspendLayoutOnUpdateList = "Unterdrückt das Zeichnen innerhalb des Steuerelementes, während neue Daten eingefügt werden";
        public const string UpdateListFinished = "Zeigt das Ende einer über 'UpdateList' gestarteten Abfrage an";
        public const string UpdateListProgress = "Zeigt den Fortschritt Ende einer über 'UpdateList' gestarteten Abfrage an";
    }

    /// <summary>
    /// Texts for the argument of the UpdateListFinished event; its single member reports whether
    /// the data query succeeded.
    /// </summary>
    internal class HistoricalAlarmList_UpdateListFinishedEventArgs_MemberDescriptions {
        public const string UpdateListResult = "Gibt zurück, ob die Abfrage von Daten erfolgreich war";
    }

    /// <summary>
    /// Progress is described as the percentage of the query already processed, so a value of 25
    /// means a quarter of it is done.
    /// </summary>
    internal class HistoricalAlarmList_UpdateListProgressEventArgs_MemberDescriptions {
        public const string Progress = "Gibt an, wieviel Prozent der Abfrage bereits abgearbeitet sind";
    }

    /// <summary>
    /// The historical column describes two members of its own: which alarm information it shows,
    /// and the name of a free parameter, worded as in AlarmColumn_MemberDescriptions.
    /// </summary>
    internal class HistoricalAlarmListColumn_MemberDescriptions {
        public const string FreeParam = "Legt den Namen des freien Parameters fest";
        public const string HistoricalAlarmProperty = "Bestimmt die anzuzeigende Alarminformation";
    }
}
