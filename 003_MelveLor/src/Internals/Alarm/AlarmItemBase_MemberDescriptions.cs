namespace MelveLor.Internals.Alarm
{
    /// <exclude/>
    class AlarmItemBase_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Zeitpunkt der Quittierung
        /// </summary>
        internal const string AcknowledgeTime = "Zeitpunkt der Quittierung";
        /// <summary>
        /// Zähler für den reaktivierten Zustand
        /// </summary>
        internal const string ActivationCounter = "Zähler für den reaktivierten Zustand";
        /// <summary>
        /// Zeitpunkt der Aktivierung
        /// </summary>
        internal const string ActivationTime = "Zeitpunkt der Aktivierung";
        /// <summary>
        /// Informationen über die verknüpfte Meldeklasse
        /// </summary>
        internal const string Class = "Informationen über die verknüpfte Meldeklasse";
        /// <summary>
        /// Zeitpunkt der Deaktivierung
        /// </summary>
        internal const string DeactivationTime = "Zeitpunkt der Deaktivierung";
        /// <summary>
        /// Informationen über die Meldegruppe, in der die Meldung projektiert wurde
        /// </summary>
        internal const string Group = "Informationen über die Meldegruppe, in der die Meldung projektiert wurde";
        /// <summary>
        /// Gibt den projektierten Wert des alphanumerischen Parameters "Parameter1" zurück
        /// </summary>
        internal const string LocalizableParam1 = "Gibt den projektierten Wert des alphanumerischen Parameters \"Parameter1\" zurück";
        /// <summary>
        /// Gibt die intern verwendete eindeutige Kennung des sprachumschaltbaren Textes zurück
        /// </summary>
        internal const string LocalizableText = "Gibt die intern verwendete eindeutige Kennung des sprachumschaltbaren Textes zurück";
        /// <summary>
        /// Gibt den Rechnernamen zurück, auf dem die Meldung quittiert wurde
        /// </summary>
        internal const string Machine = "Gibt den Rechnernamen zurück, auf dem die Meldung quittiert wurde";

        /// <summary>
        /// Gibt den Namen der Meldung zurück
        /// </summary>
        internal const string Name = "Gibt den Namen der Meldung zurück";
        /// <summary>
        /// Gibt den Wert des alphanumerischen Parameters 'Parameter1' zurück
        /// </summary>
        internal const string Param1 = "Gibt den Wert des alphanumerischen Parameters 'Parameter1' zurück";
        /// <summary>
        /// Wert des numerischen Parameters 'Parameter2'
        /// </summary>
        internal const string Param2 = "Wert des numerischen Parameters 'Parameter2'";
        /// <summary>
        /// Priorität der Meldung
        /// </summary>
        internal const string Priority = "Priorität der Meldung";
        /// <summary>
        /// Meldezustand
        /// </summary>
        internal const string State = "Meldezustand";
        /// <summary>
        /// Darstellung der Meldung
        /// </summary>
        internal const string StateInfo = "Darstellung der Meldung";
        /// <summary>
        /// Gibt den Text der Meldung in der aktuell eingestellten Sprache zurück
        /// </summary>
        internal const string Text = "Gibt den Text der Meldung in der aktuell eingestellten Sprache zurück";
        /// <summary>
        /// Gibt den Benutzernamen zurück, mit dem die Meldung quittiert wurde
        /// </summary>
        internal const string User = "Gibt den Benutzernamen zurück, mit dem die Meldung quittiert wurde";
    }
}
