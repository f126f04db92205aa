namespace MelveLor.DataAccess
{
    /// <exclude/>
    class Item_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Datentyp nach der Einheitenumrechnung
        /// </summary>
        internal const string CalculatedDataType = "Datentyp nach der Einheitenumrechnung";
        /// <summary>
        /// Wird ausgelöst, wenn sich der Wert der Prozessvariablen ändert
        /// </summary>
        internal const string Change = "Wird ausgelöst, wenn sich der Wert der Prozessvariablen ändert";
        /// <summary>
        /// Angabe des Datentyps
        /// </summary>
        internal const string DataType = "Angabe des Datentyps";
        /// <summary>
        /// Dezimalverschiebung bei ganzzahligen Werten oder Angabe der Nachkommastelle bei Fliesskommazahlen
        /// </summary>
        internal const string DecPoint = "Dezimalverschiebung bei ganzzahligen Werten oder Angabe der Nachkommastelle bei Fliesskommazahlen";
        /// <summary>
        /// Gepufferte Kopie der Eigenschaft 'State'
        /// </summary>
        internal const string EditableState = "Gepufferte Kopie der Eigenschaft 'State'";
        /// <summary>
        /// Gepufferte Kopie der Eigenschaft 'Value'
        /// </summary>
        internal const string EditableValue = "Gepufferte Kopie der Eigenschaft 'Value'";
        /// <summary>
        /// Wird ausgelöst, wenn das Objekt den Editierstatus ändert
        /// </summary>
        internal const string EditStateChange = "Wird ausgelöst, wenn das Objekt den Editierstatus ändert";
        /// <summary>
        /// Beurteilende Information aus dem Variablenkern
        /// </summary>
        internal const string Quality = "Beurteilende Information aus dem Variablenkern";
        /// <summary>
        /// Auf den Verwendungszweck umgerechneter/umgewandelter Wert
        /// </summary>
        internal const string State = "Auf den Verwendungszweck umgerechneter/umgewandelter Wert";
        /// <summary>
        /// Zeitstempel des letzten übertragenen Wertes
        /// </summary>
        internal const string TimeStamp = "Zeitstempel des letzten übertragenen Wertes";
        /// <summary>
        /// Legt fest, ob eine Einheitenumrechnung angewendet werden soll
        /// </summary>
        internal const string UnitConversion = "Legt fest, ob eine Einheitenumrechnung angewendet werden soll";
        /// <summary>
        /// Wert des Parameters 'Einheitentext'
        /// </summary>
        internal const string UnitText = "Wert des Parameters 'Einheitentext'";
        /// <summary>
        /// Wert aus dem Variablenkern
        /// </summary>
        internal const string Value = "Wert aus dem Variablenkern";
        /// <summary>
        /// Ereignis zur Überprüfung des Eingabewertes
        /// </summary>
        internal const string VerifyEditValue = "Ereignis zur Überprüfung des Eingabewertes";
    }
}
