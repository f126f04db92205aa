/*
 * Holds German texts for a component that accesses a range of an integer process variable and
 * reports value and bit changes.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class StateItemServer_MemberDescriptions
    {
        /// <summary>
        /// Names WatchedBitNo, which has no text of its own in this class.
        /// </summary>
        public const string BitChange = "Wird ausgelöst, wenn sich das über WatchedBitNo festgelegte Bit in der Prozessvariablen ändert";
        public const string Change = "Wird ausgelöst, wenn der Wert im Variablenkern geändert wurde";
        public const string ClassDescription = "Komponente zum Zugriff auf einen Bereich einer ganzzahligen Prozessvariablen";
        public const string Events = "Verknüpft die Ereignisse der Komponente mit Funktionen";
        public const string PropertyBindings = "Bindet Eigenschaftenwerte an Laufzeitdaten";
        public const string VWItem = "Anbindung an die Prozessdatenbank";
    }
}
