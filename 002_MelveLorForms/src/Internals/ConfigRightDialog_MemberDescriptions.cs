/*
 * German descriptions for a dialog editing one right: whether the "Active" option and the comment
 * input are offered.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ConfigRightDialog_MemberDescriptions
	{
		public const string InputActive = "Legt fest ob die \"Aktiv\"-Option angezeigt werden soll";
		public const string InputComment = "Legt fest, ob die \"Kommentar\"-Eingabe für das Recht freigeschaltet werden soll";
	}
	#pragma warning restore 1591
}
