/*
 * Holds German description texts for a component that reads a process value without applying any
 * particular interpretation.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class ItemServer_MemberDescriptions
    {
        public const string ClassDescription = "Komponente zum Zugriff auf einen Prozesswert ohne bestimmte Interpretation";
        public const string Change = "Wird ausgelöst, wenn der Wert im Variablenkern geändert wurde";
        /// <summary>
        /// Events links the component's events to functions, and PropertyBindings binds property
        /// values to run-time data.
        /// </summary>
        public const string Events = "Verknüpft die Ereignisse der Komponente mit Funktionen";
        public const string PropertyBindings = "Bindet Eigenschaftenwerte an Laufzeitdaten";
        public const string VWItem = "Anbindung an die Prozessdatenbank\n";
    }
}
