/*
 * Holds one German constant describing a command that opens the dialog for administering the
 * application's user groups.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class ShowUserGroupsDialog_MemberDescriptions
    {
        public const string ClassDescription = "Öffnet einen Dialog, mit dem die Benutzergruppen der Applikation administriert werden";
    }
}
