/*
 * German descriptions for a user-group list dialog. Three texts set the authorization for the Add,
 * Change and Remove buttons. The rest each decide whether one column of the group list is shown:
 * authorization level, auto-logoff time, comment, maximum failed logons, password renewal
 * interval, user count and user removability. Most column texts mirror an input in
 * ConfigUserGroupDialog_MemberDescriptions.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ConfigUserGroupsDialog_MemberDescriptions
	{
		public const string AuthorizationAddButton = "Legt die Authorisierung für die \"Hinzufügen\"-Schaltfläche fest";
		public const string AuthorizationChangeButton = "Legt die Authorisierung für die \"Ändern\"-Schaltfläche fest";
		public const string AuthorizationRemoveButton = "Legt die Authorisierung für die \"Entfernen\"-Schaltfläche fest";
		public const string ColumnAuthorizationLevel = "Legt fest, ob in der Liste der Benutzergruppen die Spalte \"Authorisierungsebene\" angezeigt werden soll\n";
		public const string ColumnAutoLogOffTime = "Legt fest, ob in der Liste der Benutzergruppen die Spalte \"Zeit bis zum automatischen Abmelden\" angezeigt werden soll";
		public const string ColumnComment = "Legt fest, ob in der Liste der Benutzergruppen die Spalte \"Kommentar\" angezeigt werden soll";
		public const string ColumnMaxFailedLogOns = "Legt fest, ob in der Liste der Benutzergruppen die Spalte \"maximal erlaubte Anmeldefehlversuche\" angezeigt werden soll";
		public const string ColumnRenewPasswordInterval = "Legt fest, ob in der Liste der Benutzergruppen die Spalte \"Passworterneuerungsintervall\" angezeigt werden soll";
		/// <summary>
		/// The user count column has no matching input text in the single-group dialog, because it
		/// is a derived list value.
		/// </summary>
		public const string ColumnUsersCount = "Legt fest, ob in der Liste der Benutzergruppen die Spalte \"Anzahl Benutzer\" angezeigt werden soll";
		public const string ColumnUsersRemovable = "Legt fest, ob in der Liste der Benutzergruppen die Spalte \"Benutzer dieser Gruppe dürfen gelöscht werden\" angezeigt werden soll";
	}
	#pragma warning restore 1591
}
