namespace MelveLor.DataAccess
{
    /// <exclude/>
    class BitChangeEventArgs_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Angabe der Nummer des Bits, das das Ereignis ausgelöst hat
        /// </summary>
        internal const string BitNumber = "Angabe der Nummer des Bits, das das Ereignis ausgelöst hat";
        /// <summary>
        /// Wert des Bits nach der Änderung
        /// </summary>
        internal const string BitValue = "Wert des Bits nach der Änderung";
        /// <summary>
        /// Ursache der Wertänderung
        /// </summary>
        internal const string Cause = "Ursache der Wertänderung";
        /// <summary>
        /// Wert der Prozessvariablen vor der Änderung
        /// </summary>
        internal const string PreviousValue = "Wert der Prozessvariablen vor der Änderung";
        /// <summary>
        /// Beurteilende Information aus dem Variablenkern
        /// </summary>
        internal const string Quality = "Beurteilende Information aus dem Variablenkern";
        /// <summary>
        /// Zeitstempel des übertragenen Wertes
        /// </summary>
        internal const string TimeStamp = "Zeitstempel des übertragenen Wertes";
        /// <summary>
        /// Aktueller Variablenwert
        /// </summary>
        internal const string Value = "Aktueller Variablenwert";
    }
}
