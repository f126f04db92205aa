/*
 * German texts for a command that shows another form, choosing the form and how the current form
 * is handled.
 */
namespace MelveLor.Forms.Commands
{
	#pragma warning disable 1591
	internal class ShowForm_MemberDescriptions
	{
        public const string ClassDescription = "Zeigt ein anderes Formular an.";
        /// <summary>
        /// This is the same newline-separated three-mode text as ShowChildForm's FormChangeMode, so
        /// edit both together.
        /// </summary>
        public const string FormChangeMode = "ShowNew: Legt das neue Formular über das Aktuelle\nShowNewCloseActive: Schließt das aktuelle Formular, nachdem das neue Formular angezeigt wird\nShowNewHideActive: Schaltet das aktuelle Formular unsichtbar, nachdem das neue Formular angezeigt wird";
        public const string FormName = "Auswahl des neu anzuzeigenden Formulars";
    }
	#pragma warning restore 1591
}
