/*
 * German texts for a command that opens a chosen form. Unlike the plain show-form texts, these add
 * a selectable owner window and an option to record the switch in the form-change history.
 */
namespace MelveLor.Forms.Commands
{
	#pragma warning disable 1591
	internal class ShowChildForm_MemberDescriptions
	{
        public const string ClassDescription = "Öffnet das angegebene Formular. Dabei kann bestimmt werden, welches Formular als Elternfenster für das aufzurufende Formular verwendet wird.";
        /// <summary>
        /// True records the form in the form-change history, False does not.
        /// </summary>
        public const string AddToHistory = "True: Das Formular wird in die Formularwechselhistorie aufgenommen, ansonsten False";
        /// <summary>
        /// One string holds three mode lines separated by newline characters: ShowNew lays the new
        /// form over the current one, ShowNewCloseActive closes the current form, and
        /// ShowNewHideActive hides the current form.
        /// </summary>
        public const string FormChangeMode = "ShowNew: Legt das neue Formular über das Aktuelle\nShowNewCloseActive: Schließt das aktuelle Formular, nachdem das neue Formular angezeigt wird\nShowNewHideActive: Schaltet das aktuelle Formular unsichtbar, nachdem das neue Formular angezeigt wird";
        public const string FormName = "Auswahl des neu anzuzeigenden Formulars";
        public const string OwnerForm = "Auswahl des Formulars, das als Elternfenster fungiert";
	}
	#pragma warning restore 1591
}
