/*
 * German description texts for a component that starts and monitors a print job. They cover which
 * printer forms the 'Print' command sends, an optional status window during printing, and events
 * for success or failure.
 */
namespace MelveLor.Forms.Printing
{
    class PrintHandler_MemberDescriptions
    {
        public const string ClassDescription = "Komponente zum Starten und Überwachen eines Druckvorganges";

        public const string Events = "Verknüpft Steuerelementeereignisse mit Funktionen";

        /// <summary>
        /// IsPrinting is worded as read-only: whether the component is currently driving a print
        /// job.
        /// </summary>
        public const string IsPrinting = "Gibt zurück, ob aktuell ein Druckauftrag von der Komponente angesteuert wird";

        public const string PrinterForms = "Legt fest, welche Druckerformulare über den 'Print'-Befehl zum Drucker gesendet werden";

        public const string PrintingFailed = "Wird ausgelöst, wenn ein Druckauftrag durch einen Fehler abgebrochen wurde";

        public const string PrintingSucceeded = "Wird ausgelöst, nachdem ein Druckauftrag vom 'PrintHandler' erfolgreich abgearbeitet wurde";

        public const string ShowPrintingDialog = "Legt fest, ob während des Ausdruckes ein Statusfenster angezeigt werden soll";

        public const string SupportedCommands = "Unterstützt die MelveLor Infrastruktur";

        /// <summary>
        /// UnloadFormsAfterPrinting's text: whether printer form instances created during printing
        /// are unloaded afterwards.
        /// </summary>
        public const string UnloadFormsAfterPrinting = "Legt fest, ob die während des Ausdruckes erzeugten Druckerformularinstanzen nach dem Ausdruck entladen werden sollen";
    }
}
