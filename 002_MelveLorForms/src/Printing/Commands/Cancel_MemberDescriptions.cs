/*
 * A single German text: the command aborts the printout currently being produced.
 */
namespace MelveLor.Forms.Printing.Commands
{
    class Cancel_MemberDescriptions
    {
        public const string ClassDescription = "Bricht die Erstellung des aktuell laufenden Ausdruckes ab";
    }
}
