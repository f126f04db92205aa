/*
 * German texts for a command that opens a control-panel dialog; Arguments selects which dialog
 * opens.
 */
namespace MelveLor.Forms.Commands
{
	#pragma warning disable 1591
	internal class ShowControlPanel_MemberDescriptions
	{
		public const string ClassDescription = "Öffnet einen Systemsteuerungsdialog";
        public const string Arguments = "Gibt an, welcher Dialog geöffnet werden soll";
	}
	#pragma warning restore 1591
}
