/*
 * German description texts for a control that prints alarms the system has recorded. Several texts
 * (Columns, StateColoring) match the pending-alarm set word for word. Each set holds its own
 * separate literals, so rewording one set leaves the other unchanged.
 */
namespace MelveLor.Forms.Printing.Alarm
{
    class HistoricalAlarmTable_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement zum Ausdrucken der vom System aufgezeichneten Alarminformationen";

        public const string Alarms = "Gibt eine Auflistung der vom Steuerelement erfassten aufgezeichneten Alarme zurück";

        public const string Columns = "Legt die anzuzeigenden Alarminformationen fest";

        /// <summary>
        /// DefaultSortColumn's text names a column index, applied when a new query result is shown.
        /// </summary>
        public const string DefaultSortColumn = "Legt den Index der Spalte fest, nach deren Inhalt die Daten sortiert werden sollen, wenn ein neues Abfrageergebnis dargestellt wird";

        public const string DefaultSortMode = "Legt fest, wie Daten im Steuerelement sortiert werden";

        public const string Filter = "Legt den Filter für die anzuzeigenden Alarme fest";

        /// <summary>
        /// The HistoricalFile text: filters the shown information by file contents.
        /// </summary>
        public const string HistoricalFile = "Filtert die angezeigten Informationen nach Dateiinhalten";

        public const string MaxFileTime = "Gibt den Zeitstempel des letzten aufgezeichneten Alarms zurück";

        /// <summary>
        /// MinFileTime returns the timestamp of the first recorded alarm, and MaxFileTime returns
        /// the last, both worded as read-only.
        /// </summary>
        public const string MinFileTime = "Gibt den Zeitstempel des ersten aufgezeichneten Alarms zurück";

        public const string StateColoring = "Legt fest, ob zur Darstellung der Alarmzustände die in den Alarmklassendefinitionen angegebenen Farben verwendet werden sollen";
    }
}
