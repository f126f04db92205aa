/*
 * German texts for the four page margins, plus an event raised when any contained property value
 * changes.
 */
namespace MelveLor.Forms.Printing
{
    class PageMargins_MemberDescriptions
    {
        public const string Bottom = "Legt den unteren Rand fest";

        public const string Left = "Legt den linken Rand fest";

        public const string PropertyChanged = "Wird ausgelöst, wenn der Wert einer der enthaltenen Eigenschaften geändert wird";

        public const string Right = "Legt den rechten Rand fest";

        public const string Top = "Legt den oberen Rand fest";
    }
}
