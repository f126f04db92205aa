/*
 * Holds German texts for a switch control's members, in three groups. Colours and images cover the
 * pressed and 'Ein' states. Editing texts share their wording with the slider's. A monitor
 * function watches a second variable through VWItemMonitor and is shown as a control LED in the
 * top left corner.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class Switch_MemberDescriptions
    {
        public const string BackColorDown = "Legt die Hintergrundfarbe des Steuerelementes im gedrückten Zustand fest";
        public const string BackColorOn = "Hintergrundfarbe für den Zustand 'Ein'";
        public const string Border = "Umrandung des Steuerelementes";
        public const string ChangedByEditing = "Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird";
        /// <summary>
        /// Quotes 'VWItemMonitor' by name, so this text and that member must keep the same name.
        /// </summary>
        public const string ChangeMonitor = "Ereignis, das die Änderung der über 'VWItemMonitor' festgelegten Variablen meldet";
        public const string ClassDescription = "Steuerelement, das einen Schalter darstellt";
        public const string CurrentState = "Gibt den aktuellen Zustand des Steuerelementes zurück";
        /// <summary>
        /// Described only as a property used internally.
        /// </summary>
        public const string Editable = "Intern verwendete Eigenschaft";
        public const string EditControl = "Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt oder ob eine Editierkopie angelegt wird";
        public const string EditStateChange = "Wird ausgelöst, wenn das Objekt den Editierstatus ändert";
        public const string ForeColorDown = "Legt die Schriftfarbe des Steuerelementes im gedrückten Zustand fest";
        public const string ForeColorOn = "Textfarbe für den Zustand 'Ein'";
        /// <summary>
        /// ImageDown is described as the image shown while the switch is switched on, next to
        /// ImageOn for the 'Ein' state.
        /// </summary>
        public const string ImageDown = "Legt die Grafik fest, die angezeigt wird, wenn der Schalter eingeschaltet ist";
        public const string ImageOn = "Grafik für den Zustand 'Ein'";
        public const string MonitorLED = "Zugriff auf ein Objekt, das als Kontroll-LED in der oberen linken Ecke des Steuerelementes dargestellt wird";
        /// <summary>
        /// Describes membership in a group of controls.
        /// </summary>
        public const string OptionGroup = "Legt die Zugehörigkeit zu einem Feld von Steuerelementen fest";
        public const string ParentForm = "Gibt den Container des Steuerelementes zurück";
        /// <summary>
        /// Chooses between the text from the process variable definition and the control's own
        /// text.
        /// </summary>
        public const string UseItemText = "Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll";
        public const string VerifyEditValue = "Ereignis zur Überprüfung des Eingabewertes";
        public const string VWItemMonitor = "Prozessvariable für die Monitorfunktion";
    }
}
