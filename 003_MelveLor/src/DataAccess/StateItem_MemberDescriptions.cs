using System;

namespace MelveLor.DataAccess
{
    /// <exclude/>
    class StateItem_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Wird ausgelöst, wenn sich das über WatchedBitNo festgelegte Bit in der Prozessvariablen ändert
        /// </summary>
        internal const string BitChange = "Wird ausgelöst, wenn sich das über WatchedBitNo festgelegte Bit in der Prozessvariablen ändert";
        /// <summary>
        /// Gibt an, ob das Ereignis 'BitChange' verwendet werden soll
        /// </summary>
        internal const string BitEvents = "Gibt an, ob das Ereignis 'BitChange' verwendet werden soll";
        /// <summary>
        /// Angabe des niederwertigsten auszuwertenden Bits in der Prozessvariable
        /// </summary>
        internal const string BitNumber = "Angabe des niederwertigsten auszuwertenden Bits in der Prozessvariable";
        /// <summary>
        /// Wird ausgelöst, wenn sich der Wert der Prozessvariablen ändert
        /// </summary>
        internal const string Change = "Wird ausgelöst, wenn sich der Wert der Prozessvariablen ändert";
        /// <summary>
        /// Angabe des Datentyps
        /// </summary>
        internal const string DataType = "Angabe des Datentyps";
        /// <summary>
        /// Gepufferte Kopie der Eigenschaft 'State'
        /// 
        /// </summary>
        internal const string EditableState = "Gepufferte Kopie der Eigenschaft 'State'\n";
        /// <summary>
        /// Gepufferte Kopie der Eigenschaft 'Value'
        /// </summary>
        internal const string EditableValue = "Gepufferte Kopie der Eigenschaft 'Value'";
        /// <summary>
        /// Wird ausgelöst, wenn das Objekt den Editierstatus ändert
        /// </summary>
        internal const string EditStateChange = "Wird ausgelöst, wenn das Objekt den Editierstatus ändert";
        /// <summary>
        /// Legt die Interpretationsweise der Prozessvariablen fest
        /// </summary>
        internal const string Mode = "Legt die Interpretationsweise der Prozessvariablen fest";
        /// <summary>
        /// Offset auf Prozessvariable für Zustand '0'
        /// 
        /// </summary>
        internal const string Offset = "Offset auf Prozessvariable für Zustand '0'\n";
        /// <summary>
        /// Beurteilende Information aus dem Variablenkern
        /// </summary>
        internal const string Quality = "Beurteilende Information aus dem Variablenkern";
        /// <summary>
        /// Gibt die Anzahl der Zustände an
        /// </summary>
        internal const string Range = "Gibt die Anzahl der Zustände an";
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
        /// <summary>
        /// Legt das Bit/die Bits fest, deren Änderung ein 'BitChange' Ereignis auslösen
        /// </summary>
        internal const string WatchedBitNo = "Legt das Bit/die Bits fest, deren Änderung ein 'BitChange' Ereignis auslösen";
    }
}
