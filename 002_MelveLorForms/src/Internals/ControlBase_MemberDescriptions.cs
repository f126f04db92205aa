/*
 * German descriptions for a control base. It repeats the eight container-control texts word for
 * word and adds BackColor and ForeColor. Keep both files in step when rewording shared members.
 */
namespace MelveLor.Forms.Internals
{
	#pragma warning disable 1591
	internal class ControlBase_MemberDescriptions
	{
        public const string Authorization = "Legt das Verhalten des Steuerelementes bezüglich der Anbindung an die Benutzerverwaltung fest";
        public const string AuthorizationChanged = "Wird ausgelöst, wenn sich durch das An-/Abmelden eines Benutzers eine Änderung der Darstellung ergibt";
        /// <summary>
        /// BackColor and ForeColor are the only members not shared with ContainerControlBase.
        /// </summary>
        public const string BackColor = "Ruft die Hintergrundfarbe für das Steuerelement ab oder legt diese fest";
        public const string Blink = "Legt das Verhalten des Steuerelementes bezüglich des applikationsweit synchronisierten Blinken fest";
        /// <summary>
        /// DoBlink signals a phase change of the application-wide blinking, which Blink configures.
        /// </summary>
        public const string DoBlink = "Meldet den Phasenwechsel des applikationsweit synchronisierten Blinkens";
        public const string Events = "Verknüpft Steuerelementeereignisse mit Funktionen";
		public const string ForeColor = "Ruft die Vordergrundfarbe des Steuerelements ab oder legt diese fest";
        public const string InternalFont = "Unterstützt die MelveLor Infrastruktur";
        public const string ProjectDesignMode = "Gibt zurück, ob das Projekt im Designmodus ist";
        public const string PropertyBindings = "Bindet Eigenschaftenwerte an Laufzeitdaten";
    }
	#pragma warning restore 1591
}
