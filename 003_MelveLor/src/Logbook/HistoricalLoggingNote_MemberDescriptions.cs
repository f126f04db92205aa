namespace MelveLor.Logbook
{
    /// <exclude/>
    class HistoricalLoggingNote_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Name der Datei, in der die Notiz gespeichert wurde
        /// </summary>
        internal const string FileName = "Name der Datei, in der die Notiz gespeichert wurde";
        /// <summary>
        /// Gibt die eindeutige Kennung der Notiz innerhalb der Protokolldatei an
        /// </summary>
        internal const string ID = "Gibt die eindeutige Kennung der Notiz innerhalb der Protokolldatei an";
        /// <summary>
        /// Innerhalb der Protokolldatei eindeutige Kennung des Eintrages, zu dem die Notiz verfasst wurde
        /// </summary>
        internal const string LoggingID = "Innerhalb der Protokolldatei eindeutige Kennung des Eintrages, zu dem die Notiz verfasst wurde";
        /// <summary>
        /// Text der Notiz
        /// </summary>
        internal const string Text = "Text der Notiz";
        /// <summary>
        /// Zeitstempel der Notiz
        /// </summary>
        internal const string TimeStamp = "Zeitstempel der Notiz";
        /// <summary>
        /// Name des Benutzers, der die Notiz verfasst hat
        /// </summary>
        internal const string User = "Name des Benutzers, der die Notiz verfasst hat";
    }
}
