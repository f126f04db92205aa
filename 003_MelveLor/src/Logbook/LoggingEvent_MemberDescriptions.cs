namespace MelveLor.Logbook
{
    /// <exclude/>
    class LoggingEvent_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt den Aufzeichnungszustand des Protokollereignisses zurück
        /// </summary>
        internal const string Enabled = "Gibt den Aufzeichnungszustand des Protokollereignisses zurück";
        /// <summary>
        /// Legt die interne Kennung des sprachumschaltbaren Laufzeitnamen fest
        /// </summary>
        internal const string LocalizableText = "Legt die interne Kennung des sprachumschaltbaren Laufzeitnamen fest";
        /// <summary>
        /// Name des Protokollereignis
        /// </summary>
        internal const string Name = "Name des Protokollereignis";
        /// <summary>
        /// Sprachumschaltbarer Bezeichner des Ereignisses
        /// </summary>
        internal const string Text = "Sprachumschaltbarer Bezeichner des Ereignisses";
    }



}
