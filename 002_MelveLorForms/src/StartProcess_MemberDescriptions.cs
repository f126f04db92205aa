/*
 * Holds one German constant describing a command that starts the process set in a 'Process'
 * component.
 */
namespace MelveLor.Forms
{
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    internal class StartProcess_MemberDescriptions
    {
        public const string ClassDescription = "Startet den in der 'Process'-Komponente angegebenen Prozess";
    }
}
