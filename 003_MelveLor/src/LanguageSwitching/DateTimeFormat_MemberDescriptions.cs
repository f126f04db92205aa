namespace MelveLor.LanguageSwitching
{
    /// <exclude/>
    class DateTimeFormat_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Legt die Formatierung für das Datum fest
        /// </summary>
        internal const string FormatDate = "Legt die Formatierung für das Datum fest";
        /// <summary>
        /// Legt die Formatierung für die Uhrzeit fest
        /// </summary>
        internal const string FormatTime = "Legt die Formatierung für die Uhrzeit fest";
        /// <summary>
        /// Gibt die resultierende Formatierungszeichenkette zurück
        /// </summary>
        internal const string LocalizedDateTimeFormat = "Gibt die resultierende Formatierungszeichenkette zurück";
        /// <summary>
        /// Legt fest, ob Datum und/oder Uhrzeit zurückgegeben werden
        /// </summary>
        internal const string Mode = "Legt fest, ob Datum und/oder Uhrzeit zurückgegeben werden";
        /// <summary>
        /// Wird ausgelöst, wenn eine Eigenschaft des Objektes geändert wurde
        /// </summary>
        internal const string PropertyChanged = "Wird ausgelöst, wenn eine Eigenschaft des Objektes geändert wurde";
    }
}
