namespace MelveLor.Logbook
{
    /// <exclude/>
    class HistoricalLoggingFile_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Ereignis, das das Ende der asynchronen Abfrage von Protokollereignissen meldet
        /// </summary>
        internal const string AsyncLoggingRequestFinished = "Ereignis, das das Ende der asynchronen Abfrage von Protokollereignissen meldet";
        /// <summary>
        /// Gibt nach einer Anfrage die gespeicherten Protokollereignisse der Datei zurück
        /// </summary>
        internal const string Entries = "Gibt nach einer Anfrage die gespeicherten Protokollereignisse der Datei zurück";
        /// <summary>
        /// Gibt den Namen der Datei zurück
        /// </summary>
        internal const string FileName = "Gibt den Namen der Datei zurück";
        /// <summary>
        /// Legt den Filter für die Abfrage von Protokollereignissen fest
        /// </summary>
        internal const string Filter = "Legt den Filter für die Abfrage von Protokollereignissen fest";
        /// <summary>
        /// Gibt zurück, ob die vom Objekt verwendeten "unmanaged code"-Resourcen freigegen sind
        /// </summary>
        internal const string IsDisposed = "Gibt zurück, ob die vom Objekt verwendeten \"unmanaged code\"-Resourcen freigegen sind";
        /// <summary>
        /// Gibt den Zeitstempel des letzten in der Datei aufgezeichneten Protokollereignis zurück
        /// </summary>
        internal const string MaxFileTime = "Gibt den Zeitstempel des letzten in der Datei aufgezeichneten Protokollereignis zurück";
        /// <summary>
        /// Gibt den Zeitstempel des ersten in der Datei aufgezeichneten Protokollereignis zurück
        /// </summary>
        internal const string MinFileTime = "Gibt den Zeitstempel des ersten in der Datei aufgezeichneten Protokollereignis zurück";
    }
}
