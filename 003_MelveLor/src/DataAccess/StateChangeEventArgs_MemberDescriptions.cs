namespace MelveLor.DataAccess
{
    /// <exclude/>
    class StateChangeEventArgs_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Ursache der Wertänderung
        /// </summary>
        internal const string Cause = "Ursache der Wertänderung";
        /// <summary>
        /// Auf den Verwendungszweck umgerechneter/umgewandelter Wert vor der Änderung
        /// </summary>
        internal const string PreviousState = "Auf den Verwendungszweck umgerechneter/umgewandelter Wert vor der Änderung";
        /// <summary>
        /// Wert der Prozessvariablen vor der Änderung
        /// </summary>
        internal const string PreviousValue = "Wert der Prozessvariablen vor der Änderung";
        /// <summary>
        /// Beurteilende Information aus dem Variablenkern
        /// </summary>
        internal const string Quality = "Beurteilende Information aus dem Variablenkern";
        /// <summary>
        /// Auf den Verwendungszweck umgerechneter/umgewandelter neuer Wert
        /// </summary>
        internal const string State = "Auf den Verwendungszweck umgerechneter/umgewandelter neuer Wert";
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
