/*
 * Holds German texts for a component that raises an event at a user-defined cycle, with event
 * links and property bindings.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class Timer_MemberDescriptions
    {
        public const string ClassDescription = "Komponente, die ein Ereignis in einem benutzerdefinierten Zyklus auslöst";
        public const string Events = "Verknüpft die Ereignisse der Komponente mit Funktionen";
        public const string PropertyBindings = "Bindet Eigenschaftenwerte an Laufzeitdaten";
        public const string SupportedCommands = "Unterstützt die MelveLor Infrastruktur";
    }
}
