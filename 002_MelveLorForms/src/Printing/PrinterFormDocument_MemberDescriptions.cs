/*
 * German text: the controls that draw themselves into the print document.
 */
namespace MelveLor.Forms.Printing
{
    class PrinterFormDocument_MemberDescriptions
    {
        public const string PageElements = "Legt die Steuerelemente fest, die sich in das Druckdokument hineinzeichnen sollen";
    }
}
