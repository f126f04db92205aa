/*
 * Holds one German constant describing a command that stops the timer.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class StopTimer_MemberDescriptions
    {
        public const string ClassDescription = "Stoppt den Timer.";
    }
}
