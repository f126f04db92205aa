/*
 * Holds the description constant for the ExitRemoteAccessManager command class.
 */
namespace MelveLor.Forms.Commands {
    internal class ExitRemoteAccessManager_MemberDescriptions  {
        public const string ClassDescription = "";
    }
}
