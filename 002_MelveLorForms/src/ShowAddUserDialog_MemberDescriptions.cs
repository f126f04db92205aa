/*
 * Holds one German constant describing a command that opens a dialog for adding users.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class ShowAddUserDialog_MemberDescriptions
    {
        public const string ClassDescription = "Öffnet einen Dialog, mit dem Benutzer hinzugefügt werden können";
    }
}
