/*
 * A single German text: the command sends the current screen contents to the printer as an image.
 */
namespace MelveLor.Forms.Printing.Commands
{
    class PrintScreenshot_MemberDescriptions
    {
        public const string ClassDescription = "Startet den Ausdruck eines Sceendumps. Dabei wird der aktuelle Bildschirminhalt als Grafik zum Drucker weitergeleitet";
    }
}
