/*
 * A single German text: the command opens the Windows printer management dialog.
 */
namespace MelveLor.Forms.Printing.Commands
{
    class ShowPrinterSettings_MemberDescriptions
    {
        public const string ClassDescription = "Öffnet den Windows-Systemdialog der Druckerverwaltung";
    }
}
