using System;

namespace MelveLor.Project
{
    /// <exclude/>
    class ProjectInfo_MemberDescriptions
    {
        // Fields...
        /// <summary>
        /// Gibt den Kommentar aus den Projekteigenschaften zurück
        /// </summary>
        internal const string Comment = "Gibt den Kommentar aus den Projekteigenschaften zurück";
        /// <summary>
        /// Gibt die Versionsnummer von MelveLor zurück, unter der das Projekt erstellt wurde
        /// </summary>
        internal const string CreatedWithVersion = "Gibt die Versionsnummer von MelveLor zurück, unter der das Projekt erstellt wurde";
        /// <summary>
        /// Gibt den Entwicklernamen aus den Projekteigenschaften zurück
        /// </summary>
        internal const string Developer = "Gibt den Entwicklernamen aus den Projekteigenschaften zurück";
        /// <summary>
        /// Gibt den Namen des Projektes zurück!
        /// </summary>
        internal const string Name = "Gibt den Namen des Projektes zurück!";
        /// <summary>
        /// Gibt den Pfad des Projektes zurück
        /// </summary>
        internal const string Path = "Gibt den Pfad des Projektes zurück";
        /// <summary>
        /// Gibt die Versionsinformation aus den Projekteigenschaften zurück
        /// </summary>
        internal const string Version = "Gibt die Versionsinformation aus den Projekteigenschaften zurück";
    }
}
