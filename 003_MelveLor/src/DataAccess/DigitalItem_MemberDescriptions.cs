namespace MelveLor.DataAccess
{
    /// <exclude/>
    class DigitalItem_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Legt die Nummer des Bits in der Prozessvariablen fest
        /// </summary>
        internal const string BitNumber = "Legt die Nummer des Bits in der Prozessvariablen fest";
        /// <summary>
        /// Wird ausgelöst, wenn sich das über 'BitNumber' festgelegte Bit im Wert der Prozessvariablen ändert
        /// </summary>
        internal const string Change = "Wird ausgelöst, wenn sich das über 'BitNumber' festgelegte Bit im Wert der Prozessvariablen ändert";
        /// <summary>
        /// Gibt den Datentyp des Items wieder
        /// </summary>
        internal const string DataType = "Gibt den Datentyp des Items wieder";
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
        /// Wert aus dem Variablenkern
        /// </summary>
        internal const string Value = "Wert aus dem Variablenkern";
        /// <summary>
        /// Ereignis zur Überprüfung des Eingabewertes
        /// </summary>
        internal const string VerifyEditValue = "Ereignis zur Überprüfung des Eingabewertes";
    }
}
