/*
 * German descriptions for a container control base. They cover user-management binding,
 * application-wide synchronized blinking, event-to-function links, property bindings to runtime
 * data and a design-mode query. The eight texts are word for word the same as the matching members
 * in ControlBase_MemberDescriptions.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
    internal class ContainerControlBase_MemberDescriptions
	{
        public const string Authorization = "Legt das Verhalten des Steuerelementes bezüglich der Anbindung an die Benutzerverwaltung fest";
        public const string AuthorizationChanged = "Wird ausgelöst, wenn sich durch das An-/Abmelden eines Benutzers eine Änderung der Darstellung ergibt";
        /// <summary>
        /// Blink configures the behavior toward the synchronized blinking, and DoBlink reports each
        /// phase change of it.
        /// </summary>
        public const string Blink = "Legt das Verhalten des Steuerelementes bezüglich des applikationsweit synchronisierten Blinken fest";
        public const string DoBlink = "Meldet den Phasenwechsel des applikationsweit synchronisierten Blinkens";
        public const string Events = "Verknüpft Steuerelementeereignisse mit Funktionen";
        /// <summary>
        /// InternalFont is described only as supporting the MelveLor infrastructure.
        /// </summary>
        public const string InternalFont = "Unterstützt die MelveLor Infrastruktur";
        public const string ProjectDesignMode = "Gibt zurück, ob das Projekt im Designmodus ist";
        public const string PropertyBindings = "Bindet Eigenschaftenwerte an Laufzeitdaten";
	}
	#pragma warning restore 1591
}
