/*
 * German descriptions for a user-group dialog. Each text decides whether one parameter input is
 * enabled: auto-logoff time, comment, maximum failed logons, password renewal interval, or whether
 * the group's users may be deleted.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ConfigUserGroupDialog_MemberDescriptions
	{
		public const string InputAutoLogOffTime = "Legt fest, ob das Eingabefeld für den Parameter \"Zeit bis zum automatischen Abmelden\" freigeschaltet werden soll\n";
		public const string InputComment = "Legt fest, ob das \"Kommentar\"-Eingabefeld freigeschaltet werden soll\n";
		public const string InputMaxFailedLogOns = "Legt fest, ob das Eingabefeld für den Parameter \"maximal erlaubte Anmeldefehlversuche\" freigeschaltet werden soll";
		public const string InputRenewPasswordInterval = "Legt fest, ob das Eingabefeld für den Parameter \"Passworterneuerungsintervall\" freigeschaltet werden soll\n\n";
		public const string InputUsersRemovable = "Legt fest, ob das Eingabefeld für den Parameter \"Benutzer dieser Gruppe dürfen gelöscht werden\" freigeschaltet werden soll";
	}
	#pragma warning restore 1591
}
