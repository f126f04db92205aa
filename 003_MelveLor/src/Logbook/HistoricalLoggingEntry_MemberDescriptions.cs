namespace MelveLor.Logbook
{
    /// <exclude/>
    class HistoricalLoggingEntry_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Name der Protokollkategorie
        /// </summary>
        internal const string CategoryName = "Name der Protokollkategorie";
        /// <summary>
        /// Gibt den sprachumschaltbaren Bezeichner der Kategorie in der aktuellen Projektsprache zurück
        /// </summary>
        internal const string CategoryText = "Gibt den sprachumschaltbaren Bezeichner der Kategorie in der aktuellen Projektsprache zurück";
        /// <summary>
        /// Name des Protokollereignis
        /// </summary>
        internal const string EventName = "Name des Protokollereignis";
        /// <summary>
        /// Gibt den sprachumschaltbaren Bezeichner des Protokollereignisses in der aktuellen Projektsprache zurück
        /// </summary>
        internal const string EventText = "Gibt den sprachumschaltbaren Bezeichner des Protokollereignisses in der aktuellen Projektsprache zurück";
        /// <summary>
        /// Name der Protokolldatei
        /// </summary>
        internal const string FileName = "Name der Protokolldatei";
        /// <summary>
        /// Gibt die interne Kennung des sprachumschaltbaren Bezeichners der Kategorie aus der Projektdatenbank zurück
        /// </summary>
        internal const string LocalizableCategoryText = "Gibt die interne Kennung des sprachumschaltbaren Bezeichners der Kategorie aus der Projektdatenbank zurück";
        /// <summary>
        /// Gibt die interne Kennung des sprachumschaltbaren Bezeichners des Protokollereignisses aus der Projektdatenbank zurück
        /// </summary>
        internal const string LocalizableEventText = "Gibt die interne Kennung des sprachumschaltbaren Bezeichners des Protokollereignisses aus der Projektdatenbank zurück";
        /// <summary>
        /// Gibt den übergebenen Wert des Param1-Argumentes zurück
        /// </summary>
        internal const string LocalizableParam1 = "Gibt den übergebenen Wert des Param1-Argumentes zurück";
        /// <summary>
        /// Gibt den übergebenen Wert des Text-Argumentes zurück
        /// </summary>
        internal const string LocalizableText = "Gibt den übergebenen Wert des Text-Argumentes zurück";
        /// <summary>
        /// Auflistung von Notizen zum Protokolleintrag
        /// </summary>
        internal const string Notes = "Auflistung von Notizen zum Protokolleintrag";
        /// <summary>
        /// Frei wählbarer textueller Parameter, der zum Protokolleintrag gespeichert wurde
        /// </summary>
        internal const string Param1 = "Frei wählbarer textueller Parameter, der zum Protokolleintrag gespeichert wurde";
        /// <summary>
        /// Frei wählbarer numerischer Parameter, der zum Protokolleintrag gespeichert wurde
        /// </summary>
        internal const string Param2 = "Frei wählbarer numerischer Parameter, der zum Protokolleintrag gespeichert wurde";
        /// <summary>
        /// Protokolltext
        /// </summary>
        internal const string Text = "Protokolltext";
        /// <summary>
        /// Zeitstempel, der zum Protokolleintrag gespeichert wurde
        /// </summary>
        internal const string TimeStamp = "Zeitstempel, der zum Protokolleintrag gespeichert wurde";
        /// <summary>
        /// Benutzername, der zum Protokolleintrag gespeichert wurde
        /// </summary>
        internal const string User = "Benutzername, der zum Protokolleintrag gespeichert wurde";
    }
}
