namespace MelveLor.Logbook
{
    /// <exclude/>
    class LogManager_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Zugriff auf die Kategorien und Ereignisse des Protokollsystems
        /// </summary>
        internal const string Categories = "Zugriff auf die Kategorien und Ereignisse des Protokollsystems";
        /// <summary>
        /// Gibt den Namen der aktuell vom Protokollsystem beschriebenen Datei zurück
        /// </summary>
        internal const string CurrentFile = "Gibt den Namen der aktuell vom Protokollsystem beschriebenen Datei zurück";
        /// <summary>
        /// Legt den aktuell vom System verwendeten Pfad fest, in dem die Protokolldateien gespeichert werden
        /// </summary>
        internal const string FilePath = "Legt den aktuell vom System verwendeten Pfad fest, in dem die Protokolldateien gespeichert werden";
    }
}
