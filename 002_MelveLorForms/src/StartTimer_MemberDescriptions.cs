/*
 * Holds one German constant describing a command that starts a timer, which then raises 'Tick' at
 * the set interval.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class StartTimer_MemberDescriptions
    {
        public const string ClassDescription = "Startet den Timer, d.h. im angegebenen Intervall wird ein 'Tick'-Ereignis ausgelöst. Innerhalb des Ereignisses können weitere Systemfunktionen aufgerufen werden";
    }
}
