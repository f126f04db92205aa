
/*
 * Holds German description texts for an application command's Command and Param members as string
 * constants with no logic.
 */
namespace MelveLor.Forms
{
#pragma warning disable 1591

    internal class ApplicationCommand_MemberDescriptions
    {
        public const string Command = "Legt die Funktion fest, die durch einen Klick auf das 'CommandButton'-Steuerelement ausgeführt werden soll";

        public const string Param = "Legt zusätzliche Parameter zu der über die Eigenschaft 'Command' gewählte Funktion fest";

    }
#pragma warning restore 1591
}
