/*
 * German descriptions for a user list dialog. Five texts set the authorization for the Activate,
 * Add, Change, Deactivate and Remove buttons. Seven decide whether one column of the user list is
 * shown: machine code, comment, deactivation time, full name, remaining logon attempts, password
 * validity and status. Several columns pair with inputs in ConfigUserDialog_MemberDescriptions.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ConfigUsersDialog_MemberDescriptions
	{
		public const string AuthorizationActivateButton = "Legt die Authorisierung für die \"Aktivieren\"-Schaltfläche fest";
		public const string AuthorizationAddButton = "Legt die Authorisierung für die \"Hinzufügen\"-Schaltfläche fest";
		public const string AuthorizationChangeButton = "Legt die Authorisierung für die \"Ändern\"-Schaltfläche fest";
		public const string AuthorizationDeactivateButton = "Legt die Authorisierung für die \"Deaktivieren\"-Schaltfläche fest";
		public const string AuthorizationRemoveButton = "Legt die Authorisierung für die \"Entfernen\"-Schaltfläche fest";
		public const string ColumnCode = "Legt fest, ob in der Liste der Benutzer die Spalte \"maschineller Code\" angezeigt werden soll";
		public const string ColumnComment = "Legt fest, ob in der Liste der Benutzer die Spalte \"Kommentar\" angezeigt werden soll";
		public const string ColumnDeactivationTime = "Legt fest, ob in der Liste der Benutzer die Spalte \"Deaktivierungszeitpunkt\" angezeigt werden soll";
		public const string ColumnFullName = "Legt fest, ob in der Liste der Benutzer die Spalte \"Voller Name\" angezeigt werden soll";
		/// <summary>
		/// Remaining logon attempts has no matching input in the single-user dialog's texts.
		/// </summary>
		public const string ColumnRemainingLogOns = "Legt fest, ob in der Liste der Benutzer die Spalte \"verbleibende Anmeldeversuche\" angezeigt werden soll\n";
		/// <summary>
		/// The text speaks of password validity duration, although the member is named
		/// ColumnRenewPassword.
		/// </summary>
		public const string ColumnRenewPassword = "Legt fest, ob in der Liste der Benutzer die Spalte \"Passwortgültigkeitsdauer\" angezeigt werden soll";
		public const string ColumnState = "Legt fest, ob in der Liste der Benutzer die Spalte \"Status\" angezeigt werden soll";
	}
	#pragma warning restore 1591
}
