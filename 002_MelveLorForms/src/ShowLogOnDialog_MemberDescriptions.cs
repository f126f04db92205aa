/*
 * Holds one German constant describing a command that opens a dialog for logging a user on.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class ShowLogOnDialog_MemberDescriptions
    {
        public const string ClassDescription = "Öffnet einen Dialog, mit dem ein Benutzer sich anmelden kann";
    }
}
