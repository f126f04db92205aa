/*
 * German texts for a command that shows a form as a modal window.
 */
namespace MelveLor.Forms.Commands
{
	#pragma warning disable 1591
	internal class ShowDialog_MemberDescriptions
	{
		public const string ClassDescription = "Zeigt ein Formular als modales Fenster an.";
        /// <summary>
        /// True makes the current window the owner, False does not.
        /// </summary>
        public const string ActiveFormAsOwner = "True: Das aktuelle Fenster ist das Elternfenster, ansonsten False";
        public const string FormName = "Auswahl des neu anzuzeigenden Formulars";
    }
	#pragma warning restore 1591
}
