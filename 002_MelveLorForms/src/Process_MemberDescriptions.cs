namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the Process class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class Process_MemberDescriptions
    {
        /* Used by Process class. */
        public const string ClassDescription = "Unterstützt den Zugriff auf Remote-Prozesse und erlaubt das Starten und Stoppen lokaler Prozesse";
        /// <summary>
        /// EnableRaisingEvents controls whether the 'Exited' event is raised at all, so the Exited
        /// text depends on it.
        /// </summary>
        public const string EnableRaisingEvents = "Legt fest, ob das 'Exited'-Ereignis ausgelöst werden soll";
        /// <summary>
        /// ErrorDataReceived and OutputDataReceived correspond to standard error and standard
        /// output.
        /// </summary>
        public const string ErrorDataReceived = "Tritt auf, wenn der gestartete Prozess Nachrichten in der Standard-Fehlerausgabe generiert";
        public const string Exited = "Tritt auf, wenn der gestartete Prozess beendet wird";
        public const string OutputDataReceived = "Tritt auf, wenn der gestartete Prozess Nachrichten in der Standard-Ausgabe generiert";
        public const string PropertyBindings = "Bindet Eigenschaftenwerte an Laufzeitdaten";
        public const string StartInfo = "Legt fest, welcher Prozess gestartet wird";
        /// <summary>
        /// SupportedCommands, like UseSandglass, is described only as infrastructure support.
        /// </summary>
        public const string SupportedCommands = "Unterstützt die MelveLor Infrastruktur";
    }
}
