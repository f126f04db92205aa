/*
 * Holds German texts for a component that provides the user-management dialogs. They cover the
 * settings for each dialog and the shared font classes, minimum heights and padding applied across
 * the dialogs.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class UserManagementDialogs_MemberDescriptions
    {
        public const string ClassDescription = "Komponente, die die Dialoge der Benutzerverwaltung zur Verfügung stellt";
        /// <summary>
        /// Names ending in Dialog describe changing one item's parameters. Names ending in sDialog
        /// describe administering the project's whole set of rights, users or user groups.
        /// </summary>
        public const string ConfigRightDialog = "Parametriert den Dialog zum Ändern der Parameter eines Rechtes";
        public const string ConfigRightsDialog = "Parametriert den Dialog zum Administrieren der Rechte des Projektes";
        public const string ConfigUserDialog = "Parametriert den Dialog zum Ändern der Parameter eines Benutzers";
        public const string ConfigUserGroupDialog = "Parametriert den Dialog zum Ändern der Parameter eines Benutzers";
        public const string ConfigUserGroupsDialog = "Parametriert den Dialog zum Administrieren der Benutzergruppen des Projektes";
        public const string ConfigUsersDialog = "Parametriert den Dialog zum Administrieren der Benutzer des Projektes";
        /// <summary>
        /// The four font-class texts split the dialogs into buttons, title bar, input elements and
        /// labels.
        /// </summary>
        public const string FontClassButtons = "Legt die Fontklassendefinition für die Schaltflächen der Dialoge fest";
        public const string FontClassCaptions = "Legt die Fontklassendefinition für die Titelzeile der Dialoge fest";
        public const string FontClassInputs = "Legt die Fontklassendefinition für die Eingabeelemente der Dialoge fest";
        public const string FontClassLabels = "Legt die Fontklassendefinition für die Beschriftungen der Dialoge fest";
        /// <summary>
        /// Minimum heights are given separately for buttons and for input elements.
        /// </summary>
        public const string MinHeightButtons = "Legt die minimale Höhe der Schaltflächen auf den Dialogen fest";
        public const string MinHeightInputs = "Legt die minimale Höhe der Eingabeelemente auf den Dialogen fest";
        public const string Padding = "Gibt den Abstand der einzelnen Elemente auf den Dialogen an";
        /// <summary>
        /// Uses the same wording as SupportedCommands in Timer_MemberDescriptions.
        /// </summary>
        public const string SupportedCommands = "Unterstützt die MelveLor Infrastruktur";
    }
}
