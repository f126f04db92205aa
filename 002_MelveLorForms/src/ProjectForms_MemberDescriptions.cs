/*
 * Holds the German Property Browser texts for the object that manages the application's forms. It
 * covers the active and start forms, the loaded and defined forms, and a history that 'Back' and
 * 'Forward' move through. The CanBack and CanForward texts are identical to those in the
 * form-changed event args description class.
 */
namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the ProjectForms class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class ProjectForms_MemberDescriptions
    {
        /* Used by ProjectForms class. */
        public const string ActiveForm = "Gibt einen Verweis auf das aktive Formular zurück";
        public const string CanBack = "Gibt zurück, ob über die 'Back'-Methode zu einem anderen Formular zurückgeblättert werden kann";
        public const string CanForward = "Gibt zurück, ob über die 'Forward'-Methode zu einem anderen Formular vorgeblättert werden kann";
        public const string DefinedForms = "Gibt die Namen aller in der Applikation definierter Formulare zurück";
        /// <summary>
        /// Raised after a switch made through 'Forward', 'Back' or 'Show'. The event args texts
        /// then give the previous and the new form name.
        /// </summary>
        public const string FormChanged = "Wird ausgelöst, nachdem über die Methoden 'Forward', 'Back' oder 'Show' zu einem anderen Formular gewechselt wurde";
        public const string FormsInHistory = "Gibt die Namen der Formulare zurück, zu denen vor-/zurückgeblättert werden kann";
        /// <summary>
        /// Size of the buffer of forms that can be returned to. It bounds what FormsInHistory lists
        /// and what CanBack and CanForward report.
        /// </summary>
        public const string HistorySize = "Legt die Größe des Puffers fest, der Verweise auf Formulare enthält, zu denen zurückgeblättert werden kann";
        public const string LoadedForms = "Gibt eine Auflistung von geladenen Formularen zurück";
        public const string StartForm = "Gibt einen Verweis auf das Startformular der Applikation zurück";
    }
}
