/*
 * Holds German description texts for a date/time input verification event: Cancel aborts the
 * write, and EditedValue returns the entered value.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class DateTimeInVerifyEditValueEventArgs_MemberDescriptions
    {
        public const string Cancel = "Bricht den Schreibvorgang ab";
        public const string EditedValue = "Gibt den Wert zurück, der im Steuerelement eingegeben wurde";
    }
}
