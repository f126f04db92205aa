/*
 * German descriptions for a rights list dialog. Five texts set the authorization for the Activate,
 * Add, Change, Deactivate and Remove buttons, and two decide whether the Status and Comment
 * columns appear in the list of all rights.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ConfigRightsDialog_MemberDescriptions
	{
		/// <summary>
		/// These button texts match ConfigUsersDialog word for word, and the Add, Change and Remove
		/// ones also match ConfigUserGroupsDialog.
		/// </summary>
		public const string AuthorizationActivateButton = "Legt die Authorisierung für die \"Aktivieren\"-Schaltfläche fest";
		public const string AuthorizationAddButton = "Legt die Authorisierung für die \"Hinzufügen\"-Schaltfläche fest";
		public const string AuthorizationChangeButton = "Legt die Authorisierung für die \"Ändern\"-Schaltfläche fest";
		public const string AuthorizationDeactivateButton = "Legt die Authorisierung für die \"Deaktivieren\"-Schaltfläche fest";
		public const string AuthorizationRemoveButton = "Legt die Authorisierung für die \"Entfernen\"-Schaltfläche fest";
		public const string ColumnActive = "Legt fest, ob die \"Status\"-Spalte in der Liste aller Rechte angezeigt werden soll";
		public const string ColumnComment = "Legt fest, ob in der Liste aller Rechte die \"Kommentar\"-Spalte sichtbar sein soll";
	}
	#pragma warning restore 1591
}
