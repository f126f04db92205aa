/*
 * German description texts for a control that prints the alarms currently pending in the system.
 * They are public const strings in a class with no access modifier, which makes the class
 * internal. Const values are copied into referencing code when it is compiled, so referencing code
 * must be rebuilt to see an edited text.
 */
namespace MelveLor.Forms.Printing.Alarm
{
    class AlarmTable_MemberDescriptions
    {
        public const string ClassDescription = "Steuerelement zum Ausdrucken der aktuell im System anstehenden Alarminformationen";

        public const string Alarms = "Gibt eine Auflistung der vom Steuerelement erfassten anstehenden Alarme zurück";

        public const string Columns = "Legt die anzuzeigenden Alarminformationen fest";

        public const string Filter = "Legt einen Anzeigefilter für die Informationen in der Tabelle fest";

        /// <summary>
        /// Per its text, SortMode sets how the control behaves when new alarms occur.
        /// </summary>
        public const string SortMode = "Legt das Verhalten des Steuerelementes beim Auftreten neuer Alarme fest";

        /// <summary>
        /// The StateColoring text asks whether colors from the alarm class definitions show alarm
        /// states.
        /// </summary>
        public const string StateColoring = "Legt fest, ob zur Darstellung der Alarmzustände die in den Alarmklassendefinitionen angegebenen Farben verwendet werden sollen";
    }
}
