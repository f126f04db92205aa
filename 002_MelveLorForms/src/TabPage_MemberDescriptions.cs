/*
 * Holds German texts for one tab page: its user-management behaviour, enabled and visible state,
 * tab settings, property bindings and redraw event.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class TabPage_MemberDescriptions
    {
        /// <summary>
        /// Describes how the page relates to user management, which governs when the page is
        /// disabled or hidden.
        /// </summary>
        public const string Authorization = "Legt das Verhalten der Karteikarte bezüglich der Anbindung an die Benutzerverwaltung fest";
        public const string Enabled = "Legt fest, ob die Karteikarte aktiviert werden kann";
        public const string PropertyBindings = "Bindet Eigenschaftenwerte an Laufzeitdaten";
        public const string Tab = "Legt die Eigenschaften für den Karteireiter fest";
        public const string ViewChanged = "Wird ausgelöst, wenn sich Eigenschaften geändert haben, die ein Neuzeichnen erfordern";
        public const string Visible = "Legt fest oder gibt zurück, ob das Objekt sichtbar ist";
    }
}
