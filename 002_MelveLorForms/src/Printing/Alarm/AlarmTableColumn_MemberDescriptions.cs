/*
 * German description texts for AlarmProperty and FreeParam, held as compile-time string constants.
 */
namespace MelveLor.Forms.Printing.Alarm
{
    class AlarmTableColumn_MemberDescriptions
    {
        public const string AlarmProperty = "Gibt den Typ der Alarminformation zurück";

        public const string FreeParam = "Legt den Namen des freien Parameters fest";
    }
}
