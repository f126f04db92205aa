/*
 * A single German text: starts printing the forms listed in the 'PrinterForms' property of the
 * 'PrintHandler' component.
 */
namespace MelveLor.Forms.Printing.Commands
{
    class Print_MemberDescriptions
    {
        public const string ClassDescription = "Startet einen Ausdruck. Dabei werden die Druckerformulare, die in der Eigenschaft 'PrinterForms' der 'PrintHandler'-Komponente angegeben sind, zum Drucker weitergeleitet";
    }
}
