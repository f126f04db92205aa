/*
 * German texts for a cancel-request event and a settable status text.
 */
namespace MelveLor.Forms.Printing
{
    class PrintingDialog_MemberDescriptions
    {
        /// <summary>
        /// In this verbatim string each doubled quote yields one quote character around the button
        /// caption.
        /// </summary>
        public const string CancelRequest = @"Wird ausgelöst, wenn auf dem Formular die ""Abbrechen""-Schaltfläche gedrückt wurde";

        public const string StatusText = "Legt den anzuzeigenden Statustext fest";
    }
}
