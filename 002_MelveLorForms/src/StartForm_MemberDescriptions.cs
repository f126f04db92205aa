/*
 * Each constant is the German text for one start-form member. Taken together, the texts trace the
 * application's run. Start-up takes a minimum delay, then InitReady reports that data bindings and
 * the other system servers have finished initialising. After that the start form may hide and the
 * form named by FirstProjectForm follows. Two events report the start and the end of shutdown.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Help texts for the start form of a MelveLor application.
    /// </summary>
    internal class StartForm_MemberDescriptions
    {
        public const string ClassDescription = "Klasse, die das Startformular einer MelveLor-Applikation repräsentiert";
        /// <summary>
        /// Described as a static property that returns the instance currently running.
        /// </summary>
        public const string DefInstance = "Statische Eigenschaft, die die aktuell laufende Instanz zurückgibt";
        /// <summary>
        /// The value ends with two line breaks that belong to the text. The escaped quotes surround
        /// the key combination in the shown text.
        /// </summary>
        public const string DisableWindowsKeys = "Legt fest, ob die Windowstasten, wie z.B. die Tastenkombination \"Steuerung + Alt + Entfernen\", während der Laufzeit der Applikation deaktiviert sind.\n\n";
        public const string FirstProjectForm = "Legt den Namen des Formulares fest, das nach der Anzeige des Startformulares aufgerufen werden soll";
        /// <summary>
        /// Refers to the 'InitReady' event by its quoted name, so the two names must stay in step.
        /// </summary>
        public const string HideOnInitReady = "Legt fest, ob nach dem 'InitReady'-Ereignis das Startformular automatisch ausgeblendet werden soll";
        public const string Image = "Legt die anzuzeigende Grafik fest";
        public const string ImageSizesForm = "Legt fest, ob beim Laden einer Grafik das Formular entsprechend verkleinert/vergrößert wird";
        public const string InitReady = "Meldet das Ende der Initialisierungsphase der Datenanbindungen und der anderen Systemserver";
        public const string Project = "Gibt den Namen des MelveLor-Projektes zurück oder legt ihn fest";
        public const string ProjectShutdownFinished = "Meldet das Ende der Terminierungsphase";
        public const string ProjectShutdownStarted = "Meldet den Beginn der Terminierungsphase";
        public const string ShowOnShutDown = "Legt fest oder gibt zurück, ob das Startformular beim Beenden der Applikation angezeigt werden soll";
        public const string StartDelay = "Legt eine einstellbare minimale Verzögerungszeit beim Start der Applikation fest";
        public const string UpdateApplicationCulture = "Legt fest, ob bei einer Sprachumschaltung dem 'Application'-Objekt die jeweilige Kulturinformation mitgeteilt wird";
    }
}
