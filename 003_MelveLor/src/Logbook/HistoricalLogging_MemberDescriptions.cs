namespace MelveLor.Logbook
{
    /// <exclude/>
    class HistoricalLogging_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Ereignis, das das Ende der asynchronen Abfrage von Protokollereignissen meldet
        /// </summary>
        internal const string AsyncLoggingRequestFinished = "Ereignis, das das Ende der asynchronen Abfrage von Protokollereignissen meldet";
        /// <summary>
        /// Gibt nach einer Anfrage die angeforderten Protokollereignisinformationen als Auflistung zurück
        /// </summary>
        internal const string Entries = "Gibt nach einer Anfrage die angeforderten Protokollereignisinformationen als Auflistung zurück";
        /// <summary>
        /// Gibt als Auflistung Informationen über die vom Protokollserver erzeugten Dateien zurück
        /// </summary>
        internal const string Files = "Gibt als Auflistung Informationen über die vom Protokollserver erzeugten Dateien zurück";
        /// <summary>
        /// Legt den Filter für die Abfrage von Protokollereignissen fest
        /// </summary>
        internal const string Filter = "Legt den Filter für die Abfrage von Protokollereignissen fest";
        /// <summary>
        /// Gibt zurück, ob die vom Objekt verwendeten "unmanaged code"-Resourcen freigegen sind
        /// </summary>
        internal const string IsDisposed = "Gibt zurück, ob die vom Objekt verwendeten \"unmanaged code\"-Resourcen freigegen sind";
    }



}
