/*
 * German texts for a command that opens a message box: a class description, title-bar caption and
 * message body.
 */
namespace MelveLor.Forms.Commands
{
	#pragma warning disable 1591
	internal class ShowMessagebox_MemberDescriptions
	{
		public const string ClassDescription = "Öffnet ein Meldefenster";
        public const string Caption = "Text in der Titelzeile";
        public const string Message = "Meldungstext";
    }
	#pragma warning restore 1591
}
