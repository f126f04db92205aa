/*
 * Holds German description texts for the two values of a date/time input change event: the value
 * before editing and the value after.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class DateTimeInChangeEventArgs_MemberDescriptions
    {
        public const string PreviousValue = "Gibt die Datums-/Zeitangabe vor dem Bearbeiten zurück";
        public const string Value = "Gibt die Datums-/Zeitangabe nach dem Bearbeiten zurück";
    }
}
