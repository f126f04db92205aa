/*
 * Holds German description texts for members of the analog value types, in the same layout as the
 * alarm texts: one internal class per type, with one const string per member, named after that
 * member.
 */
namespace MelveLor.DataAccess
{
    /// <summary>
    /// Texts for a value-change event: its cause, the raw and the converted value before the change
    /// and now, quality information from the process, and the time stamp of the transferred value.
    /// </summary>
    internal class AnalogChangeEventArgs_MemberDescriptions
    {
        internal const string Cause = "Ursache der Wertänderung";

        internal const string PreviousState = "Umgerechneter Wert der Prozessvariablen vor der Änderung";

        internal const string PreviousValue = "Wert der Prozessvariablen vor der Änderung";

        internal const string Quality = "Beurteilende Information aus dem Prozess";

        internal const string State = "Umgerechneter aktueller Prozessvariablenwert";

        internal const string TimeStamp = "Zeitstempel des übertragenen Wertes";

        internal const string Value = "Aktueller Variablenwert";
    }

    /// <summary>
    /// Texts for an analog item: change and edit-state events, data type, decimal shift or number
    /// of decimals, buffered editable copies of State and Value, quality, converted state, time
    /// stamp, whether a unit conversion applies and its unit text, the raw value, and an event that
    /// checks input.
    /// </summary>
    internal class AnalogItem_MemberDescriptions
    {
        internal const string Change = "Wird ausgelöst, wenn sich der Wert der Prozessvariablen ändert";

        internal const string DataType = "Angabe des Datentyps";

        internal const string DecPoint = "Dezimalverschiebung bei ganzzahligen Werten oder Angabe der Nachkommastelle bei Fliesskommazahlen.\n";

        internal const string EditableState = "Gepufferte Kopie der Eigenschaft 'State'";

        internal const string EditableValue = "Gepufferte Kopie der Eigenschaft 'Value'";

        internal const string EditStateChange = "Wird ausgelöst, wenn das Objekt den Editierstatus ändert";

        internal const string Quality = "Beurteilende Information aus dem Variablenkern";

        internal const string State = "Auf den Verwendungszweck umgerechneter/umgewandelter Wert";

        internal const string TimeStamp = "Zeitstempel des letzten übertragenen Wertes";

        internal const string UnitConversion = "Legt fest, ob eine Einheitenumrechnung angewendet werden soll";

        internal const string UnitText = "Wert des Parameters 'Einheitentext'";

        internal const string Value = "Wert aus dem Variablenkern";

        internal const string VerifyEditValue = "Ereignis zur Überprüfung des Eingabewertes";
    }

    /// <summary>
    /// Texts for an input limit whose value can come from a process variable (VWItem). They also
    /// cover whether the limit takes part in recipe handling, and whether its value currently comes
    /// from the variable core or the recipe server.
    /// </summary>
    internal class AnalogValue_MemberDescriptions
    {
        internal const string Change = "Meldet die Änderung des Prozessvariablenwertes, der in der 'VWItem'-Eigenschaft angegeben ist";

        internal const string RecipeEdit = "Gibt zurück, ob der durch 'VWItem' festgelegte Prozesswert zur Zeit aus dem Variablenkern oder aus dem Rezeptserver bezogen wird";

        internal const string RecipeMember = "Bestimmt, ob das Objekt an der Rezeptverwaltung teilnimmt";

        internal const string Value = "Wert der Eingabegrenze";

        internal const string VWItem = "Dynamischer Wert als Eingabegrenze";
    }

    /// <summary>
    /// Cause and current value of a process variable change.
    /// </summary>
    internal class AnalogValueChangeEventArgs_MemberDescriptions
    {
        internal const string Cause = "Ursache der Variablenänderung";

        internal const string Value = "Aktueller Wert der Prozessvariablen";
    }



}
