/*
 * German texts held as constants: FreeParam sets a free parameter's name, and
 * HistoricalAlarmProperty returns the alarm information type.
 */
namespace MelveLor.Forms.Printing.Alarm
{
    class HistoricalAlarmTableColumn_MemberDescriptions
    {
        public const string FreeParam = "Legt den Namen des freien Parameters fest";

        public const string HistoricalAlarmProperty = "Gibt den Typ der Alarminformation zurück";
    }
}
