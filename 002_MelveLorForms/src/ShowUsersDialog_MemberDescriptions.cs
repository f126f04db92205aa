/*
 * Holds one German constant describing a command that opens the dialog for administering the
 * application's users.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class ShowUsersDialog_MemberDescriptions
    {
        public const string ClassDescription = "Öffnet einen Dialog, mit dem die Benutzer der Applikation administriert werden";
    }
}
