namespace MelveLor.Logbook
{
    /// <exclude/>
    class LoggingCategory_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt den Aufzeichnungszustand der Kategorie zurück
        /// </summary>
        internal const string Enabled = "Gibt den Aufzeichnungszustand der Kategorie zurück";
        /// <summary>
        /// Auflistung von 'LoggingEvent'-Objekten, die in dieser Kategorie projektiert wurden
        /// </summary>
        internal const string Events = "Auflistung von 'LoggingEvent'-Objekten, die in dieser Kategorie projektiert wurden";
        /// <summary>
        /// Legt die interne Kennung des sprachumschaltbaren Laufzeitnamen fest
        /// </summary>
        internal const string LocalizableText = "Legt die interne Kennung des sprachumschaltbaren Laufzeitnamen fest";
        /// <summary>
        /// Name der Kategorie
        /// </summary>
        internal const string Name = "Name der Kategorie";
        /// <summary>
        /// Sprachumschaltbarer Bezeichner der Kategorie
        /// </summary>
        internal const string Text = "Sprachumschaltbarer Bezeichner der Kategorie";
    }



}
