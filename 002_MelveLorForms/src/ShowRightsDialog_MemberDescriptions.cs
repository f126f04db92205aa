/*
 * Holds one German constant describing a command that opens the dialog for administering
 * application rights.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class ShowRightsDialog_MemberDescriptions
    {
        public const string ClassDescription = "Öffnet einen Dialog, mit dem die Rechte der Applikation administriert werden";
    }
}
